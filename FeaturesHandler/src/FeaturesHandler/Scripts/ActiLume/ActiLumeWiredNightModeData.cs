/*
 * Stores a wired ActiLume night-mode level with start and end times as plain ints, unchecked, so
 * StartTime may exceed EndTime.
 */
namespace FeaturesHandler.Scripts.ActiLume
{
    public class ActiLumeWiredNightModeData
    {
        #region Fields
        private int _level;
        private int _startTime;
        private int _endTime;
        #endregion

        #region Properties
        internal int Level { get => _level; set => _level = value; }
        internal int StartTime { get => _startTime; set => _startTime = value; }
        internal int EndTime { get => _endTime; set => _endTime = value; }
        #endregion
    }
}
