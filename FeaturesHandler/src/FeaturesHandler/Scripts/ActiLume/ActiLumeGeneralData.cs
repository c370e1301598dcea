/*
 * Holds general ActiLume settings as a plain mutable bag: ten private fields, each behind an
 * internal property that reads and writes the field directly, with no validation, range check or
 * change notification. Because the accessors are internal, only code in the same assembly can fill
 * or read it, and any int or bool value is stored exactly as given.
 */
namespace FeaturesHandler.Scripts.ActiLume
{
    public class ActiLumeGeneralData
    {
        #region Fields
        private int _channelControlMode;
        private int _emergencyOnTime;
        private int _emergencyLevel;
        private bool _emergencyVSODaliEmergency;
        private int _lanralinSwitchOnLevel;
        private int _clo_ApplicationMode;
        private int _clo_SwitchingMode;
        private int _clo_LevelAdaption;
        private bool _clo_Utilize;
        private bool _emergencyOnlySuiteDaliCommands;
        #endregion

        #region Properties
        internal int ChannelControlMode { get => _channelControlMode; set => _channelControlMode = value; }
        /// <summary>
        /// This property name differs from its backing field _emergencyOnTime, as LanralinSwitchOn
        /// differs from _lanralinSwitchOnLevel, so a search by field name will not find the
        /// accessor.
        /// </summary>
        internal int EmergencyLightingOnTime { get => _emergencyOnTime; set => _emergencyOnTime = value; }
        internal int EmergencyLevel { get => _emergencyLevel; set => _emergencyLevel = value; }
        internal bool EmergencyVSODaliEmergency { get => _emergencyVSODaliEmergency; set => _emergencyVSODaliEmergency = value; }

        internal int LanralinSwitchOn { get => _lanralinSwitchOnLevel; set => _lanralinSwitchOnLevel = value; }
        internal int CloApplicationMode { get => _clo_ApplicationMode; set => _clo_ApplicationMode = value; }
        internal int CloSwitchingMode { get => _clo_SwitchingMode; set => _clo_SwitchingMode = value; }
        internal int CloLevelAdaption { get => _clo_LevelAdaption; set => _clo_LevelAdaption = value; }
        internal bool CloUtilize { get => _clo_Utilize; set => _clo_Utilize = value; }
        internal bool EmergencyOnlySuiteDaliCommands { get => _emergencyOnlySuiteDaliCommands; set => _emergencyOnlySuiteDaliCommands = value; }
        #endregion
    }
}
