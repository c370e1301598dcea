/*
 * Handles this control's change events: the curve selection shows or hides the light-level slider
 * and its layout row, two settings handlers forward ValueChanged while _fireEvents is set, and the
 * slider handlers enable one slider and disable the other.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
  public partial class ZentevikMinDimLevel1To10VFastFadeControl : UserControl
  {
    private void cboCurveSelection_SelectedIndexChanged(object sender, EventArgs e)
    {
      // SelectedValue is unboxed as a byte, so it must hold a boxed byte, or the cast throws
      // InvalidCastException.
      if ((byte) this.cboCurveSelection.SelectedValue == 3)
      {
        this.slLightLevel.Visible = false;
        this.tableLayoutPanel1.RowStyles[0].Height = HIDE_ROW;
      }
      else if ((byte) this.cboCurveSelection.SelectedValue == 1 || (byte) this.cboCurveSelection.SelectedValue == 11)
      {
        this.slLightLevel.Visible = false;
        this.tableLayoutPanel1.RowStyles[0].Height = HIDE_ROW;
      }
      else
      {
        this.slLightLevel.Visible = true;
        this.tableLayoutPanel1.RowStyles[0].Height = 40f;
      }
      // Runs for every selection, whether the row was hidden or shown.
      this.OnConfigValueChangedByUser();
    }

    private void cboFadeCurve_SettingsChanged(object sender, EventArgs e)
    {
      if (!this._fireEvents)
        return;
      // Reading the delegate once keeps the null check and the call on the same value.
      EventHandler<EventArgs> eventHandler = this.ValueChanged;
      if (eventHandler == null)
        return;
      eventHandler(this, new EventArgs());
    }

    private void cboLightLevel_SettingsChanged(object sender, EventArgs e)
    {
      if (!this._fireEvents)
        return;
      EventHandler<EventArgs> valueChanged = this.ValueChanged;
      if (valueChanged == null)
        return;
      valueChanged(this, new EventArgs());
    }

    private void slMinLevel_SettingsChanged(object sender, EventArgs e)
    {
      // The two slider handlers mirror each other, leaving whichever slider last raised its event
      // as the only one enabled.
      this.slCurrentLevel2.Enabled = true;
      this.slLightLevel.Enabled = false;
    }

    private void slLightLevel_SettingsChanged(object sender, EventArgs e)
    {
      this.slLightLevel.Enabled = true;
      this.slCurrentLevel2.Enabled = false;
    }
  }
}
