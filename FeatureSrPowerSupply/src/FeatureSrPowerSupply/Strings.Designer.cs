using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace FeatureSrPowerSupply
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
                    resourceMan = new ResourceManager("FeatureSrPowerSupply.Strings", typeof(Strings).Assembly);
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

        internal static string SrPsuCurrentSelect
        {
            get { return ResourceManager.GetString("SrPsuCurrentSelect", resourceCulture); }
        }

        internal static string SrPsuAutoDisable
        {
            get { return ResourceManager.GetString("SrPsuAutoDisable", resourceCulture); }
        }

        internal static string SrPsuHeartBeat
        {
            get { return ResourceManager.GetString("SrPsuHeartBeat", resourceCulture); }
        }

        internal static string SrPsuLastGasp
        {
            get { return ResourceManager.GetString("SrPsuLastGasp", resourceCulture); }
        }

        internal static string DataHandler_Error_FeatureDataIsInvalid
        {
            get { return ResourceManager.GetString("DataHandler_Error_FeatureDataIsInvalid", resourceCulture); }
        }

        internal static string DataHandler_Error_LoadedDataIsNotValid
        {
            get { return ResourceManager.GetString("DataHandler_Error_LoadedDataIsNotValid", resourceCulture); }
        }

        internal static string DataHandler_Error_WhileLoadingFeatureValues
        {
            get { return ResourceManager.GetString("DataHandler_Error_WhileLoadingFeatureValues", resourceCulture); }
        }
    }
}
