namespace LordeMex.Features {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   The captions of <see cref="ZentevikPowerBoxControl"/>. Its member names come from a
    ///   hidden constant table, so no .resx with their texts ships and each lookup gives null.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ZentevikPowerBoxStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ZentevikPowerBoxStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LordeMex.Features.ZentevikPowerBoxStrings", typeof(ZentevikPowerBoxStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        
        /// <summary>
        ///   Caption of the commercial designation 10NC field.
        /// </summary>
        internal static string mco {
            get {
                return ResourceManager.GetString("mco", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Caption of the commercial designation LLC field.
        /// </summary>
        internal static string mcp {
            get {
                return ResourceManager.GetString("mcp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Caption of the serial number field.
        /// </summary>
        internal static string mcq {
            get {
                return ResourceManager.GetString("mcq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Caption of the software version field.
        /// </summary>
        internal static string mcr {
            get {
                return ResourceManager.GetString("mcr", resourceCulture);
            }
        }
    }
}
