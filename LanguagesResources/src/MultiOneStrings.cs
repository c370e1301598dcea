namespace Languages.Resources {
    
    
    /// <summary>
    ///   The strongly typed resource class over MultiOneStrings.resx, with the members its callers use.
    ///   It stands in for MultiOneStrings.Designer.cs, which stays out of the build because its
    ///   resource names are hidden behind aw.sl(...); here they are the names the .resx gives.
    /// </summary>
    public class MultiOneStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal MultiOneStrings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Languages.Resources.MultiOneStrings", typeof(MultiOneStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string like "PluginCouldNotBeLoaded" in MultiOneStrings.resx.
        /// </summary>
        public static string PluginCouldNotBeLoaded {
            get {
                return ResourceManager.GetString("PluginCouldNotBeLoaded", resourceCulture);
            }
        }
    }
}
