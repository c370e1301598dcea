namespace FeatureDriverTemperatureProtection
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureDriverTemperatureProtection.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo ResourceCulture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string LocalizedText01 {
            get {
                return ResourceManager.GetString("ERROR_NO_DIM_LEVELS", resourceCulture);
            }
        }
        
        internal static string LocalizedText02 {
            get {
                return ResourceManager.GetString("ERROR_NO_MAX_DIM_LEVEL", resourceCulture);
            }
        }
        
        internal static string LocalizedText03 {
            get {
                return ResourceManager.GetString("ERROR_NO_MAX_DIM_VALUE", resourceCulture);
            }
        }
        
        internal static string LocalizedText04 {
            get {
                return ResourceManager.GetString("ERROR_NO_MIN_DIM_LEVEL", resourceCulture);
            }
        }
        
        internal static string LocalizedText05 {
            get {
                return ResourceManager.GetString("ERROR_NO_MIN_DIM_VALUE", resourceCulture);
            }
        }
        
        internal static string LocalizedText06 {
            get {
                return ResourceManager.GetString("ERROR_NO_SCL", resourceCulture);
            }
        }
        
        internal static string LocalizedText07 {
            get {
                return ResourceManager.GetString("ERROR_NO_START_DIM", resourceCulture);
            }
        }
        
        internal static string LocalizedText08 {
            get {
                return ResourceManager.GetString("ERROR_NO_STOP_DIM", resourceCulture);
            }
        }
        
        internal static string LocalizedText09 {
            get {
                return ResourceManager.GetString("ERROR_NO_TMAX_START", resourceCulture);
            }
        }
        
        internal static string LocalizedText10 {
            get {
                return ResourceManager.GetString("ERROR_NO_TMAX_STOP", resourceCulture);
            }
        }
    }
}
