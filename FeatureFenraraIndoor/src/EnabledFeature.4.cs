using System.Data;

using Utility;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;

/// <summary>
/// Contains methods which are used to read/write Enabled/Disabled state of Fenrara tag
/// </summary>
class EnabledFeature : ResistanceFeature
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager"></param>
    internal EnabledFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // This table is registered under the Enabled key, separate from the resistance table built
        // by the base constructor.
        var fenraraData = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        fenraraData.Columns.Add(FeatureSet.FenraraIndoor.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.FenraraIndoor.Enabled, fenraraData);

    }

    /// <summary>
    /// Reads the enabled state of the fenrara tag and sets status using feature data
    /// </summary>
    /// <param name="node"></param>
    internal void RefreshEnabled(NetworkNode node)
    {
        // Clear the Feature Data Table
        base.FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        // The flag is a single byte, so one read adds at most one row per refresh.
        QueueAction(() =>
        {
            // Read
            ReadMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(35), 1, (message) =>
            {
                this.GetFenraraValues(message);
            }, node);
        }, FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.ReadError, node);
    }

    /// <summary>
    /// Writes the enabled state of the fenrara tag
    /// </summary>
    /// <param name="enabled"></param>
    /// <param name="node"></param>
    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        // Clear the Feature Data Table
        base.FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        QueueAction(() =>
        {
            ushort memoryOffset = (ushort)ConstantProvider.tb(31);

            // True is written as 1 and false as 0; the read side treats only 1 as enabled.
            byte[] bytesToWrite = new byte[] { (byte)(enabled ? 1 : 0) };

            // The write is enclosed by unlock and lock; the lock must stay after the write.
            this.UnlockMemoryBank(memoryOffset, node);

            this.WriteMemoryBank(memoryOffset, (byte)ConstantProvider.tb(35), bytesToWrite, node);

            this.LockMemoryBank(memoryOffset, node);

        }, FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.WriteError, node);
    }
    /// <summary>
    /// use to read fenrara tag and update flag accordingly
    /// </summary>
    /// <param name="message"></param>
    private void GetFenraraValues(CommunicationMessage message)
    {
        // Any byte value other than 1, including 0 and 0xFF, reads as disabled.
        bool enabled = (message.Data[0] == 1);
        base.FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Add(enabled);
    }

}
