using System.Collections.Generic;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using NetworkLayout;

namespace FeaturesHandler
{
    /// <summary>
    /// Prepares the view models, data handlers and scripts of features for a device.
    /// </summary>
    public interface IFeaturesHandlerInitializers
    {
        void InitDataHandlerScript(IDevice deviceToInit, IFeatureInfo featureInfo, string script);

        void InitViewModelsAndDataHandlers(IDevice deviceToInit, List<IFeatureInfo> featuresInfos, ICloudDatabaseHandler cloudDbHandler = null);

        void InitViewModelsAndDataHandlers(IDevice deviceToInit, List<IFeatureInfo> featuresInfos, NetworkNode readNode, NetworkNode writeNode, ICloudDatabaseHandler cloudDbHandler = null);
    }
}
