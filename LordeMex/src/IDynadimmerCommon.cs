/*
 * Contract for a single-schedule dimmer view. It has change events and flags that gate enabling,
 * configuring and what is shown. It also holds a scene schedule as a DataTable with its own status
 * and message, and a midnight line value. The range and country presets for that line arrive only
 * through setter methods that have no getters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;

namespace LordeMex
{
    [ComVisible(false)]
    public interface IDynadimmerCommon
    {
        event EventHandler AddSceneEvent;
        event EventHandler NewScheduleEvent;
        event EventHandler ValuesChanged;
        event EventHandler FeatureEnabledChanged;
        /// <summary>
        /// This event is typed as EventHandler&lt;EventArgs&gt;, not EventHandler like its
        /// siblings, so a delegate stored as EventHandler cannot be attached without conversion.
        /// </summary>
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
        string MidnightLineStatusMessage { get; set; }
        BorderStatus DynadimmerScheduleStatus { get; set; }
        BorderStatus MidnightLineStatus { get; set; }
        DataTable DynadimmerSchedule { get; set; }

        void SetMidnightLineMin(int value);
        void SetMidnightLineMax(int value);
        void SetMidnightCountries(Dictionary<string, int> value);
    }
}
