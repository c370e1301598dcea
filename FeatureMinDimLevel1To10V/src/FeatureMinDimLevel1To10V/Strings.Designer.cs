using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace FeatureMinDimLevel1To10V
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Strings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Strings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManagerInstance
        {
            get
            {
                if (resourceMan == null)
                {
                    ResourceManager manager = new ResourceManager(
                        MessageCodes.ob(19527), typeof(Strings).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo ResourceCulture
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

        internal static string LabelRt
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(19878), resourceCulture);
            }
        }

        internal static string LabelRu
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(19898), resourceCulture);
            }
        }

        internal static string LabelRv
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(19950), resourceCulture);
            }
        }

        internal static string LabelRw
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(19908), resourceCulture);
            }
        }

        internal static string LabelRx
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(19766), resourceCulture);
            }
        }

        internal static string LabelRy
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(19812), resourceCulture);
            }
        }

        internal static string LabelRz
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(19803), resourceCulture);
            }
        }

        internal static string LabelSa
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(20147), resourceCulture);
            }
        }

        internal static string LabelSb
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(20113), resourceCulture);
            }
        }

        internal static string LabelSc
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(20192), resourceCulture);
            }
        }

        internal static string Linear1To8VLabel
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(20218), resourceCulture);
            }
        }

        internal static string Log1To8VLabel
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(20161), resourceCulture);
            }
        }

        internal static string ReversedLinear1To9VLabel
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(20179), resourceCulture);
            }
        }

        internal static string Linear1To9VLabel
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(20027), resourceCulture);
            }
        }

        internal static string CurvedLabel
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(19975), resourceCulture);
            }
        }

        internal static string LabelSi
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(19984), resourceCulture);
            }
        }

        internal static string LabelSj
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(20074), resourceCulture);
            }
        }

        internal static string LabelSk
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(20085), resourceCulture);
            }
        }

        internal static string LabelSl
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(20033), resourceCulture);
            }
        }

        internal static string ReversedLinear0To5VLabel
        {
            get
            {
                return ResourceManagerInstance.GetString(MessageCodes.ob(20058), resourceCulture);
            }
        }
    }
}
