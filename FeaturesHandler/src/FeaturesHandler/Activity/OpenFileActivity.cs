/*
 * Lets the user pick a feature file, then opens and checks it before later activities use it.
 * RunActivity first waits for user interaction when required and stops on termination or cancel.
 * For the Features configuration it then requires an existing FileLocation, reads the file into
 * FeatureConfigFileData and copies any OEM write-protection password. After that it drops an
 * EnergyMeter entry, rejects duplicates and unsupported features. Other configurations pass
 * straight through unless the configuration is still the enum's default value. Every rejection
 * goes through AbortActivity, which records the exit code and the Aborted step and picks the final
 * outcome.
 */
using System;
using System.IO;
using System.Linq;
using ActivitiesInterface;
using FeatureGenerics.DataHandler;
using FeaturesHandler.FileHandler;
using Languages;
using Languages.Resources;
using static Utility.FeatureSet;

namespace FeaturesHandler.Activity
{
    public class OpenFileActivity : ActivitiesInterface.Activity
    {
        private readonly IOpenFileActivityContent _activityContent;

        public OpenFileActivity(IOpenFileActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name
        {
            get { return Strings.ResourceText16; }
        }

        protected override void ResetActivity()
        {
            // The flag is cleared here, so only the first reset after it is set shows the Initial
            // step; every later reset goes straight to SelectFile.
            if (_activityContent.FirstTimeOrBatchCanceled)
            {
                _activityContent.FirstTimeOrBatchCanceled = false;
                _activityContent.SetCurrentStep(Enum.GetName(typeof(OpenFileActivityStep), OpenFileActivityStep.Initial));
            }
            else
            {
                _activityContent.SetCurrentStep(Enum.GetName(typeof(OpenFileActivityStep), OpenFileActivityStep.SelectFile));
            }
        }

        protected override void RunActivity()
        {
            // Skipping happens before any user interaction, so a skipped run never waits or checks
            // for cancel.
            if (_activityContent.SkipReloadingFile)
            {
                InvokeDone(new SuccessPurpose());
                return;
            }

            // Termination and cancel are checked after the wait because the user's choice is only
            // known once the interaction completes.
            if (WaitForUserInput)
            {
                WaitForUserToCompleteInteraction();
            }
            if (Terminating)
            {
                InvokeDone(new TerminatedPurpose());
                return;
            }
            if (_activityContent.UserAction == UserAction.Cancel)
            {
                InvokeDone(new CancelPurpose());
                return;
            }

            _activityContent.SetCurrentStep(Enum.GetName(typeof(OpenFileActivityStep), OpenFileActivityStep.ActivityRunning));
            InvokeLoggableEvent(Strings.ResourceText17, LoggableEventArgs.Levels.Verbose);

            // Non-Features configurations are not read here; the enum's default value is treated
            // as a file that could not be recognized and is rejected as wrong or corrupt.
            if (_activityContent.ConfigurationType != ConfigurationType.Features)
            {
                if (_activityContent.ConfigurationType == default(ConfigurationType))
                {
                    InvokeLoggableEvent(Languages.Resources.StringResources.WrongFileOrCorrupt, LoggableEventArgs.Levels.Error);
                    AbortActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_WrongFileOrCorrupt), ExitCode.FailedToReadFile);
                    return;
                }

                InvokeDone(new SuccessPurpose());
                return;
            }

            // An empty path is rejected before File.Exists so the user sees a specific message
            // rather than a missing-file one.
            if (string.IsNullOrEmpty(_activityContent.FileLocation))
            {
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(nameof(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileIsNullOrEmpty)), LoggableEventArgs.Levels.Error);
                AbortActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileIsNullOrEmpty), ExitCode.FailedToReadFile);
                return;
            }

            InvokeLoggableEvent($"File Location: {_activityContent.FileLocation}", LoggableEventArgs.Levels.Verbose);

            if (File.Exists(_activityContent.FileLocation) == false)
            {
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(nameof(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileDoesNotExist)), LoggableEventArgs.Levels.Error);
                AbortActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileDoesNotExist), ExitCode.CouldNotLoadDataToSelectedConfiguration);
                return;
            }
            // Only IOException is turned into an abort; any other exception from opening the file
            // leaves this method uncaught.
            try
            {
                _activityContent.FeatureConfigFileData = FeatureFileHandler.OpenFeatureFile(_activityContent.FileLocation);

                // A new OemWriteProtection is built with only the Password copied, so the content
                // does not share the object read from the file.
                if (_activityContent.FeatureConfigFileData.OemWriteProtection != null)
                {
                    _activityContent.OemWriteProtection = new OemWriteProtection();
                    _activityContent.OemWriteProtection.Password = _activityContent.FeatureConfigFileData.OemWriteProtection.Password;
                }
            }
            catch (IOException)
            {
                InvokeLoggableEvent(Languages.Resources.StringResources.WrongFileOrCorrupt, LoggableEventArgs.Levels.Error);
                AbortActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_WrongFileOrCorrupt), ExitCode.FailedToReadFile);
                return;
            }

            // Find returns the first match and Remove deletes only that entry, so a single
            // EnergyMeter entry is dropped before the duplicate and unsupported checks and cannot
            // trip them.
            if (_activityContent.FeatureConfigFileData.Features.Any(feature => feature.FeatureId == EnergyMeter.FeatureId))
            {
                var featureData = _activityContent.FeatureConfigFileData.Features.Find(x => x.FeatureId == EnergyMeter.FeatureId);
                _activityContent.FeatureConfigFileData.Features.Remove(featureData);
            }

            // Duplicates abort with UncertifiedOrMissingFeaturesDetected, the same exit code used
            // for unsupported features.
            if (FeatureFileHandler.ContainsDuplicateFeatures(_activityContent.FeatureConfigFileData))
            {
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(nameof(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_DuplicateFeatures)), LoggableEventArgs.Levels.Error);
                AbortActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_DuplicateFeatures), ExitCode.UncertifiedOrMissingFeaturesDetected);
                return;
            }

            // The loop returns on its first match, so only the first unsupported feature is logged
            // and aborted on; with features A and B both unsupported, only A is reported. Its
            // FeatureId fills the placeholder in the prefixed message.
            foreach (var featureData in _activityContent.FeatureConfigFileData.Features.Where(IsFeatureUnsupported))
            {
                InvokeLoggableEvent($"Unsupported feature detected: {featureData.FeatureId}", LoggableEventArgs.Levels.Error);
                AbortActivity(string.Format(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureNotSupported), featureData.FeatureId), ExitCode.UncertifiedOrMissingFeaturesDetected);
                return;
            }

            InvokeDone(new SuccessPurpose());
        }
        /// <summary>
        /// Same outcome order as the load activity: the exit code and Aborted step with the message
        /// are stored first, then terminating wins over a user cancel, and anything else is
        /// failure.
        /// </summary>
        private void AbortActivity(string logMessage, ExitCode exitCode)
        {
            _activityContent.LastExitCode = exitCode;
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(OpenFileActivityStep), OpenFileActivityStep.Aborted), logMessage);
            if (WaitForUserInput)
            {
                WaitForUserToCompleteInteraction();
            }
            if (Terminating)
            {
                InvokeDone(new TerminatedPurpose());
                return;
            }
            if (_activityContent.UserAction == UserAction.Cancel)
            {
                InvokeDone(new CancelPurpose());
                return;
            }
            InvokeDone(new FailurePurpose());
        }
        /// <summary>
        /// Matches by FeatureId against UnsupportedFeatures; an empty list marks nothing as
        /// unsupported.
        /// </summary>
        private bool IsFeatureUnsupported(FeatureData featureData)
        {
            return _activityContent.UnsupportedFeatures.Any(x => featureData.FeatureId == x);
        }
    }
}
