/*
 * Supplies the state the minimum dim level creation activity reads and writes. This covers the
 * level to write, the read and write devices, each device's feature handlers, the error step and
 * message tuples, and the current step.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using DeviceLayerInterface;
using FeaturesHandler.MasterFeatureHandler;

namespace FeaturesHandler.Activity
{
    public interface ICreateMinDimLevelFeatureActivityContent : ActivitiesInterface.IActivityContent
    {
        ICommunicationManager CommunicationManager { get; set; }
        byte? MinDimLevelToWrite { get; set; }
        IDevice ReadDevice { get; set; }
        IDevice WriteDevice { get; set; }
        Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }
        Tuple<string, string, object[]> StepAndGuiMessageParams { get; set; }
        void SetCurrentStep(string step);
    }
}
