/// <summary>
/// Mutable description of one network device: a 64-bit IEEE address, PAN id, DeviceCategory, name,
/// version string and an inter-PAN scan flag. The constructor sets all six through their properties
/// without checks, so null strings pass through unchanged. AreaScanEventArgs delivers lists of
/// these, and ControlAreaNode2 pairs one with a room profile.
/// </summary>
internal class ZigbeeNode {
    private ulong ieeeAddress;
    private ulong panId;
    private DeviceCategory type;
    private string name;
    private string version;
    private bool interPanScanResult;

    internal ZigbeeNode(ulong ieeeAddress, ulong panId, DeviceCategory type, string name, string version, bool interPanScanResult) {

        this.IeeeAddress = ieeeAddress;
        this.PanId = panId;
        this.DeviceType = type;
        this.Name = name;
        this.Version = version;
        this.InterPanScanResult = interPanScanResult;
    }

    // ========================================================================================

    internal ulong IeeeAddress { get => this.ieeeAddress; set => this.ieeeAddress = value; }

    internal ulong PanId { get => this.panId; set => this.panId = value; }

    internal DeviceCategory DeviceType { get => this.type; set => this.type = value; }

    internal string Name { get => this.name; set => this.name = value; }

    internal string Version { get => this.version; set => this.version = value; }

    internal bool InterPanScanResult { get => this.interPanScanResult; set => this.interPanScanResult = value; }
}
