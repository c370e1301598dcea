/*
 * Holds the inputs and results of the minimum dim level read activity: whether to read, which
 * device, the initializers it needs, the level read, and the error step and message.
 */
using System;
using CommLayer;
using DeviceLayerInterface;
using Languages;

namespace FeaturesHandler.Activity
{
    public interface IReadMinDimLevelActivityContent : ActivitiesInterface.IActivityContent
    {
        ICommunicationManager CommunicationManager { get; set; }
        IDevice ReadDevice { get; set; }
        IFeaturesHandlerInitializers FeaturesHandlerInitializers { get; set; }
        bool ShouldReadMinDimLevel { get; set; }
        int? ReadMinDimLevel { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }
}
