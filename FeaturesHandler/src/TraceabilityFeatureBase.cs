/*
 * Abstract contract for traceability features: a timestamp search that sets DeterminedRecordIndex
 * and a record read that fills RecordData, both run against a given network node.
 */
using CommLayer;
using FeatureGenerics.Scripts;
using FeaturesHandler.Scripts.Traceability;
using NetworkLayout;

internal abstract class TraceabilityFeatureBase : FeatureScript
{
    internal abstract int? DeterminedRecordIndex { get; }

    internal abstract TraceabilityRecordData RecordData { get; }

    internal abstract void SearchRecords(int timeStamp, bool reversedSearch, NetworkNode node);

    internal abstract void ReadRecord(int recordIndex, NetworkNode node);

    internal TraceabilityFeatureBase(ICommunicationManager commManager) : base(commManager)
    {

    }
}
