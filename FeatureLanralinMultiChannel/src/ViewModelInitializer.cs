/*
 * Copies device-reported limits and defaults into a multi-channel view model. The public
 * Initialize checks the model's type, then hands the properties, cast to the multi-channel
 * properties interface, to the private overload. Properties of any other type arrive there as null
 * and leave the model untouched. Each nullable property is applied only when present, and
 * InitializeChannelLimits then sets per-channel current bounds from min/max pairs.
 */
using System;
using Utility;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureLanralinMultiChannel;

internal static class ViewModelInitializer
{
    internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            // A null model is rejected with ArgumentException before any type check.
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        LanralinMultiChannelViewModelData lanralinMultiChannelViewModelData = model as LanralinMultiChannelViewModelData;

        if (lanralinMultiChannelViewModelData == null)
        {
            // A model of the wrong type gives InvalidCastException naming its feature id.
            throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        Initialize(properties as IPropertiesLanralinMultiChannel, lanralinMultiChannelViewModelData);
    }

    private static void Initialize(IPropertiesLanralinMultiChannel properties, LanralinMultiChannelViewModelData model)
    {
        if (properties == null)
        {
            return;
        }

        if (properties.MultiChannelMaxNumberOfChannels != null)
        {
            model.NumberOfActiveChannels.Max = (int)properties.MultiChannelMaxNumberOfChannels;
            // The active channel count starts at the maximum; a device reporting 4 channels starts
            // with 4 active, with Max set before Value.
            model.NumberOfActiveChannels.Value = (int)properties.MultiChannelMaxNumberOfChannels;
            model.MaxNumberOfChannels = (int)properties.MultiChannelMaxNumberOfChannels;
        }

        if (properties.MultiChannelMinNumberOfChannels != null)
        {
            model.NumberOfActiveChannels.Min = (int)properties.MultiChannelMinNumberOfChannels;
            model.MinNumberOfChannels = (int)properties.MultiChannelMinNumberOfChannels;
        }

        if (properties.MultiChannelLanralinEnableHide != null)
        {
            // Only exactly 1 enables hiding; 0, 2 or any other value gives false.
            model.EnableHide = (int)properties.MultiChannelLanralinEnableHide == 1;
        }

        if (properties.MultiChannelLanralinMinCurrentSum != null)
        {
            model.SumMinValue = (int)properties.MultiChannelLanralinMinCurrentSum;
        }

        if (properties.MultiChannelLanralinMaxCurrentSum != null)
        {
            model.SumMaxValue = (int)properties.MultiChannelLanralinMaxCurrentSum;
        }

        if (properties.MultiChannelLanralinDefaultCurrentChannel1 != null)
        {
            // Defaults exist only for the first two channels, so Currents must hold at least two
            // entries here.
            model.Currents.Parameters[0].Channel.Value = (int)properties.MultiChannelLanralinDefaultCurrentChannel1;
        }

        if (properties.MultiChannelLanralinDefaultCurrentChannel2 != null)
        {
            model.Currents.Parameters[1].Channel.Value = (int)properties.MultiChannelLanralinDefaultCurrentChannel2;
        }

        InitializeChannelLimits(properties, model);
    }

    private static void InitializeChannelLimits(IPropertiesLanralinMultiChannel aocmcProperties, LanralinMultiChannelViewModelData model)
    {
        // Laid out as min/max pairs, so channel i reads entries 2i and 2i+1; for example the third
        // channel (i = 2) uses entries 4 and 5.
        var lanralinChannelSource = new List<int?>
        {
            aocmcProperties.MultiChannelLanralinMinCurrentChannel1,
            aocmcProperties.MultiChannelLanralinMaxCurrentChannel1,
            aocmcProperties.MultiChannelLanralinMinCurrentChannel2,
            aocmcProperties.MultiChannelLanralinMaxCurrentChannel2,
            aocmcProperties.MultiChannelLanralinMinCurrentChannel3,
            aocmcProperties.MultiChannelLanralinMaxCurrentChannel3,
            aocmcProperties.MultiChannelLanralinMinCurrentChannel4,
            aocmcProperties.MultiChannelLanralinMaxCurrentChannel4,
            aocmcProperties.MultiChannelLanralinMinCurrentChannel5,
            aocmcProperties.MultiChannelLanralinMaxCurrentChannel5,
            aocmcProperties.MultiChannelLanralinMinCurrentChannel6,
            aocmcProperties.MultiChannelLanralinMaxCurrentChannel6
        };

        // Limits are written into a clone and applied to the model in one Copy at the end.
        var clonedCurrents = (ContainerParameter<LanralinChannel>)model.Currents.Clone();

        int index = 0;

        // The source list covers six channels; a seventh would index past its twelve entries.
        foreach (LanralinChannel lanralinChannel in clonedCurrents.Parameters)
        {
            int minValue = 0;
            bool hasMin = false;

            if (lanralinChannelSource[index] != null)
            {
                minValue = (int)lanralinChannelSource[index];
                hasMin = true;
            }

            // The index moves on whether or not a value was present, keeping each channel aligned
            // with its pair.
            index++;

            int maxValue = 0;
            bool hasMax = false;

            if (lanralinChannelSource[index] != null)
            {
                maxValue = (int)lanralinChannelSource[index];
                hasMax = true;
            }

            // Bounds change only when both ends are known; a min of 10 with no max leaves the
            // channel's existing Min and Max as they were.
            if (hasMin && hasMax)
            {
                lanralinChannel.Channel.Min = minValue;
                lanralinChannel.Channel.Max = maxValue;
            }

            index++;
        }

        // The clone's values are copied back through the container's Copy.
        model.Currents.Copy(clonedCurrents);
    }
}
