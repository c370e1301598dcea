namespace CommonResources.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Texts shared by the controls of LordeMex (ZentevikEOLControl); the .resx holds each
    ///   member's own name as its text.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CommonResources.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Message of ZentevikEOLControl.StepSize when it is set to zero.
        /// </summary>
        public static string PctLib_ZentevikEOLControl_Hmm____cant_divide_by_zero_ {
            get {
                return ResourceManager.GetString("PctLib_ZentevikEOLControl_Hmm____cant_divide_by_zero_", resourceCulture);
            }
        }
    }
}
