namespace FeatureCorridor
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceLookup
        {
            get
            {
                global::System.Resources.ResourceManager resourceManager = resourceMan;
                bool flag = resourceManager == null;
                if (flag)
                {
                    global::System.Resources.ResourceManager resourceManager2 = new global::System.Resources.ResourceManager("FeatureCorridor.Strings", typeof(global::FeatureCorridor.Strings).Assembly);
                    resourceMan = resourceManager2;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        internal static string ActivationTimeLabel
        {
            get
            {
                return global::FeatureCorridor.Strings.ResourceLookup.GetString("ActivationTimeDescription", resourceCulture);
            }
        }

        internal static string BackGroundLevelLabel
        {
            get
            {
                return global::FeatureCorridor.Strings.ResourceLookup.GetString("BackGroundLevelDescription", resourceCulture);
            }
        }

        internal static string FadeDelayTimeLabel
        {
            get
            {
                return global::FeatureCorridor.Strings.ResourceLookup.GetString("FadeDelayDescription", resourceCulture);
            }
        }

        internal static string FadeTimeLabel
        {
            get
            {
                return global::FeatureCorridor.Strings.ResourceLookup.GetString("FadeTimeDescription", resourceCulture);
            }
        }

        internal static string NormalLevelLabel
        {
            get
            {
                return global::FeatureCorridor.Strings.ResourceLookup.GetString("NormalLevelDescription", resourceCulture);
            }
        }

        internal static string ProlongTimeLabel
        {
            get
            {
                return global::FeatureCorridor.Strings.ResourceLookup.GetString("prolongTimeDescription", resourceCulture);
            }
        }
    }
}
