/*
 * Picks the protection strategies for the current connection: the communication manager's current
 * link type chooses one implementation for each strategy kind, and any link type other than GSM or
 * UART gets a null strategy.
 */
using CommLayer;
using CommLayerInterface;
using SecurityInterface;
using System.Collections.Generic;
using FeaturesHandler;

namespace Security.Factory {
    public static class OemProtectionStrategyFactory {
        /// <summary>
        /// Only the UART strategy receives featureVersion and featureInfos; the GSM and fallback
        /// strategies ignore them.
        /// </summary>
        public static OwpStrategy GetOwpStrategy(ICommunicationManager commManager, int featureVersion, List<IFeatureInfo> featureInfos) {
            switch (commManager.CurrentCommType) {
                case CommType.GSM:
                    return new DefaultOwpStrategy();
                case CommType.UART:
                    return new FeatureOwpStrategy(featureVersion, featureInfos);
                default:
                    return new NullOwpStrategy();
            }
        }

        /// <summary>
        /// Same selection as GetOwpStrategy, but no strategy here takes any feature data.
        /// </summary>
        public static OrpStrategy GetOrpStrategy(ICommunicationManager commManager) {
            switch (commManager.CurrentCommType) {
                case CommType.UART:
                    return new FeatureOrpStrategy();
                case CommType.GSM:
                    return new DefaultOrpStrategy();
                default:
                    return new NullOrpStrategy();
            }
        }
    }
}
