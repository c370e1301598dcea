
/*
 * Defines private holder classes that each pair the owning control with one value, so that
 * assigning that value to one child control or status decorator can run later as a parameterless
 * method call. Callers fill Owner and the value field, then call the Apply method. The Apply
 * method reads the owner's child fields at call time, so it uses whatever instances the owner
 * holds then. MidnightLineState can also record the numeric up-down's Minimum and Maximum through
 * separate calls before it sets Value. CallbackCache provides one shared instance whose methods
 * return a pair's key or value and dispose a status decorator.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDynadimmerDualChannelControl : UserControl, IDynadimmerDualChannelCommon
    {
        /// <summary>
        /// Holds the bounds and target value for zentevikNumericUpDown1. Owner must be set before
        /// any method runs, or each call throws NullReferenceException.
        /// </summary>
        private sealed class MidnightLineState
        {
            /// <summary>
            /// upDownMin and upDownMax are set only by CaptureMinimum and CaptureMaximum; until
            /// then they hold decimal's default of zero.
            /// </summary>
            public decimal upDownMin;
            public ZentevikDynadimmerDualChannelControl Owner;
            public decimal upDownMax;
            /// <summary>
            /// Stored as an int and converted implicitly to decimal when ApplyMidnightValue assigns
            /// it.
            /// </summary>
            public int midnightLine;
            public MidnightLineState()
            {
            }
            internal void CaptureMinimum()
            {
                upDownMin = Owner.zentevikNumericUpDown1.Minimum;
            }
            internal void CaptureMaximum()
            {
                upDownMax = Owner.zentevikNumericUpDown1.Maximum;
            }
            internal void ApplyMidnightValue()
            {
                // NumericUpDown.Value throws ArgumentOutOfRangeException when the value is outside
                // Minimum..Maximum, e.g. midnightLine 30 with Maximum 24 fails; the captured
                // bounds are not consulted here.
                Owner.zentevikNumericUpDown1.Value = midnightLine;
            }
        }
        private sealed class EnabledCheckContext
        {
            public ZentevikDynadimmerDualChannelControl Owner;
            public bool value;
            public EnabledCheckContext()
            {
            }
            internal void ApplyEnabledChecked()
            {
                // Assigning CheckBox.Checked raises CheckedChanged when the state actually
                // changes, so the owner's handlers run inside this call.
                Owner.chkEnabled.Checked = value;
            }
        }
        private sealed class LocationStatusContext
        {
            public ZentevikDynadimmerDualChannelControl Owner;
            public BorderStatus value;
            public LocationStatusContext()
            {
            }
            internal void ApplyLocationStatus()
            {
                // The BorderStatus is passed to the group box's WidgetStatus unchanged.
                Owner.locationGroupBox.WidgetStatus = value;
            }
        }
        private sealed class LocationMessageContext
        {
            public ZentevikDynadimmerDualChannelControl Owner;
            public string value;
            public LocationMessageContext()
            {
            }
            internal void ApplyLocationMessage()
            {
                // Writes to the location decorator field rather than a control; a null
                // _locationDecorator at call time throws NullReferenceException.
                Owner._locationDecorator.StatusMessage = value;
            }
        }
        private sealed class Channel1StatusContext
        {
            public ZentevikDynadimmerDualChannelControl Owner;
            public BorderStatus value;
            public Channel1StatusContext()
            {
            }
            internal void ApplyChannel1Status()
            {
                Owner.zentevikGroupBox1Channel1.WidgetStatus = value;
            }
        }
        private sealed class Channel2StatusContext
        {
            public ZentevikDynadimmerDualChannelControl Owner;
            public BorderStatus value;
            public Channel2StatusContext()
            {
            }
            internal void ApplyChannel2Status()
            {
                Owner.zentevikGroupBox2Channel2.WidgetStatus = value;
            }
        }
        /// <summary>
        /// This class writes to _tableDecorator and ScheduleMessageTwoState writes to
        /// _tableDecorator2; keep the two pairings matched if the tables are swapped.
        /// </summary>
        private sealed class ScheduleStatusState
        {
            public ZentevikDynadimmerDualChannelControl Owner;
            public string value;
            public ScheduleStatusState()
            {
            }
            internal void ApplyTableMessage()
            {
                Owner._tableDecorator.StatusMessage = value;
            }
        }
        private sealed class ScheduleMessageTwoState
        {
            public ZentevikDynadimmerDualChannelControl Owner;
            public string value;
            public ScheduleMessageTwoState()
            {
            }
            internal void ApplyTable2Message()
            {
                Owner._tableDecorator2.StatusMessage = value;
            }
        }
        private sealed class OverrideCheckContext
        {
            public ZentevikDynadimmerDualChannelControl Owner;
            public bool value;
            public OverrideCheckContext()
            {
            }
            internal void ApplyOverrideChecked()
            {
                // Follows the same Checked pattern as the enabled check, so chkOverride's
                // CheckedChanged handlers run here too.
                Owner.chkOverride.Checked = value;
            }
        }
        private sealed class IsTimeBasedState
        {
            public ZentevikDynadimmerDualChannelControl Owner;
            public bool value;
            public IsTimeBasedState()
            {
            }
            internal void ApplyTimeBasedChecked()
            {
                Owner.chkTimeBased.Checked = value;
            }
        }
        [Serializable]
        private sealed class CallbackCache
        {
            /// <summary>
            /// Created once when the type is initialized; its methods keep no state, so this one
            /// instance can serve every caller.
            /// </summary>
            public static readonly CallbackCache Instance = new CallbackCache();
            /// <summary>
            /// These delegate fields match the signatures of GetKey, GetValue and DisposeDecorator,
            /// and they stay null until something assigns them.
            /// </summary>
            public static Func<KeyValuePair<string, int>, string> KeyNameSelector;
            public static Func<KeyValuePair<string, int>, int> ValueSelector;
            public static Action<ZentevikStatusDecorator> DecoratorDisposer;
            public CallbackCache()
            {
            }
            internal string GetKey(KeyValuePair<string, int> x)
            {
                return x.Key;
            }
            internal int GetValue(KeyValuePair<string, int> x)
            {
                return x.Value;
            }
            internal void DisposeDecorator(ZentevikStatusDecorator x)
            {
                // Disposes the decorator that is passed in; a null argument throws
                // NullReferenceException.
                x.Dispose();
            }
        }
    }
}
