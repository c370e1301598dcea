namespace Languages.Resources {
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen lokalisierter Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class MultiOneStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MultiOneStrings() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(aw.sl(1574), typeof(MultiOneStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen
        ///   Threads für alle Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString(aw.sl(1562), resourceCulture);
            }
        }
        
        public static string ErrorDialogErrorLogCouldNotBeOpened {
            get {
                return ResourceManager.GetString(aw.sl(1564), resourceCulture);
            }
        }
        
        public static string ErrorDialogHideCrashLog {
            get {
                return ResourceManager.GetString(aw.sl(2032), resourceCulture);
            }
        }
        
        public static string ErrorDialogShowCrashLog {
            get {
                return ResourceManager.GetString(aw.sl(2008), resourceCulture);
            }
        }
        
        public static string ModeSelectorFormText {
            get {
                return ResourceManager.GetString(aw.sl(1952), resourceCulture);
            }
        }
        
        public static string PluginCouldNotBeLoaded {
            get {
                return ResourceManager.GetString(aw.sl(1931), resourceCulture);
            }
        }
        
        public static string SniffingFormFileAlreadyInUse {
            get {
                return ResourceManager.GetString(aw.sl(1948), resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString(aw.sl(1919), resourceCulture);
            }
        }
    }
}
