/*
 * Defines the shared base for the dipswitch read and write scripts. Construction registers a
 * settings table in FeatureData. RefreshSettings empties that table and queues a read of one node.
 * Subclasses supply how settings are read from, applied to and stored on a node.
 */
using CommLayerInterface;
using CommLayer;

using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Subclasses must implement ReadNodeSettings, which RefreshSettings runs through the queue, plus
/// ApplySettings and StoreSettings, which take raw settings bytes and a target node.
/// </summary>
internal abstract class DipswitchScriptBase : FeatureScript
{
    protected
    DipswitchScriptBase(
        ICommunicationManager   commManager)
    : base(commManager)
    {
        // Registers one table, keyed and named by FeatureSet.Dipswitch.Settings, with sixteen int
        // columns, Current_Dipswitch_Setting_0 through Current_Dipswitch_Setting_15.
        FeatureData
            .Add(
                FeatureSet.Dipswitch.Settings,
                new System.Data.DataTable(FeatureSet.Dipswitch.Settings)
                {
                    Columns =
                    {
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_0,          typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_1,          typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_2,          typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_3,          typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_4,          typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_5,          typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_6,          typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_7,          typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_8,          typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_9,          typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_10,         typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_11,         typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_12,         typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_13,         typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_14,         typeof(int)},
                        {FeatureSet.Dipswitch.Current_Dipswitch_Setting_15,         typeof(int)},
                    }
                }
            );
    }

    public
    void
    RefreshSettings(
        NetworkNode             node)
    {
        // DataTable.Clear removes every row but keeps the columns, so rows from an earlier read
        // are gone before the queued read runs.
        FeatureData[FeatureSet.Dipswitch.Settings].Clear();

        // The read is deferred: ReadNodeSettings runs only when the queued action executes, tagged
        // with the Settings key, the Read status and the node.
        QueueAction(
            () =>
            {
                ReadNodeSettings(node);
            },
            FeatureSet.Dipswitch.Settings,
            ReadWriteStatus.Read,
            node);
    }

    public abstract
    void
    ApplySettings(
        byte[]                  settings,
        NetworkNode             node);

    public abstract
    void
    StoreSettings(
        byte[]                  settings,
        NetworkNode             node);

    /// <summary>
    /// Within this class it is called only from the action that RefreshSettings queues.
    /// </summary>
    protected abstract
    void
    ReadNodeSettings(
        NetworkNode             node);
}
