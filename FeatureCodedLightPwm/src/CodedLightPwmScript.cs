/*
 * Holds the coded-light PWM settings of a network node in named in-memory tables, one per value
 * group, and turns each read, write or apply request into an action queued on the base script. The
 * constructor builds and registers all the tables first. The public Queue methods check their
 * input where needed, clear a table before a read or apply, and queue a lambda that calls one of
 * the abstract methods. Those methods do the device work in a subclass and report results back
 * through the protected Add row helpers. The tables are the state shared between the queue side
 * and the subclass side.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CommLayerInterface;
using Utility;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using System.Resources;
using CommLayer;
using FeatureCodedLightPwm;

/// <summary>
/// Subclasses supply the device access through the abstract members, and this class keeps table
/// setup, input checks and queuing in one place.
/// </summary>
internal abstract class CodedLightPwmScript : FeatureScript
{
    /// <summary>
    /// Percent steps for the ten offset tables; the apply methods pass them on, and the
    /// offset-table check uses PERCENT10 and PERCENT100 as step and upper bound.
    /// </summary>
    private const int PERCENT10 = 10;
    private const int PERCENT20 = 20;
    private const int PERCENT30 = 30;
    private const int PERCENT40 = 40;
    private const int PERCENT50 = 50;
    private const int PERCENT60 = 60;
    private const int PERCENT70 = 70;
    private const int PERCENT80 = 80;
    private const int PERCENT90 = 90;
    private const int PERCENT100 = 100;

    /// <summary>
    /// Every table must exist in FeatureData before any Queue or Add method runs, because they all
    /// index FeatureData by these same keys.
    /// </summary>
    protected CodedLightPwmScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // Each row pairs a byte index with a UInt16 value; AddDutyCycleRows fills the index column
        // with DutyPercent and the value column with Level.
        DataTable PwmDutyCycle = new DataTable(FeatureSet.CodedLightPwm.PwmDutyCycleValues);
        PwmDutyCycle.Columns.Add(Strings.PwmDutyCycleIndex, typeof(byte));
        PwmDutyCycle.Columns.Add(Strings.PwmDutyCycleValue, typeof(UInt16));

        // All ten offset tables get the same five short columns from AddOffsetColumns, so
        // AddOffsetRows can fill any of them with the same five-value rows.
        DataTable PwmOffsets10Percent = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets10Percent);
        AddOffsetColumns(PwmOffsets10Percent);

        DataTable PwmOffsets20Percent = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets20Percent);
        AddOffsetColumns(PwmOffsets20Percent);

        DataTable PwmOffsets30Percent = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets30Percent);
        AddOffsetColumns(PwmOffsets30Percent);

        DataTable PwmOffsets40Percent = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets40Percent);
        AddOffsetColumns(PwmOffsets40Percent);

        DataTable PwmOffsets50Percent = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets50Percent);
        AddOffsetColumns(PwmOffsets50Percent);

        DataTable PwmOffsets60Percent = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets60Percent);
        AddOffsetColumns(PwmOffsets60Percent);

        DataTable PwmOffsets70Percent = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets70Percent);
        AddOffsetColumns(PwmOffsets70Percent);

        DataTable PwmOffsets80Percent = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets80Percent);
        AddOffsetColumns(PwmOffsets80Percent);

        DataTable PwmOffsets90Percent = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets90Percent);
        AddOffsetColumns(PwmOffsets90Percent);

        DataTable PwmOffsets100Percent = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets100Percent);
        AddOffsetColumns(PwmOffsets100Percent);

        // This table and the four after it each hold a single value; the column name equals the
        // table name, and the Add row helpers add one value per row.
        DataTable ReferenceVoltage = new DataTable(FeatureSet.CodedLightPwm.ReferenceVoltage);
        ReferenceVoltage.Columns.Add(FeatureSet.CodedLightPwm.ReferenceVoltage, typeof(UInt16));

        DataTable CalibratedLedCurrent = new DataTable(FeatureSet.CodedLightPwm.CalibratedLedCurrent);
        CalibratedLedCurrent.Columns.Add(FeatureSet.CodedLightPwm.CalibratedLedCurrent, typeof(UInt16));

        DataTable ConfigurationCrc = new DataTable(FeatureSet.CodedLightPwm.ConfigurationCrc);
        ConfigurationCrc.Columns.Add(FeatureSet.CodedLightPwm.ConfigurationCrc, typeof(byte));

        DataTable Offset10To50Crc = new DataTable(FeatureSet.CodedLightPwm.Offset10To50Crc);
        Offset10To50Crc.Columns.Add(FeatureSet.CodedLightPwm.Offset10To50Crc, typeof(byte));

        DataTable Offset60To100Crc = new DataTable(FeatureSet.CodedLightPwm.Offset60To100Crc);
        Offset60To100Crc.Columns.Add(FeatureSet.CodedLightPwm.Offset60To100Crc, typeof(byte));

        // Each table is registered under the same key it was named with, so a table's TableName
        // and its FeatureData key match.
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmDutyCycleValues, PwmDutyCycle);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets10Percent, PwmOffsets10Percent);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets20Percent, PwmOffsets20Percent);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets30Percent, PwmOffsets30Percent);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets40Percent, PwmOffsets40Percent);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets50Percent, PwmOffsets50Percent);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets60Percent, PwmOffsets60Percent);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets70Percent, PwmOffsets70Percent);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets80Percent, PwmOffsets80Percent);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets90Percent, PwmOffsets90Percent);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets100Percent, PwmOffsets100Percent);
        FeatureData.Add(FeatureSet.CodedLightPwm.ReferenceVoltage, ReferenceVoltage);
        FeatureData.Add(FeatureSet.CodedLightPwm.CalibratedLedCurrent, CalibratedLedCurrent);
        FeatureData.Add(FeatureSet.CodedLightPwm.ConfigurationCrc, ConfigurationCrc);
        FeatureData.Add(FeatureSet.CodedLightPwm.Offset10To50Crc, Offset10To50Crc);
        FeatureData.Add(FeatureSet.CodedLightPwm.Offset60To100Crc, Offset60To100Crc);
    }

    /// <summary>
    /// Overloaded by the internal QueueOffsetValuesSync that takes CodedLightTables; this one takes
    /// DutyCycle items and is the method that the duty-cycle write queues.
    /// </summary>
    protected abstract void QueueOffsetValuesSync(List<DutyCycle> dutyCycles, NetworkNode node);
    protected abstract void ReadDutyCycles(NetworkNode node);
    protected abstract void WriteOffsetValues(List<CodedLightTables> offsets, NetworkNode node);
    /// <summary>
    /// The 10 to 50 percent apply queues call ApplyOffsetPercent, and the 60 to 100 percent queues
    /// call ApplyPercentOffsets, so a subclass must implement both to cover all ten tables.
    /// </summary>
    protected abstract void ApplyOffsetPercent(NetworkNode node, int percent);
    protected abstract void ApplyPercentOffsets(NetworkNode node, int percent);
    protected abstract void WriteCalibratedLedCurrent(UInt16 data, NetworkNode node);
    protected abstract void ReadCalibratedLedCurrent(NetworkNode node);
    protected abstract void WriteReferenceVoltage(UInt16 data, NetworkNode node);
    protected abstract void ReadReferenceVoltage(NetworkNode node);
    protected abstract void ReadConfigurationCrc(NetworkNode node);
    protected abstract void ResetDutyCycleTables();
    protected abstract void WriteConfigurationCrc(NetworkNode node);
    protected abstract void ReadOffset10To50Crc(NetworkNode node);
    protected abstract void ResetOffsetTables();
    protected abstract void WriteOffset10To50Crc(NetworkNode node);
    protected abstract void ReadOffset60To100Crc(NetworkNode node);
    protected abstract void ResetFeatureValues();
    protected abstract void WriteOffset60To100Crc(NetworkNode node);

    /// <summary>
    /// Rejects the whole list before anything is queued if any entry's Level is above the limit, so
    /// a bad entry never leads to a partial write.
    /// </summary>
    internal void QueueDutyCycleWrite(List<DutyCycle> dutyCycles, NetworkNode node)
    {
        if (dutyCycles.Any(dutyCycle => dutyCycle.Level > ConstantTable.sb(23)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.ry(36291), ResourceLookup.ry(36310)));
        }

        // The list type is DutyCycle, so the lambda binds to the abstract DutyCycle overload of
        // QueueOffsetValuesSync and not the internal CodedLightTables one. The lambda holds the
        // caller's list itself, not a copy.
        QueueAction(() => QueueOffsetValuesSync(dutyCycles, node), FeatureSet.CodedLightPwm.PwmDutyCycleValues, (ReadWriteStatus)ConstantTable.sb(15), node);
    }

    /// <summary>
    /// The table is emptied first, so rows from an earlier read do not mix with the rows the
    /// subclass adds for this read.
    /// </summary>
    internal void QueueDutyCycleRead(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.PwmDutyCycleValues].Clear();
        QueueAction(() => ReadDutyCycles(node), FeatureSet.CodedLightPwm.PwmDutyCycleValues, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    /// <summary>
    /// Accepts only whole steps of ten up to 100. For example, 30 passes (30 % 10 is 0), 35 fails
    /// (remainder 5) and 110 fails the upper bound; 0 passes both tests. A single bad entry throws
    /// before anything is queued.
    /// </summary>
    internal void QueueDutyCycleWrite(List<CodedLightTables> offsetvalues, NetworkNode node)
    {
        if (offsetvalues.Any(offset => offset.Percent > PERCENT100 || offset.Percent % PERCENT10 != 0))
        {
            throw new ArgumentException(Strings.LocalizedText31);
        }

        QueueAction(() => WriteOffsetValues(offsetvalues, node), FeatureSet.CodedLightPwm.PwmOffsetsValues, (ReadWriteStatus)ConstantTable.sb(15), node);
    }

    /// <summary>
    /// Queues the same write as the CodedLightTables overload of QueueDutyCycleWrite but skips the
    /// percent check, so callers must pass entries that already satisfy it.
    /// </summary>
    internal void QueueOffsetValuesSync(List<CodedLightTables> offsetvalues, NetworkNode node)
    {
        QueueAction(() => WriteOffsetValues(offsetvalues, node), FeatureSet.CodedLightPwm.PwmOffsetsValues, (ReadWriteStatus)ConstantTable.sb(15), node);
    }

    /// <summary>
    /// Every apply queue clears its own percent table and then queues the apply with the read
    /// status value, not the write one, so the subclass can refill the table from the node.
    /// </summary>
    internal void QueueOffsets10PercentApply(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets10Percent].Clear();
        QueueAction(() => ApplyOffsetPercent(node, PERCENT10), FeatureSet.CodedLightPwm.PwmOffsets10Percent, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    internal void QueueOffsets20PercentApply(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets20Percent].Clear();
        QueueAction(() => ApplyOffsetPercent(node, PERCENT20), FeatureSet.CodedLightPwm.PwmOffsets20Percent, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    internal void QueueOffsets30PercentApply(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets30Percent].Clear();
        QueueAction(() => ApplyOffsetPercent(node, PERCENT30), FeatureSet.CodedLightPwm.PwmOffsets30Percent, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    internal void QueueOffsets40PercentApply(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets40Percent].Clear();
        QueueAction(() => ApplyOffsetPercent(node, PERCENT40), FeatureSet.CodedLightPwm.PwmOffsets40Percent, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    internal void QueueOffsets50PercentApply(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets50Percent].Clear();
        QueueAction(() => ApplyOffsetPercent(node, PERCENT50), FeatureSet.CodedLightPwm.PwmOffsets50Percent, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    /// <summary>
    /// From 60 percent up the apply goes through ApplyPercentOffsets instead of ApplyOffsetPercent;
    /// the pattern is otherwise the same as the lower percent queues.
    /// </summary>
    internal void QueueOffsets60PercentApply(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets60Percent].Clear();
        QueueAction(() => ApplyPercentOffsets(node, PERCENT60), FeatureSet.CodedLightPwm.PwmOffsets60Percent, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    internal void QueueOffsets70PercentApply(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets70Percent].Clear();
        QueueAction(() => ApplyPercentOffsets(node, PERCENT70), FeatureSet.CodedLightPwm.PwmOffsets70Percent, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    internal void QueueOffsets80PercentApply(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets80Percent].Clear();
        QueueAction(() => ApplyPercentOffsets(node, PERCENT80), FeatureSet.CodedLightPwm.PwmOffsets80Percent, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    internal void QueueOffsets90PercentApply(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets90Percent].Clear();
        QueueAction(() => ApplyPercentOffsets(node, PERCENT90), FeatureSet.CodedLightPwm.PwmOffsets90Percent, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    internal void QueueOffsets100PercentApply(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets100Percent].Clear();
        QueueAction(() => ApplyPercentOffsets(node, PERCENT100), FeatureSet.CodedLightPwm.PwmOffsets100Percent, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    /// <summary>
    /// Write queues leave the table as it is; only the read queues below clear it before queuing.
    /// </summary>
    internal void QueueCalibratedCurrentWrite(UInt16 data, NetworkNode node)
    {
        QueueAction(() => WriteCalibratedLedCurrent(data, node), FeatureSet.CodedLightPwm.CalibratedLedCurrent, (ReadWriteStatus)ConstantTable.sb(15), node);
    }

    /// <summary>
    /// Clearing before the read leaves the table with only the rows that ReadCalibratedLedCurrent
    /// adds through AddCalibratedCurrentRow.
    /// </summary>
    internal void QueueCalibratedCurrentRead(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.CalibratedLedCurrent].Clear();
        QueueAction(() => ReadCalibratedLedCurrent(node), FeatureSet.CodedLightPwm.CalibratedLedCurrent, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    internal void QueueReferenceVoltageWrite(UInt16 data, NetworkNode node)
    {
        QueueAction(() => WriteReferenceVoltage(data, node), FeatureSet.CodedLightPwm.ReferenceVoltage, (ReadWriteStatus)ConstantTable.sb(15), node);
    }

    internal void QueueReferenceVoltageRead(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.ReferenceVoltage].Clear();
        QueueAction(() => ReadReferenceVoltage(node), FeatureSet.CodedLightPwm.ReferenceVoltage, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    /// <summary>
    /// CRC writes take no value from the caller; WriteConfigurationCrc in the subclass has to get
    /// or work out the value itself.
    /// </summary>
    internal void QueueConfigurationCrcWrite(NetworkNode node)
    {
        QueueAction(() => WriteConfigurationCrc(node), FeatureSet.CodedLightPwm.ConfigurationCrc, (ReadWriteStatus)ConstantTable.sb(15), node);
    }

    internal void QueueConfigurationCrcRead(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.ConfigurationCrc].Clear();
        QueueAction(() => ReadConfigurationCrc(node), FeatureSet.CodedLightPwm.ConfigurationCrc, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    internal void QueueOffset10To50CrcWrite(NetworkNode node)
    {
        QueueAction(() => WriteOffset10To50Crc(node), FeatureSet.CodedLightPwm.Offset10To50Crc, (ReadWriteStatus)ConstantTable.sb(15), node);
    }

    internal void QueueOffset10To50CrcRead(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.Offset10To50Crc].Clear();
        QueueAction(() => ReadOffset10To50Crc(node), FeatureSet.CodedLightPwm.Offset10To50Crc, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    internal void QueueOffset60To100CrcWrite(NetworkNode node)
    {
        QueueAction(() => WriteOffset60To100Crc(node), FeatureSet.CodedLightPwm.Offset60To100Crc, (ReadWriteStatus)ConstantTable.sb(15), node);
    }

    internal void QueueOffset60To100CrcRead(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightPwm.Offset60To100Crc].Clear();
        QueueAction(() => ReadOffset60To100Crc(node), FeatureSet.CodedLightPwm.Offset60To100Crc, (ReadWriteStatus)ConstantTable.sb(12), node);
    }

    /// <summary>
    /// Calls the three reset methods in a fixed order: duty cycle tables, then offset tables, then
    /// the single feature values.
    /// </summary>
    internal void InitializeTables()
    {
        ResetDutyCycleTables();
        ResetOffsetTables();
        ResetFeatureValues();
    }

    /// <summary>
    /// Adds one row per list entry in list order. An empty list adds nothing, and existing rows
    /// stay unless a read queue cleared the table first.
    /// </summary>
    protected void AddDutyCycleRows(List<DutyCycle> dutyCycles)
    {
        foreach (DutyCycle dutyCycle in dutyCycles)
        {
            FeatureData[FeatureSet.CodedLightPwm.PwmDutyCycleValues].Rows.Add(new object[] { dutyCycle.DutyPercent, dutyCycle.Level });
        }
    }

    /// <summary>
    /// Lets subclasses fill a named offset table without reaching AddOffsetRows directly; tableName
    /// must be one of the keys registered in the constructor, or the FeatureData lookup cannot find
    /// it.
    /// </summary>
    protected void AddOffsetRow(String tableName, CodedLightTables offset)
    {
        AddOffsetRows(tableName, offset);
    }

    /// <summary>
    /// Each call appends one row, so a second call without a clear in between leaves two values in
    /// the table.
    /// </summary>
    protected void AddReferenceVoltageRow(UInt16 data)
    {
        FeatureData[FeatureSet.CodedLightPwm.ReferenceVoltage].Rows.Add(data);
    }

    protected void AddCalibratedCurrentRow(UInt16 data)
    {
        FeatureData[FeatureSet.CodedLightPwm.CalibratedLedCurrent].Rows.Add(data);
    }

    protected void AddConfigurationCrcRow(byte data)
    {
        FeatureData[FeatureSet.CodedLightPwm.ConfigurationCrc].Rows.Add(data);
    }

    protected void AddOffset10To50CrcRow(byte data)
    {
        FeatureData[FeatureSet.CodedLightPwm.Offset10To50Crc].Rows.Add(data);
    }

    protected void AddOffset60To100CrcRow(byte data)
    {
        FeatureData[FeatureSet.CodedLightPwm.Offset60To100Crc].Rows.Add(data);
    }

    /// <summary>
    /// Each offset table has five columns of type short, and every row added to it must supply
    /// values in this column order.
    /// </summary>
    private static void AddOffsetColumns(DataTable offsetDataTable)
    {
        offsetDataTable.Columns.Add(Strings.OffsetValueIndex, typeof(short));
        offsetDataTable.Columns.Add(Strings.PowerIndex, typeof(short));
        offsetDataTable.Columns.Add(Strings.WidthIndex, typeof(short));
        offsetDataTable.Columns.Add(Strings.LdrIndex, typeof(short));
        offsetDataTable.Columns.Add(Strings.FallDelayIndex, typeof(short));
    }

    /// <summary>
    /// Writes five rows, one for each array on the offset, and each row uses only the first five
    /// entries of that array. The arrays therefore need at least five elements, and any extra
    /// elements are ignored.
    /// </summary>
    private void AddOffsetRows(string tableName, CodedLightTables offset)
    {
        // Row order is fixed as Levels, RampUp, RampDown, HoldLevels, FadeLevels, so reading code
        // can find each array by its row position 0 to 4.
        FeatureData[tableName].Rows.Add(new object[] { offset.Levels[0], offset.Levels[1], offset.Levels[2], offset.Levels[3], offset.Levels[4] });
        FeatureData[tableName].Rows.Add(new object[] { offset.RampUp[0], offset.RampUp[1], offset.RampUp[2], offset.RampUp[3], offset.RampUp[4] });
        FeatureData[tableName].Rows.Add(new object[] { offset.RampDown[0], offset.RampDown[1], offset.RampDown[2], offset.RampDown[3], offset.RampDown[4] });
        FeatureData[tableName].Rows.Add(new object[] { offset.HoldLevels[0], offset.HoldLevels[1], offset.HoldLevels[2], offset.HoldLevels[3], offset.HoldLevels[4] });
        FeatureData[tableName].Rows.Add(new object[] { offset.FadeLevels[0], offset.FadeLevels[1], offset.FadeLevels[2], offset.FadeLevels[3], offset.FadeLevels[4] });
    }
}
