#pragma warning disable 1591

namespace FeatureClo {
    /// <summary>
    /// Provides typed access to the language specific resources; public, as the CLO multi and dual
    /// channel features use the same texts.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureClo.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string CLOIncorrectScene {
            get {
                return ResourceManager.GetString("CLOIncorrectScene", resourceCulture);
            }
        }
        
        public static string CLOIncorrectWorkingHours0 {
            get {
                return ResourceManager.GetString("CLOIncorrectWorkingHours0", resourceCulture);
            }
        }
        
        public static string CLOIncorrectWorkingHoursHigher {
            get {
                return ResourceManager.GetString("CLOIncorrectWorkingHoursHigher", resourceCulture);
            }
        }
        
        public static string CLOIncorrectWorkingHoursSame {
            get {
                return ResourceManager.GetString("CLOIncorrectWorkingHoursSame", resourceCulture);
            }
        }
        
        public static string CLOLiteIncorrectSchedule {
            get {
                return ResourceManager.GetString("CLOLiteIncorrectSchedule", resourceCulture);
            }
        }
        
        public static string CloDimLevelDescription {
            get {
                return ResourceManager.GetString("CloDimLevelDescription", resourceCulture);
            }
        }
        
        public static string CloDimLevelReadableName {
            get {
                return ResourceManager.GetString("CloDimLevelReadableName", resourceCulture);
            }
        }
        
        public static string CloDimmingLevel {
            get {
                return ResourceManager.GetString("CloDimmingLevel", resourceCulture);
            }
        }
        
        public static string CloHidResetReadableName {
            get {
                return ResourceManager.GetString("CloHidResetReadableName", resourceCulture);
            }
        }
        
        public static string CloLiteInitialPowerLevelReadableName {
            get {
                return ResourceManager.GetString("CloLiteInitialPowerLevelReadableName", resourceCulture);
            }
        }
        
        public static string CloLiteMaximumWorkingHoursReadableName {
            get {
                return ResourceManager.GetString("CloLiteMaximumWorkingHoursReadableName", resourceCulture);
            }
        }
        
        public static string CloNotEnoughScenes {
            get {
                return ResourceManager.GetString("CloNotEnoughScenes", resourceCulture);
            }
        }
        
        public static string CloSceneReadableName {
            get {
                return ResourceManager.GetString("CloSceneReadableName", resourceCulture);
            }
        }
        
        public static string CloScheduleIncomplete {
            get {
                return ResourceManager.GetString("CloScheduleIncomplete", resourceCulture);
            }
        }
        
        public static string CloTime {
            get {
                return ResourceManager.GetString("CloTime", resourceCulture);
            }
        }
        
        public static string CloTooManyScenes {
            get {
                return ResourceManager.GetString("CloTooManyScenes", resourceCulture);
            }
        }
        
        public static string CloWorkingHoursDescription {
            get {
                return ResourceManager.GetString("CloWorkingHoursDescription", resourceCulture);
            }
        }
        
        public static string CloWorkingHoursReadableName {
            get {
                return ResourceManager.GetString("CloWorkingHoursReadableName", resourceCulture);
            }
        }
        
        public static string ErrorStepSize {
            get {
                return ResourceManager.GetString("ErrorStepSize", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
