/*
 * Adapts an IDeviceProperties object to DeviceBase, relaying the result of a factory reset as
 * DeviceStateChanged through a handler that is attached for that one reset.
 */
using System;
using ZigbeeIoLib;

class WrappingDeviceConfiguration : DeviceBase
{
    private readonly IDeviceProperties _deviceProperties;

    internal WrappingDeviceConfiguration(IDeviceProperties deviceProperties)
    {
        _deviceProperties = deviceProperties;
    }

    public override event EventHandler<StringEventArgs> DeviceStateChanged;

    public override void ResetDongle()
    {
        // Subscribing before the call also catches a result raised synchronously inside
        // ResetToFactoryNew.
        _deviceProperties.ResetToFactoryResult += _deviceProperties_ResetToFactoryNew;
        _deviceProperties.ResetToFactoryNew();
    }

    void _deviceProperties_ResetToFactoryNew(object sender, StringEventArgs stringEventArgs)
    {
        // Detaching first means each subscription relays one result only.
        _deviceProperties.ResetToFactoryResult -= _deviceProperties_ResetToFactoryNew;
        DeviceStateChanged?.Invoke(this, stringEventArgs);
    }

}
