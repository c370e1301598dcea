/*
 * Supplies the fixed choice lists and setpoint bounds for the general view model, each list
 * mapping a stored integer to the text shown for it. Every list property builds a new dictionary
 * on each access, so a caller may change the returned one without affecting later reads, at the
 * cost of an allocation per read.
 */
using System.Collections.Generic;

namespace FeaturesHandler.ViewModelDefaults
{
  public static class ActiLumeGeneralViewModelDefaults
  {
    public static Dictionary<int, string> Configurations
    {
      get
      {
        var list = new Dictionary<int, string>();
        // Three entries, keys 0 to 2; the key is the stored value and the string its label.
        list.Add(0, ViewModelStrings.ActiLumeGeneralConfigurationMotion);
        list.Add(1, ViewModelStrings.ActiLumeGeneralConfigurationDaylight);
        list.Add(2, ViewModelStrings.ActiLumeGeneralConfigurationCodedLight);
        return list;
      }
    }

    public static Dictionary<int, string> IrChannels
    {
      get
      {
        var list = new Dictionary<int, string>();
        // Keys start at 0, so key 0 maps to the first channel's string; seven entries, keys 0 to
        // 6.
        list.Add(0, ViewModelStrings.ActiLumeGeneralIrChannel1);
        list.Add(1, ViewModelStrings.ActiLumeGeneralIrChannel2);
        list.Add(2, ViewModelStrings.ActiLumeGeneralIrChannel3);
        list.Add(3, ViewModelStrings.ActiLumeGeneralIrChannel4);
        list.Add(4, ViewModelStrings.ActiLumeGeneralIrChannel5);
        list.Add(5, ViewModelStrings.ActiLumeGeneralIrChannel6);
        list.Add(6, ViewModelStrings.ActiLumeGeneralIrChannel7);
        return list;
      }
    }

    public static Dictionary<int, string> Regions
    {
      get
      {
        var list = new Dictionary<int, string>();
        // Two entries, keys 0 and 1.
        list.Add(0, ViewModelStrings.ActiLumeGeneralRegion1);
        list.Add(1, ViewModelStrings.ActiLumeGeneralRegion2);
        return list;
      }
    }

    public static Dictionary<int, string> FadeTimes
    {
      get
      {
        var list = new Dictionary<int, string>();
        // Sixteen entries with contiguous keys 0 to 15.
        list.Add(0, ViewModelStrings.ActiLumeGeneralFadeTime0);
        list.Add(1, ViewModelStrings.ActiLumeGeneralFadeTime1);
        list.Add(2, ViewModelStrings.ActiLumeGeneralFadeTime2);
        list.Add(3, ViewModelStrings.ActiLumeGeneralFadeTime3);
        list.Add(4, ViewModelStrings.ActiLumeGeneralFadeTime4);
        list.Add(5, ViewModelStrings.ActiLumeGeneralFadeTime5);
        list.Add(6, ViewModelStrings.ActiLumeGeneralFadeTime6);
        list.Add(7, ViewModelStrings.ActiLumeGeneralFadeTime7);
        list.Add(8, ViewModelStrings.ActiLumeGeneralFadeTime8);
        list.Add(9, ViewModelStrings.ActiLumeGeneralFadeTime9);
        list.Add(10, ViewModelStrings.ActiLumeGeneralFadeTime10);
        list.Add(11, ViewModelStrings.ActiLumeGeneralFadeTime11);
        list.Add(12, ViewModelStrings.ActiLumeGeneralFadeTime12);
        list.Add(13, ViewModelStrings.ActiLumeGeneralFadeTime13);
        list.Add(14, ViewModelStrings.ActiLumeGeneralFadeTime14);
        list.Add(15, ViewModelStrings.ActiLumeGeneralFadeTime15);

        return list;
      }
    }

    public static Dictionary<int, string> Modes
    {
      get
      {
        var list = new Dictionary<int, string>();

        // Unlike the other lists, keys run from 1 to 60 with no key 0; each label is the key
        // written with invariant culture, so key 7 shows "7" in every locale.
        for (var i = 1; i <= 60; i += 1)
        {
          list.Add(i, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        return list;
      }
    }

    public static Dictionary<int, string> OccupancyModes
    {
      get
      {
        var list = new Dictionary<int, string>();
        list.Add(0, ViewModelStrings.ActiLumeGeneralOccupancyAll);
        list.Add(1, ViewModelStrings.ActiLumeGeneralOccupancyRoomOnly);
        list.Add(2, ViewModelStrings.ActiLumeGeneralOccupancyZoneOnly);
        return list;
      }
    }

    public static int MinCalibratedSetpoint => 0;

    public static int MaxCalibratedSetpoint => 95;
  }
}
