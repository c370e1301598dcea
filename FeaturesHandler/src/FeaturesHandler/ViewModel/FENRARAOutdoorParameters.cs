/*
 * String keys naming the outdoor feature's parameters; FENRARAOutdoorSchedule keys its parameter
 * dictionary by TempStartDim, TempStopDim and DimLevel.
 */
namespace FeaturesHandler.ViewModel
{
  public static class FENRARAOutdoorParameters
  {
    public static string SelectedResistance => "SelectedResistance";

    public static string TempStartDim => "TempStartDim";

    public static string TempStopDim => "TempStopDim";

    public static string Schedule => "Schedule";

    public static string DimLevel => "DimLevel";
  }
}
