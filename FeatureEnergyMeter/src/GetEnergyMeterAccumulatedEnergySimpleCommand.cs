/*
 * Declares a command that adds only a constructor to MemoryBankDeviceBase.
 */
using CommLayer;

internal class GetEnergyMeterAccumulatedEnergySimpleCommand : MemoryBankDeviceBase
{
    public GetEnergyMeterAccumulatedEnergySimpleCommand(ICommunicationManager commManager) : base(commManager)
    { }
}
