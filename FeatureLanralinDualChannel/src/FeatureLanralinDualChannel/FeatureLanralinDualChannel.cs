using System;
using CommLayer;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureLanralinDualChannel
{
    /// <summary>
    /// Plug-in entry point. It builds the view model, fills it from the device properties, and
    /// supplies the script and data handler.
    /// </summary>
    public class FeatureLanralinDualChannel : IFeaturePlugin
    {
        /// <summary>Identifiers of the two script versions; each reads as its own member name.</summary>
        internal const string ScriptV1 = "LanralinDualChannelV1";
        internal const string ScriptV2 = "LanralinDualChannelV2";

        public string FeatureId => FeatureSet.LanralinDualChannel.FeatureId;

        /// <summary>
        /// Returns null for any script id other than the two known versions.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == ScriptV1)
            {
                return new LanralinDualChannelScriptV1(commManager);
            }
            else if (scriptId == ScriptV2)
            {
                return new LanralinDualChannelScriptV2(commManager);
            }

            return null;
        }

        /// <summary>
        /// featureId and readableName are ignored; the id and short name come from the feature set.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new LanralinDualChannelViewModel(FeatureSet.LanralinDualChannel.FeatureId, FeatureSet.LanralinDualChannel.ShortName, featureVersion);
        }

        /// <summary>
        /// Applies the device's dual channel limits (mapped onto the multi-channel properties);
        /// absent values keep the view model's defaults.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            LanralinDualChannelViewModelData model = viewModel as LanralinDualChannelViewModelData;

            if (model == null)
            {
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, viewModel.FeatureId));
            }

            IPropertiesLanralinMultiChannel p = properties as IPropertiesLanralinMultiChannel;

            if (p == null)
            {
                return;
            }

            if (p.MultiChannelMaxNumberOfChannels != null)
            {
                model.MaxNumberOfChannels = (int)p.MultiChannelMaxNumberOfChannels;
                model.NumberOfActiveChannels.Value = (int)p.MultiChannelMaxNumberOfChannels;
            }

            if (p.MultiChannelMinNumberOfChannels != null)
            {
                model.MinNumberOfChannels = (int)p.MultiChannelMinNumberOfChannels;
            }

            if (p.MultiChannelLanralinEnableHide != null)
            {
                model.EnableHide = (int)p.MultiChannelLanralinEnableHide == 1;
            }

            if (p.MultiChannelLanralinMinCurrentSum != null)
            {
                model.SumMinValue = (int)p.MultiChannelLanralinMinCurrentSum;
            }

            if (p.MultiChannelLanralinMaxCurrentSum != null)
            {
                model.SumMaxValue = (int)p.MultiChannelLanralinMaxCurrentSum;
            }

            SetChannel(model.Currents.Parameters[0].Channel, p.MultiChannelLanralinMinCurrentChannel1, p.MultiChannelLanralinMaxCurrentChannel1, p.MultiChannelLanralinDefaultCurrentChannel1);
            SetChannel(model.Currents.Parameters[1].Channel, p.MultiChannelLanralinMinCurrentChannel2, p.MultiChannelLanralinMaxCurrentChannel2, p.MultiChannelLanralinDefaultCurrentChannel2);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A model that is not a LanralinDualChannelViewModel reaches the handler as null.
            return new LanralinDualChannelDataHandler(viewModel as LanralinDualChannelViewModel);
        }

        /// <summary>
        /// A channel's limits change only when both are present; its default value when present.
        /// </summary>
        private static void SetChannel(Parameter<int> channel, int? min, int? max, int? defaultValue)
        {
            if (min != null && max != null)
            {
                channel.Min = (int)min;
                channel.Max = (int)max;
            }

            if (defaultValue != null)
            {
                channel.Value = (int)defaultValue;
            }
        }
    }
}
