/*
 * Builds a two-item payload for the Lanralin feature from the value held by the activity content,
 * then writes it into every matching feature entry across the device features. Running first
 * builds the payload; if there is no value to write, the activity ends as successful without
 * touching any device. Next it requires the write device to list the feature, otherwise it records
 * a step name and message code and ends unsuccessfully. Each matching feature info then receives
 * the payload, and the first refused write stops the run. On success it logs both devices and the
 * first match's identifiers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ActivitiesInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeaturesHandler.MasterFeatureHandler;
using Languages;
using Utility;

namespace FeaturesHandler.Activity
{
    // ReSharper disable once InconsistentNaming
    public class CreateLanralinFeatureActivity : ActivitiesInterface.Activity
    {
        /// <summary>
        /// Shared with the caller: supplies the devices and the value to write, and receives the
        /// step and GUI message outputs on failure.
        /// </summary>
        private readonly ICreateLanralinFeatureActivityContent _activityContent;

        public CreateLanralinFeatureActivity(ICreateLanralinFeatureActivityContent activityContent, bool waitForUserInput) : 
            base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name => Strings.ResourceText03;

        protected override void ResetActivity()
        {
            // Enum.GetName yields the member name, so the stored step is the text
            // "CreateFeatureData".
            _activityContent.SetCurrentStep(Enum.GetName(typeof(CreateLanralinFeatureActivityStep), CreateLanralinFeatureActivityStep.CreateFeatureData));
        }

        // ReSharper disable once FunctionComplexityOverflow
        protected override void RunActivity()
        {
            FeatureData lanralinFeatureData = GenerateLanralinFeatureData();

            // Null only comes from a missing LanralinValueToWrite, which counts as nothing to do
            // rather than an error.
            if (lanralinFeatureData == null)
            {
                InvokeDone(new SuccessPurpose());
                return;
            }

            if (!_activityContent.WriteDevice.Features.Exists(x => x.FeatureId == FeatureSet.Lanralin.FeatureId))
            {
                // The message code is passed as the text "154" with no parameters, unlike the
                // parameterized failure further down.
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(CreateLanralinFeatureActivityStep), CreateLanralinFeatureActivityStep.SetFeatureData), $"{154}");
                FinishAsUnsuccessful();
                return;
            }

            List<string> messages = new List<string>();

            bool foundFeature = false;
            foreach (var deviceFeature in _activityContent.DeviceFeatures)
            {
                // Flattens all feature infos of one device entry; SingleOrDefault gives null when
                // none match and throws when more than one does.
                var feature = deviceFeature.Value.SelectMany(f => f.FeatureInfos).SingleOrDefault(x => x.FeatureSettings.FeatureId.Equals(FeatureSet.Lanralin.FeatureId));

                if (feature == null)
                    continue;

                // Only the first match adds a line, so messages holds at most one entry.
                if (foundFeature == false)
                {
                    messages.Add($"{lanralinFeatureData.FeatureId}:{lanralinFeatureData.FeatureIdExtension} {lanralinFeatureData.FeatureVersion}" + $"{feature.FeatureSettings.FeatureId}:{feature.FeatureSettings.FeatureIdExtension} {feature.FeatureSettings.FeatureVersion}");
                    foundFeature = true;
                }

                // Stops at the first refused write; entries written earlier in the loop are not
                // undone here.
                if (!feature.DataHandlerFacade.SetFeatureData(lanralinFeatureData, true))
                {
                    _activityContent.StepAndGuiMessageParams = new Tuple<string, string, object[]>(Enum.GetName(typeof(CreateLanralinFeatureActivityStep), CreateLanralinFeatureActivityStep.SetFeatureData), "122", new object[] { 122, FeatureSet.Lanralin.LongName });
                    FinishAsUnsuccessful();
                    return;
                }
            }

            // Still reached when no device entry matched; the Features section is then empty and
            // the run succeeds.
            InvokeLoggableEvent(string.Empty +
                                $"ReadDevice: {_activityContent.ReadDevice}" +
                                $"WriteDevice: {_activityContent.WriteDevice}" +
                                $"Features:\n" +
                                $"{string.Join("\n", messages.ToArray())}",
                                LoggableEventArgs.Levels.Info,
                                LoggableEventArgs.Type.Activity);

            InvokeDone(new SuccessPurpose());
        }

        private FeatureData GenerateLanralinFeatureData()
        {
            // The payload uses version 1 and a null extension.
            FeatureData featureData = new FeatureData(FeatureSet.Lanralin.FeatureId, null, 1);
            DataTable dataTableLanralinEnabled = default(DataTable);
            DataTable dataTableLanralinValue = default(DataTable);

            FeatureItemData featureItemDataLanralinEnabled = default(FeatureItemData);
            FeatureItemData featureItemDataLanralinValue = default(FeatureItemData);

            if (_activityContent.LanralinValueToWrite == null)
                return null;

            //lanralin_enabled
            {
                // Each item is a one-row, one-column DataTable whose table and column share the
                // item's name; the enabled flag is always true.
                dataTableLanralinEnabled = new DataTable(FeatureSet.Lanralin.Enabled);
                dataTableLanralinEnabled.Columns.Add(FeatureSet.Lanralin.Enabled, typeof(bool));
                dataTableLanralinEnabled.Rows.Add(true);

                featureItemDataLanralinEnabled = new FeatureItemData
                {
                    ItemName = FeatureSet.Lanralin.Enabled,
                    FeatureData = dataTableLanralinEnabled
                };
            }

            //lanralin_value
            {
                dataTableLanralinValue = new DataTable(FeatureSet.Lanralin.Value);
                dataTableLanralinValue.Columns.Add(FeatureSet.Lanralin.Value, typeof(int));
                dataTableLanralinValue.Rows.Add(_activityContent.LanralinValueToWrite);

                featureItemDataLanralinValue = new FeatureItemData
                {
                    ItemName = FeatureSet.Lanralin.Value,
                    FeatureData = dataTableLanralinValue
                };
            }

            // Items are keyed by their own names, so the payload carries exactly the enabled and
            // value items.
            featureData.ItemData.Add(featureItemDataLanralinEnabled.ItemName, featureItemDataLanralinEnabled);
            featureData.ItemData.Add(featureItemDataLanralinValue.ItemName, featureItemDataLanralinValue);
            return featureData;
        }
    }
}
