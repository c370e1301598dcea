/*
 * Gives typed access to strings kept in a resource table embedded in this assembly. The
 * ResourceManager is created on first use and kept in a static field. Each string property then
 * looks up one fixed key, using the culture set in ResourceCulture.
 */
namespace FeatureSrBridgeRelaySwitchedOutput
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManagerInstance
        {
            get
            {
                // Only the first access creates the manager, and later calls reuse the cached
                // instance.
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureSrBridgeRelaySwitchedOutput.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo ResourceCulture
        {
            get
            {
                // It stays null until set, and then lookups use the current thread's UI culture.
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string LocalizedText
        {
            get
            {
                // GetString returns null when the key is missing from every culture the lookup
                // falls back through.
                return ResourceManagerInstance.GetString("CustomView", resourceCulture);
            }
        }

        internal static string LocalizedMessage
        {
            get
            {
                // The relay view model uses this as the exception message when a comparison is
                // given the wrong model type.
                return ResourceManagerInstance.GetString("ArgumentIsNull", resourceCulture);
            }
        }

        internal static string LocalizedLabel
        {
            get
            {
                // This is the display label given to the relay behavior parameter when the
                // parameter dictionary is built.
                return ResourceManagerInstance.GetString("Behaviors", resourceCulture);
            }
        }
    }
}
