namespace FeatureTouchAndDim
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"), DebuggerNonUserCode]
    internal class Strings
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal Strings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    ResourceManager manager = new ResourceManager(StringLookup.nh(32465), typeof(Strings).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo ResourceCulture
        {
            get => 
                resourceCulture;
            set
            {
                resourceCulture = value;
            }
        }

        internal static string LocalizedText1 =>
            ResourceManager.GetString(StringLookup.nh(32446), resourceCulture);

        internal static string LocalizedText2 =>
            ResourceManager.GetString(StringLookup.nh(32401), resourceCulture);

        internal static string LocalizedText3 =>
            ResourceManager.GetString(StringLookup.nh(32626), resourceCulture);

        internal static string LocalizedText4 =>
            ResourceManager.GetString(StringLookup.nh(32584), resourceCulture);

        internal static string LocalizedText5 =>
            ResourceManager.GetString(StringLookup.nh(32546), resourceCulture);

        internal static string LocalizedText6 =>
            ResourceManager.GetString(StringLookup.nh(32512), resourceCulture);
    }
}
