using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using LordeMex;

namespace MelriVo
{
    /// <summary>
    ///     Displays text outlined in a rectangle, and can display contextual color based on set boundaries.
    /// </summary>
    [ComVisible(false)]
    public partial class ZentevikStatusTextBox : ZentevikStatusBaseControl, IMelriVo
    {
        private readonly ToolTip         _toolTip        = new ToolTip();                /* ToolTip object that displays an outline of what text is allowed to be entered. */
        private readonly List<char>      _allowedChars   = new List<char>();             /* List of characters that can be entered. */
        private readonly ZentevikTextBox  _textBox        = new ZentevikTextBox();         /* TextBox control that displays the status text. */

        private int                      _count          = 1;                            /* Contains the count of the bytes that make up the Value. */
        private ValueStatus              _valueStatus    = ValueStatus.Success;          /* Saves the status of the Value property. */



        #region Public Properties

        /// <summary>
        ///     Gets or sets a value indicating whether the control displays a wrap for any line of text that reaches the right 
        ///     edge of the control.
        /// </summary>
        public bool TextBoxWordWrap
        {
            get
            {
                CheckDisposedStatus();
                return _textBox.WordWrap;
            }
            set
            {
                CheckDisposedStatus();
                _textBox.WordWrap = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether or not the underlying ZentevikTextBox control is multiline. This will 
        ///     specify whether or not multiple hex bytes will be placed on one line or to wrap at the right border. This 
        ///     property is called "TextBoxMultiline" because it is a pass-through property to the underlying ZentevikTextBox 
        ///     control.
        /// </summary>
        public bool TextBoxMultiline
        {
            get
            {
                CheckDisposedStatus();
                return _textBox.Multiline;
            }
            set
            {
                CheckDisposedStatus();
                _textBox.Multiline = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating the number of bytes that make up the <see cref="ZentevikStatusTextBox.Value"/> 
        ///     property.
        /// </summary>
        public int NumberOfBytes
        {
            get
            {
                CheckDisposedStatus();
                // When the byte array divides evenly into _count intervals this reports the bytes
                // per interval, otherwise the whole length. For example, 8 bytes with _count 4
                // gives 2, and 7 bytes with _count 2 gives 7. With _count 1 it is always
                // Value.Length.
                return Value.Length % _count == 0 ? Value.Length / _count : Value.Length;
            }
            set
            {
                CheckDisposedStatus();
                // Replaces Value with a zero-filled array of the requested length, so any previous
                // content is lost. The length set here is the total byte count, which the getter
                // then divides by _count.
                Value = new byte[value];
                UpdateControl();
            }
        }

        /// <summary>
        ///     The property that describes how many bytes to have in each interval in the Value when Hex style is being used.
        ///     In all other styles, this is ignored. 
        /// </summary>
        public int Count
        {
            get
            {
                CheckDisposedStatus();
                return _count;
            }
            set
            {
                CheckDisposedStatus();
                _count = value;
            }
        }



        #endregion


        #region ObsoletePropertySupport

        /// <summary>
        ///     This property is obsolete now and supports backward compatibility. 
        ///     Use TextBoxMultiline property instead.
        /// </summary>
        public bool IsMultiLine
        {
            get
            {
                CheckDisposedStatus();
                return _textBox.Multiline;
            }
            set
            {
                CheckDisposedStatus();
                // Backward Compatibility Logic.
                _textBox.Multiline  = value;
                _textBox.WordWrap   = value;
            }
        }

        #endregion


        /// <summary>
        ///     Constructor for ZentevikStatusTextBox.
        /// </summary>
        public ZentevikStatusTextBox()
        {
            InitializeComponent();
            InitializeTextBox();
            InitContextMenu();
        }


        /// <summary>
        ///     Constructor for ZentevikStatusTextBox that has IContainer object.
        /// </summary>
        /// <param name="container">A container to add the sub control to.</param>
        public ZentevikStatusTextBox(IContainer container)
        {
            // The control is added to the container before its children are created.
            container.Add(this);
            InitializeComponent();
            InitializeTextBox();
            InitContextMenu();
        }


        /// <summary>
        ///     Method returns true if the status of the value allows it to be written; false otherwise.
        /// </summary>
        /// <returns>Returns true if the status of the value allows it to be written; false otherwise.</returns>
        public override bool IsValueCorrectToWrite()
        {
            CheckDisposedStatus();
            // Only a Success status permits writing. Warning, Error and Unknown all block it.
            return _valueStatus == ValueStatus.Success;
        }


        /// <summary>
        ///     Method validates the input value being entered in the text box.
        /// </summary>
        public override bool ValidateValues()
        {
            CheckDisposedStatus();
            return ValidateInput();
        }


        /// <summary>
        ///     Method updates the caption and shows the value in the specified format.
        /// </summary>
        protected override void UpdateControl()
        {
            // DisplayValue validates the new text before SetMaxLength runs, so in Ascii style that
            // validation compares against the MaxLength from before this update.
            DisplayValue();
            Invalidate();
            SetMaxLength();
        }


        /// <summary>
        ///     Override of the OnPaint method. Calls the event implementation of the base class.
        /// </summary>
        /// <param name="e">A PaintEventArgs event from the OnPaint event.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Draws the border to the control.
            DrawControlBorder(e.Graphics);
        }


        /// <summary>
        ///     Event that fires when the control is resized. Calls the underlying implementation of the base class and then 
        ///     resizes the sub controls to occupy the same amount of space.
        /// </summary>
        /// <param name="e">Event args from the OnResize event that is being handled.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Keeps the one-pixel inset on every side so the border painted in OnPaint stays
            // visible.
            _textBox.Size = new Size(DisplayRectangle.Width - 2, DisplayRectangle.Height - 2);
        }


        /// <summary>
        ///     Method disposes the component by disposing the tool tip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The tooltip is disposed on every call, including finalizer calls where disposing is
            // false.
            _toolTip.Dispose();
            base.Dispose(disposing);
        }


        private void InitializeTextBox()
        {
            // Setup the borders on the text box.
            _textBox.BorderStyle = BorderStyle.FixedSingle;

            // Inset the textbox by one pixel.
            _textBox.Location = new Point(1, 1);

            // Size the textbox to the display area minus the border.
            _textBox.Size = new Size(DisplayRectangle.Width - 2, DisplayRectangle.Height - 2);

            // Setting Anchor afterwards clears the Dock setting in Windows Forms, so the Anchor
            // value is the one that takes effect.
            _textBox.Dock = DockStyle.Fill;

            _textBox.Anchor     = AnchorStyles.Left;
            _textBox.AutoSize   = true;
            _textBox.Multiline  = false;
            _textBox.CausesValidation = true;

            // The text box goes into column 2, row 0 of the layout panel.
            layoutPanel.Controls.Add(_textBox, 2, 0);

            // Validate the input on the text input box.
            _textBox.KeyPress += TextBox_KeyPress;

            // Validate the input on the lost focus event of the text box.
            _textBox.LostFocus += TextBox_LostFocus;
        }


        private void SetValueStatus(string toolTipText, ValueStatus status)
        {
            // Reset the tool tip.
            _toolTip.RemoveAll();

            // Passing Unknown keeps the previous status and only refreshes the tooltip and colour.
            if (status != ValueStatus.Unknown)
                _valueStatus = status;

            if (_valueStatus == ValueStatus.Unknown  ||  _valueStatus == ValueStatus.Success)
            {
                // The hex/decimal summary tooltip is shown only for a single interval value.
                if (_count == 1)
                    _toolTip.SetToolTip(_textBox, string.Format(ZentevikStrings.String04, Utilities.ToHexString(Value), Utilities.ToDecimalString(Value)));
                _textBox.ForeColor = ColorScheme.GeneralColors.TextColor;
            }
            else if (_valueStatus == ValueStatus.Warning)
            {
                _textBox.ForeColor = ColorScheme.GeneralColors.StatusBorderWarning;
                _toolTip.SetToolTip(_textBox, toolTipText);
            }
            else if (_valueStatus == ValueStatus.Error)
            {
                _textBox.ForeColor = ColorScheme.GeneralColors.StatusBorderError;
                _toolTip.SetToolTip(_textBox, toolTipText);
            }
        }


        private void DisplayValue()
        {
            // Create a new string builder to display the data in the proper format.
            StringBuilder sb = new StringBuilder();

            switch(Style)
            {
                // Format the text for Hex and do interval sequence of hex.
                case DisplayStyle.Hex:
                    // Grouping with "_" dividers applies only when the value splits evenly into
                    // _count intervals. Otherwise the whole array is shown as one hex string.
                    if (_count > 1  &&  Value.Length % _count == 0  &&  Value.Length / _count == NumberOfBytes)
                    {
                        StringBuilder builder   = new StringBuilder();
                        int counter             = 0;

                        while (counter < Value.Length)
                        {
                            // A fresh array per interval, so Value itself is never changed while
                            // formatting.
                            byte[]    tempBytes = new byte[NumberOfBytes];

                            // Copy bytes out of the source array.
                            Array.Copy(Value, counter, tempBytes, 0, NumberOfBytes);

                            // Test bounds of string to make sure it will fit within the bounds of the control.
                            var data = string.Concat(builder, Utilities.ToHexString(tempBytes));
                            // The pending line is measured with the candidate interval appended.
                            // If it would be wider than the text box, the line is closed and the
                            // interval starts a new line, so text wraps instead of scrolling
                            // horizontally.
                            if (TextRenderer.MeasureText(data, _textBox.Font).Width > _textBox.Width)
                            {
                                // Move the finished line to the main string builder and start a new line.
                                sb.Append(builder);
                                sb.Append(System.Environment.NewLine);
                                builder = new StringBuilder(Utilities.ToHexString(tempBytes));
                            }
                            else
                            {
                                builder.Append(Utilities.ToHexString(tempBytes));
                            }

                            // Add the divider.
                            if (counter + NumberOfBytes != Value.Length)
                                builder.Append("_");

                            // Increment the counter.
                            counter += NumberOfBytes;
                        }

                        // Append the builder to the main string builder.
                        sb.Append(builder);
                    }
                    else
                    {
                        sb.Append(Utilities.ToHexString(Value));
                    }
                    break;


                // Format the text for Ascii.
                case DisplayStyle.Ascii:
                    sb.Append(Utilities.ToAsciiString(Value));
                    break;


                // Format the text for Decimal and do interval sequence of decimal;also setup to go through the value.
                // This is where the conversion factor and conversion offset are used.
                case DisplayStyle.Dec:
                    // Same interval grouping as hex, with each interval printed in decimal.
                    // Grouped output skips ConversionFactor and ConversionOffset, which apply only
                    // to the single-value path below.
                    if (_count > 1  &&  Value.Length % _count == 0  &&  Value.Length / _count == NumberOfBytes)
                    {
                        StringBuilder builder   = new StringBuilder();
                        int counter             = 0;

                        while (counter < Value.Length)
                        {
                            // Create a new temporary data array so that we don't screw up the original array.
                            byte[]    tempBytes = new byte[NumberOfBytes];

                            // Copy bytes out of the source array.
                            Array.Copy(Value, counter, tempBytes, 0, NumberOfBytes);

                            // Test if the data to paint to the control is larger than the control. If it is, then 
                            // insert a new line break. This code makes the string wrap, instead of doing a horizontal
                            // scroll bar.
                            var dat = string.Concat(builder, Utilities.ToDecimalString(tempBytes));

                            if (TextRenderer.MeasureText(dat, _textBox.Font).Width > _textBox.Width)
                            {
                                sb.Append(builder);
                                sb.Append(System.Environment.NewLine);
                                builder = new StringBuilder(Utilities.ToDecimalString(tempBytes));
                            }
                            else
                            {
                                builder.Append(Utilities.ToDecimalString(tempBytes));
                            }

                            // Add the divider if this is not the last interval.
                            if (counter + NumberOfBytes != Value.Length)
                                builder.Append("_");

                            // Increment the counter.
                            counter += NumberOfBytes;
                        }

                        sb.Append(builder);
                        break;
                    }

                    double value = Utilities.ToDecimal(Value);

                    // This is where the conversion happens.
                    value = (value * ConversionFactor) + ConversionOffset;

                    // Pull the scale out of the decimal used to do the conversion.
                    var scale = ((int)(BitConverter.GetBytes(decimal.GetBits((decimal)ConversionFactor)[3])[2]));

                    // Determine the max fraction to display.
                    var    maxFractionToDisplay = new System.Text.StringBuilder("0");

                    if (scale >= 1)
                    {
                        // Make sure that the scale is lower than or equal to 66.
                        if (scale > 66)
                            scale = 66;

                        // Round the number to the scale to avoid arithmetic errors.
                        value = Math.Round(value, scale);

                        for (var counter = 0; counter < scale; counter++)
                            maxFractionToDisplay.Append("0");
                    }

                    // The custom format is "0" followed by one extra "0" per scale digit. With a
                    // scale of 0 the value is printed with the invariant culture instead.
                    sb.Append(maxFractionToDisplay.ToString() != "0" ? value.ToString(maxFractionToDisplay.ToString()) : value.ToString(CultureInfo.InvariantCulture));
                    break;


                // Format the text for interval sequence.
                case DisplayStyle.Text:
                    sb.Append(StatusText);
                    break;
            }

            _textBox.Text = sb.ToString();
            ValidateInput();
        }


        private void SetMaxLength()
        {
            // Restricts the input range based on what type of display style we are using.
            switch (Style)
            {
                // If we are using the hex style, we need to determine if the value has sequenced bytes and 
                // adjust the max length accordingly.
                case DisplayStyle.Hex:
                    // With _count 1 the limit is two digits per byte plus room for a "0h" prefix.
                    // For example, 2 bytes allow 4 + 2 = 6 characters. With _count 3 and 2 bytes
                    // per interval it is 3*2 prefixes + 2 dividers + 3*2*2 digits = 20.
                    _textBox.MaxLength = _count <= 1 ? NumberOfBytes * 2 + "0h".Length : (_count * "0h".Length) + ((_count - 1) * "_".Length) + (_count * NumberOfBytes * 2);
                    break;


                // No limit on the number of decimal digits to be entered.
                case DisplayStyle.Dec:
                    // A MaxLength of 0 lifts the character cap on the text box.
                    _textBox.MaxLength = 0;
                    break;


                // Set the max length to the number of bytes for the ascii characters.
                case DisplayStyle.Ascii:
                    _textBox.MaxLength = NumberOfBytes;
                    break;
            }
        }


        private void DrawControlBorder(Graphics g)
        {
            // Color of the border being used to paint the control's display state.
            var borderColor = BackColor;

            switch (State)
            {
                // Paints the control with the back color to show that the communications widget is in normal state.
                case ControlState.Normal:
                    // The text box status follows the control state on every paint.
                    _textBox.WidgetStatus = BorderStatus.Normal;
                    borderColor           = BackColor;
                    break;

                // Paints the control with a gray border to show that the control is currently busy. The control is 
                // disabled so the text of the control will be greyed out.
                case ControlState.Busy:
                    _textBox.WidgetStatus = BorderStatus.Busy;
                    borderColor           = Color.Gray;
                    break;

                // Paints the control with a  red border to show that the control's state is in error.
                case ControlState.Error:
                    _textBox.WidgetStatus = BorderStatus.Error;
                    borderColor           = Color.Red;
                    break;

                // Paints the control with a orange border to show that the control's state is in warning.
                case ControlState.Warning:
                    _textBox.WidgetStatus = BorderStatus.Warning;
                    borderColor           = Color.Orange;
                    break;
            }

            // Paint the control.
            ControlPaint.DrawBorder(g, DisplayRectangle, borderColor, ButtonBorderStyle.Solid);
        }


        private void ReadValueFromText()
        {
            switch (Style)
            {
                case DisplayStyle.Hex:
                    if (_count != 1)
                    {
                        var decimalString = _textBox.Text.Replace("0x", string.Empty);
                        decimalString = decimalString.Replace("0h", string.Empty);
                        var decimalStringSplitted = decimalString.Split('_');

                        byte[] newValue1 = new byte[0];
                        foreach (var splitString in decimalStringSplitted)
                        {
                            // Each interval is parsed on its own and its bytes are reversed before
                            // appending. The text shows each interval most significant byte first,
                            // while Value stores each interval least significant byte first.
                            newValue1 = newValue1.Concat(Utilities.HexToByteArray(splitString).Reverse()).ToArray();
                        }

                        Value = newValue1;
                        return;
                    }

                    // Reversed for the same reason: the text is most significant byte first and
                    // Value is stored least significant byte first.
                    Value = Utilities.HexToByteArray(_textBox.Text).Reverse().ToArray();
                    break;

                case DisplayStyle.Ascii:
                  Value = Utilities.AsciiToByteArray(_textBox.Text);
                  break;

                case DisplayStyle.Dec:
                    if (_count > 1)
                    {
                        // Strip the hex and handle multibyte hex.
                        var decimalString = _textBox.Text.Replace("0x", string.Empty);
                        decimalString = decimalString.Replace("0h", string.Empty);
                        var decimalStringSplitted = decimalString.Split('_');

                        var i = 0;
                        foreach (var splitString in decimalStringSplitted)
                        {
                            // Each interval must fit a uint. Empty, negative or oversized text
                            // throws here. Only the low NumberOfBytes bytes are kept, so
                            // NumberOfBytes must not exceed 4, or the copy below throws.
                            uint newValue = Convert.ToUInt32(splitString);

                            var barray = BitConverter.GetBytes(newValue);

                            var newValue1 = new byte[NumberOfBytes];
                            Array.Copy(barray, 0, newValue1, 0, NumberOfBytes);

                            var j = 0;

                            while (j < newValue1.Length)
                            {
                                // Writes into the existing Value array in place, so Value must
                                // already be at least _count * NumberOfBytes bytes long.
                                Value[i] = newValue1[j];
                                i++;
                                j++;
                            }
                        }
                        return;

                    }
                
                    var value = Convert.ToDouble(_textBox.Text, CultureInfo.InvariantCulture);

                    // Convert.
                    value -= ConversionOffset;
                    value /= ConversionFactor;

                    // Write all the new values in reversed order. Hex using little endian uses 
                    // the left most byte as the LSB, not the rightmost byte.
                    var printedValue = (long)value;

                    // Grab the byte array.
                    var bytes = BitConverter.GetBytes(printedValue);

                    // Only reverse if the system is big endian.
                    if (!BitConverter.IsLittleEndian)
                    {
                        Array.Reverse(bytes);
                    }

                    // Copies only indices that exist in both arrays. Bytes of Value beyond the 8
                    // bytes of a long keep their previous contents.
                    var    index = Value.Length - 1;

                    // Copy the array.
                    while(index >= 0)
                    {
                        if (index < bytes.Length)
                            Value[index] = bytes[index];

                        index -= 1;
                    }
                    break;
            }
        }


        /// <summary>
        ///     Key press event for the whole control.
        /// </summary>
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Validate the character.
            var isAllowed = IsCharAllowed(e.KeyChar);

            // Pass the boolean value return from the above to see if it is an acceptable character.
            if (!isAllowed)
            {
                // We don't want the character to show up in the text box so we set it to true.
                e.Handled = true;
            }

            // Call below to raise the corresponding event.
            base.OnKeyPress(e);
        }


        /// <summary>
        ///     Event that fires when the caption is no longer focused. Validates the value that is in the caption.
        /// </summary>
        private void TextBox_LostFocus(object sender, EventArgs e)
        {
            // Validation runs first so the border colour and tooltip reflect the edited text. The
            // text is then read back and the change event raised whether or not validation passed.
            ValidateInput();

            // Read the value back from the text.
            ReadValueFromText();

            InvokeValueChanged();
        }


        /// <summary>
        ///     Method validates the input value being entered in the text box.
        /// </summary>
        private bool ValidateInput()
        {
            // Flag to use for empty string checking.
            var isEmpty = _textBox.Text == string.Empty;

            // Reset the text.
            if (isEmpty)
                _textBox.Text = string.Empty;

            // Initialize a bool.
            var valid = true;

            // Validate the string based on the value of the dropdown list.
            switch (Style)
            {
                case DisplayStyle.Hex:
                    if (!ValidateHexInput(_textBox.Text))
                        valid = false;
                    break;

                case DisplayStyle.Ascii:
                    // In Ascii style the text must be exactly MaxLength characters, which
                    // SetMaxLength sets to NumberOfBytes.
                    if (_textBox.TextLength != _textBox.MaxLength)
                    {
                        SetValueStatus(ZentevikStrings.String04, ValueStatus.Error);
                        valid = false;
                    }
                    // The ASCII bytes are checked as one number, so the text is limited by
                    // MinValue and MaxValue just like a numeric entry.
                    if (!IsWithinLimits(Convert.ToDouble(Utilities.ToDecimal(Utilities.AsciiToByteArray(_textBox.Text)), CultureInfo.InvariantCulture)))
                    {
                        valid = false;
                    }
                    break;
                case DisplayStyle.Dec:
                    if (!ValidateDecimalInput(_textBox.Text))
                        valid = false;
                    break;
            }

            // Only a full pass resets the status to Success. Every failure path has already set
            // its own Error or Warning status and tooltip.
            if (valid)
                SetValueStatus(string.Empty, ValueStatus.Success);

            return valid;
        }

        /// <summary>
        /// Validates the incoming decimal number based on the min and max settings.
        /// </summary>
        /// <param name="value">The number to validate.</param>
        /// <param name="count">Current count of the input array.</param>
        /// <returns>True if the number is within the min and max settings; false otherwise.</returns>
        private bool IsWithinLimits(double value, int? count = null)
        {
            // The index is shown 1-based. For example, an index of 0 gives "[1]". When no index is
            // passed, null + 1 stays null and the text is "[]".
            var countstr = "[" + (count + 1) + "]";

            var newValue    = value;
            // Lifted nullable arithmetic: an unset limit stays null and its check is skipped. Set
            // limits are scaled by ConversionFactor before comparison.
            var minNullable = MinValue * ConversionFactor;

            // Validate that the new number is greater than the min if min is available.
            if (minNullable != null && newValue < minNullable)
            {
                SetValueStatus(string.Format(ZentevikStrings.String12, countstr, FormatLimit(minNullable)), ValueStatus.Error);
                return false;
            }

            var maxNullable = MaxValue * ConversionFactor;

            if (maxNullable != null && newValue > maxNullable)
            {
                SetValueStatus(string.Format(ZentevikStrings.String11, countstr, FormatLimit(maxNullable)), ValueStatus.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Converts the nullable doubles to a string for printing, 
        /// based on the hex, ascii or dec settings.
        /// </summary>
        /// <param name="value">Nullable double.</param>
        /// <returns>The formatted limit.</returns>
        private string FormatLimit(double? value)
        {
            // Create the return string.
            var returnValue = string.Empty;

            // Convert the nullable to a byte array.
            var showBytes   = new byte[0];
            if (value != null)
            {
                // The limit is truncated to an Int32. Trailing zero bytes of the array, the
                // high-order bytes on a little-endian machine, are dropped. A limit of 0 leaves an
                // empty array.
                byte[] bytes    = BitConverter.GetBytes((Int32)value);

                // Strip the leading zero bytes.
                showBytes = bytes.Reverse()
                                 .SkipWhile(x => x == 0)
                                 .Reverse()
                                 .ToArray();
            }

            // Setup to show the byte array as a hex value.
            switch (Style)
            {
                case DisplayStyle.Ascii:
                    returnValue = Utilities.ToAsciiString(showBytes);
                    break;

                case DisplayStyle.Hex:
                    returnValue = Utilities.ToHexString(showBytes);
                    break;

                case DisplayStyle.Dec:
                    // A null limit prints as an empty string.
                    returnValue = value.ToString();
                    break;
            }
            return returnValue;
        }

        private bool ValidateDecimalInput(string inputStringToValidate)
        {
            // Save off the validation status.
            var  valid              = true;

            var  inputStringToCheck = inputStringToValidate;

            string[] inputString;

            // Check the count.
            if (Count > 1)
            { 
                // Strip everything but the numbers out of the string.
                inputStringToCheck = inputStringToCheck.Replace("0h", string.Empty);
                inputStringToCheck = inputStringToCheck.Replace("0x", string.Empty);
                inputString        = inputStringToCheck.Split('_');

                // Check the number of chars to make sure you didn't copy and paste invalid chars into the
                // textbox. Deals with users copying invalid input into the string.
                if (inputString.Count() != Count)
                {
                    valid = false;
                    // The reported count ignores a trailing empty interval. For example, "12_34_"
                    // counts as 2, not 3.
                    SetValueStatus(string.Format(ZentevikStrings.String07, (inputString[inputString.Count() - 1] != string.Empty ? (inputString.Count()) : (inputString.Count() - 1)), Count), ValueStatus.Error);
                }

                // Process each seperation.
                for (var i = 0; i < inputString.Length; i++)
                {
                    // Validate each input value.
                    if (inputString[i] != string.Empty)
                    {
                        // Validate against the count.
                        if (!IsWithinLimits(System.Convert.ToDouble(inputString[i], CultureInfo.InvariantCulture), i))
                            valid = false;
                    }
                    else
                    {
                        // Set the flag to false.
                        valid = false;
                        // An empty interval stops checking at once, so later intervals are not
                        // compared against the limits.
                        SetValueStatus(ZentevikStrings.String05, ValueStatus.Error);
                        return valid;
                    }
                }
                return valid;
            }

            var checkThis = inputStringToCheck;

            // More than one '.' is reported, but parsing still runs below and may overwrite that
            // status with a later one.
            var size = checkThis.Split('.');

            if (size.Count() > 2)
            {
                valid = false;
                SetValueStatus(ZentevikStrings.String06, ValueStatus.Error);
            }

            try
            {
                // Non-numeric text throws FormatException, which the handlers below map to a
                // status message.
                var newValue = Convert.ToDouble(inputStringToCheck, CultureInfo.InvariantCulture);
                if (!IsWithinLimits(newValue))
                    valid = false;
                newValue -= ConversionOffset;
                newValue /= ConversionFactor;

                // Cutoff the decimal.
                var lvalue = (long)newValue;

                // The raw value is checked only after the conversion is undone. A negative raw
                // value is a Warning rather than an Error.
                if (lvalue < 0)
                {
                    valid = false;
                    SetValueStatus(ZentevikStrings.String01, ValueStatus.Warning);
                }
            }
            catch (OverflowException)
            {
                valid = false;
                SetValueStatus(ZentevikStrings.String10, ValueStatus.Error);
            }
            catch (DivideByZeroException)
            {
                valid = false;
                SetValueStatus(ZentevikStrings.String02, ValueStatus.Error);
            }
            catch (InvalidCastException)
            {
                valid = false;
                SetValueStatus(ZentevikStrings.String08, ValueStatus.Error);
            }
            catch (FormatException)
            {
                valid = false;
                SetValueStatus(ZentevikStrings.String09, ValueStatus.Error);
            }
            return valid;
        }

        private bool ValidateHexInput(string inputStringToValidate)
        {
            var valid = true;

            // Each '|'-separated segment is range-checked before the pattern check. A segment out
            // of limits returns at once with the status that IsWithinLimits set.
            var segments = inputStringToValidate.Trim().Split('|');
            if (segments.Any(IsHexSegmentOutOfLimits))
            {
                return false;
            }

            // Build the pattern from the Count and the number of bytes. This adds the extra characters for the
            // number of _ that could become part of the input string for hex style.
            var hexString = "[0-9A-Fa-f]{" + (NumberOfBytes * 2) + "}";
            // Example: 2 bytes per interval and _count 3 give ^[0-9A-Fa-f]{4}(_[0-9A-Fa-f]{4}){2}.
            // Only the start is anchored, and "0x" and "0h" prefixes are removed before matching.
            var pattern   = "^" + hexString + "(_" + hexString + "){" + (_count - 1) + "}";

            var inputStringToCheck = inputStringToValidate.Replace("0x", string.Empty);
            inputStringToCheck     = inputStringToCheck.Replace("0h", string.Empty);

            var regex = new Regex(pattern);
            if (!regex.IsMatch(inputStringToCheck))
            {
                valid = false;
                SetValueStatus(string.Format(ZentevikStrings.String03, Count, NumberOfBytes), ValueStatus.Error);
            }
            return valid;
        }

        /// <summary>
        ///     Method that handles the text input for the control.
        /// </summary>
        /// <param name="key">The character that was entered.</param>
        /// <returns>True if the character can be entered; false otherwise.</returns>
        private bool IsCharAllowed(char key)
        {
            // Retrieve the style of the associated component.
            var style = Style;

            // Only Hex and Dec styles filter keystrokes against _allowedChars. Ascii and Text
            // accept any character.
            return (style != DisplayStyle.Hex && style != DisplayStyle.Dec) || _allowedChars.Contains(key);
        }


        /// <summary>
        /// This method provides instantiation to the inherited constructors.
        /// </summary>
        private void InitializeComponent()
        {
            // Suspend the control layout logic.
            SuspendLayout();

            // Lets config the component.
            {
                Name = "ZentevikStatusTextBox";
                Size = new Size(208, 48);
            }

            // Resume the layout logic.
            ResumeLayout(false);
        }


        /// <summary>
        /// Method checks whether the hex input string converts to a number outside the min and max settings.
        /// </summary>
        /// <param name="segment">The hex string to check.</param>
        /// <returns>True if the number is outside the min and max settings; false otherwise.</returns>
        private bool IsHexSegmentOutOfLimits(string segment)
        {
            // The bytes are reversed because hex text is most significant byte first, matching
            // ReadValueFromText.
            var segmentValue = Convert.ToDouble(Utilities.ToDecimal(Utilities.HexToByteArray(segment.Trim()).Reverse().ToArray()), CultureInfo.InvariantCulture);
            return !IsWithinLimits(segmentValue);
        }
    }
}
