/*
 * Variant of the indoor plugin for the NtcOnLedSet feature. It keeps the inherited GetScript
 * mapping but binds the data handler to FeatureSet.NtcOnLedSet. It creates an
 * NtcOnLedSetViewModel, which unlike the indoor view model gets no validator callbacks. It loads
 * properties through NtcOnLedSetLoader.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureFenraraIndoor.NtcOnLedSet;
using NetworkLayout;
using Utility;

namespace FeatureFenraraIndoor
{
    public class FeatureNtcOnLedSet : FeatureFenraraIndoor
    {
        public override string FeatureId => FeatureSet.NtcOnLedSet.FeatureId;

        public override FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // Same indoor handler type, but bound to the NtcOnLedSet feature set. The 'as' cast to
            // FENRARAIndoorViewModel gives null unless the view model passed in is of that type.
            return new FenraraIndoorDataHandler(viewModel as FENRARAIndoorViewModel, FeatureSet.NtcOnLedSet);
        }

        public override FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // featureId and readableName are ignored here too.
            return new NtcOnLedSetViewModel(FeatureSet.NtcOnLedSet.FeatureId, FeatureSet.NtcOnLedSet.ShortName, featureVersion);
        }

        public override void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            NtcOnLedSetLoader.LoadModelFromProperties(properties, viewModel);
        }
    }
}
