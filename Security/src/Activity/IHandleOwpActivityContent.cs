using System;
using System.Collections.Generic;
using ActivitiesInterface;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeaturesHandler;
using Utility;

namespace Security.Activity
{
    /// <summary>
    /// Data shared between the workflow and the activity that handles the OEM write protection
    /// (Owp) of the device being written.
    /// </summary>
    public interface IHandleOwpActivityContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; set; }
        IDevice WriteDevice { get; set; }
        /// <summary>
        /// The Owp password given for the write; its Password is null when none was given.
        /// </summary>
        OemWriteProtection OemWriteProtection { get; set; }
        /// <summary>
        /// The features of the config file, as converted before the write.
        /// </summary>
        List<IFeatureSettings> ConvertedFeatureConfigFileData { get; set; }
        List<IFeatureInfo> FeatureInfos { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }
}
