/*
 * A WinForms user control that shows three numeric fields, each with a Set and a Get button, and
 * reports user actions to its parent through events. Key presses are limited to digits and
 * backspace. On validation a field is clamped to 0–255, or reset to 0 if it can't be parsed.
 * Validated then rewrites all three fields through the properties and raises ValuesChanged once.
 * Get buttons raise their event unconditionally, while Set buttons raise theirs only for a
 * non-empty field in range. The parent reads the numbers through the three properties, which throw
 * ObjectDisposedException once the control is disposed.
 */
using LordeMex;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace MultiOne.Forms.Commands.CommandsControl
{
  /// <summary>
  /// Allows to control the DTR settings.
  /// </summary>
  // This is an internal UI element.
  // Internal UI elements need no standalone resource testing as they are tested
  // as part of the parent's control.
  internal class CommandsDtrConfiguration : UserControl
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CommandsDtrConfiguration"/> class.
    /// </summary>
    internal CommandsDtrConfiguration()
    {
      // Creates the child controls and wires their handlers; the properties and handlers use the
      // tbDtr fields, so nothing else may run before this.
      InitializeComponent();
    }

    #region Events

    /// <summary>
    /// Is sent when the GET button of DTR0 is pressed.
    /// </summary>
    internal event EventHandler OnDtr0GetButtonClicked;

    /// <summary>
    /// Is sent when the GET button of DTR1 is pressed.
    /// </summary>
    internal event EventHandler OnDtr1GetButtonClicked;

    /// <summary>
    /// Is sent when the GET button of DTR2 is pressed.
    /// </summary>
    internal event EventHandler OnDtr2GetButtonClicked;

    /// <summary>
    /// Is sent when the SET button of DTR0 is pressed.
    /// </summary>
    internal event EventHandler OnDtr0SetButtonClicked;

    /// <summary>
    /// Is sent when the SET button of DTR1 is pressed.
    /// </summary>
    internal event EventHandler OnDtr1SetButtonClicked;

    /// <summary>
    /// Is sent when the SET button of DTR2 is pressed.
    /// </summary>
    internal event EventHandler OnDtr2SetButtonClicked;

    /// <summary>
    /// Is sent when the values are changed.
    /// </summary>
    internal event EventHandler ValuesChanged;

    #endregion

    #region Internal Properties

    /// <summary>
    /// Gets or sets DTR0 value.
    /// </summary>
    /// <value>DTR0 value.</value>
    internal int Dtr0Value
    {
      get
      {
        // Every accessor checks disposal first, so a parent holding a stale reference gets
        // ObjectDisposedException rather than touching disposed text boxes.
        CheckDisposedStatus();
        // Convert.ToInt32 throws FormatException on empty or non-numeric text, which is why the
        // Set handlers check the text length before reading this.
        return Convert.ToInt32(this.tbDtr0.Text);
      }
      set
      {
        CheckDisposedStatus();
        // Invariant culture keeps the text to plain digits, with a minus sign for negatives, so it
        // parses back to the same number.
        this.tbDtr0.Text = value.ToString(CultureInfo.InvariantCulture);
      }
    }

    /// <summary>
    /// Gets or sets DTR1 value.
    /// </summary>
    /// <value>DTR1 value.</value>
    internal int Dtr1Value
    {
      get
      {
        CheckDisposedStatus();
        return Convert.ToInt32(this.tbDtr1.Text);
      }
      set
      {
        CheckDisposedStatus();
        this.tbDtr1.Text = value.ToString(CultureInfo.InvariantCulture);
      }
    }

    /// <summary>
    /// Gets or sets DTR2 value.
    /// </summary>
    /// <value>DTR2 value.</value>
    internal int Dtr2Value
    {
      get
      {
        CheckDisposedStatus();
        return Convert.ToInt32(this.tbDtr2.Text);
      }
      set
      {
        CheckDisposedStatus();
        this.tbDtr2.Text = value.ToString(CultureInfo.InvariantCulture);
      }
    }

    #endregion

    #region Protected Methods

    /// <summary>
    ///   Invokes <see cref="ValuesChanged"/> with new <see cref="EventArgs"/>.
    /// </summary>
    protected void InvokeValuesChanged()
    {
      // The sender is always this control, not the text box that changed.
      ValuesChanged?.Invoke(this, new EventArgs());
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Checks if the class was already disposed.
    /// </summary>
    private void CheckDisposedStatus()
    {
      if (this.IsDisposed)
        throw new ObjectDisposedException(this.GetType().Name);
    }

    /// <summary>
    /// A key was pressed at a editable control.
    /// Used to filter out our-of-band keys.
    /// </summary>
    private void KeyPressed(object sender,
                            KeyPressEventArgs e)
    {
      // Enter runs the Validating and Validated steps at once, so the value is committed without
      // leaving the field; Enter itself is then discarded by the digit check below.
      if (e.KeyChar == (char)Keys.Return)
        this.Validate();

      // numbers are always accepted
      // backspace is allways accepted
      if (char.IsDigit(e.KeyChar) || e.KeyChar == (char)Keys.Back)
        e.Handled = false;
      else
        e.Handled = true; // discard keystroke
    }

    /// <summary>
    /// Validating TextBoxes.
    /// </summary>
    private void TextBoxValidating(object sender,
                                   System.ComponentModel.CancelEventArgs e)
    {
      TextBox control = (TextBox)sender;

      // handle empty fields, if someone really might want to delete the value
      if (control.Text.Length == 0)
        control.Text = "0";

      // The raw text is kept here before parsing; once its length has been checked above, it is
      // never empty.
      String errorHint = control.Text;

      // convert value
      int value;
      // If parsing fails, the field becomes "0". Validating never sets e.Cancel, so focus can
      // always leave the field.
      if (!Int32.TryParse(errorHint,
                          out value))
      {
        control.Text = "0";
      }
      else
      {
        // Clamps into 0..255: for example, "300" becomes "255", and "007" becomes "7" once it is
        // formatted again below.
        value = Math.Max(0, value);
        value = Math.Min(255, value);

        control.Text = value.ToString(CultureInfo.InvariantCulture);
      }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Get handlers forward the click with no checks and without reading any field.
    /// </summary>
    private void Dtr0GetButtonClicked(object sender,
                                  EventArgs e)
    {
      OnDtr0GetButtonClicked?.Invoke(this,
                                 new EventArgs());
    }

    private void Dtr1GetButtonClicked(object sender,
                              EventArgs e)
    {
      OnDtr1GetButtonClicked?.Invoke(this,
                                 new EventArgs());
    }

    private void Dtr2GetButtonClicked(object sender,
                              EventArgs e)
    {
      OnDtr2GetButtonClicked?.Invoke(this,
                                 new EventArgs());
    }

    private void Dtr0SetButtonClicked(object sender,
                                      EventArgs e)
    {
      // An empty field is ignored with no message, since reading the property would throw.
      if(this.tbDtr0.Text.Length != 0)
      {
        // Accepts 0 through 255 inclusive. Any other value shows a notice instead of raising the
        // Set event.
        if(this.Dtr0Value < 256 && this.Dtr0Value > -1)
        {
          this.OnDtr0SetButtonClicked?.Invoke(this,
                                              new EventArgs());
        }
        else
        {
          ZentevikMessageBox.Show(this,
                                 "DTR values need to be between 0 and 255",
                                 "Info");
        }
      }
    }

    /// <summary>
    /// Same checks as the DTR0 handler, applied to the second field.
    /// </summary>
    private void Dtr1SetButtonClicked(object sender,
                                      EventArgs e)
    {
      if(this.tbDtr1.Text.Length != 0)
      {
        if(this.Dtr1Value < 256 && this.Dtr1Value > -1)
        {
          this.OnDtr1SetButtonClicked?.Invoke(this,
                                              new EventArgs());
        }
        else
        {
          ZentevikMessageBox.Show(this,
                                 "DTR values need to be between 0 and 255",
                                 "Info");
        }
      }
    }

    /// <summary>
    /// Same checks as the DTR0 handler, applied to the third field.
    /// </summary>
    private void Dtr2SetButtonClicked(object sender,
                                      EventArgs e)
    {
      if(this.tbDtr2.Text.Length != 0)
      {
        if(this.Dtr2Value < 256 && this.Dtr2Value > -1)
        {
          this.OnDtr2SetButtonClicked?.Invoke(this,
                                              new EventArgs());
        }
        else
        {
          ZentevikMessageBox.Show(this,
                                 "DTR values need to be between 0 and 255",
                                 "Info");
        }
      }
    }

    private void TextBoxValidated(object sender,
                                  EventArgs e)
    {
      // Runs after any one field validates, yet rewrites all three through the setters,
      // normalizing text such as "007" to "7". int.Parse throws if any field is empty or
      // non-numeric.
      this.Dtr0Value = int.Parse(this.tbDtr0.Text);
      this.Dtr1Value = int.Parse(this.tbDtr1.Text);
      this.Dtr2Value = int.Parse(this.tbDtr2.Text);

      // Raised once per validated field, after all three fields have been rewritten.
      this.InvokeValuesChanged();
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Designer-created child controls; the three text boxes hold the only state this control
    /// keeps.
    /// </summary>
    private TableLayoutPanel tableLayoutPanel1;
    private ZentevikLabel lblDTR0;
    private ZentevikLabel lblDTR1;
    private ZentevikLabel lblDTR2;
    private ZentevikTextBox tbDtr0;
    private ZentevikTextBox tbDtr1;
    private ZentevikTextBox tbDtr2;
    private ZentevikButton btnDtr0Set;
    private ZentevikButton btnDtr1Set;
    private ZentevikButton btnDtr2Set;
    private ZentevikButton btnDtr0Get;
    private ZentevikButton btnDtr1Get;
    private ZentevikButton btnDtr2Get;

    /// <summary>
    /// Builds a 4-column, 3-row table with a label, a text box (at most 3 characters), a Set button
    /// and a Get button in each row. It hooks every text box to the same three input handlers.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanel1 = new TableLayoutPanel();
      this.lblDTR1 = new ZentevikLabel();
      this.lblDTR2 = new ZentevikLabel();
      this.tbDtr0 = new ZentevikTextBox();
      this.tbDtr1 = new ZentevikTextBox();
      this.tbDtr2 = new ZentevikTextBox();
      this.lblDTR0 = new ZentevikLabel();
      this.btnDtr0Set = new ZentevikButton();
      this.btnDtr1Set = new ZentevikButton();
      this.btnDtr2Set = new ZentevikButton();
      this.btnDtr0Get = new ZentevikButton();
      this.btnDtr1Get = new ZentevikButton();
      this.btnDtr2Get = new ZentevikButton();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      //
      // tableLayoutPanel1
      //
      this.tableLayoutPanel1.ColumnCount = 4;
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55.6701F));
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 44.3299F));
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 48F));
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 63F));
      this.tableLayoutPanel1.Controls.Add(this.lblDTR1, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.lblDTR2, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.tbDtr0, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.tbDtr1, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.tbDtr2, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.lblDTR0, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.btnDtr0Set, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this.btnDtr1Set, 2, 1);
      this.tableLayoutPanel1.Controls.Add(this.btnDtr2Set, 2, 2);
      this.tableLayoutPanel1.Controls.Add(this.btnDtr0Get, 3, 0);
      this.tableLayoutPanel1.Controls.Add(this.btnDtr1Get, 3, 1);
      this.tableLayoutPanel1.Controls.Add(this.btnDtr2Get, 3, 2);
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 3);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 3;
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 51.51515F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 48.48485F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(205, 95);
      this.tableLayoutPanel1.TabIndex = 0;
      //
      // lblDTR1
      //
      this.lblDTR1.Anchor = AnchorStyles.Left;
      this.lblDTR1.AutoSize = true;
      this.lblDTR1.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
      this.lblDTR1.Font = new System.Drawing.Font("Verdana", 8F);
      this.lblDTR1.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
      this.lblDTR1.Location = new System.Drawing.Point(3, 39);
      this.lblDTR1.Name = "lblDTR1";
      this.lblDTR1.Size = new System.Drawing.Size(43, 13);
      this.lblDTR1.TabIndex = 2;
      this.lblDTR1.Text = "DTR1:";
      this.lblDTR1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // lblDTR2
      //
      this.lblDTR2.Anchor = AnchorStyles.Left;
      this.lblDTR2.AutoSize = true;
      this.lblDTR2.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
      this.lblDTR2.Font = new System.Drawing.Font("Verdana", 8F);
      this.lblDTR2.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
      this.lblDTR2.Location = new System.Drawing.Point(3, 71);
      this.lblDTR2.Name = "lblDTR2";
      this.lblDTR2.Size = new System.Drawing.Size(43, 13);
      this.lblDTR2.TabIndex = 3;
      this.lblDTR2.Text = "DTR2:";
      this.lblDTR2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // tbDtr0
      //
      this.tbDtr0.Anchor = AnchorStyles.Left;
      this.tbDtr0.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
      this.tbDtr0.BorderStyle = BorderStyle.FixedSingle;
      this.tbDtr0.Font = new System.Drawing.Font("Verdana", 8F);
      this.tbDtr0.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
      this.tbDtr0.Location = new System.Drawing.Point(55, 6);
      this.tbDtr0.MaxLength = 3;
      this.tbDtr0.Name = "tbDtr0";
      this.tbDtr0.Size = new System.Drawing.Size(34, 18);
      this.tbDtr0.TabIndex = 4;
      this.tbDtr0.Text = "0";
      this.tbDtr0.WidgetStatus = BorderStatus.Normal;
      this.tbDtr0.KeyPress += new KeyPressEventHandler(this.KeyPressed);
      this.tbDtr0.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxValidating);
      this.tbDtr0.Validated += new EventHandler(this.TextBoxValidated);
      //
      // tbDtr1
      //
      this.tbDtr1.Anchor = AnchorStyles.Left;
      this.tbDtr1.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
      this.tbDtr1.BorderStyle = BorderStyle.FixedSingle;
      this.tbDtr1.Font = new System.Drawing.Font("Verdana", 8F);
      this.tbDtr1.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
      this.tbDtr1.Location = new System.Drawing.Point(55, 36);
      this.tbDtr1.MaxLength = 3;
      this.tbDtr1.Name = "tbDtr1";
      this.tbDtr1.Size = new System.Drawing.Size(34, 18);
      this.tbDtr1.TabIndex = 5;
      this.tbDtr1.Text = "0";
      this.tbDtr1.WidgetStatus = BorderStatus.Normal;
      this.tbDtr1.KeyPress += new KeyPressEventHandler(this.KeyPressed);
      this.tbDtr1.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxValidating);
      this.tbDtr1.Validated += new EventHandler(this.TextBoxValidated);
      //
      // tbDtr2
      //
      this.tbDtr2.Anchor = AnchorStyles.Left;
      this.tbDtr2.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
      this.tbDtr2.BorderStyle = BorderStyle.FixedSingle;
      this.tbDtr2.Font = new System.Drawing.Font("Verdana", 8F);
      this.tbDtr2.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
      this.tbDtr2.Location = new System.Drawing.Point(55, 68);
      this.tbDtr2.MaxLength = 3;
      this.tbDtr2.Name = "tbDtr2";
      this.tbDtr2.Size = new System.Drawing.Size(34, 18);
      this.tbDtr2.TabIndex = 6;
      this.tbDtr2.Text = "0";
      this.tbDtr2.WidgetStatus = BorderStatus.Normal;
      this.tbDtr2.KeyPress += new KeyPressEventHandler(this.KeyPressed);
      this.tbDtr2.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxValidating);
      this.tbDtr2.Validated += new EventHandler(this.TextBoxValidated);
      //
      // lblDTR0
      //
      this.lblDTR0.Anchor = AnchorStyles.Left;
      this.lblDTR0.AutoSize = true;
      this.lblDTR0.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
      this.lblDTR0.Font = new System.Drawing.Font("Verdana", 8F);
      this.lblDTR0.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
      this.lblDTR0.Location = new System.Drawing.Point(3, 9);
      this.lblDTR0.Name = "lblDTR0";
      this.lblDTR0.Size = new System.Drawing.Size(43, 13);
      this.lblDTR0.TabIndex = 1;
      this.lblDTR0.Text = "DTR0:";
      this.lblDTR0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // btnDtr0Set
      //
      this.btnDtr0Set.BorderColor = System.Drawing.Color.Transparent;
      this.btnDtr0Set.FocusRectangleEnabled = true;
      this.btnDtr0Set.Font = new System.Drawing.Font("Verdana", 8F);
      this.btnDtr0Set.ImageBorderColor = System.Drawing.Color.Chocolate;
      this.btnDtr0Set.ImageBorderEnabled = true;
      this.btnDtr0Set.ImageDropShadow = true;
      this.btnDtr0Set.ImageFocused = null;
      this.btnDtr0Set.ImageInactive = null;
      this.btnDtr0Set.ImageMouseOver = null;
      this.btnDtr0Set.ImageNormal = null;
      this.btnDtr0Set.ImagePressed = null;
      this.btnDtr0Set.InnerBorderColor = System.Drawing.Color.LightGray;
      this.btnDtr0Set.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
      this.btnDtr0Set.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
      this.btnDtr0Set.Location = new System.Drawing.Point(96, 3);
      this.btnDtr0Set.Name = "btnDtr0Set";
      this.btnDtr0Set.OffsetPressedContent = true;
      this.btnDtr0Set.Pressed = false;
      this.btnDtr0Set.Size = new System.Drawing.Size(41, 23);
      this.btnDtr0Set.StretchImage = false;
      this.btnDtr0Set.TabIndex = 7;
      this.btnDtr0Set.Text = "Set";
      this.btnDtr0Set.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnDtr0Set.TextDropShadow = false;
      this.btnDtr0Set.UseVisualStyleBackColor = true;
      this.btnDtr0Set.Click += new EventHandler(this.Dtr0SetButtonClicked);
      //
      // btnDtr1Set
      //
      this.btnDtr1Set.BorderColor = System.Drawing.Color.Transparent;
      this.btnDtr1Set.FocusRectangleEnabled = true;
      this.btnDtr1Set.Font = new System.Drawing.Font("Verdana", 8F);
      this.btnDtr1Set.ImageBorderColor = System.Drawing.Color.Chocolate;
      this.btnDtr1Set.ImageBorderEnabled = true;
      this.btnDtr1Set.ImageDropShadow = true;
      this.btnDtr1Set.ImageFocused = null;
      this.btnDtr1Set.ImageInactive = null;
      this.btnDtr1Set.ImageMouseOver = null;
      this.btnDtr1Set.ImageNormal = null;
      this.btnDtr1Set.ImagePressed = null;
      this.btnDtr1Set.InnerBorderColor = System.Drawing.Color.LightGray;
      this.btnDtr1Set.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
      this.btnDtr1Set.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
      this.btnDtr1Set.Location = new System.Drawing.Point(96, 34);
      this.btnDtr1Set.Name = "btnDtr1Set";
      this.btnDtr1Set.OffsetPressedContent = true;
      this.btnDtr1Set.Pressed = false;
      this.btnDtr1Set.Size = new System.Drawing.Size(41, 23);
      this.btnDtr1Set.StretchImage = false;
      this.btnDtr1Set.TabIndex = 8;
      this.btnDtr1Set.Text = "Set";
      this.btnDtr1Set.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnDtr1Set.TextDropShadow = false;
      this.btnDtr1Set.UseVisualStyleBackColor = true;
      this.btnDtr1Set.Click += new EventHandler(this.Dtr1SetButtonClicked);
      //
      // btnDtr2Set
      //
      this.btnDtr2Set.BorderColor = System.Drawing.Color.Transparent;
      this.btnDtr2Set.FocusRectangleEnabled = true;
      this.btnDtr2Set.Font = new System.Drawing.Font("Verdana", 8F);
      this.btnDtr2Set.ImageBorderColor = System.Drawing.Color.Chocolate;
      this.btnDtr2Set.ImageBorderEnabled = true;
      this.btnDtr2Set.ImageDropShadow = true;
      this.btnDtr2Set.ImageFocused = null;
      this.btnDtr2Set.ImageInactive = null;
      this.btnDtr2Set.ImageMouseOver = null;
      this.btnDtr2Set.ImageNormal = null;
      this.btnDtr2Set.ImagePressed = null;
      this.btnDtr2Set.InnerBorderColor = System.Drawing.Color.LightGray;
      this.btnDtr2Set.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
      this.btnDtr2Set.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
      this.btnDtr2Set.Location = new System.Drawing.Point(96, 63);
      this.btnDtr2Set.Name = "btnDtr2Set";
      this.btnDtr2Set.OffsetPressedContent = true;
      this.btnDtr2Set.Pressed = false;
      this.btnDtr2Set.Size = new System.Drawing.Size(41, 23);
      this.btnDtr2Set.StretchImage = false;
      this.btnDtr2Set.TabIndex = 9;
      this.btnDtr2Set.Text = "Set\r\n";
      this.btnDtr2Set.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnDtr2Set.TextDropShadow = false;
      this.btnDtr2Set.UseVisualStyleBackColor = true;
      this.btnDtr2Set.Click += new EventHandler(this.Dtr2SetButtonClicked);
      //
      // btnDtr0Get
      //
      this.btnDtr0Get.BorderColor = System.Drawing.Color.Transparent;
      this.btnDtr0Get.FocusRectangleEnabled = true;
      this.btnDtr0Get.Font = new System.Drawing.Font("Verdana", 8F);
      this.btnDtr0Get.ImageBorderColor = System.Drawing.Color.Chocolate;
      this.btnDtr0Get.ImageBorderEnabled = true;
      this.btnDtr0Get.ImageDropShadow = true;
      this.btnDtr0Get.ImageFocused = null;
      this.btnDtr0Get.ImageInactive = null;
      this.btnDtr0Get.ImageMouseOver = null;
      this.btnDtr0Get.ImageNormal = null;
      this.btnDtr0Get.ImagePressed = null;
      this.btnDtr0Get.InnerBorderColor = System.Drawing.Color.LightGray;
      this.btnDtr0Get.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
      this.btnDtr0Get.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
      this.btnDtr0Get.Location = new System.Drawing.Point(144, 3);
      this.btnDtr0Get.Name = "btnDtr0Get";
      this.btnDtr0Get.OffsetPressedContent = true;
      this.btnDtr0Get.Pressed = false;
      this.btnDtr0Get.Size = new System.Drawing.Size(40, 23);
      this.btnDtr0Get.StretchImage = false;
      this.btnDtr0Get.TabIndex = 10;
      this.btnDtr0Get.Text = "Get";
      this.btnDtr0Get.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnDtr0Get.TextDropShadow = false;
      this.btnDtr0Get.UseVisualStyleBackColor = true;
      this.btnDtr0Get.Click += new EventHandler(this.Dtr0GetButtonClicked);
      //
      // btnDtr1Get
      //
      this.btnDtr1Get.BorderColor = System.Drawing.Color.Transparent;
      this.btnDtr1Get.FocusRectangleEnabled = true;
      this.btnDtr1Get.Font = new System.Drawing.Font("Verdana", 8F);
      this.btnDtr1Get.ImageBorderColor = System.Drawing.Color.Chocolate;
      this.btnDtr1Get.ImageBorderEnabled = true;
      this.btnDtr1Get.ImageDropShadow = true;
      this.btnDtr1Get.ImageFocused = null;
      this.btnDtr1Get.ImageInactive = null;
      this.btnDtr1Get.ImageMouseOver = null;
      this.btnDtr1Get.ImageNormal = null;
      this.btnDtr1Get.ImagePressed = null;
      this.btnDtr1Get.InnerBorderColor = System.Drawing.Color.LightGray;
      this.btnDtr1Get.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
      this.btnDtr1Get.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
      this.btnDtr1Get.Location = new System.Drawing.Point(144, 34);
      this.btnDtr1Get.Name = "btnDtr1Get";
      this.btnDtr1Get.OffsetPressedContent = true;
      this.btnDtr1Get.Pressed = false;
      this.btnDtr1Get.Size = new System.Drawing.Size(40, 23);
      this.btnDtr1Get.StretchImage = false;
      this.btnDtr1Get.TabIndex = 11;
      this.btnDtr1Get.Text = "Get";
      this.btnDtr1Get.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnDtr1Get.TextDropShadow = false;
      this.btnDtr1Get.UseVisualStyleBackColor = true;
      this.btnDtr1Get.Click += new EventHandler(this.Dtr1GetButtonClicked);
      //
      // btnDtr2Get
      //
      this.btnDtr2Get.BorderColor = System.Drawing.Color.Transparent;
      this.btnDtr2Get.FocusRectangleEnabled = true;
      this.btnDtr2Get.Font = new System.Drawing.Font("Verdana", 8F);
      this.btnDtr2Get.ImageBorderColor = System.Drawing.Color.Chocolate;
      this.btnDtr2Get.ImageBorderEnabled = true;
      this.btnDtr2Get.ImageDropShadow = true;
      this.btnDtr2Get.ImageFocused = null;
      this.btnDtr2Get.ImageInactive = null;
      this.btnDtr2Get.ImageMouseOver = null;
      this.btnDtr2Get.ImageNormal = null;
      this.btnDtr2Get.ImagePressed = null;
      this.btnDtr2Get.InnerBorderColor = System.Drawing.Color.LightGray;
      this.btnDtr2Get.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
      this.btnDtr2Get.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
      this.btnDtr2Get.Location = new System.Drawing.Point(144, 63);
      this.btnDtr2Get.Name = "btnDtr2Get";
      this.btnDtr2Get.OffsetPressedContent = true;
      this.btnDtr2Get.Pressed = false;
      this.btnDtr2Get.Size = new System.Drawing.Size(40, 23);
      this.btnDtr2Get.StretchImage = false;
      this.btnDtr2Get.TabIndex = 12;
      this.btnDtr2Get.Text = "Get";
      this.btnDtr2Get.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnDtr2Get.TextDropShadow = false;
      this.btnDtr2Get.UseVisualStyleBackColor = true;
      this.btnDtr2Get.Click += new EventHandler(this.Dtr2GetButtonClicked);
      //
      // CommandsDtrConfiguration
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "CommandsDtrConfiguration";
      this.Size = new System.Drawing.Size(211, 102);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
