/*
 * Reports a bank version built only from the content version read by the single-bank reader,
 * placed in the first slot with zero in the second.
 */
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using DeviceLayerInterface;
using CommLayerInterface.Devices.Sph2;
using Utility.Logging;
using Utility;
using CapabilitiesModule;

class FixedVersionReader : SingleBankReader
{
    internal FixedVersionReader(int memoryBankId, int memoryBankVersionMessageSubFunction) : base(memoryBankId, memoryBankVersionMessageSubFunction)
    { }

    internal override MemoryBankVersion BankVersion => new MemoryBankVersion(ContentVersion, 0);
}
