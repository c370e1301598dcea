/*
 * Setter helpers let code on any thread update this control's fast fade time and dimming curve
 * combo boxes, their border status, the matching status messages and the enabled state of the
 * layout panel. Border, message and layout setters each wrap a single assignment in
 * Control.Invoke, so the change runs on the UI thread and the caller waits until it has been
 * applied. Combo box values go through SetComboBoxPropSafe instead. Each setting comes in four
 * parallel copies (plain, 2, MC2 and MC4 combo boxes, and decorators numbered up to 4), so adding
 * another copy needs a setter in every group.
 */
using LordeMex.Properties;
using Languages;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali207MC4CControl : UserControl
    {
        /// <summary>
        /// Value setters hand the raw int to SetComboBoxPropSafe unchanged; no range check on the
        /// value happens here.
        /// </summary>
        void SetcboFastFadeTime(int value)
        {
            SetComboBoxPropSafe(cboFastFadeTime, value);
        }
        void SetcboDimmingCurve(int value)
        {
            SetComboBoxPropSafe(cboDimmingCurve, value);
        }
        void SetcboFastFadeTime2(int value)
        {
            SetComboBoxPropSafe(cboFastFadeTime2, value);
        }
        void SetcboDimmingCurve2(int value)
        {
            SetComboBoxPropSafe(cboDimmingCurve2, value);
        }
        void SetcboFastFadeTimeMC2(int value)
        {
            SetComboBoxPropSafe(cboFastFadeTimeMC2, value);
        }
        void SetcboDimmingCurveMC2(int value)
        {
            SetComboBoxPropSafe(cboDimmingCurveMC2, value);
        }
        void SetcboFastFadeTimeMC4(int value)
        {
            SetComboBoxPropSafe(cboFastFadeTimeMC4, value);
        }
        void SetcboDimmingCurveMC4(int value)
        {
            SetComboBoxPropSafe(cboDimmingCurveMC4, value);
        }
        /// <summary>
        /// Setting Enabled to false on tableLayoutPanel1 also makes every child control inside it
        /// report as disabled, because WinForms applies a parent's Enabled state to its children.
        /// </summary>
        void SetLayoutEnabled(bool value)
        {
            Invoke(new Action(() => { tableLayoutPanel1.Enabled = value; }));
        }
        /// <summary>
        /// Invoke is synchronous and throws if the control's window handle has not been created
        /// yet, so these border setters need a created handle.
        /// </summary>
        void SetcboFastFadeTimeBorder(BorderStatus value)
        {
            Invoke(new Action(() => { cboFastFadeTime.WidgetStatus = value; }));
        }
        void SetcboFastFadeTime2Border(BorderStatus value)
        {
            Invoke(new Action(() => { cboFastFadeTime2.WidgetStatus = value; }));
        }
        void SetcboFastFadeTimeMC2Border(BorderStatus value)
        {
            Invoke(new Action(() => { cboFastFadeTimeMC2.WidgetStatus = value; ; }));
        }
        void SetcboFastFadeTimeMC4Border(BorderStatus value)
        {
            Invoke(new Action(() => { cboFastFadeTimeMC4.WidgetStatus = value; }));
        }
        /// <summary>
        /// Fade time messages are written to the decorator objects rather than to the combo boxes,
        /// again on the UI thread through Invoke.
        /// </summary>
        void SetFastFadeTimeMessage(string value)
        {
            Invoke(new Action(() => { _decoratorFadeTime.StatusMessage = value; }));
        }
        void SetFastFadeTime2Message(string value)
        {
            Invoke(new Action(() => { _decoratorFadeTime2.StatusMessage = value; }));
        }
        void SetFastFadeTime3Message(string value)
        {
            Invoke(new Action(() => { _decoratorFadeTime3.StatusMessage = value; }));
        }
        void SetFastFadeTime4Message(string value)
        {
            Invoke(new Action(() => { _decoratorFadeTime4.StatusMessage = value; }));
        }
        /// <summary>
        /// Dimming curve border setters follow the same Invoke pattern as the fade time border
        /// setters above, one per combo box copy.
        /// </summary>
        void SetcboDimmingCurveBorder(BorderStatus value)
        {
            Invoke(new Action(() => { cboDimmingCurve.WidgetStatus = value; }));
        }
        void SetcboDimmingCurve2Border(BorderStatus value)
        {
            Invoke(new Action(() => { cboDimmingCurve2.WidgetStatus = value; }));
        }
        void SetcboDimmingCurveMC2Border(BorderStatus value)
        {
            Invoke(new Action(() => { cboDimmingCurveMC2.WidgetStatus = value; ; }));
        }
        void SetcboDimmingCurveMC4Border(BorderStatus value)
        {
            Invoke(new Action(() => { cboDimmingCurveMC4.WidgetStatus = value; }));
        }
        /// <summary>
        /// Dimming curve messages go to their own decorators, separate from the fade time
        /// decorators.
        /// </summary>
        void SetDimCurveMessage(string value)
        {
            Invoke(new Action(() => { _decoratorDimCurve.StatusMessage = value; }));
        }
        void SetDimCurve2Message(string value)
        {
            Invoke(new Action(() => { _decoratorDimCurve2.StatusMessage = value; }));
        }
        void SetDimCurve3Message(string value)
        {
            Invoke(new Action(() => { _decoratorDimCurve3.StatusMessage = value; }));
        }
        void SetDimCurve4Message(string value)
        {
            Invoke(new Action(() => { _decoratorDimCurve4.StatusMessage = value; }));
        }
    }
}
