/*
 * Base for scripts that read and write the three DiiA luminaire maintenance values of a network
 * node. The constructor registers one single-column DataTable per value in FeatureData.
 * RequestNode empties those tables and queues a read, and RequestWrite queues a write of raw
 * bytes. Subclasses do the work in OnNodeRequested, OnWriteRequested and OnMessageReceived.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using FeatureSet = Utility.FeatureSet;

internal abstract class MaintenanceScript : FeatureScript
{
    protected MaintenanceScript(ICommunicationManager commManager)
        : base(commManager)
    {
        System.Data.DataTable table_of_last_mediaUsefulLifeOfLuminaire;
        System.Data.DataTable table_of_last_internalControlGearReferenceTemperature;
        // Each table, its only column and its FeatureData entry share one FeatureSet key. Go by
        // the key passed in, not by the local variable name, to tell which value a table holds.
        var table_of_last_medianUsefulLightSourceStarts = new System.Data.DataTable(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire);
        table_of_last_medianUsefulLightSourceStarts.Columns.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire, typeof(byte));
        FeatureData.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire, table_of_last_medianUsefulLightSourceStarts);

        table_of_last_internalControlGearReferenceTemperature = new System.Data.DataTable(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature);
        table_of_last_internalControlGearReferenceTemperature.Columns.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature, typeof(byte));
        FeatureData.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature, table_of_last_internalControlGearReferenceTemperature);

        table_of_last_mediaUsefulLifeOfLuminaire = new System.Data.DataTable(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts);
        // The starts column uses ushort, the same type as the starts Parameter in the view model.
        table_of_last_mediaUsefulLifeOfLuminaire.Columns.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts, typeof(ushort));
        FeatureData.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts, table_of_last_mediaUsefulLifeOfLuminaire);
    }

    protected abstract void OnNodeRequested(NetworkNode node);

    /// <summary>
    /// values is the array given to RequestWrite, captured by reference in the queued lambda.
    /// Changes made to that array before the action runs are therefore seen here.
    /// </summary>
    protected abstract void OnWriteRequested(byte[] values, NetworkNode node);

    protected abstract void OnMessageReceived(CommunicationMessage message);

    /// <summary>
    /// Clearing the tables first means a read that fails leaves no stale rows from an earlier node.
    /// The actual read runs later from the queue, under the Read status.
    /// </summary>
    internal void RequestNode(NetworkNode node)
    {
        FeatureData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire].Clear();
        FeatureData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature].Clear();
        FeatureData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts].Clear();
        // Reads and writes both pass the shared Values key and the node, and differ only in
        // ReadWriteStatus. The lambda keeps node, so OnNodeRequested gets the same node whenever
        // the action runs.
        QueueAction(() => OnNodeRequested(node), FeatureSet.DiiADiagnosticsLuminaireMaintenance.Values, ReadWriteStatus.Read, node);
    }

    internal void RequestWrite(byte[] values, NetworkNode node)
    {
        QueueAction(() => OnWriteRequested(values, node), FeatureSet.DiiADiagnosticsLuminaireMaintenance.Values, ReadWriteStatus.Write, node);
    }
}
