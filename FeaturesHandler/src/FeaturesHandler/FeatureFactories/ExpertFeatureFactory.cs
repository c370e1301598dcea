using System.Collections.Generic;
using DeviceLayerInterface;
using Utility;

namespace FeaturesHandler.FeatureFactories
{
    /// <summary>
    /// The full feature factory: the base groups plus the device-specific features no base group
    /// builds.
    /// </summary>
    public class ExpertFeatureFactory : AbstractFeatureFactory
    {
        /// <summary>
        /// The expert factory adds no platform features beyond the base groups.
        /// </summary>
        internal override void AddPlatformFeatures(List<IFeatureInfo> featureListToBuild, IPrivileges privileges)
        {
        }

        /// <summary>
        /// Builds the features that only some devices report; each is built only when the device
        /// reports it and its plugin is loaded.
        /// </summary>
        internal override void AddDeviceSpecificFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges)
        {
            var featuresToInitialize = new List<IFeatures>
            {
                FeatureSet.Cct,
                FeatureSet.CodedLightPwm,
                FeatureSet.CodedLightInjector,
                FeatureSet.LumenSelection,
                FeatureSet.Dipswitch,
                FeatureSet.EcoFactoryLink,
                FeatureSet.Calveto,
                FeatureSet.UART,
                FeatureSet.Dali102MC,
                FeatureSet.Dali207MC
            };

            BuildFeatureInfos(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
        }

        protected override ApplicationProfile GetApplicationProfile()
        {
            return ApplicationProfile.Expert;
        }
    }
}
