using Utility;

namespace FeaturesHandler.FeatureFactories
{
    /// <summary>
    /// Hands out the feature factory that fits an application profile.
    /// </summary>
    public static class FeatureFactoryFactory
    {
        /// <summary>
        /// The Workflow profile gets the workflow factory; every other profile gets the expert factory.
        /// </summary>
        public static IFeatureFactory GetFeatureFactory(ApplicationProfile profile)
        {
            if (profile == ApplicationProfile.Workflow)
            {
                return GetWorkflowFeatureFactory();
            }

            return new ExpertFeatureFactory();
        }

        public static IFeatureFactory GetWorkflowFeatureFactory()
        {
            return new WorkflowFeatureFactory();
        }
    }
}
