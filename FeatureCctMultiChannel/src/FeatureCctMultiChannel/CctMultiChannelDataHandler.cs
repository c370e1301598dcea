/*
 * Moves the multi-channel CCT feature's settings between the view model, a device script and saved
 * file data. A read passes ReadConfigurationInternal to ExecuteReadWriteFunction, which calls the
 * script's ReadValues. When the script reports the Values feature, HandleFeatureDataReceived
 * copies the default values, the active curve count and the curve records from the script's tables
 * into the temp model. A write packs the main model into a flat byte array for the script's
 * WriteValues. For files, GetFeatureData builds three named DataTables from the main model, and
 * SetFeatureData checks and converts loaded data, then fills a clone of the model from the same
 * three tables.
 */
namespace FeatureCctMultiChannel
{
    using FeatureGenerics;
    using FeatureGenerics.DataHandler;
    using FeatureGenerics.Interfaces;
    using FeatureGenerics.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Utility;

    public class CctMultiChannelDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        /// <summary>
        /// Shift used to take the high byte of a 16-bit value, which is always written before its
        /// low byte; for example 2700 (0x0A8C) becomes 0x0A then 0x8C.
        /// </summary>
        private const int FIRST_BYTE_SHIFT = 8;

        public CctMultiChannelDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.CctMultiChannel)
        {
        }

        public override void ReadConfiguration()
        {
            // The feature name given here is the same one HandleFeatureDataReceived checks for
            // before it copies any script data.
            ExecuteReadWriteFunction(new Action(this.ReadConfigurationInternal), FeatureSet.CctMultiChannel.Values);
        }

        public override void WriteConfiguration()
        {
            ExecuteReadWriteFunction(new Action(this.WriteConfigurationInternal), FeatureSet.CctMultiChannel.Values);
        }

        public override void HandleFeatureDataReceived(string featureName)
        {
            // Notifications for any other feature name are ignored, and the result goes into
            // tempModel, not the main model.
            if (featureName == FeatureSet.CctMultiChannel.Values)
            {
                // Only row 0 is read, so an empty table throws; Field<T> also throws if a column
                // does not hold exactly the requested type.
                DataTable objectOfDefaultValuesFromChannel = base.Script.GetData(FeatureSet.CctMultiChannel.DefaultValues);

                this.tempModel.MinCctValue.Value = objectOfDefaultValuesFromChannel.Rows[0].Field<int>(FeatureSet.CctMultiChannel.MinCctValue);
                this.tempModel.MaxCctValue.Value = objectOfDefaultValuesFromChannel.Rows[0].Field<int>(FeatureSet.CctMultiChannel.MaxCctValue);
                this.tempModel.CctValue.Value = objectOfDefaultValuesFromChannel.Rows[0].Field<int>(FeatureSet.CctMultiChannel.CctValue);
                this.tempModel.WarmEfficacy.Value = objectOfDefaultValuesFromChannel.Rows[0].Field<byte>(FeatureSet.CctMultiChannel.WarmEfficacy);
                this.tempModel.ColdEfficacy.Value = objectOfDefaultValuesFromChannel.Rows[0].Field<byte>(FeatureSet.CctMultiChannel.ColdEfficacy);

                DataTable numberOfCctCurves = base.Script.GetData(FeatureSet.CctMultiChannel.NumberOfCctCurves);

                this.tempModel.NumberOfActiveCurves.Value = numberOfCctCurves.Rows[0].Field<int>(FeatureSet.CctMultiChannel.NumberOfCctCurves);

                DataTable objectOfCurveRecordsFromChannel = base.Script.GetData(FeatureSet.CctMultiChannel.CurveRecords);
                int curveValueParameterCounter = 0;

                // The loop runs over the table's rows, not the model's parameters, so the table
                // must not have more rows than the model has curve parameters. Columns are read by
                // position: 0 is the curve value, 1 the warm percentage, 2 the cold percentage.
                while (curveValueParameterCounter < objectOfCurveRecordsFromChannel.Rows.Count)
                {
                    this.tempModel.CctCurves.Parameters[curveValueParameterCounter].CctCurveValueParameter.Value = (int)objectOfCurveRecordsFromChannel.Rows[curveValueParameterCounter][0];
                    this.tempModel.CctCurves.Parameters[curveValueParameterCounter].WarmPercentageParameter.Value = (byte)objectOfCurveRecordsFromChannel.Rows[curveValueParameterCounter][1];
                    this.tempModel.CctCurves.Parameters[curveValueParameterCounter].ColdPercentageParameter.Value = (byte)objectOfCurveRecordsFromChannel.Rows[curveValueParameterCounter][2];

                    curveValueParameterCounter++;
                }
            }
        }

        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // All three items must be present, or an error is raised and null is returned without
            // touching the model.
            if (!data.ItemData.ContainsKey(FeatureSet.CctMultiChannel.DefaultValues) || !data.ItemData.ContainsKey(FeatureSet.CctMultiChannel.NumberOfCctCurves) || !data.ItemData.ContainsKey(FeatureSet.CctMultiChannel.CurveRecords))
            {
                base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId));
                return null;
            }

            // Work happens on a clone, so the live model stays unchanged when any later check
            // fails and null is returned.
            CctMultiChannelViewModelData loadedModel = (CctMultiChannelViewModelData)this.featureModel.Clone();

            // Rejects a stored curve count above the model's maximum; for example, a maximum of 10
            // and a stored count of 12 gives an error and null.
            if (loadedModel.NumberOfActiveCurves.Max < (int)data.ItemData[FeatureSet.CctMultiChannel.NumberOfCctCurves].FeatureData.Rows[0][FeatureSet.CctMultiChannel.NumberOfCctCurves])
            {
                base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId));
                return null;
            }

            // The version checked is the current model's FeatureVersion; data.FeatureVersion
            // appears only in the unsupported-version message.
            int dataVersion = this.Model.FeatureVersion;
            IFeatureConversion featureConversion = new CurveConversion();

            // CurveConversion decides whether the data can be converted and converts it in place;
            // any exception it throws is reported as invalid data, and the collected log messages
            // are not read here.
            if (featureConversion.ConversionPossible(data, dataVersion))
            {
                List<string> generatedLogMessages = new List<string>();

                try
                {
                    featureConversion.ConvertData(data, dataVersion, generatedLogMessages);
                }
                catch (Exception)
                {
                    base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId));
                    return null;
                }
            }
            else
            {
                base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, this.FeatureId, data.FeatureVersion));
                return null;
            }

            // Without this flag the returned model is the unchanged clone of the current model,
            // still passed through Validate.
            if (allowLoadingConfiguration)
            {
                FeatureItemData defaultValuesItemData = data.ItemData[FeatureSet.CctMultiChannel.DefaultValues];

                // These are unboxing casts, so each cell must hold exactly a byte or an int,
                // matching the column types GetFeatureData writes.
                loadedModel.ColdEfficacy.Value = (byte)defaultValuesItemData.FeatureData.Rows[0][FeatureSet.CctMultiChannel.ColdEfficacy];
                loadedModel.WarmEfficacy.Value = (byte)defaultValuesItemData.FeatureData.Rows[0][FeatureSet.CctMultiChannel.WarmEfficacy];
                loadedModel.CctValue.Value = (int)defaultValuesItemData.FeatureData.Rows[0][FeatureSet.CctMultiChannel.CctValue];
                loadedModel.MinCctValue.Value = (int)defaultValuesItemData.FeatureData.Rows[0][FeatureSet.CctMultiChannel.MinCctValue];
                loadedModel.MaxCctValue.Value = (int)defaultValuesItemData.FeatureData.Rows[0][FeatureSet.CctMultiChannel.MaxCctValue];

                FeatureItemData CurveRecordsItemData = data.ItemData[FeatureSet.CctMultiChannel.CurveRecords];

                // Curve values are filled into a separate clone by LoadCctCurvesParameter and then
                // copied into the loaded model.
                loadedModel.CctCurves.Copy(this.LoadCctCurvesParameter(CurveRecordsItemData.FeatureData));

                FeatureItemData numberOfCctCurvesItemData = data.ItemData[FeatureSet.CctMultiChannel.NumberOfCctCurves];

                loadedModel.NumberOfActiveCurves.Value = (int)numberOfCctCurvesItemData.FeatureData.Rows[0][FeatureSet.CctMultiChannel.NumberOfCctCurves];
            }

            // Validate is run on the loaded model before it is handed back.
            loadedModel.Validate();

            return loadedModel;
        }

        public bool IsDataValidForSaving()
        {
            return this.Model.IsValid;
        }

        public FeatureData GetFeatureData(bool allowSaving)
        {
            FeatureData data = new FeatureData(FeatureSet.CctMultiChannel.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

            // An invalid model yields FeatureData with no items, after an error message; when
            // allowSaving is false the same empty result is returned without one.
            if (this.featureModel.IsValid == false)
            {
                base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId));
                return data;
            }

            if (allowSaving == true)
            {
                // Column names and types match what SetFeatureData reads back: int for the three
                // CCT values, byte for the two efficacies.
                DataTable defaultValuesDataTable = new DataTable(FeatureSet.CctMultiChannel.DefaultValues);

                defaultValuesDataTable.Columns.Add(FeatureSet.CctMultiChannel.MinCctValue, typeof(int));
                defaultValuesDataTable.Columns.Add(FeatureSet.CctMultiChannel.MaxCctValue, typeof(int));
                defaultValuesDataTable.Columns.Add(FeatureSet.CctMultiChannel.CctValue, typeof(int));
                defaultValuesDataTable.Columns.Add(FeatureSet.CctMultiChannel.WarmEfficacy, typeof(byte));
                defaultValuesDataTable.Columns.Add(FeatureSet.CctMultiChannel.ColdEfficacy, typeof(byte));

                defaultValuesDataTable.Rows.Add(this.featureModel.MinCctValue.Value, this.featureModel.MaxCctValue.Value, this.featureModel.CctValue.Value, this.featureModel.WarmEfficacy.Value, this.featureModel.ColdEfficacy.Value);

                FeatureItemData defaultValuesItemData = new FeatureItemData
                {
                    ItemName = FeatureSet.CctMultiChannel.DefaultValues,
                    FeatureData = defaultValuesDataTable
                };

                DataTable numberOfCctCurvesDataTable = new DataTable(FeatureSet.CctMultiChannel.NumberOfCctCurves);

                numberOfCctCurvesDataTable.Columns.Add(FeatureSet.CctMultiChannel.NumberOfCctCurves, typeof(int));

                numberOfCctCurvesDataTable.Rows.Add(this.featureModel.NumberOfActiveCurves.Value);

                FeatureItemData numberOfCctCurvesItemData = new FeatureItemData
                {
                    ItemName = FeatureSet.CctMultiChannel.NumberOfCctCurves,
                    FeatureData = numberOfCctCurvesDataTable
                };

                DataTable curvesRecords = new DataTable(FeatureSet.CctMultiChannel.CurveRecords);

                curvesRecords.Columns.Add(FeatureSet.CctMultiChannel.CurveValue, typeof(int));
                curvesRecords.Columns.Add(FeatureSet.CctMultiChannel.WarmPercentage, typeof(byte));
                curvesRecords.Columns.Add(FeatureSet.CctMultiChannel.ColdPercentage, typeof(byte));

                // Every curve parameter is saved, not only the active ones; the saved
                // NumberOfCctCurves tells which are active.
                this.featureModel.CctCurves.Parameters.ForEach(x => curvesRecords.Rows.Add(x.CctCurveValueParameter.Value, x.WarmPercentageParameter.Value, x.ColdPercentageParameter.Value));

                FeatureItemData curvesRecordsItemData = new FeatureItemData
                {
                    ItemName = FeatureSet.CctMultiChannel.CurveRecords,
                    FeatureData = curvesRecords
                };

                // Items are keyed by their ItemName, the keys SetFeatureData looks up.
                data.ItemData.Add(defaultValuesItemData.ItemName, defaultValuesItemData);
                data.ItemData.Add(numberOfCctCurvesItemData.ItemName, numberOfCctCurvesItemData);
                data.ItemData.Add(curvesRecordsItemData.ItemName, curvesRecordsItemData);
            }

            return data;
        }

        private ContainerParameter<CctCurves> LoadCctCurvesParameter(DataTable data)
        {
            // The loop is bounded by the clone's parameter count, so the table needs at least that
            // many rows. The curve value must be a boxed int, while the percentages go through
            // Convert.ToByte and accept other numeric types in range.
            ContainerParameter<CctCurves> loadedCctCurves = (ContainerParameter<CctCurves>)this.featureModel.CctCurves.Clone();
            int curvesParameterCounter = 0;

            while (curvesParameterCounter < loadedCctCurves.Parameters.Count)
            {
                loadedCctCurves.Parameters[curvesParameterCounter].CctCurveValueParameter.Value = (int)data.Rows[curvesParameterCounter][FeatureSet.CctMultiChannel.CurveValue];
                loadedCctCurves.Parameters[curvesParameterCounter].ColdPercentageParameter.Value = Convert.ToByte(data.Rows[curvesParameterCounter][FeatureSet.CctMultiChannel.ColdPercentage]);
                loadedCctCurves.Parameters[curvesParameterCounter].WarmPercentageParameter.Value = Convert.ToByte(data.Rows[curvesParameterCounter][FeatureSet.CctMultiChannel.WarmPercentage]);
                curvesParameterCounter++;
            }

            return loadedCctCurves;
        }

        private byte[] GetArrayForFeatureData(CctMultiChannelViewModelData model)
        {
            // Layout is 9 header bytes plus 4 per active curve, for example 9 + 3 * 4 = 21 bytes
            // for three curves. The header holds min CCT at 0 and 1, max CCT at 2 and 3, CCT at 4
            // and 5 (high byte first), warm efficacy at 6, cold efficacy at 7 and the curve count
            // at 8.
            byte[] featureData = new byte[9 + (model.NumberOfActiveCurves.Value * 4)];

            featureData[1] = (byte)(model.MinCctValue.Value & 0xFF);
            featureData[2] = (byte)((model.MaxCctValue.Value >> FIRST_BYTE_SHIFT) & 0xFF);
            featureData[0] = (byte)((model.MinCctValue.Value >> FIRST_BYTE_SHIFT) & 0xFF);
            featureData[3] = (byte)(model.MaxCctValue.Value & 0xFF);
            featureData[5] = (byte)(model.CctValue.Value & 0xFF);
            featureData[4] = (byte)((model.CctValue.Value >> FIRST_BYTE_SHIFT) & 0xFF);
            // The count is cast to a byte, so only its low 8 bits are kept.
            featureData[8] = (byte)(model.NumberOfActiveCurves.Value);
            featureData[6] = model.WarmEfficacy.Value;
            featureData[7] = model.ColdEfficacy.Value;

            // Only the first NumberOfActiveCurves curves are packed, each as CCT high byte, CCT
            // low byte, warm percentage, cold percentage; for example curve 1 with 2700 starts at
            // index 13, giving 0x0A, 0x8C.
            for (int numberOfCurvesActive = 0, colorTemperatureValue; numberOfCurvesActive < model.NumberOfActiveCurves.Value; numberOfCurvesActive++)
            {
                int index = 9 + 4 * numberOfCurvesActive;
                colorTemperatureValue = model.CctCurves.Parameters[numberOfCurvesActive].CctCurveValueParameter.Value;
                featureData[index] = (byte)((colorTemperatureValue >> FIRST_BYTE_SHIFT) & 0xFF);
                featureData[index + 1] = (byte)(colorTemperatureValue & 0xFF);
                featureData[index + 2] = model.CctCurves.Parameters[numberOfCurvesActive].WarmPercentageParameter.Value;
                featureData[index + 3] = model.CctCurves.Parameters[numberOfCurvesActive].ColdPercentageParameter.Value;
            }

            return featureData;
        }

        /// <summary>
        /// Casts the base Model to the concrete type; the cast throws if Model holds any other
        /// type.
        /// </summary>
        private CctMultiChannelViewModelData featureModel
        {
            get
            {
                return (CctMultiChannelViewModelData)this.Model;
            }
        }

        /// <summary>
        /// Same cast for TempModel, the model HandleFeatureDataReceived fills from script data.
        /// </summary>
        private CctMultiChannelViewModelData tempModel
        {
            get
            {
                return (CctMultiChannelViewModelData)this.TempModel;
            }
        }

        /// <summary>
        /// Reads through the script with the handler's ReadNode.
        /// </summary>
        private void ReadConfigurationInternal()
        {
            ((CctMultiChannelScript)this.Script).ReadValues(this.ReadNode);
        }

        /// <summary>
        /// Packs the main model, not tempModel, and sends the bytes to WriteNode.
        /// </summary>
        private void WriteConfigurationInternal()
        {
            ((CctMultiChannelScript)this.Script).WriteValues(this.GetArrayForFeatureData(this.featureModel), this.WriteNode);
        }
    }
}
