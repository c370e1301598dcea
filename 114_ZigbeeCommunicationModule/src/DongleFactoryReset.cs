using System;
using ZigbeeIoLib;

internal class DongleFactoryReset : DeviceBase {

    public event EventHandler<StringEventArgs> ResettedToFactory;

    // ========================================================================================

    public DongleFactoryReset() {}

    // ========================================================================================

    public void RaiseResettedToFactory() {
        // Raised with a fixed error code; nothing is sent if no handler is attached.
        ResettedToFactory?.Invoke(this, new StringEventArgs((Error)ConstantProvider.yj(4)));
    }
}
