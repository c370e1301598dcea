using System;
using System.Collections.Generic;
using ActivitiesInterface;
using DeviceLayerInterface;
using FeatureGenerics.FileHandler;
using FeaturesHandler.MasterFeatureHandler;
using Utility;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Data shared between the workflow and the activity that reads the features of a device.
    /// </summary>
    public interface IReadFeatureDataActivityContent : IActivityContent
    {
        /// <summary>
        /// The master feature handlers of each device, in the order they are handled.
        /// </summary>
        Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; set; }
        SaveData FeatureConfigFileData { get; set; }
        IFeaturesHandlerInitializers FeaturesHandlerInitializers { get; set; }
        IDevice ReadDevice { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }

    /// <summary>
    /// Data shared between the workflow and the activity that writes the features to a device.
    /// </summary>
    public interface IWriteFeatureDataActivityContent : IActivityContent
    {
        Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; set; }
        /// <summary>
        /// The features the activity wrote, for the verify activity.
        /// </summary>
        List<IFeatureInfo> FeaturesWrittenToDevice { get; set; }
        IDevice ReadDevice { get; set; }
        bool WriteAndVerify { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }

    /// <summary>
    /// Data shared between the workflow and the activity that verifies the written features.
    /// </summary>
    public interface IVerifyFeatureDataActivityContent : IActivityContent
    {
        Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; set; }
        List<IFeatureInfo> FeaturesWrittenToDevice { get; set; }
        bool WriteAndVerify { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }

    /// <summary>
    /// Data shared between the workflow and the activity that checks that the features taken from
    /// the configuration file bring the features they depend on.
    /// </summary>
    public interface IFeatureCompletenessValidationActivityContent : IActivityContent
    {
        /// <summary>
        /// All features of the device.
        /// </summary>
        List<IFeatureInfo> FeatureInfos { get; set; }
        SaveData FeatureConfigFileData { get; set; }
        /// <summary>
        /// The features of the configuration file, as the convert activity stored them.
        /// </summary>
        List<IFeatureSettings> ConvertedFeatureConfigFileData { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }
}
