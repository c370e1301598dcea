/*
 * Reads the legacy diagnostics values from the selected device and turns them into display values
 * on the diagnostics view model. ReadConfiguration starts a chain of device events: communication
 * init, then setting the default access level, then loading the values, then finalizing
 * communication. Each handler unsubscribes itself and starts the next step. Once finalization
 * completes, the raw legacy values are converted through CalculateDisplayValue into single, time,
 * bit and list values, and the outcome is raised through ReadDone and passed to the script.
 * _communicationStatus and _diagnosticsLegacyValues carry state across these asynchronous steps,
 * so a read relies on this order of callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using Utility;

namespace FeatureDiagnostics
{
    [Obsolete("Legacy diagnostics")]
    public class DiagnosticsLegacyDataHandler : FeatureDataHandlerBase, IDiagnosticsDataHandler
    {
        private readonly IDeviceLayer _deviceLayer;
        private readonly ICommunicationLayer _communicationLayer;
        /// <summary>
        /// Starts at true for each read and is ANDed with the value-read result, so one failed step
        /// makes the whole read report Error.
        /// </summary>
        private bool _communicationStatus;
        /// <summary>
        /// The structure is fetched once per read, passed to LoadDiagnosticsValues, and the same
        /// list is converted to display values after finalization.
        /// </summary>
        private IList<DiagnosticsLegacyValue> _diagnosticsLegacyValues;

        public DiagnosticsLegacyDataHandler(DiagnosticsViewModel viewModel, IDeviceLayer deviceLayer, ICommunicationLayer communicationLayer)
            : base(viewModel, FeatureSet.Diagnostics)
        {
            this.ScriptVersion = 0;

            this._deviceLayer = deviceLayer;
            this._communicationLayer = communicationLayer;
        }

        public event EventHandler<ResultEventArgs> ReadDone;

        /// <summary>
        /// Casts the base TempModel, so TempModel must hold a DiagnosticsViewModel or the cast
        /// throws.
        /// </summary>
        public DiagnosticsViewModel DiagnosticsViewModel
        {
            get { return (DiagnosticsViewModel)this.TempModel; }
        }

        public int ScriptVersion { get; }

        /// <summary>
        /// Returns null when there is no raw value. With no operator, or with no alteration for a
        /// plain operator, it returns the raw value unchanged. A "#RM#" prefix is stripped and the
        /// rest is handled by the function overload, which ignores alteration. Otherwise it applies
        /// the operator, for example "+" with 10 and 3 gives 13, and "÷" with 10 and 3 gives 3
        /// because integer division truncates. An operator it does not recognise also leaves the
        /// value unchanged.
        /// </summary>
        public static int? CalculateDisplayValue(string mathOperator, int? value, int? alteration)
        {
            if (!value.HasValue)
                return null;

            int newValue = value.Value;

            if (string.IsNullOrEmpty(mathOperator))
                return newValue;

            if (mathOperator.StartsWith("#RM#"))
                return CalculateDisplayValue(mathOperator.Remove(0, "#RM#".Length), newValue);

            if (!alteration.HasValue)
                return newValue;

            int alt = alteration.Value;

            if (mathOperator == "+")
                return newValue + alt;

            if (mathOperator == "-")
                return newValue - alt;

            if (mathOperator == "×")
                return newValue * alt;

            if (mathOperator == "÷")
                return newValue / alt;

            return newValue;
        }

        /// <summary>
        /// Handles a function string of the form name^a_b. Only the name "T" changes the value, and
        /// any other name returns val as it is.
        /// </summary>
        private static int? CalculateDisplayValue(string func, int val)
        {
            string[] parameters = func.Split('^');

            string methodName = string.Empty;

            if (parameters.Length > 0)
                methodName = parameters[0];

            if (methodName != "T")
                return val;

            // These two raw values produce no display value at all.
            if (val == 0x0 || val == 0x46)
                return null;

            // Without a part after '^', this array holds a single empty string, so the length
            // check below returns val unchanged. The same happens when the part has other than
            // exactly two '_' pieces.
            string[] parameters2 = string.Empty.Split('_');

            if (parameters.Length > 1)
                parameters2 = parameters[1].Split('_');

            if (parameters2.Length != 2)
                return val;

            // Example: "T^5_7" gives Rint 5 and Beta 7. A non-numeric piece makes int.Parse throw.
            int tCalcRint = int.Parse(parameters2[0]);

            int tCalcBeta = int.Parse(parameters2[1]);

            // The raw value is scaled before conversion, for example raw 2 becomes 656.
            int valueResistance = val * 328;

            return Calculation.ResistanceToTemperature(valueResistance, tCalcBeta, tCalcRint, 0);
        }

        /// <summary>
        /// This override does nothing; results are reported through the private Success overload
        /// instead.
        /// </summary>
        public override void HandleFeatureDataReceived(string featureName)
        {
        }

        public override void ReadConfiguration()
        {
            base.ExecuteReadWriteFunction(() => { }, FeatureSet.Diagnostics.FeatureId);

            // Resets the accumulated status so that a failure in a previous read does not carry
            // over.
            this._communicationStatus = true;

            // Only a firmware layout is switched; any other layout is left as it is before the
            // structure is read.
            if (this._deviceLayer.MemBankLoader.CurrentMemoryLayout == MemoryLayoutSwitch.FirmwareMemBankSwitch)
            {
                this._deviceLayer.MemBankLoader.CurrentMemoryLayout = MemoryLayoutSwitch.ApplicationMemBankSwitch;
            }

            this.GetDiagnosticsStructure();

            // With no device, FinishDiagnosticsStructureGet reports Error straight away.
            if (this._deviceLayer.SelectedDevice == null)
            {
                this.FinishDiagnosticsStructureGet();
                return;
            }

            // The handler is subscribed before the call so that the event is not missed even if
            // the device raises it during InitializeCommunication.
            this._deviceLayer.SelectedDevice.CommInitializationDone += this._deviceLayer_InitializeCommunicationDone;

            this._deviceLayer.SelectedDevice.InitializeCommunication(ReadWriteStatus.Read, null, null);
        }

        /// <summary>
        /// Warning counts as success for the message text, but the script is told success only on
        /// Ok. Within this class, only Ok or Error reach this method.
        /// </summary>
        private void HandleFeatureDataReceived(Success success)
        {
            var args = new ResultEventArgs
            {
                Success = success,
                Message = success == Success.Ok || success == Success.Warning ? FeatureGenericStrings.DataHandler_Ok : FeatureGenericStrings.DataHandler_Error_CommunicationFailure
            };

            if (ReadDone != null)
                ReadDone(this, args);

            if ((this.Script as DiagnosticsLegacyScript) != null)
                ((DiagnosticsLegacyScript)this.Script).InvokeFeatureReceived(FeatureSet.Diagnostics.FeatureId, this.ReadNode, success == Success.Ok);
        }

        private void _deviceLayer_InitializeCommunicationDone(object sender, StatusEventArgs eventArgs)
        {
            // Unsubscribing makes each handler fire once per read, so repeated reads do not stack
            // handlers.
            this._deviceLayer.SelectedDevice.CommInitializationDone -= this._deviceLayer_InitializeCommunicationDone;

            this.FinishDiagnosticsStructureGet();
        }

        private void GetDiagnosticsStructure()
        {
            this._diagnosticsLegacyValues = this._deviceLayer.SelectedDevice == null ? new List<DiagnosticsLegacyValue>() : this._deviceLayer.SelectedDevice.GetDiagnosticsStructure();
        }

        /// <summary>
        /// The device is checked again because it may have changed since the structure was fetched.
        /// A null structure or a missing device ends the read as Error.
        /// </summary>
        private void FinishDiagnosticsStructureGet()
        {
            if ((this._diagnosticsLegacyValues != null) && (this._deviceLayer.SelectedDevice != null))
            {
                RequestDiagnosticsValues();
                return;
            }

            this.HandleFeatureDataReceived(Success.Error);
        }

        private void RequestDiagnosticsValues()
        {
            // Subscribes before SetDefaultAccessLevel for the same reason as communication init.
            this._deviceLayer.SelectedDevice.AccessLevelSet += this._deviceLayer_AccessLevelSet;

            this._deviceLayer.SelectedDevice.SetDefaultAccessLevel();
        }

        private void _deviceLayer_AccessLevelSet(object sender, EventArgs e)
        {
            this._deviceLayer.SelectedDevice.AccessLevelSet -= this._deviceLayer_AccessLevelSet;

            // Tracking starts before the values are loaded and stops counting as soon as
            // LoadDiagnosticsValues returns.
            this._communicationLayer.TrackStart();

            this._deviceLayer.SelectedDevice.DiagnosticsReadDone += this._deviceLayer_DiagnosticsReadDone;

            this._deviceLayer.SelectedDevice.LoadDiagnosticsValues(this._diagnosticsLegacyValues);

            this._communicationLayer.TrackStopCounting();
        }

        private void _deviceLayer_DiagnosticsReadDone(object sender, DataChangedEventArgs e)
        {
            this._deviceLayer.SelectedDevice.DiagnosticsReadDone -= this._deviceLayer_DiagnosticsReadDone;

            // Only a Result of Ok keeps the status true; communication is finalized either way.
            this._communicationStatus &= e.CommunicationMessage.Result == Result.Ok;

            this._deviceLayer.SelectedDevice.CommFinalizationDone += this._deviceLayer_FinalizeCommunicationDone;

            this._deviceLayer.SelectedDevice.FinalizeCommunication();
        }

        private void _deviceLayer_FinalizeCommunicationDone(object sender, StatusEventArgs eventArgs)
        {
            this._deviceLayer.SelectedDevice.CommFinalizationDone -= this._deviceLayer_FinalizeCommunicationDone;

            DiagnosticsViewModel viewModel = this.DiagnosticsViewModel;

            // The view model gets the converted values even when the read failed.
            IList<DiagnosticsValue> diagnosticsValues = this.GetDiagnosticsValues(this._diagnosticsLegacyValues);

            viewModel.Values = diagnosticsValues;

            // Both the finalization result and the accumulated read status must be true to report
            // Ok.
            Success success = eventArgs.Result && this._communicationStatus ? Success.Ok : Success.Error;

            this.HandleFeatureDataReceived(success);
        }

        /// <summary>
        /// The output is grouped by kind, not by the device's order: ordinary singles first, then
        /// the two on-time singles, then bits, then lists. Legacy values of any other type are
        /// dropped.
        /// </summary>
        private IList<DiagnosticsValue> GetDiagnosticsValues(IList<DiagnosticsLegacyValue> diagnosticsLegacyValues)
        {
            var diagnosticsValues = new List<DiagnosticsValue>();

            this.GetSingleDiagnosticsValues(
                diagnosticsLegacyValues
                    .OfType<SingleDiagnosticsLegacyValue>()
                    .Where(x => x.DisplayName != DiagnosticsTextResource.SystemOnTime && x.DisplayName != DiagnosticsTextResource.ModuleOnTime), ref diagnosticsValues);

            this.GetTimeDiagnosticsValues(
                diagnosticsLegacyValues
                    .OfType<SingleDiagnosticsLegacyValue>()
                    .Where(x => x.DisplayName == DiagnosticsTextResource.SystemOnTime || x.DisplayName == DiagnosticsTextResource.ModuleOnTime), ref diagnosticsValues);

            this.GetBitDiagnosticsValues(diagnosticsLegacyValues
                .OfType<BitCollectionDiagnosticsLegacyValue>(), ref diagnosticsValues);

            this.GetListDiagnosticsValues(diagnosticsLegacyValues.OfType<ListDiagnosticsLegacyValue>(), ref diagnosticsValues);

            return diagnosticsValues;
        }

        private void GetSingleDiagnosticsValues(IEnumerable<SingleDiagnosticsLegacyValue> singleDiagnosticsLegacyValues, ref List<DiagnosticsValue> diagnosticsValues)
        {
            foreach (var singleDiagnosticsLegacyValue in singleDiagnosticsLegacyValues)
            {
                var singleDiagnosticsValue = new SingleDiagnosticsValue
                {
                    DisplayUnit = singleDiagnosticsLegacyValue.DisplayUnit,
                    DisplayName = singleDiagnosticsLegacyValue.DisplayName
                };

                // On devices whose display name contains "Configurator", this value is converted
                // only when present, and negative results become null. For example, "-" with 2 and
                // 5 gives -3, which is shown as empty. On other devices, negative results are
                // kept.
                if (singleDiagnosticsLegacyValue.SwName == "Firmware_ControlByte")
                {
                    if (this._deviceLayer.SelectedDevice.DisplayName.Contains("Configurator"))
                    {
                        uint? value = singleDiagnosticsLegacyValue.DriverValue;

                        if (value.HasValue)
                        {
                            var temp = CalculateDisplayValue(singleDiagnosticsLegacyValue.MathOperator, (int?)singleDiagnosticsLegacyValue.DriverValue, singleDiagnosticsLegacyValue.AlterationFactor);
                            singleDiagnosticsValue.DriverValue = (temp < 0) ? null : temp;
                        }
                    }
                    else
                    {
                        var temp = CalculateDisplayValue(singleDiagnosticsLegacyValue.MathOperator, (int?)singleDiagnosticsLegacyValue.DriverValue, singleDiagnosticsLegacyValue.AlterationFactor);
                        singleDiagnosticsValue.DriverValue = temp;
                    }
                }
                else
                {
                    var temp = CalculateDisplayValue(singleDiagnosticsLegacyValue.MathOperator, (int?)singleDiagnosticsLegacyValue.DriverValue, singleDiagnosticsLegacyValue.AlterationFactor);
                    singleDiagnosticsValue.DriverValue = temp;
                }

                diagnosticsValues.Add(singleDiagnosticsValue);
            }
        }

        private void GetTimeDiagnosticsValues(IEnumerable<SingleDiagnosticsLegacyValue> singleDiagnosticsLegacyValues, ref List<DiagnosticsValue> diagnosticsValues)
        {
            foreach (var singleDiagnosticsLegacyValue in singleDiagnosticsLegacyValues)
            {
                var timeDiagnosticsValue = new TimeDiagnosticsValue()
                {
                    DisplayName = singleDiagnosticsLegacyValue.DisplayName,
                    DisplayUnit = singleDiagnosticsLegacyValue.DisplayUnit
                };

                // The signed result is cast back to unsigned, and a null result stays null.
                timeDiagnosticsValue.DriverValue = (uint?)CalculateDisplayValue(singleDiagnosticsLegacyValue.MathOperator, (int?)singleDiagnosticsLegacyValue.DriverValue, singleDiagnosticsLegacyValue.AlterationFactor);

                diagnosticsValues.Add(timeDiagnosticsValue);
            }
        }

        private void GetBitDiagnosticsValues(IEnumerable<BitCollectionDiagnosticsLegacyValue> bitCollectionDiagnosticsLegacyValues, ref List<DiagnosticsValue> diagnosticsValues)
        {
            foreach (var bitCollectionDiagnosticsLegacyValue in bitCollectionDiagnosticsLegacyValues)
            {
                foreach (var bitSingleDiagnosticsLegacyValue in bitCollectionDiagnosticsLegacyValue.BitValues)
                {
                    var bitDiagnosticsValue = new BitDiagnosticsValue()
                    {
                        DisplayName = bitSingleDiagnosticsLegacyValue.DisplayName,
                        DisplayUnit = bitCollectionDiagnosticsLegacyValue.DisplayUnit
                    };

                    // Items without a DisplayBit or a raw value are still added, but with no
                    // DriverValue set.
                    int? displayBit = bitSingleDiagnosticsLegacyValue.DisplayBit;

                    if (displayBit.HasValue)
                    {
                        uint? driverValue = bitSingleDiagnosticsLegacyValue.DriverValue;

                        if (driverValue.HasValue)
                        {
                            // Only the low byte of the raw value is used.
                            var uintArray = new[] { (byte)driverValue.Value };

                            var bitArray = new BitArray(uintArray);

                            displayBit = bitSingleDiagnosticsLegacyValue.DisplayBit;

                            // DisplayBit is 1-based, and BitArray bit 0 is the least significant
                            // bit. For example, raw 5 (binary 101) with DisplayBit 3 reads index 2
                            // and gives true, while DisplayBit 2 gives false.
                            bitDiagnosticsValue.DriverValue = bitArray.Get(displayBit.Value - 1);
                        }
                    }

                    diagnosticsValues.Add(bitDiagnosticsValue);
                }
            }
        }

        private void GetListDiagnosticsValues(IEnumerable<ListDiagnosticsLegacyValue> listDiagnosticsLegacyValues, ref List<DiagnosticsValue> diagnosticsValues)
        {
            foreach (var listDiagnosticsLegacyValue in listDiagnosticsLegacyValues)
            {
                var listDiagnosticsValue = new ListDiagnosticsValue();

                listDiagnosticsValue.DisplayName = listDiagnosticsLegacyValue.DisplayName;
                listDiagnosticsValue.DisplayUnit = listDiagnosticsLegacyValue.DisplayUnit;

                listDiagnosticsValue.ListItems = new List<DiagnosticsValueListItem>();

                foreach (var diagnosticsLegacyValueListItem in listDiagnosticsLegacyValue.ListItems)
                {
                    var diagnosticsValueListItem = new DiagnosticsValueListItem()
                    {
                        DisplayName = diagnosticsLegacyValueListItem.DisplayName
                    };

                    // The list's operator and alteration apply to every item in it.
                    var temp = CalculateDisplayValue(listDiagnosticsLegacyValue.MathOperator, (int?)diagnosticsLegacyValueListItem.DriverValue, listDiagnosticsLegacyValue.AlterationFactor);
                    // A null result becomes 0, so every list item carries an int.
                    diagnosticsValueListItem.DriverValue = (temp == null ? 0 : (int)temp);

                    listDiagnosticsValue.ListItems.Add(diagnosticsValueListItem);
                }

                diagnosticsValues.Add(listDiagnosticsValue);
            }
        }
    }
}
