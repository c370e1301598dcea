using System;

namespace ZigbeeIoLib
{
    /// <summary>
    /// The three group ids of a control area: the area itself, its heartbeat group and its
    /// configuration group. Two profiles are equal when the three ids are.
    /// </summary>
    [Serializable]
    public class ControlAreaProfile
    {
        public ControlAreaProfile()
        {
        }

        public ControlAreaProfile(ushort controlAreaGroupId, ushort heartbeatGroupId, ushort configurationGroupId)
        {
            ControlAreaGroupId = controlAreaGroupId;
            HeartbeatGroupId = heartbeatGroupId;
            ConfigurationGroupId = configurationGroupId;
        }

        public ushort ControlAreaGroupId { get; set; }

        public ushort HeartbeatGroupId { get; set; }

        public ushort ConfigurationGroupId { get; set; }

        public override bool Equals(object obj)
        {
            ControlAreaProfile other = obj as ControlAreaProfile;
            return other != null && ControlAreaGroupId == other.ControlAreaGroupId &&
                   HeartbeatGroupId == other.HeartbeatGroupId && ConfigurationGroupId == other.ConfigurationGroupId;
        }

        public override int GetHashCode()
        {
            return ControlAreaGroupId ^ (HeartbeatGroupId << 8) ^ (ConfigurationGroupId << 16);
        }
    }

    /// <summary>
    /// Which control zone id of a node is meant (commissioning attribute 0x4050 or 0x4040);
    /// Unknown is refused.
    /// </summary>
    public enum ControlZoneKind
    {
        MultiwayControlZone,
        OccupancyControlZone,
        Unknown
    }
}
