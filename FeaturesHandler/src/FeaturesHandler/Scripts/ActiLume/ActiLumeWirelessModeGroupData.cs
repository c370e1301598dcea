/*
 * Holds a single StepTime value for a wireless ActiLume mode group, stored and returned unchanged.
 */
namespace FeaturesHandler.Scripts.ActiLume
{
    public class ActiLumeWirelessModeGroupData
    {
        #region Fields
        private int _stepTime;
        #endregion

        #region Properties
        internal int StepTime { get => _stepTime; set => _stepTime = value; }
        #endregion
    }
}
