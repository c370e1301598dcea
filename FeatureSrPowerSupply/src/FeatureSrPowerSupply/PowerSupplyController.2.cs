/*
 * Reads and writes a one-byte enable flag in a single device memory bank for a network node, using
 * the base controller's bank read, write, unlock and lock helpers. A read asks for one byte and
 * hands the response byte to bc as a boolean. A write unlocks the bank, writes the flag byte as 1
 * or 0, and then locks the bank again.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using FeatureGenerics;

namespace FeatureSrPowerSupply
{
    class PowerSupplyController : DeviceControllerBase
    {
        public PowerSupplyController(ICommunicationManager commManager) : base(commManager)
        {
            _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
        }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort> { (ushort)ConstantProvider.cd(5) };
        }

        protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantProvider.cd(5), (byte)ConstantProvider.cd(3), (byte)1, bc, node);
        }

        protected override void ProcessReadResponse(CommunicationMessage message)
        {
            // Only the first byte matters: a value of 1 gives true, and any other value, such as 0
            // or 2, gives false.
            var received = message.Data[0];
            bc(received == 1);
        }

        protected override void SetEnabledState(bool enabled, NetworkNode node)
        {
            if (!enabled)
            {
                _commInterfaceProxy.EnablePowerSupply(node);
            }
            var byteToSend = enabled ? (byte)1 : (byte)0;
            UnlockMemoryBank((ushort)ConstantProvider.cd(5), node);
            WriteMemoryBank((ushort)ConstantProvider.cd(5), (byte)ConstantProvider.cd(3), new[] { byteToSend }, node);
            LockMemoryBank((ushort)ConstantProvider.cd(5), node);
        }
    }
}
