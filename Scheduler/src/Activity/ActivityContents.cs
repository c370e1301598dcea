using System;
using System.Collections.Generic;
using ActivitiesInterface;
using CommLayer;
using DeviceLayerInterface;

namespace Scheduler.Activity
{
    /// <summary>
    /// Data shared between the workflow and the activity that checks the loaded schedules.
    /// </summary>
    public interface ICheckScheduleFileActivityContent : IActivityContent
    {
        Dictionary<ScheduleFileTypes, Schedule> Schedules { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }

    /// <summary>
    /// Data shared between the workflow and the activity that runs the loaded schedules.
    /// </summary>
    public interface IExecuteScheduleActivityContent : IActivityContent
    {
        Dictionary<ScheduleFileTypes, Schedule> Schedules { get; set; }
        ICommunicationManager CommunicationManager { get; set; }
        IDeviceLayer DevLayer { get; set; }
        bool ScheduleOutputEnabled { get; set; }
        bool SaveDetailedResults { get; set; }
        ExitCode LastExitCode { get; set; }
        Tuple<string, string> StepAndGuiMessage { get; set; }

        void SetCurrentStep(string step);
    }
}
