/*
 * Extends AlternateDimmingController with a driver resistance and a beta value, each stored as a
 * 16-bit word high byte first: beta at bank address 28 and resistance at 29. The constructor
 * registers a two-column table under the Resistance feature. Refresh and save both clear that
 * table and then queue a read or a write action. Read replies fill one row, which is built from
 * both words.
 */
using System;
using System.Data;
using Utility;
using CommLayerInterface;
using NetworkLayout;
using FeatureGenerics;
using CommLayer;

namespace FeatureFenraraIndoor
{
    /// <summary>
    /// Adds reading and writing of the driver resistance and beta value
    /// </summary>
    internal class ResistanceSettingsController : AlternateDimmingController
    {
        internal ResistanceSettingsController(ICommunicationManager commManager)
            : base(commManager)
        {
            // The columns are added in resistance-then-beta order, and Rows.Add in the reply
            // handler relies on that order.
            DataTable dtFeatureData = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
            dtFeatureData.Columns.Add(Utility.Constants.DataColumnFenraraResistance, typeof(Int32));
            dtFeatureData.Columns.Add(Utility.Constants.DataColumnFenraraBetaValue, typeof(Int32));
            FeatureData.Add(FeatureSet.FenraraIndoor.Resistance, dtFeatureData);
        }

        internal void RefreshResistanceTable(NetworkNode node)
        {
            // Clearing first leaves the table empty until the resistance reply adds the new row.
            FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();
            QueueAction(
                new Action(
                    delegate
                    {
                        QueryIlluminationDriver(node);
                    }),
                        FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.Update, node);
        }

        internal void SaveResistanceSettings(Int32 resistance, Int32 betaValue, NetworkNode node)
        {
            // Each value must fit in one byte, 0-255. Out-of-range input throws before the table
            // is cleared or anything is queued.
            if (resistance < 0 || resistance > 255)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    "resistance", "(0-255)"));

            if (betaValue < 0 || betaValue > 255)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    "betaValue", "(0-255)"));
            FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();
            QueueAction(
                new Action(
                    delegate
                    {
                        StreamIlluminationDriver(resistance, betaValue, node);
                    }),
                        FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.Write, node);
        }

        private void QueryIlluminationDriver(NetworkNode node)
        {
            // Beta at 28 is requested before resistance at 29, because the reply for 29 builds the
            // row from the stored beta.
            ReadMemoryBank(Constants.MemoryBankFenrara, 28, 2,
                    FenraraIndoorIlluminationDriverReceived, node);

            ReadMemoryBank(Constants.MemoryBankFenrara, 29, 2,
                    FenraraIndoorIlluminationDriverReceived, node);
        }

        private void StreamIlluminationDriver(Int32 resistance, Int32 betaValue, NetworkNode node)
        {
            Byte[] resistanceByte = BitConverter.GetBytes(Convert.ToUInt16(resistance));
            Byte[] betaValueByte = BitConverter.GetBytes(Convert.ToUInt16(betaValue));

            // The bytes are reversed on every host. Example: resistance 200 is {0xC8, 0x00} on a
            // little-endian host, which is reversed to {0x00, 0xC8} and read back as (0x00 << 8) +
            // 0xC8 = 200.
            Array.Reverse(betaValueByte);
            Array.Reverse(resistanceByte);

            UnlockMemoryBank(Constants.MemoryBankFenrara, node);

            // These addresses match the reply handler: beta goes to 28 and resistance to 29.
            WriteMemoryBank(Constants.MemoryBankFenrara, 28, betaValueByte, node);
            WriteMemoryBank(Constants.MemoryBankFenrara, 29, resistanceByte, node);

            LockMemoryBank(Constants.MemoryBankFenrara, node);
        }

        private void FenraraIndoorIlluminationDriverReceived(CommunicationMessage message)
        {
            // Beta is stored until the resistance reply arrives. A row is added only on the
            // address-29 reply, so it uses whatever beta value was stored last.
            if (message.Addr == 28)
            {
                // Get the result of the read operation
                _betaValue = (message.Data[0] << 8) + message.Data[1];
            }
            else if (message.Addr == 29)
            {
                Int32 resistance = (message.Data[0] << 8) + message.Data[1];
                FeatureData[FeatureSet.FenraraIndoor.Resistance].Rows.Add(resistance, _betaValue);
            }
        }
    }
}
