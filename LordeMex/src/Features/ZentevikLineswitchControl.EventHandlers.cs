/*
 * Keeps the sub-controls of a user control in step with its settings, and re-raises their changes
 * as the control's own events. The enable checkbox, the high, low and level-two sliders, and the
 * level-two checkbox first call UpdateControls and then raise their event. UpdateControls sets
 * visibility and enabled state from the ShowEnabled, EnablingAllowed, _configuringAllowed,
 * _showFadeOptions and _showLevelTwoValues settings, and refreshes both warning icons through
 * UpdateIndicator. The fade and delay sliders only raise their events.
 */
namespace LordeMex.Features {
using System;
using System.Windows.Forms;

  public partial class ZentevikLineswitchControl : UserControl {

    /// <summary>
    /// Releases the tooltips and decorators whatever the disposing flag says, and only then passes
    /// control to the base class teardown.
    /// </summary>
    protected override void Dispose(bool disposing) {
      _activeLevelTip.Dispose();
      _inactiveLevelTip.Dispose();

      _highVoltageLevelDecorator.Dispose();
      _lowVoltageLevelDecorator.Dispose();

      _fadeOnTimeDecorator.Dispose();
      _switchOffDelayTimeDecorator.Dispose();
      _fadeOffTimeDecorator.Dispose();

      _levelTwoDelayDecorator.Dispose();
      _levelTwoDecorator.Dispose();

      base.Dispose(disposing);
    }

    private void CheckDisposed() {
      if (IsDisposed) {
        // Uses the runtime type name, so a derived control reports its own name.
        throw new ObjectDisposedException(GetType().Name);
      }
    }

    private void CbEnabled_CheckedChanged(object sender, EventArgs e) {
      UpdateControls();
      InvokeValueChanged();
    }

    /// <summary>
    /// Rebuilds all state from current values without relying on earlier calls, so every handler
    /// can call it repeatedly.
    /// </summary>
    private void UpdateControls() {
      cbEnabled.Visible = ShowEnabled;
      // The row height is picked from one of two cdp.ltj values to match ShowEnabled, so the row
      // is resized along with the checkbox's visibility.
      tableLayoutPanel1.RowStyles[cdp.ltj(2)].Height = (ShowEnabled ? cdp.ltj(119) : cdp.ltj(2));
      cbEnabled.Enabled = EnablingAllowed;

      highVoltageLevel.Enabled = _configuringAllowed;
      // The icons depend on slider values, which is why the high and low handlers refresh before
      // raising their events.
      UpdateIndicator(highVoltageLevel.Value, warningPictureBox1, _activeLevelTip);

      lowVoltageLevel.Enabled = _configuringAllowed;
      UpdateIndicator(lowVoltageLevel.Value, warningPictureBox2, _inactiveLevelTip);

      zentevikLabelFadeOffTime.Visible = _showFadeOptions;
      zentevikLabelFadeOnTime.Visible = _showFadeOptions;
      zentevikLabelSwitchOffDelayTime.Visible = _showFadeOptions;
      zentevikSliderFadeOffTime.Visible = _showFadeOptions;
      zentevikSliderFadeOnTime.Visible = _showFadeOptions;
      zentevikSliderSwitchOffDelayTime.Visible = _showFadeOptions;

      zentevikSliderLevelTwo.Visible = _showLevelTwoValues;
      zentevikSliderLevelTwoDelay.Visible = _showLevelTwoValues;
      zentevikLabelLevelTwo.Visible = _showLevelTwoValues;
      zentevikLabelLevelTwoDelay.Visible = _showLevelTwoValues;
      zentevikCheckBoxLabelLevelTwoEnabled.Visible = _showLevelTwoValues;
      zentevikCheckBoxLevelTwoEnabled.Visible = _showLevelTwoValues;
    }

    private void UpdateIndicator(int lightLevel, PictureBox pictureBox, ToolTip toolTip) {
      // Clearing first keeps an old message from staying on an icon whose level has moved.
      toolTip.RemoveAll();

      // A level of 0 returns here, so it never gets the below-minimum tip, even though 0 is less
      // than any positive MinDimLevel.
      if (lightLevel == 0) {
        toolTip.SetToolTip(pictureBox, cdm.ltg(38407));
        pictureBox.Visible = cdp.ltj(0) != 0;
        return;
      }

      if (lightLevel < MinDimLevel) {
        toolTip.SetToolTip(pictureBox, cdm.ltg(38486));
        pictureBox.Visible = cdp.ltj(0) != 0;
      }
      else {
        // No tip is set in this branch; the RemoveAll above has already cleared it.
        pictureBox.Visible = cdp.ltj(2) != 0;
      }
    }

    private void ZentevikSliderHigh_ValueChanged(object sender, EventArgs e) {
      UpdateControls();
      InvokeHighValueChanged();
    }

    private void ZentevikSliderLow_ValueChanged(object sender, EventArgs e) {
      UpdateControls();
      InvokeLowValueChanged();
    }

    /// <summary>
    /// The fade and delay sliders skip UpdateControls because no visibility or icon depends on
    /// them.
    /// </summary>
    private void ZentevikSliderFadeOnTime_ValueChanged(object sender, EventArgs e) {
      InvokeFadeOnTimeValueChanged();
    }

    private void ZentevikSliderSwitchOffDelayTime_ValueChanged(object sender, EventArgs e) {
      InvokeSwitchOffTimeValueChanged();
    }

    private void ZentevikSliderFadeOffTime_ValueChanged(object sender, EventArgs e) {
      InvokeFadeOffTimeValueChanged();
    }

    private void ZentevikSliderLevelTwo_ValueChanged(object sender, EventArgs e) {
      UpdateControls();
      InvokeLevelTwoValueChanged();
    }

    private void InvokeValueChanged() {
      // Copying the handler to a local first means an unsubscribe between the null check and the
      // call cannot lead to a null invocation.
      var handler = featureEnabledChangedHandler;
      if (handler != null) {
        handler(this, new EventArgs());
      }
    }

    private void InvokeLowValueChanged() {
      // The low and high sliders both raise voltageLevelsChangedHandler, so subscribers cannot
      // tell which slider moved and must read both values.
      var handler = voltageLevelsChangedHandler;
      if (handler != null) {
        handler(this, new EventArgs());
      }
    }

    private void InvokeFadeOnTimeValueChanged() {
      var handler = fadeOnTimeChangedHandler;
      if (handler != null) {
        handler(this, new EventArgs());
      }
    }

    private void InvokeLevelTwoValueChanged() {
      var handler = levelTwoChangedHandler2;
      if (handler != null) {
        handler(this, new EventArgs());
      }
    }

    private void InvokeHighValueChanged() {
      var handler = voltageLevelsChangedHandler;
      if (handler != null) {
        handler(this, new EventArgs());
      }
    }

    private void InvokeFadeOffTimeValueChanged() {
      var handler = fadeOffTimeChangedHandler;
      if (handler != null) {
        handler(this, new EventArgs());
      }
    }

    private void InvokeSwitchOffTimeValueChanged() {
      var handler = switchOffDelayTimeChangedHandler;
      if (handler != null) {
        handler(this, new EventArgs());
      }
    }

    private void CbLevelTwoEnabled_CheckedChanged(object sender, EventArgs e) {
      UpdateControls();
      InvokeLevelTwoEnabledValueChanged();
    }


    private void InvokeLevelTwoEnabledValueChanged() {
      var handler = levelTwoEnabledChangedHandler;
      if (handler != null) {
        handler(this, new EventArgs());
      }
    }
  }
}
