/*
 * Plugin for the Fenrara outdoor feature. It builds a FenraraOutdoorDataHandler, serves a single
 * script id, and creates its view model from FeatureSet.FenraraOutdoor.
 * FenraraOutdoorPropertyMapper fills that view model from device properties.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureFenraraIndoor.Outdoor;
using NetworkLayout;
using Utility;

namespace FeatureFenraraIndoor
{
    public class FeatureFenraraOutdoor : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.FenraraOutdoor.FeatureId;

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // The 'as' cast gives a null view model unless an FENRARAOutdoorViewModel is passed in.
            return new FenraraOutdoorDataHandler(viewModel as FENRARAOutdoorViewModel);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only the literal id "SendRoute" yields a DimmingController. The match uses string
            // ==, which is exact and case-sensitive, and any other id returns null.
            return scriptId == "SendRoute" ? new DimmingController(commManager) : null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored in favour of
            // FeatureSet.FenraraOutdoor.
            return new FENRARAOutdoorViewModel(FeatureSet.FenraraOutdoor.FeatureId, FeatureSet.FenraraOutdoor.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // The view model arrives typed as FeatureViewModel, and the mapper receives it
            // unchanged.
            FenraraOutdoorPropertyMapper.MapOutdoorProperties(properties, viewModel);
        }
    }
}
