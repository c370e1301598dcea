/*
 * Holds a set of small private classes, each pairing a reference to the owning control with one
 * value and exposing one parameterless void method that writes that value into a single child
 * widget or status decorator of the owner. Because these methods take no arguments and return
 * nothing, each can be bound as an Action and run later, so the value reaches the UI only when the
 * method is called. Owner must be set before any Apply method runs, or the call throws a
 * NullReferenceException. Two classes differ: one applies a min/max range to a control passed in,
 * and one tests int/string pairs by key.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikCodedMainsControl : UserControl
    {
        /// <summary>
        /// Copies value to the override check box's Checked state; value is read when ApplyChecked
        /// runs, so changing it after creation but before the call changes what is written.
        /// </summary>
        private sealed class OverrideBox
        {
            public ZentevikCodedMainsControl Owner;
            public bool value;

            internal void ApplyChecked()
            {
                Owner.overrideCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Writes a BorderStatus to the override check box's WidgetStatus, while the matching
        /// message goes to a separate decorator object (see OverrideMessageBox), so status and
        /// message take two separate calls.
        /// </summary>
        private sealed class OverrideStatusBox
        {
            public ZentevikCodedMainsControl Owner;
            public BorderStatus value;

            internal void ApplyStatus()
            {
                Owner.overrideCheckBox.WidgetStatus = value;
            }
        }

        /// <summary>
        /// Sets the text shown by the override decorator; the string is passed to StatusMessage as
        /// it is, with no check here.
        /// </summary>
        private sealed class OverrideMessageBox
        {
            public ZentevikCodedMainsControl Owner;
            public string value;

            internal void ApplyMessage()
            {
                Owner._decoratorOverride.StatusMessage = value;
            }
        }

        /// <summary>
        /// Does not assign the combo box directly: it hands cboFadeTime and the stored value to the
        /// owner's SelectFadeTimeValue, so how the integer maps to a list entry is decided there.
        /// </summary>
        private sealed class FadeTimeState
        {
            public ZentevikCodedMainsControl Owner;
            public int value;

            internal void ApplyValue()
            {
                Owner.SelectFadeTimeValue(Owner.cboFadeTime, value);
            }
        }

        private sealed class FadeTimeStatusState
        {
            public ZentevikCodedMainsControl Owner;
            public BorderStatus value;

            internal void ApplyStatus()
            {
                Owner.cboFadeTime.WidgetStatus = value;
            }
        }

        private sealed class FadeTimeMessageUpdater
        {
            public ZentevikCodedMainsControl Owner;
            public string value;

            internal void ApplyMessage()
            {
                Owner._decoratorFadeTime.StatusMessage = value;
            }
        }

        /// <summary>
        /// Takes the same route as FadeTimeState but targets cboFastFadeTime, so both fade-time
        /// combo boxes share one selection routine.
        /// </summary>
        private sealed class FastFadeTimeState
        {
            public ZentevikCodedMainsControl Owner;
            public int value;

            internal void ApplyValue()
            {
                Owner.SelectFadeTimeValue(Owner.cboFastFadeTime, value);
            }
        }

        private sealed class FastFadeTimeStatusState
        {
            public ZentevikCodedMainsControl Owner;
            public BorderStatus value;

            internal void ApplyStatus()
            {
                Owner.cboFastFadeTime.WidgetStatus = value;
            }
        }

        private sealed class FastFadeTimeMessageUpdater
        {
            public ZentevikCodedMainsControl Owner;
            public string value;

            internal void ApplyMessage()
            {
                Owner._decoratorFastFadeTime.StatusMessage = value;
            }
        }

        /// <summary>
        /// Writes straight to the slider's Value with no clamping of its own; the slider's Minimum
        /// and Maximum are set by the two holders below in separate calls.
        /// </summary>
        private sealed class FallbackDetectionTimeState
        {
            public ZentevikCodedMainsControl Owner;
            public int value;

            internal void ApplyValue()
            {
                Owner.slFallbackDetectionTime.Value = value;
            }
        }

        /// <summary>
        /// Sets only the upper bound of slFallbackDetectionTime; the lower bound has its own
        /// holder.
        /// </summary>
        private sealed class FallbackDetectionTimeMaxState
        {
            public ZentevikCodedMainsControl Owner;
            public int value;

            internal void ApplyMaximum()
            {
                Owner.slFallbackDetectionTime.Maximum = value;
            }
        }

        private sealed class FallbackDetectionTimeMinState
        {
            public ZentevikCodedMainsControl Owner;
            public int value;

            internal void ApplyMinimum()
            {
                Owner.slFallbackDetectionTime.Minimum = value;
            }
        }

        private sealed class FallbackDetectionTimeStatusState
        {
            public ZentevikCodedMainsControl Owner;
            public BorderStatus value;

            internal void ApplyStatus()
            {
                Owner.slFallbackDetectionTime.WidgetStatus = value;
            }
        }

        /// <summary>
        /// Despite its name, this carries the status message for the fallback-detection slider, and
        /// writes it to the decorator rather than to the slider.
        /// </summary>
        private sealed class FallbackDetectionTimeContext
        {
            public ZentevikCodedMainsControl Owner;
            public string value;

            internal void ApplyMessage()
            {
                Owner._decoratorFallbackDetectionTime.StatusMessage = value;
            }
        }

        /// <summary>
        /// Mirrors the fallback-detection group for slPowerOnLevel: value, maximum, minimum, status
        /// and message each have their own holder and are applied by separate calls.
        /// </summary>
        private sealed class PowerOnLevelContext
        {
            public ZentevikCodedMainsControl Owner;
            public int value;

            internal void ApplyValue()
            {
                Owner.slPowerOnLevel.Value = value;
            }
        }

        private sealed class PowerOnLevelMaxContext
        {
            public ZentevikCodedMainsControl Owner;
            public int value;

            internal void ApplyMaximum()
            {
                Owner.slPowerOnLevel.Maximum = value;
            }
        }

        private sealed class PowerOnLevelMinContext
        {
            public ZentevikCodedMainsControl Owner;
            public int value;

            internal void ApplyMinimum()
            {
                Owner.slPowerOnLevel.Minimum = value;
            }
        }

        private sealed class PowerOnLevelStatusContext
        {
            public ZentevikCodedMainsControl Owner;
            public BorderStatus value;

            internal void ApplyStatus()
            {
                Owner.slPowerOnLevel.WidgetStatus = value;
            }
        }

        private sealed class PowerOnLevelMessageUpdater
        {
            public ZentevikCodedMainsControl Owner;
            public string value;

            internal void ApplyMessage()
            {
                Owner._decoratorPowerOnLevel.StatusMessage = value;
            }
        }

        /// <summary>
        /// Status for the scenes is set on the group box grpScenes as a whole, not on each scene
        /// field.
        /// </summary>
        private sealed class ScenesStatusContext
        {
            public ZentevikCodedMainsControl Owner;
            public BorderStatus value;

            internal void ApplyStatus()
            {
                Owner.grpScenes.WidgetStatus = value;
            }
        }

        private sealed class ScenesMessageUpdater
        {
            public ZentevikCodedMainsControl Owner;
            public string value;

            internal void ApplyMessage()
            {
                Owner._decoratorScenes.StatusMessage = value;
            }
        }

        /// <summary>
        /// Unlike the other scene holders, this one has three methods. Only ApplyLevel reads value;
        /// both keep-last-dim methods ignore it and set the same check box from ValueLookup.ltj,
        /// differing only in the argument 0 or 2.
        /// </summary>
        private sealed class Scene0Context
        {
            public ZentevikCodedMainsControl Owner;
            public byte value;

            internal void ApplyKeepLastDimFromStateZero()
            {
                // Checked becomes true for any nonzero result and false only for exactly zero.
                Owner.cbScene0KeepLastDimLevel.Checked = ValueLookup.ltj(0) != 0;
            }

            /// <summary>
            /// The byte value (0 to 255) is widened implicitly to the Value property's type;
            /// whether the control accepts it depends on that control's own range.
            /// </summary>
            internal void ApplyLevel()
            {
                Owner.nudScene0.Value = value;
            }

            internal void ApplyKeepLastDimFromStateTwo()
            {
                Owner.cbScene0KeepLastDimLevel.Checked = ValueLookup.ltj(2) != 0;
            }
        }

        /// <summary>
        /// Scene holders 1 to 12 are identical apart from the target control, nudScene1 to
        /// nudScene12, and each has only ApplyLevel.
        /// </summary>
        private sealed class Scene1Context
        {
            public ZentevikCodedMainsControl Owner;
            public byte value;

            internal void ApplyLevel()
            {
                Owner.nudScene1.Value = value;
            }
        }

        private sealed class Scene2Binding
        {
            public ZentevikCodedMainsControl Owner;
            public byte value;

            internal void ApplyLevel()
            {
                Owner.nudScene2.Value = value;
            }
        }

        private sealed class Scene3Binding
        {
            public ZentevikCodedMainsControl Owner;
            public byte value;

            internal void ApplyLevel()
            {
                Owner.nudScene3.Value = value;
            }
        }

        private sealed class Scene4Binding
        {
            public ZentevikCodedMainsControl Owner;
            public byte value;

            internal void ApplyLevel()
            {
                Owner.nudScene4.Value = value;
            }
        }

        private sealed class Scene5Binding
        {
            public ZentevikCodedMainsControl Owner;
            public byte value;

            internal void ApplyLevel()
            {
                Owner.nudScene5.Value = value;
            }
        }

        private sealed class Scene6Binding
        {
            public ZentevikCodedMainsControl Owner;
            public byte value;

            internal void ApplyLevel()
            {
                Owner.nudScene6.Value = value;
            }
        }

        private sealed class Scene7Binding
        {
            public ZentevikCodedMainsControl Owner;
            public byte value;

            internal void ApplyLevel()
            {
                Owner.nudScene7.Value = value;
            }
        }

        private sealed class Scene8Binding
        {
            public ZentevikCodedMainsControl Owner;
            public byte value;

            internal void ApplyLevel()
            {
                Owner.nudScene8.Value = value;
            }
        }

        private sealed class Scene9Binding
        {
            public ZentevikCodedMainsControl Owner;
            public byte value;

            internal void ApplyLevel()
            {
                Owner.nudScene9.Value = value;
            }
        }

        private sealed class Scene10Binding
        {
            public ZentevikCodedMainsControl Owner;
            public byte value;

            internal void ApplyLevel()
            {
                Owner.nudScene10.Value = value;
            }
        }

        private sealed class Scene11Binding
        {
            public ZentevikCodedMainsControl Owner;
            public byte value;

            internal void ApplyLevel()
            {
                Owner.nudScene11.Value = value;
            }
        }

        private sealed class Scene12LevelUpdater
        {
            public ZentevikCodedMainsControl Owner;
            public byte value;

            internal void ApplyLevel()
            {
                Owner.nudScene12.Value = value;
            }
        }

        /// <summary>
        /// Sets the enabled check box's Checked state; this is separate from ConfiguringClosure,
        /// which toggles the whole main layout.
        /// </summary>
        private sealed class EnabledCheckUpdater
        {
            public ZentevikCodedMainsControl Owner;
            public bool value;

            internal void ApplyChecked()
            {
                Owner.enabledCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Setting tlpMain.Enabled to false disables the main table layout panel, and in Windows
        /// Forms a disabled container also blocks input to every child inside it; true re-enables
        /// them.
        /// </summary>
        private sealed class ConfiguringClosure
        {
            public ZentevikCodedMainsControl Owner;
            public bool value;

            internal void ApplyEnabled()
            {
                Owner.tlpMain.Enabled = value;
            }
        }

        /// <summary>
        /// Carries one range and applies it to whatever control is passed in, so the same instance
        /// can be run over many controls in turn. Both bounds are 0 if never set, which would pin a
        /// matching control to a range of 0 to 0.
        /// </summary>
        private sealed class NumericRangeApplier
        {
            public int max;
            public int min;

            /// <summary>
            /// Matches the exact runtime type only, so a control of a class derived from
            /// ZentevikNumericUpDown is skipped and keeps its range. A null control throws here at
            /// GetType.
            /// </summary>
            internal void ApplyRange(Control c)
            {
                if (c.GetType() != typeof(ZentevikNumericUpDown))
                {
                    return;
                }

                ZentevikNumericUpDown upDown = c as ZentevikNumericUpDown;
                if (upDown == null)
                {
                    return;
                }

                // Example: with max 100 and min 10, a matching control ends with a range of 10 to
                // 100; Maximum is written first, then Minimum.
                upDown.Maximum = max;
                upDown.Minimum = min;
            }
        }

        /// <summary>
        /// Holds the fade time to look for; Matches has the shape of a predicate over int/string
        /// pairs, so it can be passed to a search over such pairs, such as a dictionary's entries.
        /// </summary>
        private sealed class FadeTimeClosure
        {
            public int value;

            internal bool Matches(KeyValuePair<int, string> x)
            {
                // Only the key is compared and the string is ignored. Example: with value 500, the
                // pair (500, any text) matches and (250, any text) does not.
                return x.Key == value;
            }
        }
    }
}
