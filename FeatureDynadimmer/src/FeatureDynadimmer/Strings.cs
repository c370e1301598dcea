namespace FeatureDynadimmer
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"),
     DebuggerNonUserCode, CompilerGenerated]
    internal class Strings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceLookup
        {
            get
            {
                if (resourceMan == null)
                {
                    ResourceManager temp = new ResourceManager("FeatureDynadimmer.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo ResourceCulture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string LocalizedString01 { get { return ResourceLookup.GetString("ColorTemp", resourceCulture); } }

        internal static string LocalizedString02 { get { return ResourceLookup.GetString("DimmingLevel", resourceCulture); } }

        internal static string LocalizedString03 { get { return ResourceLookup.GetString("FadeTime", resourceCulture); } }

        internal static string LocalizedString04 { get { return ResourceLookup.GetString("FeatureErrorInvalidStatus", resourceCulture); } }

        internal static string LocalizedString05 { get { return ResourceLookup.GetString("FeatureErrorInvalidVersion", resourceCulture); } }

        internal static string LocalizedString06 { get { return ResourceLookup.GetString("FeatureErrorLicenseIssue", resourceCulture); } }

        internal static string LocalizedString07 { get { return ResourceLookup.GetString("MenuItemDay", resourceCulture); } }

        internal static string LocalizedString08 { get { return ResourceLookup.GetString("MenuItemError", resourceCulture); } }

        internal static string LocalizedString09 { get { return ResourceLookup.GetString("MenuItemFade", resourceCulture); } }

        internal static string LocalizedString10 { get { return ResourceLookup.GetString("MenuItemNight", resourceCulture); } }

        internal static string LocalizedString11 { get { return ResourceLookup.GetString("MonitoringDetailsDimmingLevelUnits", resourceCulture); } }

        internal static string LocalizedString12 { get { return ResourceLookup.GetString("MonitoringDetailsFadeTimeUnits", resourceCulture); } }

        internal static string LocalizedString13 { get { return ResourceLookup.GetString("NotAvailable", resourceCulture); } }

        internal static string LocalizedString14 { get { return ResourceLookup.GetString("SceneNo", resourceCulture); } }

        internal static string LocalizedString15 { get { return ResourceLookup.GetString("LocalizedString15", resourceCulture); } }

        internal static string LocalizedString16 { get { return ResourceLookup.GetString("LocalizedString16", resourceCulture); } }

        internal static string LocalizedString17 { get { return ResourceLookup.GetString("LocalizedString17", resourceCulture); } }
    }
}
