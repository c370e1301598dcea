namespace LordeMex.Features
{
#region Using Directives

using System.Runtime.InteropServices;
using System.Windows.Forms;
using HmiRenderer;

#endregion

/// <summary> ActiLume Wired settings presenter </summary>
[ComVisible(false)]
public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
{
    #region Public Methods

    /// <summary> This method returns the hold time. </summary>
    /// <returns> returns the hold time. </returns>
    public byte GetHoldTime()
    {
        // Every call updates the field's border and message as a side effect, so reading the value
        // also validates it. The result is 0 whenever validation fails.
        byte result = 0;
        // The length window decides between the empty branch and parsing. Blank text and text of
        // six or more characters, such as "000012", both get the empty message without being
        // parsed. Leading zeros inside five characters are accepted: "00255" parses to 255.
        if ((this.tbHoldTime.Text.Length >= 1) && (this.tbHoldTime.Text.Length <= 5))
        {
            // byte.TryParse writes 0 to result when it fails, so out-of-range text returns 0, the
            // same as empty text. Callers can tell a typed "0" from a failure only by the border
            // state this call sets. For example, "256" returns 0 and shows the 0-255 message.
            if (byte.TryParse(this.tbHoldTime.Text, out result) != false)
            {
                this.SetHoldTimeValid();
            }
            else
            {
                this.SetHoldTimeOutOfRange();
            }
        }
        else
        {
            this.SetHoldTimeValueEmpty();
        }

        return result;
    }

    /// <summary> Set Hold time. </summary>
    /// <param name="value"> The Hold Time in seconds. </param>
    public void SetHoldTime(int value)
    {
        // Invoke runs the assignment on the thread that owns the text box and returns only after
        // it is done. It throws InvalidOperationException if the control's handle has not been
        // created yet.
        this.tbHoldTime.Invoke((MethodInvoker) (() =>
        {
            // The parameter is an int, so values outside the byte range can be shown. For example,
            // 300 is written as "300", and the next GetHoldTime reports it out of range and
            // returns 0.
            this.tbHoldTime.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }));
    }

    /// <summary> Set hold time status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetHoldTimeStatus(BorderStatus value)
    {
        // The border is set on the text box's own thread. Invoke runs inline when the caller is
        // already on that thread.
        this.tbHoldTime.Invoke((MethodInvoker) (() =>
        {
            this.tbHoldTime.WidgetStatus = value;
        }));
    }

    /// <summary> Sets hold time message. </summary>
    /// <param name="value"> The message. </param>
    public void SetHoldTimeMessage(string value)
    {
        // The message goes through the decorator's own Invoke, so the border and the message are
        // updated in two separate synchronous calls.
        this._holdTimeDecorator.Invoke((MethodInvoker) (() =>
        {
            this._holdTimeDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets hold time valid. </summary>
    public void SetHoldTimeValid()
    {
        // A Normal border together with an empty message clears whatever empty or out-of-range
        // state an earlier read left behind.
        this.SetHoldTimeStatus(BorderStatus.Normal);

        this.SetHoldTimeMessage(string.Empty);
    }

    /// <summary> Sets hold time value empty. </summary>
    public void SetHoldTimeValueEmpty()
    {
        // The Invalid border plus the looked-up empty text mark both blank and over-long entries.
        this.SetHoldTimeStatus(BorderStatus.Invalid);

        this.SetHoldTimeMessage(Utility.GetWidgetLingualString(Strings.LINGUAL_VALUE_EMPTY));
    }

    /// <summary> Sets hold time out of range. </summary>
    /// <param name="min"> Minimum value. </param>
    /// <param name="max"> Maximum value. </param>
    public void SetHoldTimeOutOfRange(int min = 0, int max = 0xFF)
    {
        // The default bounds 0 and 0xFF are exactly the range byte.TryParse accepts in
        // GetHoldTime, so the default message matches what the parse lets through.
        this.SetHoldTimeStatus(BorderStatus.Invalid);

        // The range is appended to the looked-up text first, and then string.Format fills {0} with
        // the units. The unit appears only if the looked-up text carries that placeholder. With
        // the defaults the text ends in ": 0-255".
        this.SetHoldTimeMessage(string.Format(
            Utility.GetWidgetLingualString(Strings.LINGUAL_VALUE_OUT_OF_RANGE) + ": " + min + "-" + max,
            Strings.LINGUAL_UNITS_SECONDS));
    }

    /// <summary> This method returns the prolong time. </summary>
    /// <returns> returns the prolong time. </returns>
    public ushort GetProlongTime()
    {
        // As with the hold time, the result is 0 for both empty and failed text, and the border
        // and message are updated on every call.
        ushort result = 0;
        // Six or more characters skip parsing and take the empty branch, even when the text is a
        // valid number with leading zeros.
        if ((this.tbProlongTime.Text.Length >= 1) && (this.tbProlongTime.Text.Length <= 5))
        {
            // ushort accepts "0" to "65535". "65536" or "-1" fails the parse, returns 0 and takes
            // the out-of-range branch. Five characters is just enough for the largest value.
            if (ushort.TryParse(this.tbProlongTime.Text, out result) != false)
            {
                this.SetProlongTimeValid();
            }
            else
            {
                // "65536" and any non-numeric text within five characters lead here with a result
                // of 0.
                this.SetProlongTimeOutOfRange();
            }
        }
        else
        {
            // Both blank text and text longer than five characters lead here.
            this.SetProlongTimeEmpty();
        }

        return result;
    }

    /// <summary> Set prolong time. </summary>
    /// <param name="value"> The prolong Time in seconds. </param>
    public void SetProlongTime(int value)
    {
        this.tbProlongTime.Invoke((MethodInvoker) (() =>
        {
            // The invariant culture keeps the digits independent of the current culture, while
            // GetProlongTime parses with the current culture.
            this.tbProlongTime.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }));
    }

    /// <summary> Set prolong time infinite. </summary>
    /// <param name="value"> true to value. </param>
    public void SetProlongTimeInfinite(bool value)
    {
        // This sets only the checkbox. GetProlongTime reads the text box alone, so this flag never
        // changes the value it returns.
        this.chkProlongTimeInfinite.Invoke((MethodInvoker) (() =>
        {
            this.chkProlongTimeInfinite.Checked = value;
        }));
    }

    /// <summary> Sets prolong time status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetProlongTimeStatus(BorderStatus value)
    {
        this.tbProlongTime.Invoke((MethodInvoker) (() =>
        {
            this.tbProlongTime.WidgetStatus = value;
        }));
    }

    /// <summary> Sets prolong time message. </summary>
    /// <param name="value"> The message. </param>
    public void SetProlongTimeMessage(string value)
    {
        this._prolongTimeDecorator.Invoke((MethodInvoker) (() =>
        {
            this._prolongTimeDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets prolong time valid. </summary>
    public void SetProlongTimeValid()
    {
        this.SetProlongTimeStatus(BorderStatus.Normal);

        this.SetProlongTimeMessage(string.Empty);
    }

    /// <summary> This method returns the smart time. </summary>
    /// <returns> returns the smart time. </returns>
    public byte GetSmartTime()
    {
        byte result = 0;
        // This uses the same rules as the hold time: one to five characters, parsed as a byte, and
        // 0 on any failure.
        if ((this.tbSmartTime.Text.Length >= 1) && (this.tbSmartTime.Text.Length <= 5))
        {
            // "00200" is five characters and parses to 200. "1000" passes the length check, fails
            // the parse, and returns 0.
            if (byte.TryParse(this.tbSmartTime.Text, out result) != false)
            {
                this.SetSmartTimeValid();
            }
            else
            {
                this.SetSmartTimeOutOfRange();
            }
        }
        else
        {
            this.SetSmartTimeValueEmpty();
        }

        return result;
    }

    /// <summary> Set smart time. </summary>
    /// <param name="value"> The smart Time in seconds. </param>
    public void SetSmartTime(int value)
    {
        this.tbSmartTime.Invoke((MethodInvoker) (() =>
        {
            // An int above 255 is shown as given, and the next GetSmartTime rejects it and returns
            // 0.
            this.tbSmartTime.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }));
    }

    /// <summary> Set smart time status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetSmartTimeStatus(BorderStatus value)
    {
        this.tbSmartTime.Invoke((MethodInvoker) (() =>
        {
            this.tbSmartTime.WidgetStatus = value;
        }));
    }

    /// <summary> Sets smart time message. </summary>
    /// <param name="value"> The message. </param>
    public void SetSmartTimeMessage(string value)
    {
        this._smartTimeDecorator.Invoke((MethodInvoker) (() =>
        {
            this._smartTimeDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets smart time valid. </summary>
    public void SetSmartTimeValid()
    {
        this.SetSmartTimeStatus(BorderStatus.Normal);

        this.SetSmartTimeMessage(string.Empty);
    }

    /// <summary> Sets smart time value empty. </summary>
    public void SetSmartTimeValueEmpty()
    {
        // Both blank text and text longer than five characters lead here.
        this.SetSmartTimeStatus(BorderStatus.Invalid);

        this.SetSmartTimeMessage(Utility.GetWidgetLingualString(Strings.LINGUAL_VALUE_EMPTY));
    }

    /// <summary> Sets smart time out of range. </summary>
    /// <param name="min"> Minimum value. </param>
    /// <param name="max"> Maximum value. </param>
    public void SetSmartTimeOutOfRange(int min = 0, int max = 0xFF)
    {
        // The default bounds 0 and 0xFF match the byte range that GetSmartTime parses.
        this.SetSmartTimeStatus(BorderStatus.Invalid);

        this.SetSmartTimeMessage(string.Format(
            Utility.GetWidgetLingualString(Strings.LINGUAL_VALUE_OUT_OF_RANGE) + ": " + min + "-" + max,
            Strings.LINGUAL_UNITS_SECONDS));
    }

    /// <summary> This method returns the grace timer. </summary>
    /// <returns> returns the grace timer. </returns>
    public int GetGraceTimer()
    {
        int v = 0;
        // Invoke blocks until the delegate has run, so v holds the combo value before it is tested
        // below. A non-blocking call would test the initial 0 and always mark the field valid.
        this.cboGraceTimer.Invoke((MethodInvoker) (() =>
        {
            v = this.GetComboBoxValue(this.cboGraceTimer);
        }));

        // Only -1 counts as invalid here. Any other value, including other negatives, marks the
        // field valid. The -1 is still returned, so callers must check for it themselves.
        if (v != -1)
        {
            this.SetGraceTimerValid();
        }
        else
        {
            // The invalid state clears the message, so a combo with no usable selection is shown
            // by the border alone.
            this.SetGraceTimerInvalid();
        }

        return v;
    }

    /// <summary> Sets grace timer. </summary>
    /// <param name="value"> The value. </param>
    public void SetGraceTimer(int value)
    {
        // SetComboBoxValue runs inside Invoke because it touches the combo. The call returns only
        // after the selection has been applied.
        this.cboGraceTimer.Invoke((MethodInvoker) (() =>
        {
            this.SetComboBoxValue(this.cboGraceTimer, value);
        }));
    }

    /// <summary> Sets grace timer status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGraceTimerStatus(BorderStatus value)
    {
        this.cboGraceTimer.Invoke((MethodInvoker) (() =>
        {
            this.cboGraceTimer.WidgetStatus = value;
        }));
    }

    /// <summary> Sets grace timer message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGraceTimerMessage(string value)
    {
        this._graceTimerDecorator.Invoke((MethodInvoker) (() =>
        {
            this._graceTimerDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets grace timer valid state. </summary>
    public void SetGraceTimerValid()
    {
        this.SetGraceTimerStatus(BorderStatus.Normal);

        this.SetGraceTimerMessage(string.Empty);
    }

    /// <summary> Sets grace timer invalid state. </summary>
    public void SetGraceTimerInvalid()
    {
        this.SetGraceTimerStatus(BorderStatus.Invalid);

        this.SetGraceTimerMessage(string.Empty);
    }

    /// <summary> This method returns the grace fading. </summary>
    /// <returns> returns the grace fading. </returns>
    public bool GetGraceFading()
    {
        // The checkbox state is copied out on its own thread. Invoke returns only after c has been
        // set, so the value returned is current.
        bool c = false;
        this.chkGraceFading.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGraceFading.Checked;
        }));

        // A checkbox has no invalid state here. Reading it always restores the Normal border and
        // empty message, which clears any status set earlier through SetGraceFadingStatus.
        this.SetGraceFadingValid();
        return c;
    }

    /// <summary> Sets grace fading. </summary>
    /// <param name="value"> The value. </param>
    public void SetGraceFading(bool value)
    {
        this.chkGraceFading.Invoke((MethodInvoker) (() =>
        {
            this.chkGraceFading.Checked = value;
        }));
    }

    /// <summary> Sets grace fading status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGraceFadingStatus(BorderStatus value)
    {
        this.chkGraceFading.Invoke((MethodInvoker) (() =>
        {
            this.chkGraceFading.WidgetStatus = value;
        }));
    }

    /// <summary> Sets grace fading message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGraceFadingMessage(string value)
    {
        this._graceFadingDecorator.Invoke((MethodInvoker) (() =>
        {
            this._graceFadingDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets grace fading valid state. </summary>
    public void SetGraceFadingValid()
    {
        this.SetGraceFadingStatus(BorderStatus.Normal);

        this.SetGraceFadingMessage(string.Empty);
    }

    /// <summary> This method returns the retention time. </summary>
    /// <returns> returns the retention time. </returns>
    public int GetRetentionTime()
    {
        int v = 0;
        // Invoke is synchronous, so v is filled on the UI thread before the -1 test. A -1 result
        // leaves the field Invalid with no message and is returned unchanged.
        this.cboRetentionTime.Invoke((MethodInvoker) (() =>
        {
            v = this.GetComboBoxValue(this.cboRetentionTime);
        }));

        // Any value other than -1 is treated as a valid selection.
        if (v != -1)
        {
            this.SetRetentionTimeValid();
        }
        else
        {
            this.SetRetentionTimeInvalid();
        }

        return v;
    }

    /// <summary> Sets retention time. </summary>
    /// <param name="value"> The value. </param>
    public void SetRetentionTime(int value)
    {
        // The retention value is applied on the combo's thread before this method returns.
        this.cboRetentionTime.Invoke((MethodInvoker) (() =>
        {
            this.SetComboBoxValue(this.cboRetentionTime, value);
        }));
    }

    /// <summary> Sets retention time status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetRetentionTimeStatus(BorderStatus value)
    {
        this.cboRetentionTime.Invoke((MethodInvoker) (() =>
        {
            this.cboRetentionTime.WidgetStatus = value;
        }));
    }

    /// <summary> Sets retention time message. </summary>
    /// <param name="value"> The message. </param>
    public void SetRetentionTimeMessage(string value)
    {
        this._retentionTimeDecorator.Invoke((MethodInvoker) (() =>
        {
            this._retentionTimeDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets retention time valid state. </summary>
    public void SetRetentionTimeValid()
    {
        this.SetRetentionTimeStatus(BorderStatus.Normal);

        this.SetRetentionTimeMessage(string.Empty);
    }

    /// <summary> Sets retention time invalid state. </summary>
    public void SetRetentionTimeInvalid()
    {
        // Clearing the message here means only the border shows that the retention combo has no
        // value.
        this.SetRetentionTimeStatus(BorderStatus.Invalid);

        this.SetRetentionTimeMessage(string.Empty);
    }

    /// <summary> This method returns the wired light status. </summary>
    /// <returns> returns the wired light status. </returns>
    public int GetLightStatus()
    {
        // The value is read on the combo's thread. The caller gets -1 back when GetComboBoxValue
        // reports no value, and the field is marked Invalid.
        int v = 0;
        this.cboLightStatus.Invoke((MethodInvoker) (() =>
        {
            v = this.GetComboBoxValue(this.cboLightStatus);
        }));

        if (v != -1)
        {
            this.SetLightStatusValid();
        }
        else
        {
            this.SetLightStatusInvalid();
        }

        return v;
    }

    /// <summary> Sets wired Light Status. </summary>
    /// <param name="value"> The value. </param>
    public void SetLightStatus(int value)
    {
        // The light status value is applied synchronously on the combo's thread.
        this.cboLightStatus.Invoke((MethodInvoker) (() =>
        {
            this.SetComboBoxValue(this.cboLightStatus, value);
        }));
    }

    /// <summary> Sets light status status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetLightStatusStatus(BorderStatus value)
    {
        this.cboLightStatus.Invoke((MethodInvoker) (() =>
        {
            this.cboLightStatus.WidgetStatus = value;
        }));
    }

    /// <summary> Sets light status message. </summary>
    /// <param name="value"> The message. </param>
    public void SetLightStatusMessage(string value)
    {
        this._lightStatusDecorator.Invoke((MethodInvoker) (() =>
        {
            this._lightStatusDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets light status valid state. </summary>
    public void SetLightStatusValid()
    {
        this.SetLightStatusStatus(BorderStatus.Normal);

        this.SetLightStatusMessage(string.Empty);
    }

    /// <summary> Sets light status invalid state. </summary>
    public void SetLightStatusInvalid()
    {
        // The invalid state carries no text, so the border is the only sign of the problem.
        this.SetLightStatusStatus(BorderStatus.Invalid);

        this.SetLightStatusMessage(string.Empty);
    }

    /// <summary> This method returns the background level. </summary>
    /// <returns> returns the background level. </returns>
    public byte GetBackgroundLevel()
    {
        byte result = 0;
        // Three characters bound the text, so "1000" takes the empty branch rather than out of
        // range. Three-digit text from "256" to "999" fails the byte parse and returns 0.
        if ((this.tbBackgroundLevel.Text.Length >= 1) && (this.tbBackgroundLevel.Text.Length <= 3))
        {
            // A successful parse means any value from 0 to 255 returns with the Normal border.
            if (byte.TryParse(this.tbBackgroundLevel.Text, out result) != false)
            {
                this.SetBackgroundLevelValid();
            }
            else
            {
                this.SetBackgroundLevelOutOfRange();
            }
        }
        else
        {
            this.SetBackgroundLevelValueEmpty();
        }

        return result;
    }

    /// <summary> Set Background Level. </summary>
    /// <param name="value"> The Background Level in percentage. </param>
    public void SetBackgroundLevel(int value)
    {
        this.tbBackgroundLevel.Invoke((MethodInvoker) (() =>
        {
            // Values from 256 to 999 are shown as given and then fail the byte parse on the next
            // read. Four or more digits take the empty branch instead.
            this.tbBackgroundLevel.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }));
    }

    /// <summary> Sets Background Level status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetBackgroundLevelStatus(BorderStatus value)
    {
        this.tbBackgroundLevel.Invoke((MethodInvoker) (() =>
        {
            this.tbBackgroundLevel.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Background Level message. </summary>
    /// <param name="value"> The message. </param>
    public void SetBackgroundLevelMessage(string value)
    {
        this._backgroundLevelDecorator.Invoke((MethodInvoker) (() =>
        {
            this._backgroundLevelDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Background Level valid. </summary>
    public void SetBackgroundLevelValid()
    {
        this.SetBackgroundLevelStatus(BorderStatus.Normal);

        this.SetBackgroundLevelMessage(string.Empty);
    }

    /// <summary> Sets Background Level value empty. </summary>
    public void SetBackgroundLevelValueEmpty()
    {
        // The Invalid border and the empty-value text are applied in two separate synchronous
        // calls, border first.
        this.SetBackgroundLevelStatus(BorderStatus.Invalid);

        this.SetBackgroundLevelMessage(
            Utility.GetWidgetLingualString(Strings.LINGUAL_VALUE_EMPTY));
    }

    /// <summary> Sets Background Level out of range. </summary>
    /// <param name="min"> Minimum value. </param>
    /// <param name="max"> Maximum value. </param>
    public void SetBackgroundLevelOutOfRange(int min = 20, int max = 50)
    {
        // The range in the message comes from the parameters. The percentage unit is filled in
        // through the {0} placeholder of the looked-up text.
        this.SetBackgroundLevelStatus(BorderStatus.Invalid);

        this.SetBackgroundLevelMessage(string.Format(
            Utility.GetWidgetLingualString(Strings.LINGUAL_VALUE_OUT_OF_RANGE) + ": " + min + "-" + max,
            Strings.LINGUAL_UNITS_PERCENTAGE));
    }

    /// <summary> This method returns the dwell time. </summary>
    /// <returns> returns the dwell time. </returns>
    public byte GetDwellTime()
    {
        byte result = 0;
        // Three-character text from "256" to "999" fails the byte parse and returns 0 with the
        // out-of-range message. Longer text takes the empty branch.
        if ((this.tbDwellTime.Text.Length >= 1) && (this.tbDwellTime.Text.Length <= 3))
        {
            if (byte.TryParse(this.tbDwellTime.Text, out result) != false)
            {
                this.SetDwellTimeValid();
            }
            else
            {
                this.SetDwellTimeOutOfRange();
            }
        }
        else
        {
            this.SetDwellTimeValueEmpty();
        }

        return result;
    }

    /// <summary> Set Dwell Time. </summary>
    /// <param name="value"> The Dwell Time in seconds. </param>
    public void SetDwellTime(int value)
    {
        this.tbDwellTime.Invoke((MethodInvoker) (() =>
        {
            // Values above 255 are shown as given, and GetDwellTime then returns 0 for them.
            this.tbDwellTime.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }));
    }

    /// <summary> Sets Dwell Time status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetDwellTimeStatus(BorderStatus value)
    {
        this.tbDwellTime.Invoke((MethodInvoker) (() =>
        {
            this.tbDwellTime.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Dwell Time message. </summary>
    /// <param name="value"> The message. </param>
    public void SetDwellTimeMessage(string value)
    {
        this._dwellTimeDecorator.Invoke((MethodInvoker) (() =>
        {
            this._dwellTimeDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Dwell Time valid. </summary>
    public void SetDwellTimeValid()
    {
        this.SetDwellTimeStatus(BorderStatus.Normal);

        this.SetDwellTimeMessage(string.Empty);
    }

    /// <summary> Sets Dwell Time value empty. </summary>
    public void SetDwellTimeValueEmpty()
    {
        // Both blank text and text longer than three characters lead here.
        this.SetDwellTimeStatus(BorderStatus.Invalid);

        this.SetDwellTimeMessage(Utility.GetWidgetLingualString(Strings.LINGUAL_VALUE_EMPTY));
    }

    /// <summary> Sets Dwell Time out of range. </summary>
    /// <param name="min"> Minimum value. </param>
    /// <param name="max"> Maximum value. </param>
    public void SetDwellTimeOutOfRange(int min = 0, int max = 0xFF)
    {
        // The default bounds 0 and 0xFF match the byte range that GetDwellTime parses.
        this.SetDwellTimeStatus(BorderStatus.Invalid);

        this.SetDwellTimeMessage(string.Format(
            Utility.GetWidgetLingualString(Strings.LINGUAL_VALUE_OUT_OF_RANGE) + ": " + min + "-" + max,
            Strings.LINGUAL_UNITS_SECONDS));
    }

    /// <summary> This method returns the Calibrated Setpoint. </summary>
    /// <returns> returns the Calibrated Setpoint. </returns>
    public byte GetCalibratedSetpoint()
    {
        byte result = 0;
        // Three characters and a byte parse mean "255" is the largest accepted value, and "256"
        // returns 0 through the out-of-range branch.
        if ((this.tbCalibratedSetpoint.Text.Length >= 1) && (this.tbCalibratedSetpoint.Text.Length <= 3))
        {
            if (byte.TryParse(this.tbCalibratedSetpoint.Text, out result))
            {
                this.SetCalibratedSetpointValid();
            }
            else
            {
                this.SetCalibratedSetpointOutOfRange();
            }
        }
        else
        {
            this.SetCalibratedSetpointValueEmpty();
        }

        return result;

    }

    /// <summary> Set Calibrated Setpoint. </summary>
    /// <param name="value"> The Calibrated Setpoint in lux. </param>
    public void SetCalibratedSetpoint(int value)
    {
        this.tbCalibratedSetpoint.Invoke((MethodInvoker) (() =>
        {
            // Text longer than three characters written here takes the empty branch on the next
            // GetCalibratedSetpoint.
            this.tbCalibratedSetpoint.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }));
    }

    /// <summary> Sets Calibrated Setpoint status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetCalibratedSetpointStatus(BorderStatus value)
    {
        this.tbCalibratedSetpoint.Invoke((MethodInvoker) (() =>
        {
            this.tbCalibratedSetpoint.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Calibrated Setpoint message. </summary>
    /// <param name="value"> The message. </param>
    public void SetCalibratedSetpointMessage(string value)
    {
        this._calibratedSetpointDecorator.Invoke((MethodInvoker) (() =>
        {
            this._calibratedSetpointDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Calibrated Setpoint valid. </summary>
    public void SetCalibratedSetpointValid()
    {
        this.SetCalibratedSetpointStatus(BorderStatus.Normal);

        this.SetCalibratedSetpointMessage(string.Empty);
    }

    /// <summary> Sets Calibrated Setpoint value empty. </summary>
    public void SetCalibratedSetpointValueEmpty()
    {
        // Both blank text and text longer than three characters lead here.
        this.SetCalibratedSetpointStatus(BorderStatus.Invalid);

        this.SetCalibratedSetpointMessage(Utility.GetWidgetLingualString(Strings.LINGUAL_VALUE_EMPTY));
    }

    /// <summary> Sets Calibrated Setpoint out of range. </summary>
    /// <param name="min"> Minimum value. </param>
    /// <param name="max"> Maximum value. </param>
    public void SetCalibratedSetpointOutOfRange(int min = 0, int max = 2000)
    {
        this.SetCalibratedSetpointStatus(BorderStatus.Invalid);

        // The lux unit fills the {0} placeholder. The bounds are appended as plain text before
        // formatting.
        this.SetCalibratedSetpointMessage(string.Format(
                Utility.GetWidgetLingualString(Strings.LINGUAL_VALUE_OUT_OF_RANGE) + ": " + min + "-" + max,
                Strings.LINGUAL_UNITS_LUX));
    }

    /// <summary> This method returns the daylight regulation cutoff </summary>
    /// <returns> returns the daylight regulation cutoff. </returns>
    public byte GetDaylightRegulationCutoff()
    {
        byte result = 0;
        // One to three characters are parsed, so the largest value that can come back as valid
        // is 255. Four or more characters take the empty branch.
        if ((this.tbDaylightRegulationCutoff.Text.Length >= 1) && (this.tbDaylightRegulationCutoff.Text.Length <= 3))
        {
            // Text such as "-1" or "x" fails the parse and returns 0 with the out-of-range
            // message.
            if (byte.TryParse(this.tbDaylightRegulationCutoff.Text, out result))
            {
                this.SetDaylightRegulationCutoffValid();
            }
            else
            {
                this.SetDaylightRegulationCutoffOutOfRange();
            }
        }
        else
        {
            this.SetDaylightRegulationCutoffValueEmpty();
        }

        return result;
    }

    /// <summary> Set Daylight Regulation Cutoff. </summary>
    /// <param name="value"> The Daylight Regulation Cutoff in lux. </param>
    public void SetDaylightRegulationCutoff(byte value)
    {
        this.tbDaylightRegulationCutoff.Invoke((MethodInvoker) (() =>
        {
            // Values of 100 or more become three characters, which GetDaylightRegulationCutoff
            // still parses.
            this.tbDaylightRegulationCutoff.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }));
    }

    /// <summary> Sets Daylight Regulation Cutoff status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetDaylightRegulationCutoffStatus(BorderStatus value)
    {
        this.tbDaylightRegulationCutoff.Invoke((MethodInvoker) (() =>
        {
            this.tbDaylightRegulationCutoff.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Daylight Regulation Cutoff message. </summary>
    /// <param name="value"> The message. </param>
    public void SetDaylightRegulationCutoffMessage(string value)
    {
        this._daylightRegulationCutoffDecorator.Invoke((MethodInvoker) (() =>
        {
            this._daylightRegulationCutoffDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Daylight Regulation Cutoff valid. </summary>
    public void SetDaylightRegulationCutoffValid()
    {
        this.SetDaylightRegulationCutoffStatus(BorderStatus.Normal);

        this.SetDaylightRegulationCutoffMessage(string.Empty);
    }

    /// <summary> Sets Daylight Regulation Cutoff value empty. </summary>
    public void SetDaylightRegulationCutoffValueEmpty()
    {
        // Both blank text and text longer than three characters lead here.
        this.SetDaylightRegulationCutoffStatus(BorderStatus.Invalid);

        this.SetDaylightRegulationCutoffMessage(
            Utility.GetWidgetLingualString(Strings.LINGUAL_VALUE_EMPTY));
    }

    /// <summary> Sets Daylight Regulation Cutoff out of range. </summary>
    /// <param name="min"> Minimum value. </param>
    /// <param name="max"> Maximum value. </param>
    public void SetDaylightRegulationCutoffOutOfRange(int min = 50, int max = 250)
    {
        this.SetDaylightRegulationCutoffStatus(BorderStatus.Invalid);

        // The bounds come from the parameters and are appended before string.Format inserts the
        // lux unit.
        this.SetDaylightRegulationCutoffMessage(string.Format(
               Utility.GetWidgetLingualString(Strings.LINGUAL_VALUE_OUT_OF_RANGE) + ": " + min + "-" + max,
               Strings.LINGUAL_UNITS_LUX));
    }

    /// <summary> This method returns the Group 1 Occupancy Mode. </summary>
    /// <returns> returns the Group 1 Occupancy Mode. </returns>
    public int GetGroup1OccupancyMode()
    {
        // A group occupancy mode of -1 from the combo marks the field Invalid with an empty
        // message. Every other value marks it valid, and both are returned as read.
        int v = 0;
        this.cboGroup1OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            v = this.GetComboBoxValue(this.cboGroup1OccupancyMode);
        }));

        if (v != -1)
        {
            this.SetGroup1OccupancyModeValid();
        }
        else
        {
            this.SetGroup1OccupancyModeInvalid();
        }

        return v;
    }

    /// <summary> Sets Group 1 Occupancy Mode. </summary>
    /// <param name="value"> The Group 1 Occupancy Mode. </param>
    public void SetGroup1OccupancyMode(int value)
    {
        // Invoke is synchronous, so the selection has been applied when this method returns.
        this.cboGroup1OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            this.SetComboBoxValue(this.cboGroup1OccupancyMode, value);
        }));
    }

    /// <summary> Sets Group 1 Occupancy Mode status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup1OccupancyModeStatus(BorderStatus value)
    {
        this.cboGroup1OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            this.cboGroup1OccupancyMode.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 1 Occupancy Mode message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup1OccupancyModeMessage(string value)
    {
        this._group1OccupancyModeDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group1OccupancyModeDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 1 Occupancy Mode valid state. </summary>
    public void SetGroup1OccupancyModeValid()
    {
        this.SetGroup1OccupancyModeStatus(BorderStatus.Normal);

        this.SetGroup1OccupancyModeMessage(string.Empty);
    }

    /// <summary> Sets Group 1 Occupancy Mode invalid state. </summary>
    public void SetGroup1OccupancyModeInvalid()
    {
        // The empty message leaves the border as the only signal that the group 1 mode is unset.
        this.SetGroup1OccupancyModeStatus(BorderStatus.Invalid);

        this.SetGroup1OccupancyModeMessage(string.Empty);
    }

    /// <summary> This method returns the Group 2 Occupancy Mode. </summary>
    /// <returns> returns the Group 2 Occupancy Mode. </returns>
    public int GetGroup2OccupancyMode()
    {
        // This works the same as group 1: -1 is the only invalid value, and it is passed back to
        // the caller unchanged.
        int v = 0;
        this.cboGroup2OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            v = this.GetComboBoxValue(this.cboGroup2OccupancyMode);
        }));

        if (v != -1)
        {
            this.SetGroup2OccupancyModeValid();
        }
        else
        {
            this.SetGroup2OccupancyModeInvalid();
        }

        return v;
    }

    /// <summary> Sets Group 2 Occupancy Mode. </summary>
    /// <param name="value"> The Group 2 Occupancy Mode. </param>
    public void SetGroup2OccupancyMode(int value)
    {
        this.cboGroup2OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            this.SetComboBoxValue(this.cboGroup2OccupancyMode, value);
        }));
    }

    /// <summary> Sets Group 2 Occupancy Mode status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup2OccupancyModeStatus(BorderStatus value)
    {
        this.cboGroup2OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            this.cboGroup2OccupancyMode.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 2 Occupancy Mode message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup2OccupancyModeMessage(string value)
    {
        this._group2OccupancyModeDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group2OccupancyModeDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 2 Occupancy Mode valid state. </summary>
    public void SetGroup2OccupancyModeValid()
    {
        this.SetGroup2OccupancyModeStatus(BorderStatus.Normal);

        this.SetGroup2OccupancyModeMessage(string.Empty);
    }

    /// <summary> Sets Group 2 Occupancy Mode invalid state. </summary>
    public void SetGroup2OccupancyModeInvalid()
    {
        this.SetGroup2OccupancyModeStatus(BorderStatus.Invalid);

        this.SetGroup2OccupancyModeMessage(string.Empty);
    }

    /// <summary> This method returns the Group 3 Occupancy Mode. </summary>
    /// <returns> returns the Group 3 Occupancy Mode. </returns>
    public int GetGroup3OccupancyMode()
    {
        // This works the same as group 1: -1 is the only invalid value, and it is passed back to
        // the caller unchanged.
        int v = 0;
        this.cboGroup3OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            v = this.GetComboBoxValue(this.cboGroup3OccupancyMode);
        }));

        if (v != -1)
        {
            this.SetGroup3OccupancyModeValid();
        }
        else
        {
            this.SetGroup3OccupancyModeInvalid();
        }

        return v;
    }

    /// <summary> Sets Group 3 Occupancy Mode. </summary>
    /// <param name="value"> The Group 3 Occupancy Mode. </param>
    public void SetGroup3OccupancyMode(int value)
    {
        this.cboGroup3OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            this.SetComboBoxValue(this.cboGroup3OccupancyMode, value);
        }));
    }

    /// <summary> Sets Group 3 Occupancy Mode status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup3OccupancyModeStatus(BorderStatus value)
    {
        this.cboGroup3OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            this.cboGroup3OccupancyMode.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 3 Occupancy Mode message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup3OccupancyModeMessage(string value)
    {
        this._group3OccupancyModeDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group3OccupancyModeDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 3 Occupancy Mode valid state. </summary>
    public void SetGroup3OccupancyModeValid()
    {
        this.SetGroup3OccupancyModeStatus(BorderStatus.Normal);

        this.SetGroup3OccupancyModeMessage(string.Empty);
    }

    /// <summary> Sets Group 3 Occupancy Mode invalid state. </summary>
    public void SetGroup3OccupancyModeInvalid()
    {
        this.SetGroup3OccupancyModeStatus(BorderStatus.Invalid);

        this.SetGroup3OccupancyModeMessage(string.Empty);
    }

    /// <summary> This method returns the Group 4 Occupancy Mode. </summary>
    /// <returns> returns the Group 4 Occupancy Mode. </returns>
    public int GetGroup4OccupancyMode()
    {
        // This works the same as group 1: -1 is the only invalid value, and it is passed back to
        // the caller unchanged.
        int v = 0;
        this.cboGroup4OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            v = this.GetComboBoxValue(this.cboGroup4OccupancyMode);
        }));

        if (v != -1)
        {
            this.SetGroup4OccupancyModeValid();
        }
        else
        {
            this.SetGroup4OccupancyModeInvalid();
        }

        return v;
    }

    /// <summary> Sets Group 4 Occupancy Mode. </summary>
    /// <param name="value"> The Group 4 Occupancy Mode. </param>
    public void SetGroup4OccupancyMode(int value)
    {
        this.cboGroup4OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            this.SetComboBoxValue(this.cboGroup4OccupancyMode, value);
        }));
    }

    /// <summary> Sets Group 4 Occupancy Mode status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup4OccupancyModeStatus(BorderStatus value)
    {
        this.cboGroup4OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            this.cboGroup4OccupancyMode.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 4 Occupancy Mode message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup4OccupancyModeMessage(string value)
    {
        this._group4OccupancyModeDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group4OccupancyModeDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 4 Occupancy Mode valid state. </summary>
    public void SetGroup4OccupancyModeValid()
    {
        this.SetGroup4OccupancyModeStatus(BorderStatus.Normal);

        this.SetGroup4OccupancyModeMessage(string.Empty);
    }

    /// <summary> Sets Group 4 Occupancy Mode invalid state. </summary>
    public void SetGroup4OccupancyModeInvalid()
    {
        this.SetGroup4OccupancyModeStatus(BorderStatus.Invalid);

        this.SetGroup4OccupancyModeMessage(string.Empty);
    }

    /// <summary> This method returns the Group 5 Occupancy Mode. </summary>
    /// <returns> returns the Group 5 Occupancy Mode. </returns>
    public int GetGroup5OccupancyMode()
    {
        // This works the same as group 1: -1 is the only invalid value, and it is passed back to
        // the caller unchanged.
        int v = 0;
        this.cboGroup5OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            v = this.GetComboBoxValue(this.cboGroup5OccupancyMode);
        }));

        if (v != -1)
        {
            this.SetGroup5OccupancyModeValid();
        }
        else
        {
            this.SetGroup5OccupancyModeInvalid();
        }

        return v;
    }

    /// <summary> Sets Group 5 Occupancy Mode. </summary>
    /// <param name="value"> The Group 5 Occupancy Mode. </param>
    public void SetGroup5OccupancyMode(int value)
    {
        this.cboGroup5OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            this.SetComboBoxValue(this.cboGroup5OccupancyMode, value);
        }));
    }

    /// <summary> Sets Group 5 Occupancy Mode status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup5OccupancyModeStatus(BorderStatus value)
    {
        this.cboGroup5OccupancyMode.Invoke((MethodInvoker) (() =>
        {
            this.cboGroup5OccupancyMode.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 5 Occupancy Mode message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup5OccupancyModeMessage(string value)
    {
        this._group5OccupancyModeDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group5OccupancyModeDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 5 Occupancy Mode valid state. </summary>
    public void SetGroup5OccupancyModeValid()
    {
        this.SetGroup5OccupancyModeStatus(BorderStatus.Normal);

        this.SetGroup5OccupancyModeMessage(string.Empty);
    }

    /// <summary> Sets Group 5 Occupancy Mode invalid state. </summary>
    public void SetGroup5OccupancyModeInvalid()
    {
        this.SetGroup5OccupancyModeStatus(BorderStatus.Invalid);

        this.SetGroup5OccupancyModeMessage(string.Empty);
    }

    /// <summary> Gets the group 1 daylight override. </summary>
    /// <returns> The group 1 daylight override. </returns>
    public bool GetGroup1DaylightOverride()
    {
        // Reading the override always marks it valid, so any Invalid border set through
        // SetGroup1DaylightOverrideStatus is cleared here.
        bool c = false;
        this.chkGroup1DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGroup1DaylightOverride.Checked;
        }));

        this.SetGroup1DaylightOverrideValid();
        return c;
    }


    /// <summary> Sets Group 1 Daylight Override. </summary>
    /// <param name="value"> True to value. </param>
    public void SetGroup1DaylightOverride(bool value)
    {
        // Setting the checkbox does not touch its border or message. Those change only through the
        // status and message setters or a later read.
        this.chkGroup1DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup1DaylightOverride.Checked = value;
        }));
    }

    /// <summary> Sets Group 1 Daylight Override status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup1DaylightOverrideStatus(BorderStatus value)
    {
        this.chkGroup1DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup1DaylightOverride.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 1 Daylight Override message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup1DaylightOverrideMessage(string value)
    {
        this._group1DaylightOverrideDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group1DaylightOverrideDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 1 Daylight Override valid state. </summary>
    public void SetGroup1DaylightOverrideValid()
    {
        this.SetGroup1DaylightOverrideStatus(BorderStatus.Normal);

        this.SetGroup1DaylightOverrideMessage(string.Empty);
    }

    /// <summary> Gets the group 2 daylight override. </summary>
    /// <returns> The group 2 daylight override. </returns>
    public bool GetGroup2DaylightOverride()
    {
        // Reading the override always marks it valid, so any Invalid border set earlier is
        // cleared.
        bool c = false;
        this.chkGroup2DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGroup2DaylightOverride.Checked;
        }));

        this.SetGroup2DaylightOverrideValid();
        return c;
    }

    /// <summary> Sets Group 2 Daylight Override. </summary>
    /// <param name="value"> True to value. </param>
    public void SetGroup2DaylightOverride(bool value)
    {
        this.chkGroup2DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup2DaylightOverride.Checked = value;
        }));
    }

    /// <summary> Sets Group 2 Daylight Override status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup2DaylightOverrideStatus(BorderStatus value)
    {
        this.chkGroup2DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup2DaylightOverride.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 2 Daylight Override message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup2DaylightOverrideMessage(string value)
    {
        this._group2DaylightOverrideDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group2DaylightOverrideDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 2 Daylight Override valid state. </summary>
    public void SetGroup2DaylightOverrideValid()
    {
        this.SetGroup2DaylightOverrideStatus(BorderStatus.Normal);

        this.SetGroup2DaylightOverrideMessage(string.Empty);
    }

    /// <summary> Gets the group 3 daylight override. </summary>
    /// <returns> The group 3 daylight override. </returns>
    public bool GetGroup3DaylightOverride()
    {
        // Reading the override always marks it valid, so any Invalid border set earlier is
        // cleared.
        bool c = false;
        this.chkGroup3DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGroup3DaylightOverride.Checked;
        }));

        this.SetGroup3DaylightOverrideValid();
        return c;
    }

    /// <summary> Sets Group 3 Daylight Override. </summary>
    /// <param name="value"> True to value. </param>
    public void SetGroup3DaylightOverride(bool value)
    {
        this.chkGroup3DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup3DaylightOverride.Checked = value;
        }));
    }

    /// <summary> Sets Group 3 Daylight Override status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup3DaylightOverrideStatus(BorderStatus value)
    {
        this.chkGroup3DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup3DaylightOverride.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 3 Daylight Override message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup3DaylightOverrideMessage(string value)
    {
        this._group3DaylightOverrideDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group3DaylightOverrideDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 3 Daylight Override valid state. </summary>
    public void SetGroup3DaylightOverrideValid()
    {
        this.SetGroup3DaylightOverrideStatus(BorderStatus.Normal);

        this.SetGroup3DaylightOverrideMessage(string.Empty);
    }

    /// <summary> Gets the group 4 daylight override. </summary>
    /// <returns> The group 4 daylight override. </returns>
    public bool GetGroup4DaylightOverride()
    {
        // Reading the override always marks it valid, so any Invalid border set earlier is
        // cleared.
        bool c = false;
        this.chkGroup4DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGroup4DaylightOverride.Checked;
        }));

        this.SetGroup4DaylightOverrideValid();
        return c;
    }

    /// <summary> Sets Group 4 Daylight Override. </summary>
    /// <param name="value"> True to value. </param>
    public void SetGroup4DaylightOverride(bool value)
    {
        this.chkGroup4DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup4DaylightOverride.Checked = value;
        }));
    }

    /// <summary> Sets Group 4 Daylight Override status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup4DaylightOverrideStatus(BorderStatus value)
    {
        this.chkGroup4DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup4DaylightOverride.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 4 Daylight Override message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup4DaylightOverrideMessage(string value)
    {
        this._group4DaylightOverrideDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group4DaylightOverrideDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 4 Daylight Override valid state. </summary>
    public void SetGroup4DaylightOverrideValid()
    {
        this.SetGroup4DaylightOverrideStatus(BorderStatus.Normal);

        this.SetGroup4DaylightOverrideMessage(string.Empty);
    }

    /// <summary> Gets the group 5 daylight override. </summary>
    /// <returns> The group 5 daylight override. </returns>
    public bool GetGroup5DaylightOverride()
    {
        // Reading the override always marks it valid, so any Invalid border set earlier is
        // cleared.
        bool c = false;
        this.chkGroup5DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGroup5DaylightOverride.Checked;
        }));

        this.SetGroup5DaylightOverrideValid();
        return c;
    }

    /// <summary> Sets Group 5 Daylight Override. </summary>
    /// <param name="value"> True to value. </param>
    public void SetGroup5DaylightOverride(bool value)
    {
        this.chkGroup5DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup5DaylightOverride.Checked = value;
        }));
    }

    /// <summary> Sets Group 5 Daylight Override status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup5DaylightOverrideStatus(BorderStatus value)
    {
        this.chkGroup5DaylightOverride.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup5DaylightOverride.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 5 Daylight Override message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup5DaylightOverrideMessage(string value)
    {
        this._group5DaylightOverrideDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group5DaylightOverrideDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 5 Daylight Override valid state. </summary>
    public void SetGroup5DaylightOverrideValid()
    {
        this.SetGroup5DaylightOverrideStatus(BorderStatus.Normal);

        this.SetGroup5DaylightOverrideMessage(string.Empty);
    }

    /// <summary> This method returns the group 1 daylight switching. </summary>
    /// <returns> returns the group 1 daylight switching. </returns>
    public bool GetGroup1DaylightSwitching()
    {
        // The switching flag has no invalid state. Each read resets the border to Normal and
        // clears the message.
        bool c = false;
        this.chkGroup1DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGroup1DaylightSwitching.Checked;
        }));

        this.SetGroup1DaylightSwitchingValid();
        return c;
    }

    /// <summary> Sets Group 1 Daylight Switching. </summary>
    /// <param name="value"> True to value. </param>
    public void SetGroup1DaylightSwitching(bool value)
    {
        this.chkGroup1DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup1DaylightSwitching.Checked = value;
        }));
    }

    /// <summary> Sets Group 1 Daylight Switching status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup1DaylightSwitchingStatus(BorderStatus value)
    {
        this.chkGroup1DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup1DaylightSwitching.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 1 Daylight Switching message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup1DaylightSwitchingMessage(string value)
    {
        this._group1DaylightSwitchingDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group1DaylightSwitchingDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 1 Daylight Switching valid state. </summary>
    public void SetGroup1DaylightSwitchingValid()
    {
        this.SetGroup1DaylightSwitchingStatus(BorderStatus.Normal);

        this.SetGroup1DaylightSwitchingMessage(string.Empty);
    }

    /// <summary> This method returns the group 2 daylight switching. </summary>
    /// <returns> returns the group 2 daylight switching. </returns>
    public bool GetGroup2DaylightSwitching()
    {
        // The switching flag has no invalid state. Each read resets the border to Normal and
        // clears the message.
        bool c = false;
        this.chkGroup2DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGroup2DaylightSwitching.Checked;
        }));

        this.SetGroup2DaylightSwitchingValid();
        return c;
    }

    /// <summary> Sets Group 2 Daylight Switching. </summary>
    /// <param name="value"> True to value. </param>
    public void SetGroup2DaylightSwitching(bool value)
    {
        this.chkGroup2DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup2DaylightSwitching.Checked = value;
        }));
    }

    /// <summary> Sets Group 2 Daylight Switching status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup2DaylightSwitchingStatus(BorderStatus value)
    {
        this.chkGroup2DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup2DaylightSwitching.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 2 Daylight Switching message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup2DaylightSwitchingMessage(string value)
    {
        this._group2DaylightSwitchingDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group2DaylightSwitchingDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 2 Daylight Switching valid state. </summary>
    public void SetGroup2DaylightSwitchingValid()
    {
        this.SetGroup2DaylightSwitchingStatus(BorderStatus.Normal);

        this.SetGroup2DaylightSwitchingMessage(string.Empty);
    }

    /// <summary> This method returns the group 3 daylight switching. </summary>
    /// <returns> returns the group 3 daylight switching. </returns>
    public bool GetGroup3DaylightSwitching()
    {
        // The switching flag has no invalid state. Each read resets the border to Normal and
        // clears the message.
        bool c = false;
        this.chkGroup3DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGroup3DaylightSwitching.Checked;
        }));

        this.SetGroup3DaylightSwitchingValid();
        return c;
    }

    /// <summary> Sets Group 3 Daylight Switching. </summary>
    /// <param name="value"> True to value. </param>
    public void SetGroup3DaylightSwitching(bool value)
    {
        this.chkGroup3DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup3DaylightSwitching.Checked = value;
        }));
    }

    /// <summary> Sets Group 3 Daylight Switching status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup3DaylightSwitchingStatus(BorderStatus value)
    {
        this.chkGroup3DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup3DaylightSwitching.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 3 Daylight Switching message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup3DaylightSwitchingMessage(string value)
    {
        this._group3DaylightSwitchingDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group3DaylightSwitchingDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 3 Daylight Switching valid state. </summary>
    public void SetGroup3DaylightSwitchingValid()
    {
        this.SetGroup3DaylightSwitchingStatus(BorderStatus.Normal);

        this.SetGroup3DaylightSwitchingMessage(string.Empty);
    }

    /// <summary> This method returns the group 4 daylight switching. </summary>
    /// <returns> returns the group 4 daylight switching. </returns>
    public bool GetGroup4DaylightSwitching()
    {
        // The switching flag has no invalid state. Each read resets the border to Normal and
        // clears the message.
        bool c = false;
        this.chkGroup4DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGroup4DaylightSwitching.Checked;
        }));

        this.SetGroup4DaylightSwitchingValid();
        return c;
    }

    /// <summary> Sets Group 4 Daylight Switching. </summary>
    /// <param name="value"> True to value. </param>
    public void SetGroup4DaylightSwitching(bool value)
    {
        this.chkGroup4DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup4DaylightSwitching.Checked = value;
        }));
    }

    /// <summary> Sets Group 4 Daylight Switching status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup4DaylightSwitchingStatus(BorderStatus value)
    {
        this.chkGroup4DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup4DaylightSwitching.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 4 Daylight Switching message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup4DaylightSwitchingMessage(string value)
    {
        this._group4DaylightSwitchingDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group4DaylightSwitchingDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 4 Daylight Switching valid state. </summary>
    public void SetGroup4DaylightSwitchingValid()
    {
        this.SetGroup4DaylightSwitchingStatus(BorderStatus.Normal);

        this.SetGroup4DaylightSwitchingMessage(string.Empty);
    }

    /// <summary> This method returns the group 5 daylight switching. </summary>
    /// <returns> returns the group 5 daylight switching. </returns>
    public bool GetGroup5DaylightSwitching()
    {
        // The switching flag has no invalid state. Each read resets the border to Normal and
        // clears the message.
        bool c = false;
        this.chkGroup5DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGroup5DaylightSwitching.Checked;
        }));

        this.SetGroup5DaylightSwitchingValid();
        return c;
    }

    /// <summary> Sets Group 5 Daylight Switching. </summary>
    /// <param name="value"> True to value. </param>
    public void SetGroup5DaylightSwitching(bool value)
    {
        this.chkGroup5DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup5DaylightSwitching.Checked = value;

        }));
    }

    /// <summary> Sets Group 5 Daylight Switching status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup5DaylightSwitchingStatus(BorderStatus value)
    {
        this.chkGroup5DaylightSwitching.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup5DaylightSwitching.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 5 Daylight Switching message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup5DaylightSwitchingMessage(string value)
    {
        this._group5DaylightSwitchingDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group5DaylightSwitchingDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 5 Daylight Switching valid state. </summary>
    public void SetGroup5DaylightSwitchingValid()
    {
        this.SetGroup5DaylightSwitchingStatus(BorderStatus.Normal);

        this.SetGroup5DaylightSwitchingMessage(string.Empty);
    }

    /// <summary> This method returns the group 1 daylight regulation. </summary>
    /// <returns> returns the group 1 daylight regulation. </returns>
    public bool GetGroup1DaylightRegulation()
    {
        // The regulation flag is read on the checkbox's thread. Reading it always leaves the field
        // valid.
        bool c = false;
        this.chkGroup1DaylightRegulation.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGroup1DaylightRegulation.Checked;
        }));

        this.SetGroup1DaylightRegulationValid();
        return c;
    }

    /// <summary> Sets Group 1 Daylight Regulation. </summary>
    /// <param name="value"> True to value. </param>
    public void SetGroup1DaylightRegulation(bool value)
    {
        this.chkGroup1DaylightRegulation.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup1DaylightRegulation.Checked = value;

        }));
    }

    /// <summary> Sets Group 1 Daylight Regulation status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup1DaylightRegulationStatus(BorderStatus value)
    {
        this.chkGroup1DaylightRegulation.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup1DaylightRegulation.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 1 Daylight Regulation message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup1DaylightRegulationMessage(string value)
    {
        this._group1DaylightRegulationDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group1DaylightRegulationDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 1 Daylight Regulation valid state. </summary>
    public void SetGroup1DaylightRegulationValid()
    {
        this.SetGroup1DaylightRegulationStatus(BorderStatus.Normal);

        this.SetGroup1DaylightRegulationMessage(string.Empty);
    }

    /// <summary> This method returns the group 2 daylight regulation. </summary>
    /// <returns> returns the group 2 daylight regulation. </returns>
    public bool GetGroup2DaylightRegulation()
    {
        // The regulation flag is read on the checkbox's thread. Reading it always leaves the field
        // valid.
        bool c = false;
        this.chkGroup2DaylightRegulation.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGroup2DaylightRegulation.Checked;
        }));

        this.SetGroup2DaylightRegulationValid();
        return c;
    }

    /// <summary> Sets Group 2 Daylight Regulation. </summary>
    /// <param name="value"> True to value. </param>
    public void SetGroup2DaylightRegulation(bool value)
    {
        this.chkGroup2DaylightRegulation.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup2DaylightRegulation.Checked = value;

        }));
    }

    /// <summary> Sets Group 2 Daylight Regulation status. </summary>
    /// <param name="value"> True if valid, false if not. </param>
    public void SetGroup2DaylightRegulationStatus(BorderStatus value)
    {
        this.chkGroup2DaylightRegulation.Invoke((MethodInvoker) (() =>
        {
            this.chkGroup2DaylightRegulation.WidgetStatus = value;
        }));
    }

    /// <summary> Sets Group 2 Daylight Regulation message. </summary>
    /// <param name="value"> The message. </param>
    public void SetGroup2DaylightRegulationMessage(string value)
    {
        this._group2DaylightRegulationDecorator.Invoke((MethodInvoker) (() =>
        {
            this._group2DaylightRegulationDecorator.StatusMessage = value;
        }));
    }

    /// <summary> Sets Group 2 Daylight Regulation valid state. </summary>
    public void SetGroup2DaylightRegulationValid()
    {
        this.SetGroup2DaylightRegulationStatus(BorderStatus.Normal);

        this.SetGroup2DaylightRegulationMessage(string.Empty);
    }

    /// <summary> This method returns the group 3 daylight regulation. </summary>
    /// <returns> returns the group 3 daylight regulation. </returns>
    public bool GetGroup3DaylightRegulation()
    {
        // The regulation flag is read on the checkbox's thread. Reading it always leaves the field
        // valid.
        bool c = false;
        this.chkGroup3DaylightRegulation.Invoke((MethodInvoker) (() =>
        {
            c = this.chkGroup3DaylightRegulation.Checked;
        }));

        this.SetGroup3DaylightRegulationValid();
        return c;
    }

    #endregion
}
}
