using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Base for the scripts that start an LPT run and read its state back; subclasses do the transfer
/// itself and add each reply as a row of the Lpt values table.
/// </summary>
internal abstract class MemoryBankAccessBase : FeatureScript
{
    /// <summary>
    /// Columns of the Lpt values table, in the order of the reply's bytes: execution state, test
    /// id, test result (the names of the view model's parameters).
    /// </summary>
    internal static readonly string[] Columns = { "ExecutionState", "TestId", "TestResult" };

    protected MemoryBankAccessBase(ICommunicationManager commManager) : base(commManager)
    {
        // Registered under the item name so GetData finds it; one byte column per value.
        var values = new DataTable(FeatureSet.Lpt.Values);
        foreach (string column in Columns)
        {
            values.Columns.Add(column, typeof(byte));
        }

        FeatureData.Add(FeatureSet.Lpt.Values, values);
    }

    protected abstract void InitiateExecution(NetworkNode node);

    protected abstract void WriteTestState(byte executionState, byte testId, NetworkNode node);

    protected abstract void AppendLptRow(CommunicationMessage message);

    internal void QueueRead(NetworkNode node)
    {
        // Emptied before queuing so a stale row from an earlier read is not taken as Rows[0].
        FeatureData[FeatureSet.Lpt.Values].Clear();
        QueueAction(() => InitiateExecution(node), FeatureSet.Lpt.Values, ReadWriteStatus.Read, node);
    }

    internal void QueueWrite(byte executionState, byte testId, NetworkNode node)
    {
        QueueAction(() => WriteTestState(executionState, testId, node), FeatureSet.Lpt.Values, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Reply of the read.
    /// </summary>
    protected void WaitForMemoryBankReadCompletion(CommunicationMessage message)
    {
        AppendLptRow(message);
    }
}
