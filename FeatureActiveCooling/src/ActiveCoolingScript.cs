/*
 * Keeps five integer tables for an active cooling feature (StartPoint, MaxPoint, MinLevel,
 * Resistance and Beta). The constructor builds them and registers each in the inherited
 * FeatureData under its table name. Each Refresh method empties one table and queues a read action
 * that calls the derived class's matching Apply method for a node. Each Update method range-checks
 * its values, empties the table and queues a write action through the matching Apply...Row method.
 * The protected Add...Row helpers append rows to these tables, so the registration in the
 * constructor must come before any of these calls.
 */
#pragma warning disable 1591

/// <summary>
/// Derived classes decide how each table is read from or written to a node; this base class only
/// validates input, manages the tables and queues the work.
/// </summary>
internal abstract class ActiveCoolingScript : FeatureGenerics.Scripts.FeatureScript {
    
    /// <summary>
    /// The Refresh methods wrap these five read methods in queued actions; none is called directly
    /// here.
    /// </summary>
    protected abstract void ApplyBeta(NetworkLayout.NetworkNode node);
    
    protected abstract void ApplyResistance(NetworkLayout.NetworkNode node);
    
    protected abstract void ApplyStartPoint(NetworkLayout.NetworkNode node);
    
    protected abstract void ApplyMaxPoint(NetworkLayout.NetworkNode node);
    
    protected abstract void ApplyMinLevel(NetworkLayout.NetworkNode node);
    
    /// <summary>
    /// write a row into table StartPoint
    /// </summary>
    protected abstract void ApplyStartPointRow(int fanTemp, int fanLevel, NetworkLayout.NetworkNode node);
    
    /// <summary>
    /// write a row into table MaxPoint
    /// </summary>
    protected abstract void ApplyMaxPointRow(int fanTemp, int fanLevel, NetworkLayout.NetworkNode node);
    
    /// <summary>
    /// write a row into table MinLevel
    /// </summary>
    protected abstract void ApplyMinLevelRow(int fanLevel, NetworkLayout.NetworkNode node);
    
    protected abstract void HandleMessage(CommLayerInterface.CommunicationMessage message);
    
    protected abstract void HandleReadMessage(CommLayerInterface.CommunicationMessage message);
    
    protected abstract void HandleWriteMessage(CommLayerInterface.CommunicationMessage message);
    
    /// <summary>
    /// Create the script.
    /// </summary>
    protected ActiveCoolingScript(CommLayer.ICommunicationManager commManager) : 
            base(commManager) {
        // Column order matters because the Add...Row helpers fill columns by position: in
        // StartPoint and MaxPoint, FanTemp is column 0 and FanLevel is column 1.
        System.Data.DataTable startPoint = new System.Data.DataTable(Utility.FeatureSet.ActiveCooling.StartPoint);
        startPoint.Columns.Add(Utility.FeatureSet.ActiveCooling.FanTemp, typeof(int));
        startPoint.Columns.Add(Utility.FeatureSet.ActiveCooling.FanLevel, typeof(int));
        System.Data.DataTable maxPoint = new System.Data.DataTable(Utility.FeatureSet.ActiveCooling.MaxPoint);
        maxPoint.Columns.Add(Utility.FeatureSet.ActiveCooling.FanTemp, typeof(int));
        maxPoint.Columns.Add(Utility.FeatureSet.ActiveCooling.FanLevel, typeof(int));
        System.Data.DataTable minLevel = new System.Data.DataTable(Utility.FeatureSet.ActiveCooling.MinLevel);
        // The single-column tables use the table's own key as their column name.
        minLevel.Columns.Add(Utility.FeatureSet.ActiveCooling.MinLevel, typeof(int));
        System.Data.DataTable resistance = new System.Data.DataTable(Utility.FeatureSet.ActiveCooling.Resistance);
        resistance.Columns.Add(Utility.FeatureSet.ActiveCooling.Resistance, typeof(int));
        System.Data.DataTable beta = new System.Data.DataTable(Utility.FeatureSet.ActiveCooling.Beta);
        beta.Columns.Add(Utility.FeatureSet.ActiveCooling.Beta, typeof(int));
        // Every other method looks tables up by these same keys, so a table missing here makes
        // those lookups fail.
        this.FeatureData.Add(Utility.FeatureSet.ActiveCooling.StartPoint, startPoint);
        this.FeatureData.Add(Utility.FeatureSet.ActiveCooling.MaxPoint, maxPoint);
        this.FeatureData.Add(Utility.FeatureSet.ActiveCooling.MinLevel, minLevel);
        this.FeatureData.Add(Utility.FeatureSet.ActiveCooling.Resistance, resistance);
        this.FeatureData.Add(Utility.FeatureSet.ActiveCooling.Beta, beta);
    }
    
    /// <summary>
    /// Read StartPoint table for the ActiveCooling
    /// </summary>
    internal void RefreshStartPoint(NetworkLayout.NetworkNode node) {
        // Stale rows are dropped before the read is queued, so any rows the table holds afterwards
        // come only from the new read.
        this.FeatureData[Utility.FeatureSet.ActiveCooling.StartPoint].Clear();
        // The lambda captures node, so the queued read targets the node given to this call
        // whenever it runs.
        this.QueueAction(() => this.ApplyStartPoint(node), Utility.FeatureSet.ActiveCooling.StartPoint, CommLayerInterface.ReadWriteStatus.Read, node);
    }
    
    /// <summary>
    /// Read MaxPoint table for the ActiveCooling
    /// </summary>
    internal void RefreshMaxPoint(NetworkLayout.NetworkNode node) {
        // Same clear-then-queue pattern as RefreshStartPoint, for the MaxPoint table.
        this.FeatureData[Utility.FeatureSet.ActiveCooling.MaxPoint].Clear();
        this.QueueAction(() => this.ApplyMaxPoint(node), Utility.FeatureSet.ActiveCooling.MaxPoint, CommLayerInterface.ReadWriteStatus.Read, node);
    }
    
    /// <summary>
    /// Read MinLevel table for the ActiveCooling
    /// </summary>
    internal void RefreshMinLevel(NetworkLayout.NetworkNode node) {
        // Same pattern for MinLevel; the tables are independent, so refreshing one leaves the
        // others untouched.
        this.FeatureData[Utility.FeatureSet.ActiveCooling.MinLevel].Clear();
        this.QueueAction(() => this.ApplyMinLevel(node), Utility.FeatureSet.ActiveCooling.MinLevel, CommLayerInterface.ReadWriteStatus.Read, node);
    }
    
    /// <summary>
    /// Read Beta table for the ActiveCooling
    /// </summary>
    internal void RefreshBeta(NetworkLayout.NetworkNode node) {
        // Same pattern for the Beta table, read through ApplyBeta.
        this.FeatureData[Utility.FeatureSet.ActiveCooling.Beta].Clear();
        this.QueueAction(() => this.ApplyBeta(node), Utility.FeatureSet.ActiveCooling.Beta, CommLayerInterface.ReadWriteStatus.Read, node);
    }
    
    /// <summary>
    /// Read Resistance table for the ActiveCooling
    /// </summary>
    internal void RefreshResistance(NetworkLayout.NetworkNode node) {
        // Same pattern for Resistance; only this table is cleared.
        this.FeatureData[Utility.FeatureSet.ActiveCooling.Resistance].Clear();
        this.QueueAction(() => this.ApplyResistance(node), Utility.FeatureSet.ActiveCooling.Resistance, CommLayerInterface.ReadWriteStatus.Read, node);
    }
    
    /// <summary>
    /// Write StartPoint table for the ActiveCooling
    /// </summary>
    /// <param name= "fanTemp">Fan_temp</param>
    /// <param name= "fanLevel">Fan_level</param>
    internal void UpdateStartPoint(System.Int32 fanTemp, System.Int32 fanLevel, NetworkLayout.NetworkNode node) {
        // The range is inclusive at both ends: -1 throws, while 0 and exactly ConfigValues.nb(6)
        // pass. The checks run before the clear, so a rejected value leaves the table unchanged
        // and queues nothing.
        if (((fanTemp > ConfigValues.nb(6)) || (fanTemp < 0))) {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fanTemp", "ActiveCooling.StartPoint.Fan_temp"));
        }
        // fanLevel has its own inclusive upper bound, taken from ConfigValues.nb(7).
        if (((fanLevel > ConfigValues.nb(7)) || (fanLevel < 0))) {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fanLevel", "ActiveCooling.StartPoint.Fan_level"));
        }
        // A write also empties the table, and nothing here adds the written values to it. The
        // table stays empty until rows are added again, for example by a later refresh.
        this.FeatureData[Utility.FeatureSet.ActiveCooling.StartPoint].Clear();
        // fanTemp and fanLevel are ints, so the lambda captures them as values, together with
        // node.
        this.QueueAction(() => this.ApplyStartPointRow(fanTemp, fanLevel, node), Utility.FeatureSet.ActiveCooling.StartPoint, CommLayerInterface.ReadWriteStatus.Write, node);
    }
    
    /// <summary>
    /// Write MaxPoint table for the ActiveCooling
    /// </summary>
    /// <param name= "fanTemp">Fan_temp</param>
    /// <param name= "fanLevel">Fan_level</param>
    internal void UpdateMaxPoint(System.Int32 fanTemp, System.Int32 fanLevel, NetworkLayout.NetworkNode node) {
        // MaxPoint uses the same bounds as StartPoint: fanTemp from 0 to ConfigValues.nb(6)
        // inclusive.
        if (((fanTemp > ConfigValues.nb(6)) || (fanTemp < 0))) {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fanTemp", "ActiveCooling.MaxPoint.Fan_temp"));
        }
        // fanLevel runs from 0 to ConfigValues.nb(7) inclusive, the same as in UpdateStartPoint.
        if (((fanLevel > ConfigValues.nb(7)) || (fanLevel < 0))) {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fanLevel", "ActiveCooling.MaxPoint.Fan_level"));
        }
        // Validation passed, so the old MaxPoint rows are dropped before the write is queued.
        this.FeatureData[Utility.FeatureSet.ActiveCooling.MaxPoint].Clear();
        this.QueueAction(() => this.ApplyMaxPointRow(fanTemp, fanLevel, node), Utility.FeatureSet.ActiveCooling.MaxPoint, CommLayerInterface.ReadWriteStatus.Write, node);
    }
    
    /// <summary>
    /// Write MinLevel table for the ActiveCooling
    /// </summary>
    /// <param name= "fanLevel">Fan_level</param>
    internal void UpdateMinLevel(System.Int32 fanLevel, NetworkLayout.NetworkNode node) {
        // MinLevel takes only a fan level, checked against the same nb(7) bound as the other
        // fanLevel parameters.
        if (((fanLevel > ConfigValues.nb(7)) || (fanLevel < 0))) {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fanLevel", "ActiveCooling.MinLevel.Fan_level"));
        }
        // The table is emptied and the single value is handed to ApplyMinLevelRow through the
        // queued action.
        this.FeatureData[Utility.FeatureSet.ActiveCooling.MinLevel].Clear();
        this.QueueAction(() => this.ApplyMinLevelRow(fanLevel, node), Utility.FeatureSet.ActiveCooling.MinLevel, CommLayerInterface.ReadWriteStatus.Write, node);
    }
    
    /// <summary>
    /// Adds an array of items to the StartPoint table.
    /// </summary>
    protected void AddStartPointRow(int fanTemp, int fanLevel) {
        // This appends rather than replaces, so repeated calls build a multi-row table; only the
        // Refresh and Update methods clear it.
        System.Data.DataRowCollection rows = this.FeatureData[Utility.FeatureSet.ActiveCooling.StartPoint].Rows;
        // Array positions map to columns: AddStartPointRow(40, 3) gives a row with FanTemp = 40
        // and FanLevel = 3.
        object[] row = new object[2];
        row[0] = fanTemp;
        row[1] = fanLevel;
        rows.Add(row);
    }
    
    /// <summary>
    /// Adds an array of items to the MaxPoint table.
    /// </summary>
    protected void AddMaxPointRow(int fanTemp, int fanLevel) {
        // Same positional mapping as AddStartPointRow, into the MaxPoint table.
        System.Data.DataRowCollection rows = this.FeatureData[Utility.FeatureSet.ActiveCooling.MaxPoint].Rows;
        object[] row = new object[2];
        row[0] = fanTemp;
        row[1] = fanLevel;
        rows.Add(row);
    }
    
    /// <summary>
    /// Adds an array of items to the MinLevel table.
    /// </summary>
    protected void AddMinLevelRow(int fanLevel) {
        // MinLevel has one column, so the array holds only the level.
        System.Data.DataRowCollection rows = this.FeatureData[Utility.FeatureSet.ActiveCooling.MinLevel].Rows;
        object[] row = new object[1];
        row[0] = fanLevel;
        rows.Add(row);
    }
    
    /// <summary>
    /// Adds an array of items to the Beta table.
    /// </summary>
    protected void AddBetaRow(int beta) {
        // The value goes into the single Beta column; existing rows are kept.
        System.Data.DataRowCollection rows = this.FeatureData[Utility.FeatureSet.ActiveCooling.Beta].Rows;
        object[] row = new object[1];
        row[0] = beta;
        rows.Add(row);
    }
    
    /// <summary>
    /// Adds an array of items to the Resistance table.
    /// </summary>
    protected void AddResistanceRow(int resistance) {
        // The value is appended to the single-column Resistance table, which only
        // RefreshResistance clears.
        System.Data.DataRowCollection rows = this.FeatureData[Utility.FeatureSet.ActiveCooling.Resistance].Rows;
        object[] row = new object[1];
        row[0] = resistance;
        rows.Add(row);
    }
}

#pragma warning restore 1591
