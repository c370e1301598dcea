using System;
using System.Collections.Generic;
using ActivitiesInterface;
using CommLayer;
using DeviceLayerInterface;
using FeaturesHandler.MasterFeatureHandler;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Data shared between the workflow and the activity that builds the features to write from the
    /// values the workflow was given.
    /// </summary>
    public interface IInitializeFeaturesToWriteActivityContent : IActivityContent
    {
        /// <summary>
        /// The LANRALIN value to write; null writes no Lanralin feature.
        /// </summary>
        int? LanralinValueToWrite { get; set; }
        /// <summary>
        /// The 1-10 V light level to write; null writes no minimum dim level feature.
        /// </summary>
        int? LightLevelToWrite { get; set; }
        IDevice ReadDevice { get; set; }
        IDevice WriteDevice { get; set; }
        IFeaturesHandlerInitializers FeaturesHandlerInitializers { get; set; }
        Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }

    /// <summary>
    /// Data shared between the workflow and the activity that tells the device which memory banks
    /// the write will touch.
    /// </summary>
    public interface ISetFeatureWriteFlagsActivityContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; set; }
        IDevice WriteDevice { get; set; }
        /// <summary>
        /// The memory banks whose dirty bits the device reported invalid when communication started.
        /// </summary>
        List<ushort> InvalidDirtyBitsMemoryBanks { get; set; }
        Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }
}
