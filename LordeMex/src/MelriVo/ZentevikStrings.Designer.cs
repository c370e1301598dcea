using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace MelriVo
{
  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  [DebuggerNonUserCode]
  internal class ZentevikStrings
  {
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    internal ZentevikStrings()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        if (resourceMan == null)
        {
          resourceMan = new ResourceManager(cdm.ltg(34119), typeof(ZentevikStrings).Assembly);
        }
        return resourceMan;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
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

    internal static string String01 => ResourceManager.GetString(cdm.ltg(33955), resourceCulture);

    internal static string String02 => ResourceManager.GetString(cdm.ltg(33947), resourceCulture);

    internal static string String03 => ResourceManager.GetString(cdm.ltg(34032), resourceCulture);

    internal static string String04 => ResourceManager.GetString(cdm.ltg(34023), resourceCulture);

    internal static string String05 => ResourceManager.GetString(cdm.ltg(34003), resourceCulture);

    internal static string String06 => ResourceManager.GetString(cdm.ltg(33993), resourceCulture);

    internal static string String07 => ResourceManager.GetString(cdm.ltg(33825), resourceCulture);

    internal static string String08 => ResourceManager.GetString(cdm.ltg(33814), resourceCulture);

    internal static string String09 => ResourceManager.GetString(cdm.ltg(33798), resourceCulture);

    internal static string String10 => ResourceManager.GetString(cdm.ltg(33916), resourceCulture);

    internal static string String11 => ResourceManager.GetString(cdm.ltg(33895), resourceCulture);

    internal static string String12 => ResourceManager.GetString(cdm.ltg(33899), resourceCulture);
  }
}
