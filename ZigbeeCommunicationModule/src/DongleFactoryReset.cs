/*
 * DeviceBase variant whose ResetDongle only raises DeviceStateChanged with an Error taken from
 * ConstantProvider.yj(4); if nothing is subscribed, the null-conditional call does nothing.
 */
using System;
using ZigbeeIoLib;

internal class DongleFactoryReset : DeviceBase {

    public override event EventHandler<StringEventArgs> DeviceStateChanged;

    // ========================================================================================

    public DongleFactoryReset() {}

    // ========================================================================================

    public override void ResetDongle() {
        DeviceStateChanged?.Invoke(this, new StringEventArgs((Error)ConstantProvider.yj(4)));
    }
}
