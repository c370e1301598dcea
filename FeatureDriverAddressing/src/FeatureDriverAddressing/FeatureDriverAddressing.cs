using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDriverAddressing
{
    /// <summary>
    /// Plug-in of the driver addressing feature: creates its view model, its scripts and its data
    /// handler.
    /// </summary>
    public class FeatureDriverAddressing : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.DriverAddressing.FeatureId;

        /// <summary>
        /// No file gives the script ids; each script is asked for by its class name. Any other id
        /// returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case nameof(AddressingDriver):
                    return new AddressingDriver(commManager);
                case nameof(PersonalityDriver):
                    return new PersonalityDriver(commManager);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.DriverAddressing.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new DriverAddressingViewModel(FeatureSet.DriverAddressing.FeatureId, FeatureSet.DriverAddressing.ShortName, featureVersion);
        }

        /// <summary>
        /// The readNode argument is not used; the personality count comes from the device
        /// properties.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DriverAddressingSettingsCopier.ValidateAndCopySettings(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model of another type reaches the handler as null.
            return new DriverAddressingHandler(viewModel as DriverAddressingViewModel);
        }
    }
}
