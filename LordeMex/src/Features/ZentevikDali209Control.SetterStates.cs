/*
 * Wraps single writes to the control's own child widgets in small nested classes, each holding a
 * back-reference to the control (Owner) and the value to write, with one parameterless void method
 * that does the write. The targets are the power-on, system-failure, coolest and warmest
 * colour-temperature textboxes, the step numeric box, the scenes group, sixteen scene textboxes
 * numbered 0 to 15, the matching decorator status messages, and the main layout's Enabled flag.
 * Most widgets get three holders: one for text or value, one for BorderStatus through
 * WidgetStatus, and one for the decorator message. A caller must fill Owner and value before
 * calling the method, because the method reads both fields only when it runs. NumericRangeApplier
 * differs: it has no Owner and applies a min/max pair to whatever control is passed to it.
 */
using System.Windows.Forms;
using Utility;
namespace LordeMex.Features
{
    public partial class ZentevikDali209Control : UserControl
    {
        /// <summary>
        /// Holds a pending string for powerOnCCTTextbox.Text. The method takes no arguments, so the
        /// string must be stored in value before the call.
        /// </summary>
        private sealed class PowerOnCctContext
        {
            /// <summary>
            /// Back-reference to the enclosing control. A nested class may read that control's
            /// private widget fields through it. If it is left null, the setter throws
            /// NullReferenceException.
            /// </summary>
            public ZentevikDali209Control Owner;
            /// <summary>
            /// Read only when SetPowerOnCctText runs, so the text shown is whatever this field
            /// holds at that moment, not when the holder was created.
            /// </summary>
            public string value;

            internal void SetPowerOnCctText()
            {
                // Writes straight to the widget with no thread marshalling of its own. WinForms
                // expects controls to be touched from the thread that created them, so the caller
                // must already be on that thread or marshal the call there.
                Owner.powerOnCCTTextbox.Text = value;
            }
        }

        /// <summary>
        /// Border status for the power-on textbox. It is written through WidgetStatus, separately
        /// from the decorator's message, so the border and the message can disagree if only one of
        /// the two holders is run.
        /// </summary>
        private sealed class PowerOnCctStatusWriter
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetPowerOnCctStatus()
            {
                Owner.powerOnCCTTextbox.WidgetStatus = value;
            }
        }

        /// <summary>
        /// The message goes to _decoratorPowerOnCCT rather than to the textbox. Changing the border
        /// status leaves this text as it was until this holder runs again.
        /// </summary>
        private sealed class PowerOnCctMessageWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetPowerOnCctMessage()
            {
                Owner._decoratorPowerOnCCT.StatusMessage = value;
            }
        }

        /// <summary>
        /// Same three-holder pattern as the power-on field, aimed at systemFailureCCTTextbox. Text,
        /// WidgetStatus and decorator message are written by three separate classes.
        /// </summary>
        private sealed class SystemFailureCctContext
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetSystemFailureCctText()
            {
                Owner.systemFailureCCTTextbox.Text = value;
            }
        }

        /// <summary>
        /// Sets only the border of systemFailureCCTTextbox; its text and its decorator message stay
        /// untouched.
        /// </summary>
        private sealed class SystemFailureCctStatusWriter
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetSystemFailureCctStatus()
            {
                Owner.systemFailureCCTTextbox.WidgetStatus = value;
            }
        }

        /// <summary>
        /// Targets _decoratorSystemFailureCCT, the status-message companion of the system-failure
        /// textbox.
        /// </summary>
        private sealed class SystemFailureCctMessageWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetSystemFailureCctMessage()
            {
                Owner._decoratorSystemFailureCCT.StatusMessage = value;
            }
        }

        /// <summary>
        /// Holders for the coolest colour-temperature textbox begin here. The text writer does no
        /// parsing or range check, so any string in value appears in the box as is.
        /// </summary>
        private sealed class CCTCoolestSetterState
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetCctCoolestText()
            {
                Owner.cctCoolestTextbox.Text = value;
            }
        }

        /// <summary>
        /// Border status for cctCoolestTextbox, independent of the text written by
        /// CCTCoolestSetterState.
        /// </summary>
        private sealed class CCTCoolestStatusSetterState
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetCctCoolestStatus()
            {
                Owner.cctCoolestTextbox.WidgetStatus = value;
            }
        }

        /// <summary>
        /// Message for the coolest field, shown through _decoratorCCTCoolest.
        /// </summary>
        private sealed class CCTCoolestStatusMessageSetterState
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetCctCoolestMessage()
            {
                Owner._decoratorCCTCoolest.StatusMessage = value;
            }
        }

        /// <summary>
        /// Holders for the warmest colour-temperature textbox. Like the coolest ones, the text is
        /// written verbatim with no check against the coolest value.
        /// </summary>
        private sealed class CCTWarmestSetterState
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetCctWarmestText()
            {
                Owner.cctWarmestTextbox.Text = value;
            }
        }

        /// <summary>
        /// Border status for cctWarmestTextbox only.
        /// </summary>
        private sealed class CCTWarmestStatusSetterState
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetCctWarmestStatus()
            {
                Owner.cctWarmestTextbox.WidgetStatus = value;
            }
        }

        /// <summary>
        /// Message for the warmest field, shown through _decoratorCCTWarmest.
        /// </summary>
        private sealed class CCTWarmestStatusMessageSetterState
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetCctWarmestMessage()
            {
                Owner._decoratorCCTWarmest.StatusMessage = value;
            }
        }

        /// <summary>
        /// Unlike the textbox holders, the step holder carries an int, because its target
        /// numericCCTStep209 takes a number through Value rather than a string.
        /// </summary>
        private sealed class CCTStepSetterState
        {
            public ZentevikDali209Control Owner;
            /// <summary>
            /// Assigned to Value by C#'s implicit conversion from int, whatever numeric type that
            /// property has.
            /// </summary>
            public int value;

            internal void SetCctStepValue()
            {
                // No range check happens here. Whether a number outside the box's current limits
                // is clamped, rejected or thrown on is decided by the widget's own Value setter.
                Owner.numericCCTStep209.Value = value;
            }
        }

        /// <summary>
        /// Border status for the step box, set apart from its numeric value.
        /// </summary>
        private sealed class CCTStepStatusSetterState
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetCctStepStatus()
            {
                Owner.numericCCTStep209.WidgetStatus = value;
            }
        }

        /// <summary>
        /// Message for the step box, shown through _decoratorCCTStep.
        /// </summary>
        private sealed class CCTStepStatusMessageSetterState
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetCctStepMessage()
            {
                Owner._decoratorCCTStep.StatusMessage = value;
            }
        }

        /// <summary>
        /// The scenes group has only a status holder and a message holder, with no text. Its border
        /// is set on grpScenes209 as a whole, apart from the per-scene borders that the scene
        /// status holders set.
        /// </summary>
        private sealed class ScenesGroupStatusWriter
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScenesGroupStatus()
            {
                Owner.grpScenes209.WidgetStatus = value;
            }
        }

        /// <summary>
        /// Message for the whole scenes group, shown through _decoratorScenes and separate from the
        /// sixteen per-scene decorators.
        /// </summary>
        private sealed class ScenesMessageWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScenesMessage()
            {
                Owner._decoratorScenes.StatusMessage = value;
            }
        }

        /// <summary>
        /// Per-scene holders start here and run for scenes 0 to 15, three per scene. The class-name
        /// suffixes vary (Update, SetContext, State, Writer), so the suffix does not tell which of
        /// the three a class is; the property it assigns does.
        /// </summary>
        private sealed class Scene0TextUpdate
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene0Text()
            {
                Owner.scene0Textbox.Text = value;
            }
        }

        /// <summary>
        /// Border status for scene0Textbox alone; the group border on grpScenes209 is unaffected.
        /// </summary>
        private sealed class Scene0StatusUpdate
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene0Status()
            {
                Owner.scene0Textbox.WidgetStatus = value;
            }
        }

        /// <summary>
        /// Message for scene 0, shown through _decoratorScene0.
        /// </summary>
        private sealed class Scene0MessageUpdate
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene0Message()
            {
                Owner._decoratorScene0.StatusMessage = value;
            }
        }

        /// <summary>
        /// Scene 1 holders, same shape as scene 0, targeting scene1Textbox and _decoratorScene1.
        /// </summary>
        private sealed class Scene1TextUpdate
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene1Text()
            {
                Owner.scene1Textbox.Text = value;
            }
        }

        private sealed class Scene1StatusUpdate
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene1Status()
            {
                Owner.scene1Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene1MessageUpdate
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene1Message()
            {
                Owner._decoratorScene1.StatusMessage = value;
            }
        }

        /// <summary>
        /// Scene 2 holders, targeting scene2Textbox and _decoratorScene2.
        /// </summary>
        private sealed class Scene2TextUpdate
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene2Text()
            {
                Owner.scene2Textbox.Text = value;
            }
        }

        private sealed class Scene2StatusUpdate
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene2Status()
            {
                Owner.scene2Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene2MessageUpdate
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene2Message()
            {
                Owner._decoratorScene2.StatusMessage = value;
            }
        }

        /// <summary>
        /// Scene 3 holders use SetContext names but write to scene3Textbox and _decoratorScene3 in
        /// the same way.
        /// </summary>
        private sealed class Scene3SetContext
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene3Text()
            {
                Owner.scene3Textbox.Text = value;
            }
        }

        private sealed class Scene3StatusSetContext
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene3Status()
            {
                Owner.scene3Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene3MessageSetContext
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene3Message()
            {
                Owner._decoratorScene3.StatusMessage = value;
            }
        }

        /// <summary>
        /// Scene 4 holders, targeting scene4Textbox and _decoratorScene4.
        /// </summary>
        private sealed class Scene4SetContext
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene4Text()
            {
                Owner.scene4Textbox.Text = value;
            }
        }

        private sealed class Scene4StatusSetContext
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene4Status()
            {
                Owner.scene4Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene4MessageSetContext
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene4Message()
            {
                Owner._decoratorScene4.StatusMessage = value;
            }
        }

        /// <summary>
        /// Scene 5 holders, targeting scene5Textbox and _decoratorScene5.
        /// </summary>
        private sealed class Scene5SetContext
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene5Text()
            {
                Owner.scene5Textbox.Text = value;
            }
        }

        private sealed class Scene5StatusSetContext
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene5Status()
            {
                Owner.scene5Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene5MessageSetContext
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene5Message()
            {
                Owner._decoratorScene5.StatusMessage = value;
            }
        }

        /// <summary>
        /// The scene 6 text holder uses the SetContext suffix, while its status and message holders
        /// below use State.
        /// </summary>
        private sealed class Scene6SetContext
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene6Text()
            {
                Owner.scene6Textbox.Text = value;
            }
        }

        private sealed class Scene6StatusState
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene6Status()
            {
                Owner.scene6Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene6MessageState
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene6Message()
            {
                Owner._decoratorScene6.StatusMessage = value;
            }
        }

        /// <summary>
        /// Scene 7 holders, all with the State suffix, targeting scene7Textbox and
        /// _decoratorScene7.
        /// </summary>
        private sealed class Scene7TextState
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene7Text()
            {
                Owner.scene7Textbox.Text = value;
            }
        }

        private sealed class Scene7StatusState
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene7Status()
            {
                Owner.scene7Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene7MessageState
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene7Message()
            {
                Owner._decoratorScene7.StatusMessage = value;
            }
        }

        /// <summary>
        /// Scene 8 holders, targeting scene8Textbox and _decoratorScene8.
        /// </summary>
        private sealed class Scene8TextState
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene8Text()
            {
                Owner.scene8Textbox.Text = value;
            }
        }

        private sealed class Scene8StatusState
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene8Status()
            {
                Owner.scene8Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene8MessageState
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene8Message()
            {
                Owner._decoratorScene8.StatusMessage = value;
            }
        }

        private sealed class Scene9TextState
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene9Text()
            {
                Owner.scene9Textbox.Text = value;
            }
        }

        private sealed class Scene9StatusState
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene9Status()
            {
                Owner.scene9Textbox.WidgetStatus = value;
            }
        }

        /// <summary>
        /// The scene 9 message holder is named Writer, although its text and status holders are
        /// named State.
        /// </summary>
        private sealed class Scene9MessageWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene9Message()
            {
                Owner._decoratorScene9.StatusMessage = value;
            }
        }

        /// <summary>
        /// Scene 10 holders mix Writer and State suffixes and target scene10Textbox and
        /// _decoratorScene10.
        /// </summary>
        private sealed class Scene10TextWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene10Text()
            {
                Owner.scene10Textbox.Text = value;
            }
        }

        private sealed class Scene10StatusState
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene10Status()
            {
                Owner.scene10Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene10MessageWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene10Message()
            {
                Owner._decoratorScene10.StatusMessage = value;
            }
        }

        /// <summary>
        /// Scene 11 holders, targeting scene11Textbox and _decoratorScene11.
        /// </summary>
        private sealed class Scene11TextWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene11Text()
            {
                Owner.scene11Textbox.Text = value;
            }
        }

        private sealed class Scene11StatusState
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene11Status()
            {
                Owner.scene11Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene11MessageWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene11Message()
            {
                Owner._decoratorScene11.StatusMessage = value;
            }
        }

        /// <summary>
        /// Scene 12 holders, targeting scene12Textbox and _decoratorScene12.
        /// </summary>
        private sealed class Scene12TextWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene12Text()
            {
                Owner.scene12Textbox.Text = value;
            }
        }

        private sealed class Scene12StatusState
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene12Status()
            {
                Owner.scene12Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene12MessageWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene12Message()
            {
                Owner._decoratorScene12.StatusMessage = value;
            }
        }

        /// <summary>
        /// Scene 13 holders, all with the Writer suffix.
        /// </summary>
        private sealed class Scene13TextWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene13Text()
            {
                Owner.scene13Textbox.Text = value;
            }
        }

        private sealed class Scene13StatusWriter
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene13Status()
            {
                Owner.scene13Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene13MessageWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene13Message()
            {
                Owner._decoratorScene13.StatusMessage = value;
            }
        }

        /// <summary>
        /// Scene 14 holders, targeting scene14Textbox and _decoratorScene14.
        /// </summary>
        private sealed class Scene14TextWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene14Text()
            {
                Owner.scene14Textbox.Text = value;
            }
        }

        private sealed class Scene14StatusWriter
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene14Status()
            {
                Owner.scene14Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene14MessageWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene14Message()
            {
                Owner._decoratorScene14.StatusMessage = value;
            }
        }

        /// <summary>
        /// Scene 15 is the last scene; its holders target scene15Textbox and _decoratorScene15.
        /// </summary>
        private sealed class Scene15TextWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene15Text()
            {
                Owner.scene15Textbox.Text = value;
            }
        }

        private sealed class Scene15StatusWriter
        {
            public ZentevikDali209Control Owner;
            public BorderStatus value;

            internal void SetScene15Status()
            {
                Owner.scene15Textbox.WidgetStatus = value;
            }
        }

        private sealed class Scene15MessageWriter
        {
            public ZentevikDali209Control Owner;
            public string value;

            internal void SetScene15Message()
            {
                Owner._decoratorScene15.StatusMessage = value;
            }
        }

        /// <summary>
        /// Holder for MainTableLayout209.Enabled. It carries a bool, so one holder can either
        /// enable or disable the layout depending on value.
        /// </summary>
        private sealed class MainTableEnabledWriter
        {
            public ZentevikDali209Control Owner;
            public bool value;

            internal void SetMainTableEnabled()
            {
                // A single write on the layout itself. The text, status and message holders above
                // never touch Enabled, so enabling and disabling stay separate from what the
                // widgets display.
                Owner.MainTableLayout209.Enabled = value;
            }
        }

        /// <summary>
        /// Applies one min/max pair to a control passed in. It has no Owner, so the same instance
        /// can be used on controls from any parent. Set max and min before calling
        /// ApplyNumericRange; the method reads them only when it runs.
        /// </summary>
        private sealed class NumericRangeApplier
        {
            /// <summary>
            /// Written to Maximum. Nothing here checks that it is at least min.
            /// </summary>
            public int max;
            /// <summary>
            /// Written to Minimum, after Maximum has already been set.
            /// </summary>
            public int min;

            /// <summary>
            /// Leaves any control that is not exactly a ZentevikNumericUpDown untouched instead of
            /// throwing, so it can be called on each control of a mixed collection. A null c throws
            /// NullReferenceException at c.GetType().
            /// </summary>
            internal void ApplyNumericRange(Control c)
            {
                // The exact type comparison skips subclasses of ZentevikNumericUpDown, which keep
                // their own range. The control whose Name equals the looked-up string is also left
                // out, and that comparison is ordinal and case-sensitive.
                if (c.GetType() == typeof(ZentevikNumericUpDown) && c.Name != StringLookup.ltg(31994))
                {
                    ZentevikNumericUpDown numeric = c as ZentevikNumericUpDown;
                    if (numeric != null)
                    {
                        // Maximum is written before Minimum, so between the two lines the box has
                        // the new maximum with its old minimum. With min = 5 and max = 50, the box
                        // ends with Maximum 50 and then Minimum 5.
                        numeric.Maximum = max;
                        numeric.Minimum = min;
                    }
                }
            }
        }
    }
}
