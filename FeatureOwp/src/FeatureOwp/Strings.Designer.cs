using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace FeatureOwp
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    internal class Strings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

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
                    resourceMan = new ResourceManager("FeatureOwp.Strings", typeof(Strings).Assembly);
                }

                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string DisplayText1
        {
            get { return ResourceManager.GetString("DisplayText1", resourceCulture); }
        }

        internal static string DisplayText2
        {
            get { return ResourceManager.GetString("DisplayText2", resourceCulture); }
        }

        internal static string DisplayText3
        {
            get { return ResourceManager.GetString("DisplayText3", resourceCulture); }
        }

        internal static string DisplayText4
        {
            get { return ResourceManager.GetString("DisplayText4", resourceCulture); }
        }

        internal static string DisplayText5
        {
            get { return ResourceManager.GetString("DisplayText5", resourceCulture); }
        }

        internal static string DisplayText6
        {
            get { return ResourceManager.GetString("DisplayText6", resourceCulture); }
        }

        internal static string DisplayText7
        {
            get { return ResourceManager.GetString("DisplayText7", resourceCulture); }
        }
    }
}
