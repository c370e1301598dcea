using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureOccupancyDaylight
{
    /// <summary>
    /// Plugin for the Daylight Occupancy feature.
    /// It implements the Feature Plugin interface.
    /// 
    /// This plugin can create new view models, instantiate data handling objects,
    /// instantiate scripts that update views,
    /// and allows data reading, update and saving to the device.
    /// </summary>
    public class FeatureOccupancyDaylight : IFeaturePlugin
    {
        /// <summary>
        /// The feature id represented by this plugin.
        /// </summary>
        public string FeatureId => FeatureSet.OccupancyDaylight.FeatureId;

        /// <summary>
        /// Get a new script of the given <paramref name="scriptId"/>.
        /// </summary>
        /// <param name="scriptId">id of the requested script</param>
        /// <param name="commManager">communication manager doing the communication.</param>
        /// <param name="specialParametersObject">families can have special parameters when they are discovered on line and not through DB</param>
        /// <returns>A script of type <see cref="OccupancySensor"/> or <see cref="OccupancyDaylightDevice"/>,
        ///  otherwise NULL</returns>
        public FeatureScript GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only these two script ids are served. Any other id gives null, so callers must check
            // the result before using it.
            if (scriptId == FeatureDefinitions.OccupancyDaylightAssignedOperationModeScript)
                return new OccupancySensor(commManager);
            if (scriptId == FeatureDefinitions.OccupancyDaylightSetOccupancyModeAndEcoLevelScript)
                return new OccupancyDaylightDevice(commManager);
            return null;
        }

        /// <summary>
        /// Create a new view model and return it.
        /// <para></para>
        /// Initialize it using the other function in this class.
        /// </summary>
        /// <param name="featureId"></param>
        /// <param name="featureVersion"></param>
        /// <param name="readableName"></param>
        /// <param name="specialParametersObject">families can have special parameters when they are discovered on line and not through DB</param>
        /// <returns></returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId, readableName and specialParametersObject arguments are not used. The
            // view model always takes this plugin's own feature id and short name, with only the
            // version coming from the caller.
            return new OccupancyDaylightViewModel(FeatureSet.OccupancyDaylight.FeatureId, FeatureSet.OccupancyDaylight.ShortName, featureVersion, null);
        }

        /// <summary>
        /// Initialize the view model with the given characteristics.
        /// </summary>
        public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
        {
            // All initialization is left to OccupancyDaylightViewModelUpdater, and readNode is not
            // used.
            OccupancyDaylightViewModelUpdater.UpdateFromViewModel(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // Each call builds a new handler bound to the given view model. The featureSet and
            // privilegesData arguments are not used.
            return new OccupancyDaylightDataHandler(viewModel);
        }

    }
}
