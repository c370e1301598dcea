using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;

/// <summary>
/// Base for the scripts that read and write the field task tuning value; subclasses do the
/// transfer itself and hand the value read to <c>StoreTuningValue</c>.
/// </summary>
internal abstract class MemoryBankTask : FeatureScript
{
    /// <summary>
    /// Item name of the tuning value: the name of the view model's parameter.
    /// </summary>
    internal const string TuningValue = "FieldTaskTuningValue";

    protected MemoryBankTask(ICommunicationManager commManager) : base(commManager)
    {
        // Registered under the item name so GetData finds it; one int column.
        var tuningData = new DataTable(TuningValue);
        tuningData.Columns.Add(TuningValue, typeof(int));
        FeatureData.Add(TuningValue, tuningData);
    }

    /// <summary>
    /// Reads the tuning value from the node.
    /// </summary>
    protected abstract void ReadTuningValue(NetworkNode node);

    protected abstract void WriteTuningValue(int fieldTaskTuningValue, NetworkNode node);

    /// <summary>
    /// Takes the value out of the read reply.
    /// </summary>
    protected abstract void HandleReadResponse(CommunicationMessage message);

    internal void QueueRead(NetworkNode node)
    {
        // Emptied before queuing so a stale row from an earlier read is not taken as Rows[0].
        FeatureData[TuningValue].Clear();
        QueueAction(() => ReadTuningValue(node), TuningValue, ReadWriteStatus.Read, node);
    }

    internal void QueueWrite(int fieldTaskTuningValue, NetworkNode node)
    {
        QueueAction(() => WriteTuningValue(fieldTaskTuningValue, node), TuningValue, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Stores the tuning value read.
    /// </summary>
    protected void StoreTuningValue(int fieldTaskTuningValue)
    {
        FeatureData[TuningValue].Rows.Add(fieldTaskTuningValue);
    }
}
