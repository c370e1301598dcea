/*
 * Base payload that holds the operation's Result; subclasses add their own data on top of it.
 */
using System;
using ZigbeeCommunicationModule;

internal class DeviceEventArgs : EventArgs {
    internal DeviceEventArgs(Result commResult) => this.Result = commResult;

    internal Result Result {get; set;}
}
