/*
 * Lets the user edit a location stored in a LocationViewModel and shows the resulting midnight
 * shift in minutes. The location is longitude and latitude as degrees, minutes and seconds, with
 * hemisphere buttons, a time zone and a daylight-saving flag. The constructor copies the view
 * model into the controls. Key filters and Validating handlers then clip each box and call
 * UpdateMidnightShift, which reads the boxes through the Validate methods, writes the parsed parts
 * back into the view model and passes the signed values to Calculation.CalculateMidpoint. OK
 * repeats the same checks before closing, while Cancel restores the flags the constructor cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LordeMex;
using LordeMex.Features;
using Utility;
using Utility.Types;

internal partial class LocationSelectorForm : Form {
    private const char DELETE = '\b';
    /// <summary>
    /// Fixed base date: January 2 at 00:00 of a constant year. UpdateMidnightShift measures the
    /// calculated midnight from it in whole minutes.
    /// </summary>
    private readonly DateTime _referenceMidnight = new DateTime(NumericConstants.ltj(136), 1, 2, 0, 0, 0);
    private readonly ToolTip _toolTip;
    /// <summary>
    /// True when IsVisible was set at construction; CancelButtonClick reads it.
    /// </summary>
    private readonly bool _midnightShiftChanged;
    private readonly LocationViewModel _locationVm;
    /// <summary>
    /// Set by Dispose; CheckDisposed turns every later ViewModel read into an
    /// ObjectDisposedException.
    /// </summary>
    private bool _disposed;

    internal LocationSelectorForm(LocationViewModel viewModel)
    {
        // The tool tip is created before the designer code runs, and texts, tips and values are
        // filled in after it, since they need the controls. _locationVm must be assigned before
        // any Initialize call that reads ViewModel.
        this._toolTip = new ToolTip();
        this.InitializeComponent();
        this._locationVm = viewModel;
        this.InitializeTexts();
        this.InitializeToolTips();
        this.InitializeCoordinates();
        this.InitializeTimeZone();
        this.SetDaylightSaving(viewModel.IsActive);
        this.InitializeHemisphere();
        // Captured before line 38 clears IsVisible, so that Cancel can set it again.
        this._midnightShiftChanged = this.ViewModel.IsVisible;
        if (this.ViewModel.IsVisible) {
            // The label starts from the stored shift and is recalculated whenever a box is
            // validated or a check box or radio handler runs.
            this.lblMidnightValue.Text = this.ViewModel.Width.ToString(CultureInfo.InvariantCulture);
            this.ViewModel.IsVisible = false;
            this.ViewModel.IsEnabled = false;
        }
    }

    internal LocationViewModel ViewModel
    {
        get
        {
            this.CheckDisposed();
            return this._locationVm;
        }
    }

    protected override void Dispose(bool disposing)
    {
        // The flag is set first, so any handler reached during disposal already finds ViewModel
        // throwing.
        this._disposed = true;
        foreach (Control element in this.Controls) element.Dispose();
        this._toolTip.Dispose();
        base.Dispose(disposing);
    }

    private void CheckDisposed()
    {
        if (this._disposed) throw new ObjectDisposedException(this.GetType().Name);
    }

    private void InitializeHemisphere()
    {
        // Any Facing other than West selects East, and any LastDirection other than North selects
        // South, so each radio pair starts with one button checked.
        switch (this.ViewModel.Facing) {
        case LocationViewModel.Hemisphere.West:
            this.radWest.Checked = true;
            break;
        default:
            this.radEast.Checked = true;
            break;
        }

        switch (this.ViewModel.LastDirection) {
        case LocationViewModel.Hemisphere.North:
            this.radNorth.Checked = true;
            break;
        default:
            this.radSouth.Checked = true;
            break;
        }
    }

    private void SetDaylightSaving(bool isChecked) => this.chkDayLightSaving.Checked = isChecked;

    private void InitializeTimeZone() => this.tbTimeZone.Text = this.ViewModel.Amount.ToString(CultureInfo.InvariantCulture);

    private void InitializeCoordinates()
    {
        // Longitude parts come from Total, Rate and Offset, and latitude parts from Scale, Speed
        // and Limit. ValidateLongitude and ValidateLatitude write back to the same properties.
        this.tbLongtitudeDeg.Text = this.ViewModel.Total.ToString(CultureInfo.InvariantCulture);
        this.tbLongtitudeMin.Text = this.ViewModel.Rate.ToString(CultureInfo.InvariantCulture);
        this.tbLongtitudeSec.Text = this.ViewModel.Offset.ToString(CultureInfo.InvariantCulture);
        this.tbLatitudeDeg.Text = this.ViewModel.Scale.ToString(CultureInfo.InvariantCulture);
        this.tbLatitudeMin.Text = this.ViewModel.Speed.ToString(CultureInfo.InvariantCulture);
        this.tbLatitudeSec.Text = this.ViewModel.Limit.ToString(CultureInfo.InvariantCulture);
    }

    private void InitializeToolTips()
    {
        // RemoveAll clears earlier tips. The three latitude boxes share one text, and so do the
        // three longitude boxes.
        this._toolTip.RemoveAll();
        this._toolTip.SetToolTip(this.tbTimeZone, ZentevikDynadimmerStrings.mbz);
        this._toolTip.SetToolTip(this.tbLatitudeDeg, ZentevikDynadimmerStrings.mbx);
        this._toolTip.SetToolTip(this.tbLatitudeMin, ZentevikDynadimmerStrings.mbx);
        this._toolTip.SetToolTip(this.tbLatitudeSec, ZentevikDynadimmerStrings.mbx);
        this._toolTip.SetToolTip(this.tbLongtitudeDeg, ZentevikDynadimmerStrings.mby);
        this._toolTip.SetToolTip(this.tbLongtitudeMin, ZentevikDynadimmerStrings.mby);
        this._toolTip.SetToolTip(this.tbLongtitudeSec, ZentevikDynadimmerStrings.mby);
        this._toolTip.SetToolTip(this.chkDayLightSaving, ZentevikDynadimmerStrings.mbw);
    }

    private void InitializeTexts()
    {
        this.Text = LocationSelectorStrings.mbt;
        this.lblLatitude.Text = LocationSelectorStrings.mbl;
        this.lblLatitudeDeg.Text = LocationSelectorStrings.mbk;
        this.lblLatitudeMin.Text = LocationSelectorStrings.mbn;
        this.lblLatitudeSeconds.Text = LocationSelectorStrings.mbo;
        this.lblLongitude.Text = LocationSelectorStrings.mbm;
        this.lblLongitudeDeg.Text = LocationSelectorStrings.mbk;
        this.lblLongitudeMin.Text = LocationSelectorStrings.mbn;
        this.lblLongitudeSeconds.Text = LocationSelectorStrings.mbo;
        this.lblMidnightShift.Text = LocationSelectorStrings.mbr;
        this.lblTimeZone.Text = LocationSelectorStrings.mbs;
        this.OK_Button.Text = LocationSelectorStrings.mbj;
        this.cancel_Button.Text = LocationSelectorStrings.mbi;
        this.chkDayLightSaving.LabelText = LocationSelectorStrings.mbp;
        this.lblCustomLocation.Text = LocationSelectorStrings.mbq;
    }

    private void OkButtonClick(object sender, EventArgs e)
    {
        // Input that fails leaves the dialog open, and the failing check has already shown its
        // message. Only success marks the view model enabled and sets the OK result.
        if (!this.ValidateInput()) return;
        this.ViewModel.IsEnabled = true;
        this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Runs the same checks as UpdateMidnightShift, stopping at the first failure so at most one
    /// message box appears. The computed midnight is discarded; only whether the calculation
    /// succeeds counts. Because validating is false, coordinates and time zone are written into the
    /// view model as each check passes, even when a later one fails.
    /// </summary>
    private bool ValidateInput()
    {
        var isValid = false;
        decimal longitude;
        decimal latitude;
        var midnight = default(DateTime);
        if (!this.ValidateLongitude(out longitude, false)) return isValid;
        if (!this.ValidateLatitude(out latitude, false)) return isValid;
        if (!this.ValidateTimeZone(out decimal timeZone, false)) return isValid;
        if (!Calculation.CalculateMidpoint(latitude, longitude, timeZone, ref midnight, this.chkDayLightSaving.Checked)) {
            ZentevikMessageBox.Show(ZentevikDynadimmerStrings.mcc);
            return isValid;
        }

        isValid = true;
        return isValid;
    }

    /// <summary>
    /// Each box must hold text that Convert.ToDecimal can parse with the invariant culture,
    /// otherwise it throws FormatException.
    /// </summary>
    private PolarCoordinate GetLongitudeCoordinate() =>
        new PolarCoordinate(Convert.ToDecimal(this.tbLongtitudeDeg.Text, CultureInfo.InvariantCulture),
            Convert.ToDecimal(this.tbLongtitudeMin.Text, CultureInfo.InvariantCulture),
            Convert.ToDecimal(this.tbLongtitudeSec.Text, CultureInfo.InvariantCulture));

    private PolarCoordinate GetLatitudeCoordinate() =>
        new PolarCoordinate(Convert.ToDecimal(this.tbLatitudeDeg.Text, CultureInfo.InvariantCulture),
            Convert.ToDecimal(this.tbLatitudeMin.Text, CultureInfo.InvariantCulture),
            Convert.ToDecimal(this.tbLatitudeSec.Text, CultureInfo.InvariantCulture));

    /// <summary>
    /// Recomputes the shift from the current boxes. A failed range check shows its own message,
    /// returns early and leaves the label as it was.
    /// </summary>
    private void UpdateMidnightShift()
    {
        var midnight = default(DateTime);
        if (!this.ValidateLatitude(out decimal latitude, false)) return;

        if (!this.ValidateLongitude(out decimal longitude, false)) return;

        if (!this.ValidateTimeZone(out decimal timeZone, false)) return;

        if (!Calculation.CalculateMidpoint(latitude, longitude, timeZone, ref midnight, this.chkDayLightSaving.Checked)) {
            // On a failed calculation the label falls back to the last stored shift (Width), which is left
            // unchanged.
            this.lblMidnightValue.Text = this.ViewModel.Width.ToString(CultureInfo.InvariantCulture);
            return;
        }

        // Example: if the calculated midnight lies 90.5 minutes after the reference, TotalMinutes
        // is 90.5 and the int cast stores 90. The cast truncates toward zero, so -90.5 becomes
        // -90.
        var shift = midnight - this._referenceMidnight;
        this.ViewModel.Width = (int)shift.TotalMinutes;
        this.lblMidnightValue.Text = this.ViewModel.Width.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Combines the three parts into one value, range-checks it unsigned, then makes it negative
    /// for the West hemisphere. When validating is false, the raw degree, minute and second parts
    /// are stored in the view model.
    /// </summary>
    private bool ValidateLongitude(out decimal locationLongitude, bool validating)
    {
        var decimalDegrees = this.GetLongitudeCoordinate();
        locationLongitude = decimalDegrees.ToSingleDecimal();
        if (locationLongitude > NumericConstants.ltj(67) || locationLongitude < 0) {
            ZentevikMessageBox.Show(ZentevikDynadimmerStrings.mcb);
            return false;
        }

        // The sign comes from the stored Facing, not from the radio buttons, so DirectionChanged
        // must store the hemisphere before recalculating.
        if (this.ViewModel.Facing == LocationViewModel.Hemisphere.West) locationLongitude = -locationLongitude;
        if (validating) return true;
        this.ViewModel.Total = decimalDegrees.Degrees;
        this.ViewModel.Rate = decimalDegrees.Minutes;
        this.ViewModel.Offset = decimalDegrees.Seconds;
        return true;
    }

    private bool ValidateLatitude(out decimal locationLatitude, bool validating)
    {
        var decimalDegrees = this.GetLatitudeCoordinate();
        var locationDegrees = decimalDegrees.ToSingleDecimal();
        locationLatitude = locationDegrees;
        if (locationLatitude > NumericConstants.ltj(135) || locationLatitude < 0) {
            ZentevikMessageBox.Show(ZentevikDynadimmerStrings.mca);
            return false;
        }

        // South latitudes become negative only after the range check on the unsigned value.
        if (this.ViewModel.LastDirection == LocationViewModel.Hemisphere.South) locationLatitude = -locationLatitude;

        if (validating) return true;

        this.ViewModel.Scale = decimalDegrees.Degrees;
        this.ViewModel.Speed = decimalDegrees.Minutes;
        this.ViewModel.Limit = decimalDegrees.Seconds;
        return true;
    }

    private bool ValidateTimeZone(out decimal timeZone, bool validating)
    {
        timeZone = this.ParseTimeZone();
        // An out-of-range value shows a message and returns false without storing anything.
        if (timeZone > NumericConstants.ltj(18) || timeZone < NumericConstants.ltj(615)) { ZentevikMessageBox.Show(ZentevikDynadimmerStrings.mcd); } else
        {
            if (validating == false) this.ViewModel.Amount = Convert.ToDecimal(timeZone);
            return true;
        }

        return false;
    }

    private decimal ParseTimeZone()
    {
        // Parses with the invariant culture, matching the formatting used elsewhere; text
        // that fails to parse counts as zero.
        if (decimal.TryParse(this.tbTimeZone.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out var n)) return n;
        return decimal.Zero;
    }

    /// <summary>
    /// Degree, minute and second boxes accept only digits and backspace.
    /// </summary>
    private void DegreesKeyPress(object sender, KeyPressEventArgs e) => this.FilterKeyPress(e, new char[0]);

    private void MinutesSecondsKeyPress(object sender, KeyPressEventArgs e) => this.FilterKeyPress(e, new char[0]);

    /// <summary>
    /// A time zone may also hold a sign and a fraction of an hour.
    /// </summary>
    private void TimeZoneKeyPress(object sender, KeyPressEventArgs e) => this.FilterKeyPress(e, new[] { '-', '+', '.', ',' });

    /// <summary>
    /// Replaces every occurrence of one character with another, then parses the text as a double
    /// with the invariant culture. The box is rewritten with the value clipped to a fixed range, or
    /// with a fixed fallback string when parsing fails.
    /// </summary>
    private void TimeZoneValidating(object sender, CancelEventArgs e)
    {
        var textBox = (TextBox)sender;
        if (textBox.Text != string.Empty)
            textBox.Text = textBox.Text.Replace((char)NumericConstants.ltj(63), (char)NumericConstants.ltj(62));
        textBox.Text = double.TryParse(textBox.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var value)
            ? Validation.Clip(value, NumericConstants.mvg(15), NumericConstants.mvg(16)).ToString(CultureInfo.InvariantCulture)
            : StringConstants.ltg(64253);
        this.UpdateMidnightShift();
    }

    /// <summary>
    /// Minutes and seconds are clipped to a range from 0 to a shared upper limit before the shift
    /// is recomputed.
    /// </summary>
    private void MinutesSecondsValidating(object sender, CancelEventArgs e)
    {
        var tb = (TextBox)sender;
        const int minValue = 0;
        var maxValue = NumericConstants.ltj(183);
        this.ClipTextBoxValue(tb, minValue, maxValue);
        this.UpdateMidnightShift();
    }

    private void LongitudeDegreesValidating(object sender, CancelEventArgs e)
    {
        var tb = (TextBox)sender;
        const int minValue = 0;
        var maxValue = NumericConstants.ltj(233);
        this.ClipTextBoxValue(tb, minValue, maxValue);
        this.UpdateMidnightShift();
    }

    private void LatitudeDegreesValidating(object sender, CancelEventArgs e)
    {
        var tb = (TextBox)sender;
        const int minValue = 0;
        var maxValue = NumericConstants.ltj(56);
        this.ClipTextBoxValue(tb, minValue, maxValue);
        this.UpdateMidnightShift();
    }

    /// <summary>
    /// Setting Handled to true drops the key, so a character passes only when it is a digit, a
    /// backspace or one of allowedChars.
    /// </summary>
    private void FilterKeyPress(KeyPressEventArgs e, IEnumerable<char> allowedChars)
    {
        e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != DELETE && !allowedChars.Contains(e.KeyChar);
        // KeyPress fires before the character is inserted, so validation is queued to run once the
        // text holds it. A backspace is left to validation on leaving the box, so a box emptied
        // with it can take a new value.
        if (!e.Handled && e.KeyChar != DELETE) this.BeginInvoke(new MethodInvoker(() => this.Validate()));
    }

    /// <summary>
    /// Rewrites the box as a whole number in range. Empty text and text that int.TryParse rejects
    /// are replaced by a fixed placeholder string, which later passes leave as is. Example: with a
    /// range of 0 to 10, the text 25 becomes 10.
    /// </summary>
    private void ClipTextBoxValue(TextBox tb, int minValue, int maxValue)
    {
        if (tb == null) return;
        if (string.IsNullOrEmpty(tb.Text)) {
            tb.Text = StringConstants.ltg(64255);
            return;
        }

        if (tb.Text == StringConstants.ltg(64255)) return;
        if (!int.TryParse(tb.Text, out var value)) {
            tb.Text = StringConstants.ltg(64255);
            return;
        }

        value = Validation.Clip(value, minValue, maxValue);
        tb.Text = value.ToString(CultureInfo.InvariantCulture);
    }

    private void DaylightSavingChanged(object sender, EventArgs e)
    {
        this.UpdateMidnightShift();
        // The shift reads the check box directly, so it does not depend on IsActive being stored first.
        this.ViewModel.IsActive = this.chkDayLightSaving.Checked;
    }

    private void CancelButtonClick(object sender, EventArgs e)
    {
        // Values that the handlers have already written to the view model are not undone; only the
        // two flags are restored.
        this.ViewModel.IsEnabled = true;
        // Sets IsVisible again only if it was set when the form opened, since the constructor cleared
        // it.
        if (this._midnightShiftChanged) this.ViewModel.IsVisible = true;
        this.DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Serves both radio pairs. A pair with neither button checked leaves its stored hemisphere
    /// unchanged. Both hemispheres are stored before UpdateMidnightShift because the coordinate
    /// signs are read from the view model.
    /// </summary>
    private void DirectionChanged(object sender, EventArgs e)
    {
        if (this.radNorth.Checked) {
            this.ViewModel.LastDirection = LocationViewModel.Hemisphere.North;
        } else if (this.radSouth.Checked) {
            this.ViewModel.LastDirection = LocationViewModel.Hemisphere.South;
        }

        if (this.radEast.Checked) {
            this.ViewModel.Facing = LocationViewModel.Hemisphere.East;
        } else if (this.radWest.Checked) {
            this.ViewModel.Facing = LocationViewModel.Hemisphere.West;
        }

        this.UpdateMidnightShift();
    }
}
