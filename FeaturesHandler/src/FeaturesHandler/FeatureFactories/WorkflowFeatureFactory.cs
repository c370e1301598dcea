/*
 * Specialises the expert feature factory so that its profile lookup returns the Workflow
 * application profile.
 */
using Utility;

namespace FeaturesHandler.FeatureFactories
{
    public class WorkflowFeatureFactory : ExpertFeatureFactory
    {
        protected override ApplicationProfile GetApplicationProfile()
        {
            return ApplicationProfile.Workflow;
        }
    }
}
