using System;
using System.Data;
using System.Linq;

using System.Text;
using Utility;
using CommLayerInterface;
using DeviceLayerInterface;
using CommLayer;
using NetworkLayout;
using FeatureGenerics;

/// <summary>
/// Contains methods which are used to read/write resistance and beta values
/// </summary>
class ResistanceFeature : LevelDimmerB
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager"></param>
    internal ResistanceFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // The table holds one row per completed read, beta first, then resistance; it is
        // registered under the Resistance key, which RefreshResistance and SetResistance clear.
        var resistanceData = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        resistanceData.Columns.Add(FeatureSet.FenraraIndoor.Beta, typeof(int));
        resistanceData.Columns.Add(FeatureSet.FenraraIndoor.Resistance, typeof(int));
        FeatureData.Add(FeatureSet.FenraraIndoor.Resistance, resistanceData);
    }

    /// <summary>
    /// This function reads resistance and beta values 
    /// </summary>
    /// <param name="node"></param>
    internal void RefreshResistance(NetworkNode node)
    {
        base.FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();

        // The beta word is read before the resistance word, so the beta kept from the first reply
        // is paired with the resistance from the second reply in one row.
        QueueAction(() =>
        {
            // Read
            ReadMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(33), 2, (message) =>
            {
                this.ReadResistanceAndBeta(message);
            }, node);
            ReadMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(34), 2, (message) =>
            {
                this.ReadResistanceAndBeta(message);
            }, node);
        }, FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.ReadError, node);
    }

    /// <summary>
    /// This function sets resistance and beta values 
    /// </summary>
    /// <param name="resistance">Resistance value</param>
    /// <param name="betaValue">Beta value</param>
    /// <param name="node"></param>
    internal void SetResistance(int resistance, int betaValue, NetworkNode node)
    {
        // Both values are checked before anything is queued, so an out-of-range argument throws
        // without clearing the table or touching the device.
        if (resistance < 0 || resistance > ConstantProvider.tb(12))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.FenraraIndoor.Resistance, FeatureSet.FenraraIndoor.Beta));
        else if (betaValue < 0 || betaValue > ConstantProvider.tb(12))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.FenraraIndoor.Beta, FeatureSet.FenraraIndoor.Resistance));

        // Reset the resistance and beta data
        base.FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();

        // Write the new resistance and beta values
        QueueAction(() =>
        {
            // Both words sit at the same offset and the bank is unlocked once around both writes;
            // the lock at the end must stay after the last write.
            ushort memoryOffset = (ushort)ConstantProvider.tb(31);
                //Write the beta value 
                byte[] data = BitConverter.GetBytes(Convert.ToUInt16(betaValue));
                // Write the MSB first, LSB next
                Array.Reverse(data);

            // Convert.ToUInt16 throws on values outside 0..65535, and the range check above is
            // meant to keep values inside that span.
            byte[] resistance_ = BitConverter.GetBytes(Convert.ToUInt16(resistance));
                
            //Write to Beta
            UnlockMemoryBank(memoryOffset, node);
            WriteMemoryBank(memoryOffset, (byte)ConstantProvider.tb(33), data, node);
            

                //Write to Resistance
            // Write the MSB first, LSB next
            Array.Reverse(resistance_);
            // After Array.Reverse the bytes go out big-endian on a little-endian host, e.g. 1000
            // (0x03E8) is sent as 0x03, 0x E8.
            WriteMemoryBank(
                    memoryOffset,
                    (byte)ConstantProvider.tb(34),
                    resistance_,
                    node);

            LockMemoryBank(memoryOffset, node);
        }, FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.WriteError, node);
    }

    /// <summary>
    /// Get the resistance and beta values from message data
    /// </summary>
    /// <param name="message"></param>
    private void ReadResistanceAndBeta(CommunicationMessage message)
    {
        var wordNum = message.Addr;
        if (wordNum == ConstantProvider.tb(33))
        {
            // Beta is only stored here, not added as a row; it waits for the resistance reply. A
            // resistance reply without an earlier beta reply pairs with whatever beta was kept
            // last.
            _betaValue = message.Data[0] << 8 | message.Data[1];
        }
        else if (message.Addr == ConstantProvider.tb(34))
        {
            // The first data byte is the high byte, e.g. 0x03, 0xE8 gives 1000.
            int resistance = message.Data[0] << 8 | message.Data[1];
            base.FeatureData[FeatureSet.FenraraIndoor.Resistance].Rows.Add(this._betaValue, resistance);
        }
    }

}
