/*
 * Derives from plain EventArgs rather than DeviceEventArgs, so it carries no Result, only a 64-bit
 * IEEE address.
 */
using System;

internal class ButtonEventArgs : EventArgs {

    // ========================================================================================

    internal ButtonEventArgs(ulong ieeeAddress) => this.IeeeAddress = ieeeAddress;

    // ========================================================================================

    internal ulong IeeeAddress {get; set;}
}
