namespace MultiOne.Forms.UserPreferences {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PreferencesFormStrings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PreferencesFormStrings() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MultiOne.Forms.UserPreferences.PreferencesFormStrings", typeof(PreferencesFormStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot connect to the EcoFactoryLink cloud at:{0}.
        /// </summary>
        internal static string CantConnectEcoFactoryLinkCloudLog {
            get {
                return ResourceManager.GetString("CantConnectEcoFactoryLinkCloudLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot connect to the EcoFactoryLink cloud..
        /// </summary>
        internal static string CantConnectEcoFactoryLinkCloudUi {
            get {
                return ResourceManager.GetString("CantConnectEcoFactoryLinkCloudUi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot connect to the licence service at.
        /// </summary>
        internal static string CantConnectLicenceServiceLog {
            get {
                return ResourceManager.GetString("CantConnectLicenceServiceLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot connect to the licence service..
        /// </summary>
        internal static string CantConnectLicenceServiceUi {
            get {
                return ResourceManager.GetString("CantConnectLicenceServiceUi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot connect to the update service at.
        /// </summary>
        internal static string CantConnectUpdateServiceLog {
            get {
                return ResourceManager.GetString("CantConnectUpdateServiceLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot connect to the update service..
        /// </summary>
        internal static string CantConnectUpdateServiceUi {
            get {
                return ResourceManager.GetString("CantConnectUpdateServiceUi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signing in to EcoFactoryLink was not successful..
        /// </summary>
        internal static string EcoSigninUnsuccessfull {
            get {
                return ResourceManager.GetString("EcoSigninUnsuccessfull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signing out of EcoFactoryLink was not successful..
        /// </summary>
        internal static string EcoSignoutUnsuccessfull {
            get {
                return ResourceManager.GetString("EcoSignoutUnsuccessfull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter a proxy address..
        /// </summary>
        internal static string ProxyAddressEmpty {
            get {
                return ResourceManager.GetString("ProxyAddressEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking connection.
        /// </summary>
        internal static string ProxyCheckingConnectionHeader {
            get {
                return ResourceManager.GetString("ProxyCheckingConnectionHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking the connection to the services....
        /// </summary>
        internal static string ProxyCheckingConnectionText {
            get {
                return ResourceManager.GetString("ProxyCheckingConnectionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection status.
        /// </summary>
        internal static string ProxyConnectionStatus {
            get {
                return ResourceManager.GetString("ProxyConnectionStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All services can be reached..
        /// </summary>
        internal static string ProxyConnectionSucces {
            get {
                return ResourceManager.GetString("ProxyConnectionSucces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Correct the errors in the proxy settings first..
        /// </summary>
        internal static string ProxyErrors {
            get {
                return ResourceManager.GetString("ProxyErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect proxy settings.
        /// </summary>
        internal static string ProxyIncorrectSettings {
            get {
                return ResourceManager.GetString("ProxyIncorrectSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The internet can be reached, but not these services:{0}.
        /// </summary>
        internal static string ProxyInternetNoServices {
            get {
                return ResourceManager.GetString("ProxyInternetNoServices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No internet connection could be made..
        /// </summary>
        internal static string ProxyNoInternet {
            get {
                return ResourceManager.GetString("ProxyNoInternet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter a proxy port..
        /// </summary>
        internal static string ProxyPortEmpty {
            get {
                return ResourceManager.GetString("ProxyPortEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The port must be a number from 0 to 65535..
        /// </summary>
        internal static string ProxyPortOutOfRange {
            get {
                return ResourceManager.GetString("ProxyPortOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The proxy settings contain invalid input..
        /// </summary>
        internal static string ProxyTabInvalidInput {
            get {
                return ResourceManager.GetString("ProxyTabInvalidInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign in.
        /// </summary>
        internal static string Signin {
            get {
                return ResourceManager.GetString("Signin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign out.
        /// </summary>
        internal static string Signout {
            get {
                return ResourceManager.GetString("Signout", resourceCulture);
            }
        }
    }
}
