/*
 * Builds one single-column DataTable for each DALI 102 parameter and registers it in the inherited
 * FeatureData collection, then exposes two entry points that pass device work to the inherited
 * QueueAction. ClearFeatureData empties every table and queues a read through the abstract
 * UpdateAllValues. WriteFeatureValues queues the abstract HandleValues with the caller's byte
 * array. Both queue under the same FeatureSet.Dali102.Values key and differ only in the
 * ReadWriteStatus passed. Subclasses supply the actual device reads and writes, and they fill or
 * consume the tables registered here.
 */
#region Using directives

using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

#endregion

/// <summary>
/// This class deals with the logic for reading and writing the collected values to or from the respective device
/// </summary>
/// <remarks>
/// The feature data tables are held over here and the requests to and from the physical device are queued
/// </remarks>
internal abstract class Dali102FeatureScript : FeatureScript
{
    /// <summary>
    /// Constructor to set the datatables to the feature script collection
    /// </summary>
    /// <param name="commManager">Communication Manager object</param>
    protected Dali102FeatureScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // The table name, column name and FeatureData key are all the same FeatureSet.Dali102
        // constant, so a single key finds both the table and its only column.
        DataTable powerOnLevelTable = new DataTable(FeatureSet.Dali102.PowerOnLevel);
        // A byte column limits the stored value to 0 to 255, and any row filled later must hold a
        // value of that type.
        powerOnLevelTable.Columns.Add(FeatureSet.Dali102.PowerOnLevel, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.PowerOnLevel, powerOnLevelTable);

        // Same one-column byte layout as the power-on level table, keyed by the system failure
        // level constant.
        DataTable systemFailureLevelTable = new DataTable(FeatureSet.Dali102.SystemFailureLevel);
        systemFailureLevelTable.Columns.Add(FeatureSet.Dali102.SystemFailureLevel, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.SystemFailureLevel, systemFailureLevelTable);

        // MinLevel and MaxLevel get separate tables, so nothing here enforces that the minimum
        // stays at or below the maximum.
        DataTable minLevelTable = new DataTable(FeatureSet.Dali102.MinLevel);
        minLevelTable.Columns.Add(FeatureSet.Dali102.MinLevel, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.MinLevel, minLevelTable);

        DataTable maxLevelTable = new DataTable(FeatureSet.Dali102.MaxLevel);
        maxLevelTable.Columns.Add(FeatureSet.Dali102.MaxLevel, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.MaxLevel, maxLevelTable);

        // Fade rate and fade time are stored as independent byte values, with no link between them
        // kept in this class.
        DataTable fadeRateTable = new DataTable(FeatureSet.Dali102.FadeRate);
        fadeRateTable.Columns.Add(FeatureSet.Dali102.FadeRate, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.FadeRate, fadeRateTable);

        DataTable fadeTimeTable = new DataTable(FeatureSet.Dali102.FadeTime);
        fadeTimeTable.Columns.Add(FeatureSet.Dali102.FadeTime, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.FadeTime, fadeTimeTable);

        // The extended fade time is split into two byte tables, a base and a multiplier, and each
        // is stored and cleared on its own.
        DataTable extendedFadeTimeBaseTable = new DataTable(FeatureSet.Dali102.ExtendedFadeTimeBase);
        extendedFadeTimeBaseTable.Columns.Add(FeatureSet.Dali102.ExtendedFadeTimeBase, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.ExtendedFadeTimeBase, extendedFadeTimeBaseTable);

        DataTable extendedFadeTimeMultiplierTable = new DataTable(FeatureSet.Dali102.ExtendedFadeTimeMultiplier);
        extendedFadeTimeMultiplierTable.Columns.Add(FeatureSet.Dali102.ExtendedFadeTimeMultiplier, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.ExtendedFadeTimeMultiplier, extendedFadeTimeMultiplierTable);

        // Like every other table, the short address is stored as a raw byte with no range check at
        // this point.
        DataTable shortAddressTable = new DataTable(FeatureSet.Dali102.ShortAddress);
        shortAddressTable.Columns.Add(FeatureSet.Dali102.ShortAddress, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.ShortAddress, shortAddressTable);

        DataTable operatingModeTable = new DataTable(FeatureSet.Dali102.OperatingMode);
        operatingModeTable.Columns.Add(FeatureSet.Dali102.OperatingMode, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.OperatingMode, operatingModeTable);

        // GearGroups is the only table created here whose column is ushort rather than byte, so it
        // holds 16-bit values from 0 to 65535 and must be filled with ushort values, not byte.
        DataTable gearGroupsTable = new DataTable(FeatureSet.Dali102.GearGroups);
        gearGroupsTable.Columns.Add(FeatureSet.Dali102.GearGroups, typeof(ushort));
        FeatureData.Add(FeatureSet.Dali102.GearGroups, gearGroupsTable);

        // Scene0 through Scene15 produce sixteen identical byte tables. Any table added in this
        // constructor also needs a matching Clear call in ClearFeatureData, or its old rows
        // survive a re-read.
        DataTable scene0Table = new DataTable(FeatureSet.Dali102.Scene0);
        scene0Table.Columns.Add(FeatureSet.Dali102.Scene0, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene0, scene0Table);

        DataTable scene1Table = new DataTable(FeatureSet.Dali102.Scene1);
        scene1Table.Columns.Add(FeatureSet.Dali102.Scene1, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene1, scene1Table);

        DataTable scene2Table = new DataTable(FeatureSet.Dali102.Scene2);
        scene2Table.Columns.Add(FeatureSet.Dali102.Scene2, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene2, scene2Table);

        DataTable scene3Table = new DataTable(FeatureSet.Dali102.Scene3);
        scene3Table.Columns.Add(FeatureSet.Dali102.Scene3, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene3, scene3Table);

        DataTable scene4Table = new DataTable(FeatureSet.Dali102.Scene4);
        scene4Table.Columns.Add(FeatureSet.Dali102.Scene4, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene4, scene4Table);

        DataTable scene5Table = new DataTable(FeatureSet.Dali102.Scene5);
        scene5Table.Columns.Add(FeatureSet.Dali102.Scene5, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene5, scene5Table);

        DataTable scene6Table = new DataTable(FeatureSet.Dali102.Scene6);
        scene6Table.Columns.Add(FeatureSet.Dali102.Scene6, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene6, scene6Table);

        DataTable scene7Table = new DataTable(FeatureSet.Dali102.Scene7);
        scene7Table.Columns.Add(FeatureSet.Dali102.Scene7, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene7, scene7Table);

        DataTable scene8Table = new DataTable(FeatureSet.Dali102.Scene8);
        scene8Table.Columns.Add(FeatureSet.Dali102.Scene8, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene8, scene8Table);

        DataTable scene9Table = new DataTable(FeatureSet.Dali102.Scene9);
        scene9Table.Columns.Add(FeatureSet.Dali102.Scene9, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene9, scene9Table);

        DataTable scene10Table = new DataTable(FeatureSet.Dali102.Scene10);
        scene10Table.Columns.Add(FeatureSet.Dali102.Scene10, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene10, scene10Table);

        DataTable scene11Table = new DataTable(FeatureSet.Dali102.Scene11);
        scene11Table.Columns.Add(FeatureSet.Dali102.Scene11, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene11, scene11Table);

        DataTable scene12Table = new DataTable(FeatureSet.Dali102.Scene12);
        scene12Table.Columns.Add(FeatureSet.Dali102.Scene12, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene12, scene12Table);

        DataTable scene13Table = new DataTable(FeatureSet.Dali102.Scene13);
        scene13Table.Columns.Add(FeatureSet.Dali102.Scene13, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene13, scene13Table);

        DataTable scene14Table = new DataTable(FeatureSet.Dali102.Scene14);
        scene14Table.Columns.Add(FeatureSet.Dali102.Scene14, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene14, scene14Table);

        // Scene15 is the last of the sixteen scene tables and is also the last table cleared in
        // ClearFeatureData.
        DataTable scene15Table = new DataTable(FeatureSet.Dali102.Scene15);
        scene15Table.Columns.Add(FeatureSet.Dali102.Scene15, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102.Scene15, scene15Table);
    }

    /// <summary>
    /// Reads all the values of the device
    /// </summary>
    /// <param name="node">Object of Network Node</param>
    protected abstract void UpdateAllValues(NetworkNode node);

    /// <summary>
    /// Handles the values to be written to the device
    /// </summary>
    /// <param name="values">Values to be written to device</param>
    /// <param name="node">Object of Network Node</param>
    protected abstract void HandleValues(byte[] values, NetworkNode node);

    #region Updation Method

    /// <summary>
    /// Clear all the values in datatable and queue reading all the values again
    /// </summary>
    internal void ClearFeatureData(NetworkNode node)
    {
        // DataTable.Clear removes the rows but keeps the column, so each table stays registered
        // with its schema and can be refilled. This list mirrors the constructor's tables one for
        // one.
        FeatureData[FeatureSet.Dali102.PowerOnLevel].Clear();
        FeatureData[FeatureSet.Dali102.SystemFailureLevel].Clear();
        FeatureData[FeatureSet.Dali102.MinLevel].Clear();
        FeatureData[FeatureSet.Dali102.MaxLevel].Clear();
        FeatureData[FeatureSet.Dali102.FadeRate].Clear();
        FeatureData[FeatureSet.Dali102.FadeTime].Clear();
        FeatureData[FeatureSet.Dali102.ExtendedFadeTimeBase].Clear();
        FeatureData[FeatureSet.Dali102.ExtendedFadeTimeMultiplier].Clear();
        FeatureData[FeatureSet.Dali102.ShortAddress].Clear();
        FeatureData[FeatureSet.Dali102.OperatingMode].Clear();
        // GearGroups is cleared like the byte tables; its ushort column is kept for the refill.
        FeatureData[FeatureSet.Dali102.GearGroups].Clear();
        // The sixteen scene tables are cleared in order, matching the order in which they were
        // created.
        FeatureData[FeatureSet.Dali102.Scene0].Clear();
        FeatureData[FeatureSet.Dali102.Scene1].Clear();
        FeatureData[FeatureSet.Dali102.Scene2].Clear();
        FeatureData[FeatureSet.Dali102.Scene3].Clear();
        FeatureData[FeatureSet.Dali102.Scene4].Clear();
        FeatureData[FeatureSet.Dali102.Scene5].Clear();
        FeatureData[FeatureSet.Dali102.Scene6].Clear();
        FeatureData[FeatureSet.Dali102.Scene7].Clear();
        FeatureData[FeatureSet.Dali102.Scene8].Clear();
        FeatureData[FeatureSet.Dali102.Scene9].Clear();
        FeatureData[FeatureSet.Dali102.Scene10].Clear();
        FeatureData[FeatureSet.Dali102.Scene11].Clear();
        FeatureData[FeatureSet.Dali102.Scene12].Clear();
        FeatureData[FeatureSet.Dali102.Scene13].Clear();
        FeatureData[FeatureSet.Dali102.Scene14].Clear();
        FeatureData[FeatureSet.Dali102.Scene15].Clear();
        // The read is queued only after every table is emptied, so rows added by UpdateAllValues
        // are not mixed with stale rows from an earlier read. Until that action runs, every table
        // is empty. The lambda captures node, so the read targets the same node that was passed
        // in.
        QueueAction(() => UpdateAllValues(node), FeatureSet.Dali102.Values, ReadWriteStatus.Read, node);
    }
    #endregion

    #region Write Scripting Method
    /// <summary>
    /// This method queues writing the values to device
    /// </summary>
    /// <param name="values">Values to be written to device</param>
    /// <param name="node">Object of Network Node</param>
    internal void WriteFeatureValues(byte[] values, NetworkNode node)
    {
        // The lambda captures the array reference, not a copy of its contents. If the caller
        // changes the array before the queued action runs, HandleValues sees the changed bytes.
        // The array is passed on without any null or length check.
        QueueAction(() => HandleValues(values, node), FeatureSet.Dali102.Values, ReadWriteStatus.Write, node);
    }
    #endregion
}
