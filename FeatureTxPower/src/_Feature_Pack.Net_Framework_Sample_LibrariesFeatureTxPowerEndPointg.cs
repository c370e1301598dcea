using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using FeatureGenerics;
using Utility;

    /// <summary>
    /// Handles the memory bank holding the transmit power setting.
    /// </summary>
    internal class MemoryBankHandler : BankCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryBankHandler"/> class.
        /// </summary>
        public MemoryBankHandler(ICommunicationManager commManager)
            : base(commManager) { }

        /// <summary>
        /// Returns the list of memory banks this feature uses.
        /// </summary>
        /// <returns></returns>
        public override List<ushort> UsedMemoryBanks( )
        {
            return new List<ushort> {0xD001};
        }

        protected override void ReadDataFromDevice( NetworkNode node )
        {
            // Reads one byte at offset 0 of bank 0xD001.
            ReadMemoryBank(0xD001,0x00,0x01,AppendTxPowerRow,node);
        }

        protected override void WriteProtectedBank( byte[] values, NetworkNode node )
        {
            // The bank must be unlocked before the write and locked again after it, so the
            // protected area is left locked once the value is stored.
            UnlockMemoryBank(0xD001, node);

            WriteMemoryBank(0xD001,0x00,values,node);

            LockMemoryBank(0xD001, node);
        }

        protected override void AppendTxPowerRow( CommunicationMessage message )
        {
            // The byte is cast to sbyte so values of 0x80 and above read as negative power levels,
            // e.g. 0xFE becomes -2.
            FeatureData[FeatureSet.TxPower.TxPower].Rows.Add((sbyte)message.Data[0]);
        }
    }
