namespace DevLayer.Properties {

    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Resources {

        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("DevLayer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ResourceText1
        {
            get
            {
                return ResourceManager.GetString("ResourceText1", resourceCulture);
            }
        }

        internal static string ResourceText2
        {
            get
            {
                return ResourceManager.GetString("ResourceText2", resourceCulture);
            }
        }

        internal static string ResourceText3
        {
            get
            {
                return ResourceManager.GetString("ResourceText3", resourceCulture);
            }
        }

        internal static string ResourceText4
        {
            get
            {
                return ResourceManager.GetString("ResourceText4", resourceCulture);
            }
        }

        internal static string ResourceText5
        {
            get
            {
                return ResourceManager.GetString("ResourceText5", resourceCulture);
            }
        }

        internal static string ResourceText6
        {
            get
            {
                return ResourceManager.GetString("ResourceText6", resourceCulture);
            }
        }
    }
}
