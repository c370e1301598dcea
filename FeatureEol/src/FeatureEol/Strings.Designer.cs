namespace FeatureEol {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Texts of the end-of-life feature; the .resx holds each member's own name as its text.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureEol.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Readable name of the end-of-life value parameter.
        /// </summary>
        internal static string LocalizedText1 {
            get {
                return ResourceManager.GetString("LocalizedText1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Message for a value that is not a multiple of the step size ({0}).
        /// </summary>
        internal static string LocalizedText2 {
            get {
                return ResourceManager.GetString("LocalizedText2", resourceCulture);
            }
        }
    }
}
