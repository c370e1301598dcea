/*
 * Lists resistance choices with explicit integer values 0, 1 and 2.
 */
namespace FeaturesHandler.ViewModel
{
    public enum Resistance
    {
        NTC1_10K = 0,
        NTC2_15K = 1,
        ZentevikLedLightEngines = 2,
    }
}
