/*
 * Writes a minimum dim level for the 1–10 V interface into the feature data collected for a
 * device, but only when a light level has been supplied. RunActivity first checks that the write
 * device offers both the min-dim feature and the controls interface selection feature, and fails
 * with GUI message 121 or 123 if either is missing. It then builds one FeatureData at the write
 * device's version of the feature, holding three single-row tables: enabled set to true, the
 * level, and dim-to-off set to false. That data goes to the data handler of the matching feature
 * in each DeviceFeatures entry. If any handler rejects it, the activity ends unsuccessfully with
 * message 122; otherwise a final-status log entry is raised and the activity completes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ActivitiesInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeaturesHandler.MasterFeatureHandler;
using Utility;

namespace FeaturesHandler.Activity
{
    public class CreateMinDimLevel1To10VFeatureActivity : ActivitiesInterface.Activity
    {
        private readonly ICreateMinDimLevel1To10VFeatureActivityContent _activityContent;

        public CreateMinDimLevel1To10VFeatureActivity(ICreateMinDimLevel1To10VFeatureActivityContent activityContent,
            bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name
        {
            get { return Strings.ResourceText04; }
        }

        /// <summary>
        /// Resetting sets the current step to Done, stored as the enum member's name rather than
        /// its number.
        /// </summary>
        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(CreateMinDimLevel1To10VFeatureActivityStep), (int)CreateMinDimLevel1To10VFeatureActivityStep.Done));
        }

        protected override void RunActivity()
        {
            // With no light level there is nothing to write, so the activity succeeds without
            // touching any feature data; this guard also lets GetMinDim1To10VFeatureData put
            // LightLevelToWrite straight into a row.
            if (_activityContent.LightLevelToWrite == null)
            {
                InvokeDone(new SuccessPurpose());
                return;
            }

            // Because this check passes first, the Find call below always locates the min-dim
            // feature and never returns null.
            if (!_activityContent.WriteDevice.Features.Exists(x => x.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
            {
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(
                    Enum.GetName(typeof(CreateMinDimLevel1To10VFeatureActivityStep), (int)CreateMinDimLevel1To10VFeatureActivityStep.Verification), "121");
                FinishAsUnsuccessful();
                return;
            }

            // The message parameters carry the code 123 and the min-dim feature's long name.
            if (!_activityContent.WriteDevice.Features.Exists(x => x.FeatureId == FeatureSet.ControlsInterfaceSelection.FeatureId))
            {
                _activityContent.StepAndGuiMessageParams = new Tuple<string, string, object[]>(
                    Enum.GetName(typeof(CreateMinDimLevel1To10VFeatureActivityStep), (int)CreateMinDimLevel1To10VFeatureActivityStep.Verification), "123",
                    new object[] { 123, FeatureSet.MinDimLevelOneToTenVolt.LongName });
                FinishAsUnsuccessful();
                return;
            }

            List<string> nullSkippedFeatures = new List<string>();
            var featureVersion = _activityContent.WriteDevice.Features.Find(x => x.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId)
                .FeatureVersion;

            var neededFeatureData = GetMinDim1To10VFeatureData(featureVersion);

            // Only the first matching entry is described, so nullSkippedFeatures holds at most one
            // string even when several DeviceFeatures entries are written.
            bool firstSkipLogged = false;
            foreach (var masterHandlerIdentifierToLinkedList in _activityContent.DeviceFeatures)
            {
                // SingleOrDefault throws if one entry contains the min-dim feature more than once;
                // if the entry contains it nowhere, the result is null and the entry is left
                // unchanged.
                var featureInfo = masterHandlerIdentifierToLinkedList.Value.SelectMany(f => f.FeatureInfos)
                    .SingleOrDefault(x => x.FeatureSettings.FeatureId.Equals(FeatureSet.MinDimLevelOneToTenVolt.FeatureId));
                if (featureInfo != null)
                {
                    if (!firstSkipLogged)
                    {
                        nullSkippedFeatures.Add(String.Format(Languages.Languages.source_device_read_from, neededFeatureData.FeatureId, neededFeatureData.FeatureIdExtension, neededFeatureData.FeatureVersion)
                            + String.Format(Languages.Languages.id_2010, featureInfo.FeatureSettings.FeatureId,
                                featureInfo.FeatureSettings.FeatureIdExtension, featureInfo.FeatureSettings.FeatureVersion));
                        firstSkipLogged = true;
                    }
                    // The same FeatureData instance is handed to every matching entry; a false
                    // result stops the loop at once, after earlier entries have already been given
                    // the data.
                    if (!featureInfo.DataHandlerFacade.SetFeatureData(neededFeatureData, true))
                    {
                        _activityContent.StepAndGuiMessageParams = new Tuple<string, string, object[]>(
                            Enum.GetName(typeof(CreateMinDimLevel1To10VFeatureActivityStep), (int)CreateMinDimLevel1To10VFeatureActivityStep.Verification), "122",
                            new object[] { 122, FeatureSet.MinDimLevelOneToTenVolt.LongName });
                        FinishAsUnsuccessful();
                        return;
                    }
                }
            }

            // The log names the read and write devices and the collected description; if no entry
            // had the min-dim feature the joined list is empty, yet the activity still reports
            // success.
            InvokeLoggableEvent(String.Format(Languages.Languages.write_device_skipped, _activityContent.ReadDevice) + 
                String.Format(Languages.Languages.id_2010, _activityContent.WriteDevice)
                + Languages.Languages.used_these_features + String.Join(", ", nullSkippedFeatures.ToArray()), LoggableEventArgs.Levels.Mandatory, LoggableEventArgs.Type.FinalStatus);
            InvokeDone(new SuccessPurpose());
        }

        /// <summary>
        /// Each item is a one-column, one-row DataTable whose table name, column name and item name
        /// are the same FeatureSet constant, and ItemData is keyed by that name.
        /// </summary>
        private FeatureData GetMinDim1To10VFeatureData(int featureVersion)
        {
            FeatureData minDim1To10VFeatureData = new FeatureData(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, null, featureVersion);

            DataTable enabledTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.Enabled);
            enabledTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.Enabled, typeof(bool));
            enabledTable.Rows.Add(true);

            FeatureItemData minDim1To10VEnabledData = new FeatureItemData()
            {
                ItemName = FeatureSet.MinDimLevelOneToTenVolt.Enabled,
                FeatureData = enabledTable
            };


            DataTable minDimLevelTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel);
            minDimLevelTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, typeof(int));
            // The column is typed int, and LightLevelToWrite is non-null here because RunActivity
            // has already returned when it is null.
            minDimLevelTable.Rows.Add(_activityContent.LightLevelToWrite);
            FeatureItemData minDim1To10VMinDimLevelData = new FeatureItemData()
            {
                ItemName = FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel,
                FeatureData = minDimLevelTable
            };

            DataTable enabledDimToOffTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff);
            enabledDimToOffTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
            // Dim-to-off is always written as disabled, while Enabled is always written as true.
            enabledDimToOffTable.Rows.Add(false);
            FeatureItemData minDim1To10VDimToOffEnabledData = new FeatureItemData()
            {
                ItemName = FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff,
                FeatureData = enabledDimToOffTable
            };

            minDim1To10VFeatureData.ItemData.Add(minDim1To10VEnabledData.ItemName, minDim1To10VEnabledData);
            minDim1To10VFeatureData.ItemData.Add(minDim1To10VMinDimLevelData.ItemName, minDim1To10VMinDimLevelData);
            minDim1To10VFeatureData.ItemData.Add(minDim1To10VDimToOffEnabledData.ItemName, minDim1To10VDimToOffEnabledData);

            return minDim1To10VFeatureData;
        }
    }
}
