/*
 * Moves one feature's settings between the device script, the view model and named DataTables in a
 * configuration file. The settings are ten duty-cycle steps, a calibrated LED current, a reference
 * voltage and ten five-row offset tables. Device reads are queued item by item, and their results
 * come back through HandleFeatureDataReceived, which writes them into the temporary model. A file
 * load goes into a clone of the current model, while device writes and saving to file read the
 * current model. The table builders and the row readers use the same column names, so a saved file
 * and a received table are parsed the same way.
 */
#region Using Directives.....................................................................................................

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureCodedLightPwm;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

#endregion

/// <summary>
/// Reads and writes the coded light PWM configuration from and to the device and
/// stores and loads it in the configuration file.
/// </summary>
internal class CodedLightPwmDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// The base class receives the view model and the feature set this handler serves; no state of
    /// its own is set here.
    /// </summary>
    public CodedLightPwmDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.CodedLightPwm)
    {
    }

    /// <summary>
    /// Typed view of the base Model; device writes and file saving read their values from here. The
    /// cast throws InvalidCastException if Model holds another type.
    /// </summary>
    private CodedLightPwmViewModelData ModelData
    {
        get { return (CodedLightPwmViewModelData)Model; }
    }

    /// <summary>
    /// Typed view of the base TempModel; values arriving from the device are written here, not into
    /// ModelData.
    /// </summary>
    private CodedLightPwmViewModelData ChangedModelData
    {
        get { return (CodedLightPwmViewModelData)TempModel; }
    }

    /// <summary>
    /// Loads the feature data of a configuration file into a copy of the view model.
    /// </summary>
    /// <returns>The loaded view model, or null if the data are incomplete.</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Checked before any value is read, so a file missing one of the thirteen required items
        // ends with an error message and null rather than a KeyNotFoundException partway through
        // loading.
        if (!ContainsAllItems(data))
        {
            // The message is formatted with the feature id; no value of the model or of a clone
            // has changed at this point.
            string message = String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(message);
            return null;
        }

        // All loading happens on a clone, so ModelData is not written by this method; when
        // allowLoadingConfiguration is false the clone is validated and returned with the current
        // values.
        CodedLightPwmViewModelData loadedData = (CodedLightPwmViewModelData)ModelData.Clone();

        if (allowLoadingConfiguration)
        {
            // The duty-cycle table is matched row by row on its Channel column, so the order of
            // rows in the file does not matter.
            FeatureItemData itemData = data.ItemData[FeatureSet.CodedLightPwm.PwmDutyCycleValues];
            HandleNewPwmDutyCycleValues(loadedData, itemData.FeatureData);

            itemData = data.ItemData[FeatureSet.CodedLightPwm.CalibratedLedCurrent];
            // The cell is unboxed, so it must hold a ushort; GetFeatureData creates this column
            // with that type and names the column after the item.
            loadedData.CalibratedLedCurrent.Value = (ushort)itemData.FeatureData.Rows[0][FeatureSet.CodedLightPwm.CalibratedLedCurrent];

            itemData = data.ItemData[FeatureSet.CodedLightPwm.ReferenceVoltage];
            loadedData.ReferenceVoltage.Value = (ushort)itemData.FeatureData.Rows[0][FeatureSet.CodedLightPwm.ReferenceVoltage];

            itemData = data.ItemData[FeatureSet.CodedLightPwm.PwmOffsets10Percent];
            // Each offset table is filled into a clone of the matching current container and then
            // copied into the loaded model; the number of rows in the file becomes the number of
            // entries in that container.
            loadedData.Offset10Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset10Percent.Clone(), itemData.FeatureData));

            itemData = data.ItemData[FeatureSet.CodedLightPwm.PwmOffsets20Percent];
            loadedData.Offset20Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset20Percent.Clone(), itemData.FeatureData));

            itemData = data.ItemData[FeatureSet.CodedLightPwm.PwmOffsets30Percent];
            loadedData.Offset30Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset30Percent.Clone(), itemData.FeatureData));

            itemData = data.ItemData[FeatureSet.CodedLightPwm.PwmOffsets40Percent];
            loadedData.Offset40Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset40Percent.Clone(), itemData.FeatureData));

            itemData = data.ItemData[FeatureSet.CodedLightPwm.PwmOffsets50Percent];
            loadedData.Offset50Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset50Percent.Clone(), itemData.FeatureData));

            itemData = data.ItemData[FeatureSet.CodedLightPwm.PwmOffsets60Percent];
            loadedData.Offset60Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset60Percent.Clone(), itemData.FeatureData));

            itemData = data.ItemData[FeatureSet.CodedLightPwm.PwmOffsets70Percent];
            loadedData.Offset70Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset70Percent.Clone(), itemData.FeatureData));

            itemData = data.ItemData[FeatureSet.CodedLightPwm.PwmOffsets80Percent];
            loadedData.Offset80Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset80Percent.Clone(), itemData.FeatureData));

            itemData = data.ItemData[FeatureSet.CodedLightPwm.PwmOffsets90Percent];
            loadedData.Offset90Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset90Percent.Clone(), itemData.FeatureData));

            itemData = data.ItemData[FeatureSet.CodedLightPwm.PwmOffsets100Percent];
            loadedData.Offset100Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset100Percent.Clone(), itemData.FeatureData));
        }

        // Validation runs in both branches, so the returned model's validity reflects the values
        // it actually holds.
        loadedData.Validate();
        return loadedData;
    }

    /// <summary>
    /// Reports only the validity of the current model; GetFeatureData applies the same test and
    /// adds no items when it fails.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Reads the configuration from the device and stores it in the view model.
    /// </summary>
    public override void ReadConfiguration()
    {
        // Each call below only queues a request under an item name; the values arrive later
        // through HandleFeatureDataReceived with that same name.
        CodedLightPwmScript script = (CodedLightPwmScript)Script;

        // Duty cycles, calibrated current and reference voltage are queued before the
        // configuration CRC and the ten offset tables.
        ExecuteReadWriteFunction(() => script.QueueDutyCycleRead(ReadNode), FeatureSet.CodedLightPwm.PwmDutyCycleValues);
        ExecuteReadWriteFunction(() => script.QueueCalibratedCurrentRead(ReadNode), FeatureSet.CodedLightPwm.CalibratedLedCurrent);
        ExecuteReadWriteFunction(() => script.QueueReferenceVoltageRead(ReadNode), FeatureSet.CodedLightPwm.ReferenceVoltage);
        // The configuration CRC and, below, the two offset CRCs are read as well, but
        // HandleFeatureDataReceived has no branch for their names, so receiving them changes no
        // model value.
        ExecuteReadWriteFunction(() => script.QueueConfigurationCrcRead(ReadNode), FeatureSet.CodedLightPwm.ConfigurationCrc);
        // Each offset table is its own item, so each arrives separately and fills only its own
        // container.
        ExecuteReadWriteFunction(() => script.QueueOffsets10PercentApply(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets10Percent);
        ExecuteReadWriteFunction(() => script.QueueOffsets20PercentApply(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets20Percent);
        ExecuteReadWriteFunction(() => script.QueueOffsets30PercentApply(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets30Percent);
        ExecuteReadWriteFunction(() => script.QueueOffsets40PercentApply(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets40Percent);
        ExecuteReadWriteFunction(() => script.QueueOffsets50PercentApply(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets50Percent);
        ExecuteReadWriteFunction(() => script.QueueOffsets60PercentApply(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets60Percent);
        ExecuteReadWriteFunction(() => script.QueueOffsets70PercentApply(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets70Percent);
        ExecuteReadWriteFunction(() => script.QueueOffsets80PercentApply(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets80Percent);
        ExecuteReadWriteFunction(() => script.QueueOffsets90PercentApply(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets90Percent);
        ExecuteReadWriteFunction(() => script.QueueOffsets100PercentApply(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets100Percent);

        // The two offset CRCs match the two write batches in WriteConfiguration, steps 10 to 50
        // and steps 60 to 100.
        ExecuteReadWriteFunction(() => script.QueueOffset10To50CrcRead(ReadNode), FeatureSet.CodedLightPwm.Offset10To50Crc);
        ExecuteReadWriteFunction(() => script.QueueOffset60To100CrcRead(ReadNode), FeatureSet.CodedLightPwm.Offset60To100Crc);
    }

    /// <summary>
    /// Writes the configuration to the device.
    /// </summary>
    public override void WriteConfiguration()
    {
        // Values are taken from ModelData when each lambda runs, not from TempModel where device
        // reads land.
        CodedLightPwmScript script = (CodedLightPwmScript)Script;

        // Called before any write is queued.
        script.InitializeTables();
        // PwmDataSource builds its list when the queued function runs, so the ten levels sent are
        // those in ModelData at that moment.
        ExecuteReadWriteFunction(() => script.QueueDutyCycleWrite(PwmDataSource(), WriteNode), FeatureSet.CodedLightPwm.PwmDutyCycleValues);
        ExecuteReadWriteFunction(() => script.QueueReferenceVoltageWrite(ModelData.ReferenceVoltage.Value, WriteNode), FeatureSet.CodedLightPwm.ReferenceVoltage);
        ExecuteReadWriteFunction(() => script.QueueCalibratedCurrentWrite(ModelData.CalibratedLedCurrent.Value, WriteNode), FeatureSet.CodedLightPwm.CalibratedLedCurrent);
        // Offsets go in two batches of five percentage steps, 10 to 50 and 60 to 100, both
        // registered under the PwmOffsetsValues item name.
        ExecuteReadWriteFunction(() => script.QueueDutyCycleWrite(OffsetDataSource10To50(), WriteNode), FeatureSet.CodedLightPwm.PwmOffsetsValues);
        // The upper five steps are sent through the sync call rather than through the duty-cycle
        // write used for the lower five.
        ExecuteReadWriteFunction(() => script.QueueOffsetValuesSync(OffsetDataSource60To100(), WriteNode), FeatureSet.CodedLightPwm.PwmOffsetsValues);
        // The three CRC writes are queued after every data write.
        ExecuteReadWriteFunction(() => script.QueueConfigurationCrcWrite(WriteNode), FeatureSet.CodedLightPwm.ConfigurationCrc);
        ExecuteReadWriteFunction(() => script.QueueOffset10To50CrcWrite(WriteNode), FeatureSet.CodedLightPwm.Offset10To50Crc);
        ExecuteReadWriteFunction(() => script.QueueOffset60To100CrcWrite(WriteNode), FeatureSet.CodedLightPwm.Offset60To100Crc);
    }

    #region Handling of feature data received from the connected device.

    /// <summary>
    /// Called when data of a feature have been received from the connected device.
    /// </summary>
    /// <param name="featureName">The name of the feature.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Fetches the table the script holds for this item; the branches below copy it before use,
        // so renaming the copy leaves the script's table unchanged.
        DataTable data = Script.GetData(featureName);

        // The checks are separate ifs, not else-ifs, so every branch whose name equals featureName
        // runs; a name matching none of them leaves both models as they were.
        if (featureName == FeatureSet.CodedLightPwm.PwmDutyCycleValues)
        {
            DataTable dutyCycles = data.Copy();
            dutyCycles.TableName = featureName;
            // Uses the same channel matcher as file loading, but targets the temporary model.
            HandleNewPwmDutyCycleValues(ChangedModelData, dutyCycles);
        }
        // Single-value items are a one-row table whose column has the item's name, the same layout
        // GetFeatureData writes.
        if (featureName == FeatureSet.CodedLightPwm.CalibratedLedCurrent)
            ChangedModelData.CalibratedLedCurrent.Value = (ushort)data.Rows[0][FeatureSet.CodedLightPwm.CalibratedLedCurrent];
        if (featureName == FeatureSet.CodedLightPwm.ReferenceVoltage)
            ChangedModelData.ReferenceVoltage.Value = (ushort)data.Rows[0][FeatureSet.CodedLightPwm.ReferenceVoltage];
        if (featureName == FeatureSet.CodedLightPwm.PwmOffsets10Percent)
        {
            DataTable offset10 = data.Copy();
            offset10.TableName = featureName;
            // The clone comes from ModelData, but the filled result is copied into
            // ChangedModelData, so only the temporary model receives the device values.
            ChangedModelData.Offset10Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset10Percent.Clone(), offset10));
        }
        // Here the table name is set after the values are copied; FillOffsetsValues reads only
        // rows and columns, so the name does not affect the result.
        if (featureName == FeatureSet.CodedLightPwm.PwmOffsets20Percent)
        {
            DataTable offset20 = data.Copy();
            ChangedModelData.Offset20Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset20Percent.Clone(), offset20));
            offset20.TableName = featureName;
        }
        if (featureName == FeatureSet.CodedLightPwm.PwmOffsets30Percent)
        {
            DataTable offset30 = data.Copy();
            ChangedModelData.Offset30Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset30Percent.Clone(), offset30));
            offset30.TableName = featureName;
        }
        if (featureName == FeatureSet.CodedLightPwm.PwmOffsets40Percent)
        {
            DataTable offset40 = data.Copy();
            ChangedModelData.Offset40Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset40Percent.Clone(), offset40));
            offset40.TableName = featureName;
        }
        if (featureName == FeatureSet.CodedLightPwm.PwmOffsets50Percent)
        {
            DataTable offset50 = data.Copy();
            ChangedModelData.Offset50Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset50Percent.Clone(), offset50));
            offset50.TableName = featureName;
        }
        if (featureName == FeatureSet.CodedLightPwm.PwmOffsets60Percent)
        {
            DataTable offset60 = data.Copy();
            offset60.TableName = featureName;
            ChangedModelData.Offset60Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset60Percent.Clone(), offset60));
        }
        if (featureName == FeatureSet.CodedLightPwm.PwmOffsets70Percent)
        {
            DataTable offset70 = data.Copy();
            offset70.TableName = featureName;
            ChangedModelData.Offset70Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset70Percent.Clone(), offset70));
        }
        if (featureName == FeatureSet.CodedLightPwm.PwmOffsets80Percent)
        {
            DataTable offset80 = data.Copy();
            offset80.TableName = featureName;
            ChangedModelData.Offset80Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset80Percent.Clone(), offset80));
        }
        if (featureName == FeatureSet.CodedLightPwm.PwmOffsets90Percent)
        {
            DataTable offset90 = data.Copy();
            offset90.TableName = featureName;
            ChangedModelData.Offset90Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset90Percent.Clone(), offset90));
        }
        if (featureName == FeatureSet.CodedLightPwm.PwmOffsets100Percent)
        {
            DataTable offset100 = data.Copy();
            offset100.TableName = featureName;
            ChangedModelData.Offset100Percent.Copy(FillOffsetsValues((ContainerParameter<Offset>)ModelData.Offset100Percent.Clone(), offset100));
        }
    }

    #endregion

    /// <summary>
    /// Writes each row's PWM Duty Cycle into the step whose number equals its Channel. A row with
    /// Channel 30 and duty 512 sets DutyCycle30Percent to 512. A channel outside 10, 20, ..., 100
    /// is ignored, and if a channel repeats, the last row wins. Steps with no row keep the value
    /// they had.
    /// </summary>
    private void HandleNewPwmDutyCycleValues(CodedLightPwmViewModelData viewModel, DataTable itemData)
    {
        byte channel;

        // An empty table changes no step.
        foreach (DataRow Row in itemData.Rows)
        {
            // Both cells are unboxed, so Channel must be stored as byte and PWM Duty Cycle as
            // ushort; CreatePwmDutyCycleValues builds the columns with exactly these types.
            channel = (byte)Row["Channel"];

            if (channel == 20)
                viewModel.DutyCycle20Percent.Value = (ushort)Row["PWM Duty Cycle"];
            if (channel == 80)
                viewModel.DutyCycle80Percent.Value = (ushort)Row["PWM Duty Cycle"];
            if (channel == 50)
                viewModel.DutyCycle50Percent.Value = (ushort)Row["PWM Duty Cycle"];
            if (channel == 70)
                viewModel.DutyCycle70Percent.Value = (ushort)Row["PWM Duty Cycle"];
            if (channel == 10)
                viewModel.DutyCycle10Percent.Value = (ushort)Row["PWM Duty Cycle"];
            if (channel == 30)
                viewModel.DutyCycle30Percent.Value = (ushort)Row["PWM Duty Cycle"];
            if (channel == 40)
                viewModel.DutyCycle40Percent.Value = (ushort)Row["PWM Duty Cycle"];
            if (channel == 60)
                viewModel.DutyCycle60Percent.Value = (ushort)Row["PWM Duty Cycle"];
            if (channel == 90)
                viewModel.DutyCycle90Percent.Value = (ushort)Row["PWM Duty Cycle"];
            if (channel == 100)
                viewModel.DutyCycle100Percent.Value = (ushort)Row["PWM Duty Cycle"];
        }
       
    }

    /// <summary>
    /// Rebuilds the container's entry list from the table, one Offset per row in row order, so
    /// WriteOffsetDataSource later finds each row at the same index. An empty table leaves the
    /// container empty.
    /// </summary>
    private ContainerParameter<Offset> FillOffsetsValues(ContainerParameter<Offset> offsetsClone, DataTable itemData)
    {
        // Clearing first makes the result hold only the table's rows instead of appending them to
        // the clone's old entries.
        offsetsClone.Parameters.Clear();
        Offset Offset;
        foreach (DataRow Row in itemData.Rows)
        {
            Offset = new Offset();

            // Column names must match those set by CreateOffsetValuesTable, and each cell must be
            // a short, since the cast unboxes.
            Offset.MinusOne.Value = (short)Row["Offset @- 1 Hz"];

            Offset.MinusH.Value = (short)Row["Offset @- H"];

            Offset.Zero.Value = (short)Row["Offset @ 0 Hz"];

            Offset.PlusH.Value = (short)Row["Offset @ + H"];
            
            Offset.PlusOne.Value = (short)Row["Offset @ + 1 Hz"];

            offsetsClone.Parameters.Add(Offset);
        }

        return offsetsClone;
    }

    /// <summary>
    /// Creates the list of PWM duty cycle values.
    /// </summary>
    /// <returns></returns>
    private DataTable CreatePwmDutyCycleValues()
    {
        // The table name equals the item name, and the column names and types are the ones
        // HandleNewPwmDutyCycleValues reads back.
        DataTable PwmDutyCycleTable = new DataTable(FeatureSet.CodedLightPwm.PwmDutyCycleValues);
        PwmDutyCycleTable.Columns.Add("Channel", typeof(byte));
        PwmDutyCycleTable.Columns.Add("PWM Duty Cycle", typeof(ushort));

        // One row per step in ascending order, 10 through 100; the loader matches by channel, so
        // it does not depend on this order.
        PwmDutyCycleTable.Rows.Add(10, ModelData.DutyCycle10Percent.Value);
        PwmDutyCycleTable.Rows.Add(20, ModelData.DutyCycle20Percent.Value);
        PwmDutyCycleTable.Rows.Add(30, ModelData.DutyCycle30Percent.Value);
        PwmDutyCycleTable.Rows.Add(40, ModelData.DutyCycle40Percent.Value);
        PwmDutyCycleTable.Rows.Add(50, ModelData.DutyCycle50Percent.Value);
        PwmDutyCycleTable.Rows.Add(60, ModelData.DutyCycle60Percent.Value);
        PwmDutyCycleTable.Rows.Add(70, ModelData.DutyCycle70Percent.Value);
        PwmDutyCycleTable.Rows.Add(80, ModelData.DutyCycle80Percent.Value);
        PwmDutyCycleTable.Rows.Add(90, ModelData.DutyCycle90Percent.Value);
        PwmDutyCycleTable.Rows.Add(100, ModelData.DutyCycle100Percent.Value);

        return PwmDutyCycleTable;
    }

    /// <summary>
    /// Create the PWM offset values table
    /// </summary>
    /// <param name="tableName">The table name</param>
    /// <param name="offsets">The offsets.</param>
    /// <returns></returns>
    private DataTable CreateOffsetValuesTable(string tableName, ContainerParameter<Offset> offsets)
    {
        // The five column names and the short type match what FillOffsetsValues reads, so a saved
        // container reloads with the same entries.
        DataTable pwmOffsetTable = new DataTable(tableName);
        pwmOffsetTable.Columns.Add("Offset @- 1 Hz", typeof(short));
        pwmOffsetTable.Columns.Add("Offset @- H", typeof(short));
        pwmOffsetTable.Columns.Add("Offset @ 0 Hz", typeof(short));
        pwmOffsetTable.Columns.Add("Offset @ + H", typeof(short));
        pwmOffsetTable.Columns.Add("Offset @ + 1 Hz", typeof(short));  
       
        // One row per entry in container order, so row 0 of the table is entry 0 of the container.
        foreach (Offset offset in offsets.Parameters)
        {
            pwmOffsetTable.Rows.Add(offset.MinusOne.Value, offset.MinusH.Value, offset.Zero.Value, offset.PlusH.Value, offset.PlusOne.Value);
        }

        return pwmOffsetTable;
    }

    /// <summary>
    /// Covers the same ten steps as the saved table. Each DutyCycle is built with its step number
    /// and given the model's level, in the form the script's duty-cycle write takes.
    /// </summary>
    private List<DutyCycle> PwmDataSource()
    {
        List<DutyCycle> arrayDataOut = new List<DutyCycle>
        {
            new DutyCycle(10){Level = ModelData.DutyCycle10Percent.Value},
            new DutyCycle(20){Level = ModelData.DutyCycle20Percent.Value},
            new DutyCycle(30){Level = ModelData.DutyCycle30Percent.Value},
            new DutyCycle(40){Level = ModelData.DutyCycle40Percent.Value},
            new DutyCycle(50){Level = ModelData.DutyCycle50Percent.Value},
            new DutyCycle(60){Level = ModelData.DutyCycle60Percent.Value},
            new DutyCycle(70){Level = ModelData.DutyCycle70Percent.Value},
            new DutyCycle(80){Level = ModelData.DutyCycle80Percent.Value},
            new DutyCycle(90){Level = ModelData.DutyCycle90Percent.Value},
            new DutyCycle(100){Level = ModelData.DutyCycle100Percent.Value}
        };

        return arrayDataOut;
    }

    /// <summary>
    /// Collects the first five percentage steps for the first offset write; the step number passed
    /// with each container labels its CodedLightTables.
    /// </summary>
    private List<CodedLightTables> OffsetDataSource10To50()
    {
        List<CodedLightTables> arrayDataOut = new List<CodedLightTables>
        {
            WriteOffsetDataSource(ModelData.Offset10Percent, 10),
            WriteOffsetDataSource(ModelData.Offset20Percent, 20),
            WriteOffsetDataSource(ModelData.Offset30Percent, 30),
            WriteOffsetDataSource(ModelData.Offset40Percent, 40),
            WriteOffsetDataSource(ModelData.Offset50Percent, 50)
        };

        return arrayDataOut;
    }

    /// <summary>
    /// Second half of the offsets, steps 60 to 100, for the sync write.
    /// </summary>
    private List<CodedLightTables> OffsetDataSource60To100()
    {
        List<CodedLightTables> arrayDataOut = new List<CodedLightTables>
        {
            WriteOffsetDataSource(ModelData.Offset60Percent, 60),
            WriteOffsetDataSource(ModelData.Offset70Percent, 70),
            WriteOffsetDataSource(ModelData.Offset80Percent, 80),
            WriteOffsetDataSource(ModelData.Offset90Percent, 90),
            WriteOffsetDataSource(ModelData.Offset100Percent, 100)
        };

        return arrayDataOut;
    }

    /// <summary>
    /// Turns the first five entries of one offset container into the five arrays of a
    /// CodedLightTables. Entry 0 goes to Levels, 1 to RampUp, 2 to RampDown, 3 to HoldLevels and 4
    /// to FadeLevels. The container must hold at least five entries, and entries beyond the fifth
    /// are not sent.
    /// </summary>
    private CodedLightTables WriteOffsetDataSource(ContainerParameter<Offset> offsetParameter, byte percent)
    {
        CodedLightTables currentParam = new CodedLightTables(percent);
        // Inside each array the five values keep the table's column order: minus-one, minus-H,
        // zero, plus-H, plus-one. For example, the zero value of entry 1 lands in RampUp[2].
        currentParam.Levels = new short[5]
        {
            offsetParameter.Parameters[0].MinusOne.Value,
            offsetParameter.Parameters[0].MinusH.Value,
            offsetParameter.Parameters[0].Zero.Value,
            offsetParameter.Parameters[0].PlusH.Value,
            offsetParameter.Parameters[0].PlusOne.Value
        };

        currentParam.RampUp = new short[5]
        {
            offsetParameter.Parameters[1].MinusOne.Value,
            offsetParameter.Parameters[1].MinusH.Value,
            offsetParameter.Parameters[1].Zero.Value,
            offsetParameter.Parameters[1].PlusH.Value,
            offsetParameter.Parameters[1].PlusOne.Value
        };

        currentParam.RampDown = new short[5]
        {
            offsetParameter.Parameters[2].MinusOne.Value,
            offsetParameter.Parameters[2].MinusH.Value,
            offsetParameter.Parameters[2].Zero.Value,
            offsetParameter.Parameters[2].PlusH.Value,
            offsetParameter.Parameters[2].PlusOne.Value
        };

        currentParam.HoldLevels = new short[5]
        {
            offsetParameter.Parameters[3].MinusOne.Value,
            offsetParameter.Parameters[3].MinusH.Value,
            offsetParameter.Parameters[3].Zero.Value,
            offsetParameter.Parameters[3].PlusH.Value,
            offsetParameter.Parameters[3].PlusOne.Value
        };

        currentParam.FadeLevels = new short[5]
        {
            offsetParameter.Parameters[4].MinusOne.Value,
            offsetParameter.Parameters[4].MinusH.Value,
            offsetParameter.Parameters[4].Zero.Value,
            offsetParameter.Parameters[4].PlusH.Value,
            offsetParameter.Parameters[4].PlusOne.Value
        };

        // Returns the five arrays labelled with the step number given by the caller.
        return currentParam;
    }

    /// <summary>
    /// Creates the feature data of the model for saving them in the configuration file.
    /// </summary>
    /// <returns>The feature data containing the data of the model.</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Creates a new instance of FeatureData
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model yields an error message and a FeatureData with no items, not null.
        if (Model.IsValid == false)
        {
            // Reported through the base class's error channel; the method does not throw and still
            // returns featureData.
            string message = String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(message);                
        }
        else
        {
            // With allowSaving false the result stays empty even though the model is valid.
            if (allowSaving)
            {
                // Add the model data to the  dictionary                
                DataTable DutyCyclesTable = CreatePwmDutyCycleValues();
                // Every item is keyed by its item name. The names written here are exactly the
                // thirteen that ContainsAllItems requires on load, and the CRC items are not
                // saved.
                FeatureItemData ItemDataPwmDutyCycle = new FeatureItemData { ItemName = FeatureSet.CodedLightPwm.PwmDutyCycleValues, FeatureData = DutyCyclesTable };
                featureData.ItemData.Add(ItemDataPwmDutyCycle.ItemName, ItemDataPwmDutyCycle);

                // One-row table whose single column has the item's name, the layout SetFeatureData
                // and HandleFeatureDataReceived read with Rows[0][name].
                DataTable calibratedLedCurrentTable = new DataTable(FeatureSet.CodedLightPwm.CalibratedLedCurrent);
                calibratedLedCurrentTable.Columns.Add(FeatureSet.CodedLightPwm.CalibratedLedCurrent, typeof(ushort));
                calibratedLedCurrentTable.Rows.Add(ModelData.CalibratedLedCurrent.Value);
                FeatureItemData ItemDataCalibratedLedCurrent = new FeatureItemData { ItemName = FeatureSet.CodedLightPwm.CalibratedLedCurrent, FeatureData = calibratedLedCurrentTable };
                featureData.ItemData.Add(ItemDataCalibratedLedCurrent.ItemName, ItemDataCalibratedLedCurrent);

                FeatureItemData ItemDataPwmReferenceVoltage;
                DataTable referenceVoltageTable = new DataTable(FeatureSet.CodedLightPwm.ReferenceVoltage);
                referenceVoltageTable.Columns.Add(FeatureSet.CodedLightPwm.ReferenceVoltage, typeof(ushort));
                referenceVoltageTable.Rows.Add(ModelData.ReferenceVoltage.Value);
                ItemDataPwmReferenceVoltage = new FeatureItemData { ItemName = FeatureSet.CodedLightPwm.ReferenceVoltage, FeatureData = referenceVoltageTable };
                featureData.ItemData.Add(ItemDataPwmReferenceVoltage.ItemName, ItemDataPwmReferenceVoltage);

                // The ten offset tables are named after their items, and each holds one row per
                // entry of the matching container.
                DataTable offset10Parameters = CreateOffsetValuesTable(FeatureSet.CodedLightPwm.PwmOffsets10Percent, ModelData.Offset10Percent);
                FeatureItemData itemDataPwmOffsets10Percent = new FeatureItemData { ItemName = FeatureSet.CodedLightPwm.PwmOffsets10Percent, FeatureData = offset10Parameters };
                featureData.ItemData.Add(itemDataPwmOffsets10Percent.ItemName, itemDataPwmOffsets10Percent);

                DataTable offset20Parameters = CreateOffsetValuesTable(FeatureSet.CodedLightPwm.PwmOffsets20Percent, ModelData.Offset20Percent);
                FeatureItemData itemDataPwmOffsets20Percent = new FeatureItemData { ItemName = FeatureSet.CodedLightPwm.PwmOffsets20Percent, FeatureData = offset20Parameters };
                featureData.ItemData.Add(itemDataPwmOffsets20Percent.ItemName, itemDataPwmOffsets20Percent);

                DataTable offset30Parameters = CreateOffsetValuesTable(FeatureSet.CodedLightPwm.PwmOffsets30Percent, ModelData.Offset30Percent);
                FeatureItemData itemDataPwmOffsets30Percent = new FeatureItemData { ItemName = FeatureSet.CodedLightPwm.PwmOffsets30Percent, FeatureData = offset30Parameters };
                featureData.ItemData.Add(itemDataPwmOffsets30Percent.ItemName, itemDataPwmOffsets30Percent);

                DataTable offset40Parameters = CreateOffsetValuesTable(FeatureSet.CodedLightPwm.PwmOffsets40Percent, ModelData.Offset40Percent);
                FeatureItemData itemDataPwmOffsets40Percent = new FeatureItemData { ItemName = FeatureSet.CodedLightPwm.PwmOffsets40Percent, FeatureData = offset40Parameters };
                featureData.ItemData.Add(itemDataPwmOffsets40Percent.ItemName, itemDataPwmOffsets40Percent);

                DataTable offset50Parameters = CreateOffsetValuesTable(FeatureSet.CodedLightPwm.PwmOffsets50Percent, ModelData.Offset50Percent);
                FeatureItemData itemDataPwmOffsets50Percent = new FeatureItemData { ItemName = FeatureSet.CodedLightPwm.PwmOffsets50Percent, FeatureData = offset50Parameters };
                featureData.ItemData.Add(itemDataPwmOffsets50Percent.ItemName, itemDataPwmOffsets50Percent);

                DataTable offset60Parameters = CreateOffsetValuesTable(FeatureSet.CodedLightPwm.PwmOffsets60Percent, ModelData.Offset60Percent);
                FeatureItemData itemDataPwmOffsets60Percent = new FeatureItemData { ItemName = FeatureSet.CodedLightPwm.PwmOffsets60Percent, FeatureData = offset60Parameters };
                featureData.ItemData.Add(itemDataPwmOffsets60Percent.ItemName, itemDataPwmOffsets60Percent);

                DataTable offset70Parameters = CreateOffsetValuesTable(FeatureSet.CodedLightPwm.PwmOffsets70Percent, ModelData.Offset70Percent);
                FeatureItemData itemDataPwmOffsets70Percent = new FeatureItemData { ItemName = FeatureSet.CodedLightPwm.PwmOffsets70Percent, FeatureData = offset70Parameters };
                featureData.ItemData.Add(itemDataPwmOffsets70Percent.ItemName, itemDataPwmOffsets70Percent);

                DataTable offset80Parameters = CreateOffsetValuesTable(FeatureSet.CodedLightPwm.PwmOffsets80Percent, ModelData.Offset80Percent);
                FeatureItemData itemDataPwmOffsets80Percent = new FeatureItemData { ItemName = FeatureSet.CodedLightPwm.PwmOffsets80Percent, FeatureData = offset80Parameters };
                featureData.ItemData.Add(itemDataPwmOffsets80Percent.ItemName, itemDataPwmOffsets80Percent);

                DataTable offset90Parameters = CreateOffsetValuesTable(FeatureSet.CodedLightPwm.PwmOffsets90Percent, ModelData.Offset90Percent);
                FeatureItemData itemDataPwmOffsets90Percent = new FeatureItemData { ItemName = FeatureSet.CodedLightPwm.PwmOffsets90Percent, FeatureData = offset90Parameters };
                featureData.ItemData.Add(itemDataPwmOffsets90Percent.ItemName, itemDataPwmOffsets90Percent);

                // The last item added; the order of addition does not matter to loading, which
                // looks items up by name.
                DataTable offset100Parameters = CreateOffsetValuesTable(FeatureSet.CodedLightPwm.PwmOffsets100Percent, ModelData.Offset100Percent);
                FeatureItemData itemDataPwmOffsets100Percent = new FeatureItemData { ItemName = FeatureSet.CodedLightPwm.PwmOffsets100Percent, FeatureData = offset100Parameters };
                featureData.ItemData.Add(itemDataPwmOffsets100Percent.ItemName, itemDataPwmOffsets100Percent);
            }
        }

        // Feature id, extension and version are set on the result even when no items were added.
        return featureData;
    }

    /// <summary>
    /// Checks whether the feature data contain all items of this feature.
    /// </summary>
    private static bool ContainsAllItems(FeatureData data)
    {
        // Thirteen names: the two single values, the ten offset tables and the duty-cycle table,
        // the same items GetFeatureData writes.
        string[] itemNames = new string[]
        {
            FeatureSet.CodedLightPwm.CalibratedLedCurrent,
            FeatureSet.CodedLightPwm.PwmOffsets10Percent,
            FeatureSet.CodedLightPwm.PwmOffsets20Percent,
            FeatureSet.CodedLightPwm.PwmOffsets30Percent,
            FeatureSet.CodedLightPwm.PwmOffsets40Percent,
            FeatureSet.CodedLightPwm.PwmOffsets50Percent,
            FeatureSet.CodedLightPwm.PwmOffsets60Percent,
            FeatureSet.CodedLightPwm.PwmOffsets70Percent,
            FeatureSet.CodedLightPwm.PwmOffsets80Percent,
            FeatureSet.CodedLightPwm.PwmOffsets90Percent,
            FeatureSet.CodedLightPwm.PwmOffsets100Percent,
            FeatureSet.CodedLightPwm.ReferenceVoltage,
            FeatureSet.CodedLightPwm.PwmDutyCycleValues
        };

        // All stops at the first name that is not present, and the check covers only keys, not the
        // rows or columns inside the tables.
        return itemNames.All(data.ItemData.ContainsKey);
    }
}
