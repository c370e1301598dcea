/*
 * Writes a minimum dim level into the MinDimLevel feature of every device in a supplied
 * device-to-handlers map, as one step of an activity workflow. RunActivity ends successfully with
 * nothing written when no level is set. It fails with a not-supported message when the write
 * device lacks the feature. Otherwise it builds one FeatureData carrying the write device's
 * feature version and pushes it through each matching feature's data handler. It then logs a
 * single replacement warning together with both devices and reports success. A failed data write
 * stops the loop and ends the activity as unsuccessful.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeaturesHandler.MasterFeatureHandler;
using Languages;
using Utility;

namespace FeaturesHandler.Activity
{
    public class CreateMinDimLevelFeatureActivity : ActivitiesInterface.Activity
    {
        private readonly ICreateMinDimLevelFeatureActivityContent _activityContent;

        public CreateMinDimLevelFeatureActivity(ICreateMinDimLevelFeatureActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name => Strings.activityNameCreateMinDimLevelFeature;

        /// <summary>
        /// Puts the workflow back on its first step, named by the enum member's text, so a rerun
        /// starts again from creation.
        /// </summary>
        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(CreateMinDimLevelFeatureActivityStep), CreateMinDimLevelFeatureActivityStep.CreateMinDimLevelFeature));
        }

        protected override void RunActivity()
        {
            // A null level means no value was chosen to write, which counts as success rather than
            // an error.
            if (_activityContent.MinDimLevelToWrite == null)
            {
                InvokeDone(new ActivitiesInterface.SuccessPurpose());
                return;
            }
            // The feature version used below comes from the write device, so the activity cannot
            // go on if that device does not list the feature.
            if (!_activityContent.WriteDevice.Features.Exists(x => x.FeatureId == FeatureSet.MinDimLevel.FeatureId))
            {
                _activityContent.StepAndGuiMessage =
                    new Tuple<string, string>(
                        Enum.GetName(typeof(CreateMinDimLevelFeatureActivityStep), CreateMinDimLevelFeatureActivityStep.MinDimLevelCreationError),
                        Strings.errorTextCommonNotSupported);

                FinishAsUnsuccessful();
                return;
            }

            // Find cannot return null here because Exists just confirmed a match. The payload is
            // built once and reused for every device in the loop.
            var featureData = CreateMinDimLevelData(_activityContent.WriteDevice.Features.Find(x => x.FeatureId == FeatureSet.MinDimLevel.FeatureId).FeatureVersion);
            var warningAdded = false;
            var warnings = new List<string>();
            foreach (var dFeatures in _activityContent.DeviceFeatures)
            {
                // Flattens the feature infos of all handlers for this device and picks the one for
                // MinDimLevel. SingleOrDefault yields null when the device has none and throws if
                // two infos carry that feature id, so each device may hold at most one.
                var featureInfo = dFeatures.Value.SelectMany(f => f.FeatureInfos)
                    .SingleOrDefault(x => x.FeatureSettings.FeatureId.Equals(FeatureSet.MinDimLevel.FeatureId));

                if (featureInfo != null)
                {
                    // Only the first matching device adds a warning. Its text names the new
                    // feature and the replaced one, so later devices add nothing even if their
                    // feature settings differ.
                    if (!warningAdded)
                    {
                        warnings.Add(string.Format(Strings.warningCreatingCustomFeature, featureData.FeatureId, featureData.FeatureIdExtension, featureData.FeatureVersion) +
                            string.Format(Strings.warningReplacingNotSupportedFeature, featureInfo.FeatureSettings.FeatureId, featureInfo.FeatureSettings.FeatureIdExtension, featureInfo.FeatureSettings.FeatureVersion));
                        warningAdded = true;
                    }

                    // A false result from the data handler aborts the whole activity at once.
                    // Nothing here undoes writes already made to devices earlier in the loop.
                    if (!featureInfo.DataHandlerFacade.SetFeatureData(featureData, true))
                    {
                        _activityContent.StepAndGuiMessageParams =
                                new Tuple<string, string, object[]>(
                                    Enum.GetName(typeof(CreateMinDimLevelFeatureActivityStep),CreateMinDimLevelFeatureActivityStep.MinDimLevelCreationError),
                                    Strings.errorFromActivityReturnFalse,
                                    new object[] { Strings.settingFeatureDataFailed, FeatureSet.MinDimLevel.LongName });

                        FinishAsUnsuccessful();
                        return;
                    }
                }
            }

            // The warning is logged whenever the loop completes, even when no device matched and
            // the warnings list is empty; in that case the message carries only the device lines.
            InvokeLoggableEvent(string.Format(Strings.warningCreatingCustomFeaturesTextDevice, _activityContent.ReadDevice) +
                                string.Format(Strings.warningCreatingCustomFeaturesTextDeviceWrite, _activityContent.WriteDevice) +
                                string.Format(Strings.warningCreatingCustomFeaturesText, string.Join(Strings.strNewLine, warnings.ToArray())),
                ActivitiesInterface.LoggableEventArgs.Levels.Warning, ActivitiesInterface.LoggableEventArgs.Type.Complete);

            InvokeDone(new ActivitiesInterface.SuccessPurpose());
        }
        
        /// <summary>
        /// Builds a two-item payload keyed by item name. The Enabled item is a table with one true
        /// row, and the Value item is a table with one int column holding the requested level; for
        /// example, a level of 5 gives a single row containing 5. The feature id extension is left
        /// null.
        /// </summary>
        private FeatureData CreateMinDimLevelData(int featureVersion)
        {
            var featureData = new FeatureData(FeatureSet.MinDimLevel.FeatureId, null, featureVersion);

            var itemData = new FeatureItemData();
            itemData.ItemName = FeatureSet.MinDimLevel.Enabled;
            var item1Table = new System.Data.DataTable(FeatureSet.MinDimLevel.Enabled);
            item1Table.Columns.Add(FeatureSet.MinDimLevel.Enabled, typeof(bool));
            item1Table.Rows.Add(true);
            itemData.FeatureData = item1Table;
            featureData.ItemData.Add(itemData.ItemName, itemData);

            var itemData2 = new FeatureItemData();
            itemData2.ItemName = FeatureSet.MinDimLevel.Value;
            var item2Table = new System.Data.DataTable(FeatureSet.MinDimLevel.Value);
            item2Table.Columns.Add(FeatureSet.MinDimLevel.Value, typeof(int));
            item2Table.Rows.Add(_activityContent.MinDimLevelToWrite);
            itemData2.FeatureData = item2Table;
            featureData.ItemData.Add(itemData2.ItemName, itemData2);

            return featureData;
        }
    }

    /// <summary>
    /// Step names are passed as the enum member names via Enum.GetName, so renaming a member
    /// changes the step string the content receives.
    /// </summary>
    public enum CreateMinDimLevelFeatureActivityStep
    {
        CreateMinDimLevelFeature,
        MinDimLevelCreationError,
    }
}
