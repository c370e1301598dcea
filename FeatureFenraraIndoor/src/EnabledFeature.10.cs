using System.Data;
using CommLayerInterface;
using CommLayerInterface.Common.MessageConstants;
using NetworkLayout;
using Utility;

/// <summary>
/// Fenrara indoor enable feature
/// </summary>
internal class EnabledFeature : ResistanceFeature
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EnabledFeature"/> class.
    /// </summary>
    /// <param name="commManager">A refernce to the communication manager</param>
    internal EnabledFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // The table shares the feature's table name but is stored under the Enabled key. The two
        // tables sit side by side in FeatureData without clashing.
        DataTable feature = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        feature.Columns.Add(FeatureSet.FenraraIndoor.Enabled, typeof(bool));
        this.FeatureData.Add(FeatureSet.FenraraIndoor.Enabled, feature);
    }

    /// <summary>
    /// Reads the indoor fenrara feature on the tag
    /// </summary>
    /// <param name="node">Tag to read from</param>
    internal void RequestEnabled(NetworkNode node)
    {
         // start accumulation from zero
        this.FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        // The enabled flag is read from a single byte in the same bank as the calibration
        // registers.
        this.QueueAction(() => this.ReadIndoor(node), FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Enables the Fenrara indoor feature
    /// </summary>
    /// <param name="enabled">true to turn on Indoor fenrara feature and false to turn it off</param>
    /// <param name="node">Tag to write the setting to</param>
    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        // start accumulation from zero
        this.FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        // The value is captured now and written when the queue reaches this node. The table is
        // cleared so that no stale read result remains.
        this.QueueAction(() => this.IndoormtpWrite(enabled, node), FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Reads the indoor fenrara feature from the tag
    /// </summary>
    /// <param name="node">Node to use</param>
    private void ReadIndoor(NetworkNode node)
    {
        // One byte is read, and ReadMemory turns it back into a bool.
        this.ReadMemoryBank((ushort)FeatureSet.FenraraIndoor.Bank1, (byte)FeatureSet.FenraraIndoor.AccessInt, (byte)Status.Bytes.One, this.ReadMemory, node);
    }

    /// <summary>
    /// Writes the indoor fenrara feature setting to the tag
    /// </summary>
    /// <param name="enabled">Enabling the indoor fenrara feature</param>
    /// <param name="node">Node to write the data to</param>
    private void IndoormtpWrite(bool enabled, NetworkNode node)
    {
        // The tag stores the flag as a single byte, 1 for on and 0 for off.
        byte[] enableData = new byte[1];
        enableData[0] = (byte)(enabled ? 1 : 0);

        // unlocking the required memory banks
        this.UnlockMemoryBank((ushort)FeatureSet.FenraraIndoor.Bank1, node);

        // write indoor fenrara feature
        this.WriteMemoryBank((ushort)FeatureSet.FenraraIndoor.Bank1, (byte)FeatureSet.FenraraIndoor.AccessInt, enableData, node);

        // locking user banks
        this.LockMemoryBank((ushort)FeatureSet.FenraraIndoor.Bank1, node);
    }

    /// <summary>
    /// Called when features memory locations have been read
    /// </summary>
    /// <param name="message">Communication message</param>
    private void ReadMemory(CommunicationMessage message)
    {
        // Only the exact value 1 counts as enabled, so any other byte value reads back as off.
        bool fenraraEnabled = (message.Data[0] == 1);

        // adding the data to the data table
        this.FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Add(fenraraEnabled);
    }
}
