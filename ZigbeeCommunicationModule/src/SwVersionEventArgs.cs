/*
 * Carries a software version string, exposed as Value, with the Result.
 */
using ZigbeeCommunicationModule;

internal class SwVersionEventArgs : DeviceEventArgs {
    internal SwVersionEventArgs(string value, Result commResult) : base(commResult) => this.Value = value;

    internal string Value {get; set;}
}
