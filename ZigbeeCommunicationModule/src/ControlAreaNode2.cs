/// <summary>
/// Links one ZigbeeNode to the ControlAreaProfile2 it belongs to; both references stay mutable, and
/// ControlAreaQueryEventArgs carries lists of these pairs.
/// </summary>
internal class ControlAreaNode2 {

    private ZigbeeNode userDevice;
    private ControlAreaProfile2 room;

    internal ControlAreaNode2(ZigbeeNode dev, ControlAreaProfile2 room) {

        this.userDevice = dev;
        this.room = room;
    }

    internal ZigbeeNode Device { get => this.userDevice; set => this.userDevice = value; }
    
    internal ControlAreaProfile2 Room { get => this.room; set => this.room = value; }
}
