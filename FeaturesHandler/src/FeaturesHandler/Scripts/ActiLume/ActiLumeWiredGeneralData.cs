/*
 * Holds general settings for the wired ActiLume variant as eleven private fields behind internal
 * read/write properties that pass values through unchanged. Several names overlap
 * ActiLumeGeneralData (ChannelControlMode, EmergencyLightingOnTime, EmergencyLevel,
 * EmergencyVSODaliEmergency), but the two classes share no base type, so values must be copied
 * between them explicitly.
 */
namespace FeaturesHandler.Scripts.ActiLume
{
    public class ActiLumeWiredGeneralData
    {
        #region Fields
        private int _channelControlMode;
        private int _confcode;
        private int _occupancy;
        private int _floorOn;
        private int _switchOnLevel;
        private bool _us;
        private bool _utilize;
        private int _emergencyOnTime;
        private int _emergencyLevel;
        private bool _temtest;
        private bool _emergencyVSODaliEmergency;
        #endregion

        #region Properties
        internal int ChannelControlMode { get => _channelControlMode; set => _channelControlMode = value; }
        internal int Confcode { get => _confcode; set => _confcode = value; }
        internal int Occupancy { get => _occupancy; set => _occupancy = value; }
        internal int FloorOn { get => _floorOn; set => _floorOn = value; }
        internal int SwitchOnLevel { get => _switchOnLevel; set => _switchOnLevel = value; }
        internal bool Us { get => _us; set => _us = value; }
        internal bool Utilize { get => _utilize; set => _utilize = value; }
        /// <summary>
        /// Exposes _emergencyOnTime under the longer name EmergencyLightingOnTime, matching the
        /// property name used in ActiLumeGeneralData.
        /// </summary>
        internal int EmergencyLightingOnTime { get => _emergencyOnTime; set => _emergencyOnTime = value; }
        internal int EmergencyLevel { get => _emergencyLevel; set => _emergencyLevel = value; }
        internal bool Temtest { get => _temtest; set => _temtest = value; }
        internal bool EmergencyVSODaliEmergency { get => _emergencyVSODaliEmergency; set => _emergencyVSODaliEmergency = value; }
        #endregion
    }
}
