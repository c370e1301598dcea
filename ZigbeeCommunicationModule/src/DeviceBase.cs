using System;
using ZigbeeIoLib;

/// <summary>
/// A way of resetting the dongle after the port is opened; DongleResetStrategyFactory picks one
/// by the dongle's firmware version. DeviceStateChanged reports the dongle's state after the reset.
/// </summary>
internal abstract class DeviceBase
{
    public abstract event EventHandler<StringEventArgs> DeviceStateChanged;

    public abstract void ResetDongle();
}
