/*
 * Checks that the device's features named in the converted feature configuration are complete, and
 * ends the activity unsuccessfully with a message listing the missing features when they are not.
 * RunActivity narrows the content's FeatureInfos to those whose id appears in
 * ConvertedFeatureConfigFileData. It then passes that subset, the full list and the configuration
 * file version to FeatureCompletenessValidation.VerifyFeatureCompleteness.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ActivitiesInterface;
using Languages;
using Utility;

namespace FeaturesHandler.Activity
{
    public class FeatureCompletenessValidationActivity : ActivitiesInterface.Activity
    {
        private readonly IFeatureCompletenessValidationActivityContent _activityContent;

        public FeatureCompletenessValidationActivity(IFeatureCompletenessValidationActivityContent activityContent,bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name
        {
            get { return Strings.ResourceText06; }
        }

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(System.Enum.GetName(typeof(FeatureCompletenessValidationStep), (int)FeatureCompletenessValidationStep.Done));
        }

        protected override void RunActivity()
        {
            List<IFeatureInfo> onlyDimmingFeatures = _activityContent.FeatureInfos.Where(x => ConvertedFeatureConfigFileDataContains(x)).ToList();

            List<string> errors;
            // errors holds feature ids, and each one is turned into its long name on the second
            // line of the message, after the prefixed error text.
            if (!FeatureCompletenessValidation.VerifyFeatureCompleteness(onlyDimmingFeatures, _activityContent.FeatureInfos, out errors,
                _activityContent.FeatureConfigFileData.Version))
            {
                var sb = new StringBuilder();
                sb.AppendLine(Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.FeaturesHandler_Activity_FeatureCompletenessActivity_DimmingInterfaceMissingFeatures));
                sb.AppendLine(string.Join(", ", errors.Select(Utility.FeatureSet.GetLongNameByFeatureId) ?? new List<string>()));

                FinishWithFailure(FeatureCompletenessValidationStep.Dimming, ActivitiesInterface.ExitCode.BusinessLogicFailedSpecification, sb.ToString());
                return;
            }
            InvokeDone(new SuccessPurpose());
            
        }
        
        /// <summary>
        /// The exit code and step message are stored on the content before FinishAsUnsuccessful, so
        /// they are already set when the activity ends; the step is stored as its enum member name.
        /// </summary>
        private void FinishWithFailure(FeatureCompletenessValidationStep step, ExitCode code, string logMessage)
        {
            _activityContent.LastExitCode = code;
            _activityContent.StepAndGuiMessage = new System.Tuple<string, string>(System.Enum.GetName(typeof(FeatureCompletenessValidationStep), step),
                logMessage);
            FinishAsUnsuccessful();
        }

        /// <summary>
        /// Matches on FeatureId alone, ignoring version and extension, and rebuilds the list of
        /// configured ids on every call, once for each feature info.
        /// </summary>
        private bool ConvertedFeatureConfigFileDataContains(IFeatureInfo x)
        {
            return _activityContent.ConvertedFeatureConfigFileData.Select(f => f.FeatureId).ToList().Contains(x.FeatureSettings.FeatureId);
        }
    }
}
