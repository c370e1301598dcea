using System.Collections.Generic;
using System.Linq;
using Utility;
namespace FeaturesHandler.MasterFeatureHandler
{
    /// <summary>
    /// Factory pattern for Master Feature Handler.
    /// This will take care of how many Master Feature 
    /// Handler exist in the project.
    /// </summary>
    public static class MasterFeatureHandlerFactory
    {
        /// <summary>
        /// This will give Master Feature Handler instance based on features combinations.
        /// </summary>
        /// <param name="featureInfo">This will contain all enabled features.</param>
        /// <param name="featureList">This will contain all available features.</param>
        /// <returns>Return Master Feature Handler instance or null.</returns>
        public static IMasterFeatureHandler CreateMasterFeatureHandler(List<IFeatureInfo> featureInfo, List<IFeatureInfo> featureList)
        {
            // If BriretecMin is enabled, no handler is returned at all, so this check must stay ahead
            // of the Briretec check; a list that holds both Briretec and BriretecMin yields null, not the
            // combined handler.
            if (featureInfo.Any(x => x.FeatureSettings.FeatureId == Utility.FeatureSet.BriretecMin.FeatureId))
            {
                return null;
            }

            // Briretec is checked before Lanralin, so when both are enabled only the Briretec handler is built
            // and the Lanralin feature is not added to any handler.
            if (featureInfo.Any(x => x.FeatureSettings.FeatureId == Utility.FeatureSet.Briretec.FeatureId))
            {
                return BriretecBriretecMinMasterFeatureHandlerWrapper(featureInfo, featureList);
            }

            if (featureInfo.Any(x => x.FeatureSettings.FeatureId == Utility.FeatureSet.Lanralin.FeatureId))
            {
                return LanralinMasterFeatureHandlerWrapper(featureInfo, featureList);
            }
            // With none of BriretecMin, Briretec or Lanralin enabled, every enabled feature goes into one base
            // handler; an empty list still gives a base handler, never null.
            var masterFeatureHandlerBase = new MasterFeatureHandlerBase();
            foreach (var featureInfoData in featureInfo)
            {
                masterFeatureHandlerBase.AddFeatureInfo(featureInfoData);
            }
            return masterFeatureHandlerBase;
        }
        
        private static IMasterFeatureHandler BriretecBriretecMinMasterFeatureHandlerWrapper(List<IFeatureInfo> featureInfo, List<IFeatureInfo> featureList)
        {
            var briretecBriretecMinMasterFeatureHandler = new BriretecBriretecMinMasterFeatureHandler();
            // Find returns null if Briretec is missing, but the check above ensures it is present here.
            briretecBriretecMinMasterFeatureHandler.AddFeatureInfo(featureInfo.Find(f => f.FeatureSettings.FeatureId == Utility.FeatureSet.Briretec.FeatureId));
            // BriretecMin is taken from the list of all available features, not the enabled ones,
            // because it cannot be enabled on this path; it is null if that list lacks it.
            briretecBriretecMinMasterFeatureHandler.AddFeatureInfo(featureList.FirstOrDefault(f => f.FeatureSettings.FeatureId == Utility.FeatureSet.BriretecMin.FeatureId));
            return briretecBriretecMinMasterFeatureHandler;
        }

        private static IMasterFeatureHandler LanralinMasterFeatureHandlerWrapper(List<IFeatureInfo> featureInfo, List<IFeatureInfo> featureList)
        {
            var lanralinMasterFeatureHandler = new LanralinMasterFeatureHandler();
            // Lanralin is present here because of the check in the caller; no other enabled feature is
            // passed on.
            lanralinMasterFeatureHandler.AddFeatureInfo(featureInfo.Find(x => x.FeatureSettings.FeatureId == Utility.FeatureSet.Lanralin.FeatureId));
            return lanralinMasterFeatureHandler;
        }
    }
}
