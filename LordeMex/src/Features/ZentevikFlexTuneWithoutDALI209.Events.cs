/*
 * Forwards WinForms control events of the tuning control to private change methods. Each change
 * method returns at once while _holdEvents is set, and otherwise invokes its matching handler
 * field or event with EventArgs.Empty. The cool Tc, cool X, cool Y and warm Tc paths also call the
 * parameterless UpdateSelectedTuneOutputInEditableFields. Two overloads taking a selected index
 * switch which boxes and sliders are editable, and key-press filters limit what can be typed into
 * input boxes.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
  public partial class ZentevikFlexTuneWithoutDALI209 : UserControl
  {
    private void CoolTemperatureChangedEC()
    {
      // While _holdEvents is true, neither the handler nor the editable-field refresh runs.
      if (_holdEvents)
        return;
      // The handler is invoked before the refresh, and only when one is attached.
      if (coolTcHandler != null)
        coolTcHandler(this, EventArgs.Empty);
      // This calls the overload with no index, whose body is empty, so no control changes here.
      UpdateSelectedTuneOutputInEditableFields();
    }

    private void CoolXChangedEC()
    {
      if (_holdEvents)
        return;
      if (ChangedCoolX != null)
        ChangedCoolX(this, EventArgs.Empty);
      UpdateSelectedTuneOutputInEditableFields();
    }

    private void CoolYChangedEC()
    {
      if (_holdEvents)
        return;
      if (coolYHandler != null)
        coolYHandler(this, EventArgs.Empty);
      UpdateSelectedTuneOutputInEditableFields();
    }

    private void WarmTemperatureChangedEC()
    {
      if (_holdEvents)
        return;
      if (warmTcHandler != null)
        warmTcHandler(this, EventArgs.Empty);
      UpdateSelectedTuneOutputInEditableFields();
    }

    private void WarmXChangedEC()
    {
      if (_holdEvents)
        return;
      // Unlike the cool paths and warm Tc, the warm X and Y paths skip the editable-field refresh
      // and simply return when no handler is attached.
      if (warmXHandler == null)
        return;
      warmXHandler(this, EventArgs.Empty);
    }

    private void WarmYChangedEC()
    {
      if (_holdEvents)
        return;
      if (warmYHandler == null)
        return;
      warmYHandler(this, EventArgs.Empty);
    }

    private void CoolOutputILMChangedEC()
    {
      if (_holdEvents)
        return;
      // The cool ILM selection raises ChangedLedStringConfiguration, while the warm ILM selection
      // raises lightOutputOverTcRangeHandler instead.
      if (ChangedLedStringConfiguration == null)
        return;
      ChangedLedStringConfiguration(this, EventArgs.Empty);
    }

    private void WarmOutputILMChangedEC()
    {
      if (_holdEvents)
        return;
      if (lightOutputOverTcRangeHandler == null)
        return;
      lightOutputOverTcRangeHandler(this, EventArgs.Empty);
    }

    private void LedLanraLinCoolChangedEC()
    {
      if (_holdEvents)
        return;
      if (coolLedLanralinHandler == null)
        return;
      coolLedLanralinHandler(this, EventArgs.Empty);
    }

    private void LedLanraLinWarmChangedEC()
    {
      if (_holdEvents)
        return;
      if (warmLedLanralinHandler == null)
        return;
      warmLedLanralinHandler(this, EventArgs.Empty);
    }

    private void LEDLmWarmChangedEC()
    {
      if (_holdEvents)
        return;
      if (warmLedLmHandler == null)
        return;
      warmLedLmHandler(this, EventArgs.Empty);
    }

    private void LEDLmCoolChangedEC()
    {
      if (_holdEvents)
        return;
      if (coolLedLmHandler == null)
        return;
      coolLedLmHandler(this, EventArgs.Empty);
    }

    /// <summary>
    /// Each input field forwards to its rated-current, rated-lumen or Tc-offset change method and
    /// discards the sender and the arguments.
    /// </summary>
    private void inputField1_Changed(object sender, EventArgs e) => CoolRatedCurrentChangedEC();

    private void inputField2_Changed(object sender, EventArgs e) => WarmRatedCurrentChangedEC();

    private void inputField3_Changed(object sender, EventArgs e) => CoolRatedLumenChangedEC();

    private void inputField4_Changed(object sender, EventArgs e) => WarmRatedLumenChangedEC();

    private void inputField5_Changed(object sender, EventArgs e) => TcOffsetChangedEC();

    private void TuneingCoolTcTextChanged(object sender, EventArgs e) => CoolTemperatureChangedEC();

    private void TuneingCoolXTextChanged(object sender, EventArgs e) => CoolXChangedEC();

    private void TuneingCoolYTextChanged(object sender, EventArgs e) => CoolYChangedEC();

    private void TuningWarmTcTextChanged(object sender, EventArgs e) => WarmTemperatureChangedEC();

    private void TuningWarmXTextChanged(object sender, EventArgs e) => WarmXChangedEC();

    private void TuningWarmYTextChanged(object sender, EventArgs e) => WarmYChangedEC();

    private void cbOutputLedIlm_SelectedIndexChanged(object sender, EventArgs e) => CoolOutputILMChangedEC();

    private void outputILM_SelectedIndexChanged(object sender, EventArgs e) => WarmOutputILMChangedEC();

    /// <summary>
    /// This "Warm" slider raises the cool LanraLin event, and the "Hot" slider below raises the warm
    /// one.
    /// </summary>
    private void sliderLedLanraLinWarm_ValueChanged(object sender, EventArgs e) => LedLanraLinCoolChangedEC();

    private void sliderLedLanraLinHot_ValueChanged(object sender, EventArgs e) => LedLanraLinWarmChangedEC();

    private void ltbLedLmWarmLed_TextChanged(object sender, EventArgs e) => LEDLmWarmChangedEC();

    private void ltbLedLmCold_TextChanged(object sender, EventArgs e) => LEDLmCoolChangedEC();

    /// <summary>
    /// Setting Handled to true discards the key, so only digits and control keys such as Backspace
    /// reach the box: '7' is accepted and 'a' is dropped.
    /// </summary>
    private void lTbDALI_209_KeyPress(object sender, KeyPressEventArgs e) => e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);

    private void lTbLanralin_KeyPress(object sender, KeyPressEventArgs e)
    {
      ZentevikTextBox zentevikTextBox = sender as ZentevikTextBox;
      // Only ZentevikTextBox senders are filtered; any other sender leaves the keystroke
      // untouched.
      if (zentevikTextBox == null)
        return;
      // Whether a decimal point is already present decides if another '.' may be typed.
      bool flag = zentevikTextBox.Text.Contains(".");
      // For text "12", typing '.' gives flag false, so Handled is false and the dot is accepted;
      // for "1.2", flag is true and a second '.' is rejected; a letter is always rejected.
      e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && (flag || e.KeyChar != '.');
    }

    private void UpdateSelectedTuneOutputInEditableFields(int selectedIndex)
    {
      // Index 0 makes X and Y editable, locks both Tc boxes and hides the configuration-by-Tc
      // note.
      if (selectedIndex == 0)
      {
        tbCoolX.Enabled = true;
        tbCoolY.Enabled = true;
        tbCoolTc.Enabled = false;
        tbWarmX.Enabled = true;
        tbWarmY.Enabled = true;
        tbWarmTc.Enabled = false;
        lblConfigurationByTcNote.Visible = false;
        return;
      }
      // Any index other than 0 or 1 leaves every control unchanged.
      if (selectedIndex != 1)
        return;
      tbCoolX.Enabled = false;
      // Clearing X and Y means stale coordinates are not kept while in Tc mode; if the box's
      // TextChanged is wired to its handler here, this also runs CoolXChangedEC unless _holdEvents
      // is set.
      tbCoolX.Text = string.Empty;
      tbCoolY.Enabled = false;
      tbCoolY.Text = string.Empty;
      tbCoolTc.Enabled = true;
      tbWarmX.Enabled = false;
      tbWarmX.Text = string.Empty;
      tbWarmY.Enabled = false;
      tbWarmY.Text = string.Empty;
      // Index 1 reverses index 0: both Tc boxes become editable and the note is shown.
      tbWarmTc.Enabled = true;
      lblConfigurationByTcNote.Visible = true;
    }

    /// <summary>
    /// The LED-lumen boxes and the cool slider are set the same way in both modes. Only the warm
    /// LanraLin slider differs: it is disabled at index 0 and enabled at index 1.
    /// </summary>
    private void UpdateSelectedLedOutputInEditableFields(int selectedIndex)
    {
      if (selectedIndex == 0)
      {
        tbCoolLedLm.Enabled = false;
        slCoolLedLanralin.Enabled = true;
        tbWarmLedLm.Enabled = false;
        slWarmLedLanralin.Enabled = false;
        return;
      }
      // Indexes other than 0 or 1 leave the LED controls as they are.
      if (selectedIndex != 1)
        return;
      tbCoolLedLm.Enabled = false;
      slCoolLedLanralin.Enabled = true;
      tbWarmLedLm.Enabled = false;
      slWarmLedLanralin.Enabled = true;
    }

    /// <summary>
    /// This overload takes no index and has an empty body, so the change methods that call it leave
    /// the editable fields untouched.
    /// </summary>
    private void UpdateSelectedTuneOutputInEditableFields()
    {
    }
  }
}
