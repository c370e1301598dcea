/*
 * Mirrors the single-schedule dimmer contract and adds a second schedule with its own table,
 * status, message, add-scene, new-schedule and change events. It does not extend
 * IDynadimmerCommon, so an object implementing only this interface cannot be used where that one
 * is expected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;

namespace LordeMex
{
    [ComVisible(false)]
    public interface IDynadimmerDualChannelCommon
    {
        event EventHandler AddSceneEvent;
        event EventHandler AddSceneTwoEvent;
        event EventHandler NewScheduleEvent;
        event EventHandler NewScheduleTwoEvent;
        event EventHandler ValuesChanged;
        /// <summary>
        /// Only schedule members get a second copy; the enable, override, time-based and midnight
        /// line members exist once per implementer.
        /// </summary>
        event EventHandler ValuesChangedScheduleTwo;
        event EventHandler FeatureEnabledChanged;
        event EventHandler<EventArgs> MidnightLineChanged;
        event EventHandler TimeBasedChanged;
        event EventHandler OverrideChanged;

        bool EnablingAllowed { get; set; }
        bool ConfiguringAllowed { get; set; }
        bool FeatureEnabled { get; set; }
        bool OverrideEnabled { get; set; }
        bool ShowDynadimOverride { get; set; }
        bool ShowEnabled { get; set; }
        bool ShowFadeTime { get; set; }
        bool ShowTimeBased { get; set; }
        bool IsTimeBased { get; set; }
        bool OverrideHandledByInterfaceSelection { get; set; }
        int MaxNumberOfScenes { get; set; }
        int MidnightLine { get; set; }
        string DynadimmerScheduleStatusMessage { get; set; }
        string DynadimmerScheduleStatusMessageTwo { get; set; }
        string MidnightLineStatusMessage { get; set; }
        BorderStatus DynadimmerScheduleStatus { get; set; }
        BorderStatus DynadimmerScheduleStatusTwo { get; set; }
        BorderStatus MidnightLineStatus { get; set; }
        DataTable DynadimmerSchedule { get; set; }
        DataTable DynadimmerScheduleTwo { get; set; }

        void SetMidnightLineMin(int value);
        void SetMidnightLineMax(int value);
        /// <summary>
        /// The dictionary is keyed by string, so each key maps to one int and a duplicate key
        /// cannot be stored.
        /// </summary>
        void SetMidnightCountries(Dictionary<string, int> value);
    }
}
