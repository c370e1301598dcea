/*
 * Loads a project file into the shared activity content, but only for the EnergyMeter
 * configuration and only when SkipReloadingFile is false; every other case finishes with success
 * and leaves ProjectFile untouched. Content comes either from the EncryptedProjectFile string or
 * from the file at FileLocation. It goes through ConversionDllWrapper.Convert before deserializing
 * when the file has the .mprj extension or that string is set, and is opened directly otherwise.
 * Each failure logs an error, records an exit code and the Aborted step on the content, then ends
 * as terminated, cancelled or failed.
 */
using System;
using System.IO;
using ActivitiesInterface;
using ConversionWrapper;
using FeaturesHandler.FileHandler;
using Languages;
using Languages.Resources;

namespace FeaturesHandler.Activity
{
    public class LoadProjectFileActivity : ActivitiesInterface.Activity
    {
        /// <summary>
        /// Compared exactly against Path.GetExtension, so a file named "x.MPRJ" does not match and
        /// is opened as a plain project file.
        /// </summary>
        private const string ENCRYPTED_EXTENSION = ".mprj";
        private readonly ILoadProjectFileActivityContent _activityContent;

        public LoadProjectFileActivity(ILoadProjectFileActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name
        {
            get { return Strings.ResourceText08; }
        }

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(LoadProjectFileActivityStep), LoadProjectFileActivityStep.ActivityRunning));
        }
        protected override void RunActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(LoadProjectFileActivityStep), LoadProjectFileActivityStep.ActivityRunning));
            if (!_activityContent.SkipReloadingFile)
            {
                if (ConfigurationType.EnergyMeter == _activityContent.ConfigurationType)
                {
                    // True only when EncryptedProjectFile holds a non-empty string; in that case
                    // the file-existence check below is skipped, because the content comes from
                    // that string rather than from disk.
                    var encrypted = _activityContent.EncryptedProjectFile != null && string.IsNullOrEmpty(_activityContent.EncryptedProjectFile) == false;
                    // A missing file aborts only when there is no in-memory content to fall back
                    // on.
                    if (!File.Exists(_activityContent.FileLocation) && encrypted == false)
                    {
                        InvokeLoggableEvent(Languages.Resources.StringResources.ProjectFileNotExist, LoggableEventArgs.Levels.Error);
                        AbortActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_LoadProjectFileActivity_ProjectFileNotExist), ExitCode.CouldNotLoadDataToSelectedConfiguration);
                        return;
                    }

                    try
                    {
                        string xmlFileContent;
                        ProjectFile projectFile;
                        if (Path.GetExtension(_activityContent.FileLocation) == ENCRYPTED_EXTENSION || encrypted)
                        {
                            // If both conditions hold, the in-memory string wins and FileLocation
                            // is not read.
                            xmlFileContent = encrypted ? ConversionDllWrapper.Convert(_activityContent.EncryptedProjectFile, false) : ConversionDllWrapper.Convert(File.ReadAllText(_activityContent.FileLocation), false);
                            projectFile = FeatureFileHandler.DeserializeProjectFileXmlBlob(xmlFileContent);
                        }
                        else
                        {
                            projectFile = FeatureFileHandler.OpenProjectFile(_activityContent.FileLocation);
                        }

                        // Assigned inside the try, so ProjectFile is only replaced once reading,
                        // conversion and deserialization have all succeeded.
                        SetProjectFile(projectFile);
                    }
                    catch (Exception)
                    {
                        InvokeLoggableEvent(Languages.Resources.StringResources.WrongFileOrCorrupt, LoggableEventArgs.Levels.Error);
                        AbortActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_LoadProjectFileActivity_WrongFileOrCorrupt), ExitCode.FailedToReadFile);
                        return;
                    }
                }
            }

            // Also reached for non-EnergyMeter configurations and when reloading is skipped, so
            // success does not imply a file was loaded.
            InvokeDone(new SuccessPurpose());
        }
        private void SetProjectFile(ProjectFile projectFile)
        {
            _activityContent.ProjectFile = projectFile;
        }
        /// <summary>
        /// Stores the exit code and the Aborted step with the GUI message first, then optionally
        /// waits for the user; the outcome is terminated if the activity is terminating, otherwise
        /// cancelled if the user cancelled, otherwise failure.
        /// </summary>
        private void AbortActivity(string logMessage, ExitCode exitCode)
        {
            _activityContent.LastExitCode = exitCode;
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(LoadProjectFileActivityStep), LoadProjectFileActivityStep.Aborted), logMessage);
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
    }
}
