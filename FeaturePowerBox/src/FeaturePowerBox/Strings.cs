namespace FeaturePowerBox
{
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.Resources;

	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
	internal class Strings
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceStore
		{
			get
			{
				ResourceManager manager;
				if ((manager = Strings.resourceMan) == null)
				{
					manager = (Strings.resourceMan = new ResourceManager("FeaturePowerBox.Strings", typeof(Strings).Assembly));
				}
				return manager;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return Strings.resourceCulture;
			}
			set
			{
				Strings.resourceCulture = value;
			}
		}

        internal static string SerialNumberName
        {
            get
            {
                return Strings.ResourceStore.GetString("VellarenQAATEUserinterfaceUITF01_PowerNom", Strings.resourceCulture);
            }
        }

        internal static string CommercialDesignation10NcName
        {
            get
            {
                return Strings.ResourceStore.GetString("VellarenQAATEUserinterfaceUITF01_PowerEcoModeNom", Strings.resourceCulture);
            }
        }

        internal static string CommercialDesignationLlcName
        {
            get
            {
                return Strings.ResourceStore.GetString("VellarenQAATEUserinterfaceUITF01_PowerEco2Nom", Strings.resourceCulture);
            }
        }

        internal static string SwVersionName
        {
            get
            {
                return Strings.ResourceStore.GetString("VellarenQAATEUserinterfaceUITF01_PowerMax", Strings.resourceCulture);
            }
        }

        internal Strings()
        {
        }
    }
}
