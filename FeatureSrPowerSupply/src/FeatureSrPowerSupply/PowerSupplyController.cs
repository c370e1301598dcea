using System;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayer.Arinc.InterfaceProxy;
using DeviceLayer.Arinc.RfidSr;
using DeviceLayerInterface;
using System.Collections.Generic;
using System.Linq;

using Logger;

using DeviceLayer.Arinc.RfidSr.MemoryMapping;
using Utility.Modules;
using DeviceCommunication.Exceptions;

using DeviceLayer;

using DeviceLayer.Arinc;using NetworkLayout;

namespace FeatureSrPowerSupply
{
    class PowerSupplyController : MemoryBankAccess
    {
        public PowerSupplyController(ICommunicationManager commManager) : base(commManager)
        {
            _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
        }

        /// <summary>
        /// Specify the used memory bank
        /// </summary>
        /// <returns></returns>
        public override List<ushort> UsedMemoryBanks()
        {
            // Only the User bank is used, both for reading the state and for unlocking, writing
            // and relocking.
            return new List<ushort>() { (ushort)MemoryBankSr.User };
        }

        /// <summary>
        /// Executes reading module memory bank blocks to get current state
        /// </summary>
        /// <param name="node">Network node</param>
        protected override void ReadOutputEnableStateSr(NetworkNode node)
        {
            // The bit start position is passed as the read offset, and the result goes to
            // OutputEnableStateSrReadCallback.
            ReadMemoryBank(
                (ushort)MemoryBankSr.User,
                User.OutputEnableByteSr.ByteAddress, 
                User.OutputEnableByteSr.OutputEnableBits.Start, 
                new Action<CommunicationMessage>(OutputEnableStateSrReadCallback), 
                node);
        }

        /// <summary>
        /// Executes when a memory block is read 
        /// </summary>
        /// <param name="message">Message received</param>
        protected override void HandleReadResponse(CommunicationMessage message)
        {
            /* Get the byte from the requested position */
            byte byteValue = message.Data[PayloadPositionBankByte];
            /* Translate the output enable state */
            outputEnableStateChangedCallback(byteValue == OutputEnabledValue);
        }

        /// <summary>
        /// Executes the power supply output state
        /// </summary>
        /// <param name="enabled">Flag to specify power supply is going to be enabled or disabled</param>
        /// <param name="node">Network node on which this action is going to be executed</param>
        protected override void ApplyPowerState(bool enabled, NetworkNode node)
        {
            bool on = enabled;

            // The module is powered only when switching on; switching off leaves module power as
            // it is and only writes the memory byte.
            if (on)
            {
                _commInterfaceProxy.EnablePowerSupply(node);
            }

            // Enabling writes the Start value of OutputEnableBits into the byte and disabling
            // writes the End value; only the low byte of either value is stored.
            var outputEnableValueInMemory = enabled ? User.OutputEnableByteSr.OutputEnableBits.Start : User.OutputEnableByteSr.OutputEnableBits.End;

            // The bank is unlocked before the write and relocked after it, so the write lands
            // between the two; the shown code checks no result from either step.
            UnlockMemoryBank((ushort)MemoryBankSr.User, node);

            /* Set output state */
            WriteMemoryBank(
                (ushort)MemoryBankSr.User,
                User.OutputEnableByteSr.ByteAddress,
                new byte[1] { (byte)outputEnableValueInMemory }, node);

            LockMemoryBank((ushort)MemoryBankSr.User, node);
        }
    }
}
