using System;
using System.Collections.Generic;
using ActivitiesInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.FileHandler;
using FeaturesHandler.FileHandler;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// What a workflow configures a device with.
    /// </summary>
    public enum ConfigurationType
    {
        /// <summary>Not set; a file that gives no type is wrong or corrupt.</summary>
        None,
        Features,
        EnergyMeter
    }

    /// <summary>
    /// Data shared between the workflow and the activity that opens the feature configuration file.
    /// </summary>
    public interface IOpenFileActivityContent : IActivityContent
    {
        /// <summary>
        /// True on the first run and after a batch cancel; the activity clears it.
        /// </summary>
        bool FirstTimeOrBatchCanceled { get; set; }
        /// <summary>
        /// True keeps the file loaded before.
        /// </summary>
        bool SkipReloadingFile { get; set; }
        UserAction UserAction { get; set; }
        ConfigurationType ConfigurationType { get; set; }
        string FileLocation { get; set; }
        SaveData FeatureConfigFileData { get; set; }
        OemWriteProtection OemWriteProtection { get; set; }
        /// <summary>
        /// Ids of the features a file may not hold.
        /// </summary>
        List<string> UnsupportedFeatures { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }

    /// <summary>
    /// Data shared between the workflow and the activity that loads the project file of an energy
    /// meter configuration.
    /// </summary>
    public interface ILoadProjectFileActivityContent : IActivityContent
    {
        bool SkipReloadingFile { get; set; }
        UserAction UserAction { get; set; }
        ConfigurationType ConfigurationType { get; set; }
        string FileLocation { get; set; }
        /// <summary>
        /// The encrypted project file text; when set it is used instead of the file at FileLocation.
        /// </summary>
        string EncryptedProjectFile { get; set; }
        ProjectFile ProjectFile { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }
}
