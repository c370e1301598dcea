/*
 * Carries a version string with the Result; no parsing or validation happens here.
 */
using ZigbeeCommunicationModule;

internal class VersionNumberEventArgs : DeviceEventArgs {
    internal VersionNumberEventArgs(string version, Result commResult) : base(commResult) => this.Version = version;

    internal string Version {get; set;}
}
