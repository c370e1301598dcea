/*
 * Reads and writes a one-byte transmit-power value at address 3 of memory bank 4 through the base
 * accessor's bank calls. Writes wrap the bank write in unlock and lock steps, and received data is
 * stored as a signed value in the feature table.
 */
using System;
using System.Collections.Generic;


using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using Utility;
using DeviceLayerInterface;
using NetworkLayout;
namespace FeatureTxPower
{
    internal class TxPowerMemoryAccess : MemoryBankAccessor
    {
        private const ushort TxPowerBank = 4;
        private const byte TxPowerAddress = 3;
        private const byte TxPowerLength = 1;

        public TxPowerMemoryAccess(CommLayer.ICommunicationManager commManager) : base(commManager) {
        }

        public override List<ushort> UsedMemoryBanks() => new List<ushort> { TxPowerBank };



        #region Communication
        protected override void ReadRun(NetworkNode node)
        {

            base.ReadMemoryBank(TxPowerBank, TxPowerAddress, TxPowerLength, new Action<CommunicationMessage>(HandleReceivedMessage), node);

        }
        protected override void WriteRun(byte[] values, NetworkNode node)
        {

            // The bank is unlocked before writing and relocked after it, so it ends locked; the
            // length of values is not checked against TxPowerLength here.
            base.UnlockMemoryBank(TxPowerBank, node);

            base.WriteMemoryBank(TxPowerBank, TxPowerAddress, values, node);
            base.LockMemoryBank(TxPowerBank, node);
        }

        protected override void InterpretReceivedFeatureCore(CommunicationMessage message)
        {
            // The sbyte cast reads the byte as signed, so a received 246 is stored as -10.
            FeatureData[Utility.FeatureSet.TxPower.TxPower].Rows.Add(new object[] { (sbyte)message.Data[0] });
        }
        #endregion
    }
}
