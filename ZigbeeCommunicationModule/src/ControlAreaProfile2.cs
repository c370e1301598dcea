/// <summary>
/// Holds three 16-bit ids: room, heartbeat and configuration. One constructor takes all three. The
/// parameterless one fills the room id from ConstantProvider.yj(0), the heartbeat id from
/// ConstantProvider.yj(2) and the configuration id from ConstantProvider.yj(1). Every property is a
/// plain get/set over its field, so instances are mutable and are shared by reference through the
/// event args and ControlAreaNode2 objects that hold them.
/// </summary>
internal class ControlAreaProfile2 {

    private ushort roomId;
    private ushort heartBeatId;
    private ushort configurationId;

    // ========================================================================================

    internal ControlAreaProfile2(ushort roomId, ushort heartBeatId, ushort configurationId) {

        this.RoomId = roomId;
        this.HeartBeatId = heartBeatId;
        this.ConfigurationId = configurationId;
    }

    // ========================================================================================

    internal ControlAreaProfile2() {

        RoomId = (ushort)ConstantProvider.yj(0);
        HeartBeatId = (ushort)ConstantProvider.yj(2);
        ConfigurationId = (ushort)ConstantProvider.yj(1);
    }

    // ========================================================================================

    internal ushort RoomId { get {return this.roomId;} set {this.roomId = value;} }

    internal ushort ConfigurationId { get {return this.configurationId;} set {this.configurationId = value;} }

    internal ushort HeartBeatId { get {return this.heartBeatId;} set {this.heartBeatId = value;} }
}
