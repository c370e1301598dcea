/*
 * A light-control panel pairs a level slider with a numeric text box and adds buttons and a sync
 * check box, each of whose events is raised again as this control's own internal event with a new
 * EventArgs. The slider holds the level. Moving it rewrites the text box and raises
 * LightLevelValueChanged. Typed text reaches the slider only when the text box validates, and it
 * is clamped to the slider's range first. LightLevel and SyncActualLevel let the owner read or
 * push state, and they throw ObjectDisposedException once the control is disposed.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using LordeMex;

namespace MultiOne.Forms.Commands.CommandsControl
{
    internal class CommandsLightControl : UserControl
    {
        private ZentevikGroupBox lightControlGroupBox;
        private TableLayoutPanel tableLayoutPanel2;
        private ZentevikButton lampOnButton;
        private ZentevikTrackBar lightLevelSlider;
        private ZentevikButton lampOffButton;
        private ZentevikButton ActualLevelButton;
        private ZentevikButton downButton;
        private ZentevikButton upButton;
        private ZentevikButton maxButton;
        private ZentevikButton minButton;

        private ZentevikTextBox lightLevelTextBox;
        /// <summary>
        /// Raised whenever the sync check box's checked state changes; listeners read
        /// SyncActualLevel for the new value.
        /// </summary>
        internal event EventHandler SyncActualLevelChanged;

        internal event EventHandler<EventArgs> OnButtonClicked;
        internal event EventHandler<EventArgs> OffButtonClicked;
        internal event EventHandler<EventArgs> UpButtonClicked;
        internal event EventHandler<EventArgs> DownButtonClicked;
        internal event EventHandler<EventArgs> MaxButtonClicked;
        internal event EventHandler<EventArgs> MinButtonClicked;
        internal event EventHandler<EventArgs> ActualLevelButtonClicked;

        /// <summary>
        /// Raised after the slider's value changes, once the text box already shows the new number.
        /// </summary>
        internal event EventHandler LightLevelValueChanged;

        private ZentevikCheckBox chkSync;
        private IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandsLightControl"/> class.
        /// </summary>
        internal CommandsLightControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The getter returns the slider's value. The setter does nothing when the text box already
        /// shows the value in invariant form, so setting 128 while it reads "128" changes nothing.
        /// Otherwise it moves the slider and then writes the text.
        /// </summary>
        internal int LightLevel
        {
            get
            {
                CheckDisposedStatus();
                return lightLevelSlider.Value;
            }

            set
            {
                CheckDisposedStatus();
                if (lightLevelTextBox.Text != value.ToString(CultureInfo.InvariantCulture))
                {
                    lightLevelSlider.Value = value;
                    lightLevelTextBox.Text = value.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        internal bool SyncActualLevel
        {
            get
            {
                CheckDisposedStatus();
                return chkSync.Checked;
            }

            set
            {
                CheckDisposedStatus();
                chkSync.Checked = value;
            }
        }

        /// <summary>
        /// Guard that both properties call before touching child controls.
        /// </summary>
        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Enter calls Validate, which runs LightLevelTextBoxValidating to commit the typed number.
        /// After that, only digits and backspace (char 8) reach the text box, so Enter itself and
        /// any sign or letter are swallowed.
        /// </summary>
        private void KeyPressed(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                Validate();
            }

            if (char.IsDigit(e.KeyChar) || e.KeyChar == (char)8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void UpButtonClick(object sender, EventArgs e)
        {
            UpButtonClicked?.Invoke(this, new EventArgs());
        }

        private void MaxButtonClick(object sender, EventArgs e)
        {
            MaxButtonClicked?.Invoke(this, new EventArgs());
        }

        private void MinButtonClick(object sender, EventArgs e)
        {
            MinButtonClicked?.Invoke(this, new EventArgs());
        }

        private void DownButtonClick(object sender, EventArgs e)
        {
            DownButtonClicked?.Invoke(this, new EventArgs());
        }

        private void ActualLevelButtonClick(object sender, EventArgs e)
        {
            ActualLevelButtonClicked?.Invoke(this, new EventArgs());
        }

        private void SyncCheckChanged(object sender, EventArgs e)
        {
            SyncActualLevelChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Empty text becomes "0". A failed parse leaves level at 0, and the result is clamped to
        /// the slider's Minimum and Maximum, so typing 300 (MaxLength allows three digits) gives
        /// 254.
        /// </summary>
        private void LightLevelTextBoxValidating(object sender, CancelEventArgs e)
        {

            if (lightLevelTextBox.Text.Length == 0)
            {

                lightLevelTextBox.Text = "0";

            }

            int.TryParse(lightLevelTextBox.Text, out int level);
            level = Math.Max(lightLevelSlider.Minimum, level);
            level = Math.Min(lightLevelSlider.Maximum, level);
            lightLevelSlider.Value = level;

        }

        private void LampOnButtonClick(object sender, EventArgs e)
        {
            OnButtonClicked?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Lamps the off button click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void LampOffButtonClick(object sender, EventArgs e)
        {
            OffButtonClicked?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Lights the level slider value changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void LightLevelSliderValueChanged(object sender, EventArgs e)
        {
            // Formatted with the current culture, while the LightLevel setter compares against the
            // invariant form.
            lightLevelTextBox.Text = lightLevelSlider.Value.ToString(CultureInfo.CurrentCulture);
            LightLevelValueChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on the managed path; base.Dispose disposes the child
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds an eight-column, three-row table. The slider spans six columns of the top row
        /// beside the text box. The sync check box, checked at start, sits in the middle row with
        /// Max and Up, and On, Off, Actual level, Min and Down fill the bottom row. The slider's
        /// Maximum is 254 and the text box starts at "0".
        /// </summary>
        private void InitializeComponent()
        {
            this.lightControlGroupBox = new LordeMex.ZentevikGroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lampOnButton = new LordeMex.ZentevikButton();
            this.lightLevelSlider = new LordeMex.ZentevikTrackBar();
            this.lampOffButton = new LordeMex.ZentevikButton();
            this.ActualLevelButton = new LordeMex.ZentevikButton();
            this.downButton = new LordeMex.ZentevikButton();
            this.upButton = new LordeMex.ZentevikButton();
            this.maxButton = new LordeMex.ZentevikButton();
            this.minButton = new LordeMex.ZentevikButton();
            this.lightLevelTextBox = new LordeMex.ZentevikTextBox();
            this.chkSync = new LordeMex.ZentevikCheckBox();
            this.lightControlGroupBox.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lightControlGroupBox
            // 
            this.lightControlGroupBox.AutoSize = true;
            this.lightControlGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lightControlGroupBox.Controls.Add(this.tableLayoutPanel2);
            this.lightControlGroupBox.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.lightControlGroupBox.Location = new System.Drawing.Point(0, 0);
            this.lightControlGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.lightControlGroupBox.Name = "lightControlGroupBox";
            this.lightControlGroupBox.Size = new System.Drawing.Size(580, 130);
            this.lightControlGroupBox.TabIndex = 1;
            this.lightControlGroupBox.TabStop = false;
            this.lightControlGroupBox.Text = "Light control";
            this.lightControlGroupBox.WidgetStatus = LordeMex.BorderStatus.Inactive;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.ColumnCount = 8;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 89F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.Controls.Add(this.lampOnButton, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.lightLevelSlider, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lampOffButton, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.ActualLevelButton, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.downButton, 5, 2);
            this.tableLayoutPanel2.Controls.Add(this.upButton, 5, 1);
            this.tableLayoutPanel2.Controls.Add(this.maxButton, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.minButton, 4, 2);
            this.tableLayoutPanel2.Controls.Add(this.lightLevelTextBox, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.chkSync, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(569, 95);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // lampOnButton
            // 
            this.lampOnButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(236)))), ((int)(((byte)(255)))));
            this.lampOnButton.BorderColor = System.Drawing.Color.Transparent;
            this.lampOnButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lampOnButton.FocusRectangleEnabled = true;
            this.lampOnButton.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lampOnButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(54)))), ((int)(((byte)(124)))));
            this.lampOnButton.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.lampOnButton.ImageBorderEnabled = true;
            this.lampOnButton.ImageDropShadow = true;
            this.lampOnButton.ImageFocused = null;
            this.lampOnButton.ImageInactive = null;
            this.lampOnButton.ImageMouseOver = null;
            this.lampOnButton.ImageNormal = null;
            this.lampOnButton.ImagePressed = null;
            this.lampOnButton.InnerBorderColor = System.Drawing.Color.LightGray;
            this.lampOnButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.lampOnButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.lampOnButton.Location = new System.Drawing.Point(3, 68);
            this.lampOnButton.Name = "lampOnButton";
            this.lampOnButton.OffsetPressedContent = true;
            this.lampOnButton.Pressed = false;
            this.lampOnButton.Size = new System.Drawing.Size(79, 24);
            this.lampOnButton.StretchImage = false;
            this.lampOnButton.TabIndex = 1;
            this.lampOnButton.Text = "ON";
            this.lampOnButton.TextDropShadow = false;
            this.lampOnButton.UseVisualStyleBackColor = true;
            this.lampOnButton.Click += new System.EventHandler(this.LampOnButtonClick);
            // 
            // lightLevelSlider
            // 
            this.lightLevelSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tableLayoutPanel2.SetColumnSpan(this.lightLevelSlider, 6);
            this.lightLevelSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lightLevelSlider.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lightLevelSlider.InnerMaxValue = 254;
            this.lightLevelSlider.Location = new System.Drawing.Point(3, 3);
            this.lightLevelSlider.Maximum = 254;
            this.lightLevelSlider.Name = "lightLevelSlider";
            this.lightLevelSlider.Size = new System.Drawing.Size(469, 29);
            this.lightLevelSlider.TabIndex = 0;
            this.lightLevelSlider.ValueChangedEvent += new System.EventHandler(this.LightLevelSliderValueChanged);
            // 
            // lampOffButton
            // 
            this.lampOffButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(236)))), ((int)(((byte)(255)))));
            this.lampOffButton.BorderColor = System.Drawing.Color.Transparent;
            this.lampOffButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lampOffButton.FocusRectangleEnabled = true;
            this.lampOffButton.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lampOffButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(54)))), ((int)(((byte)(124)))));
            this.lampOffButton.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.lampOffButton.ImageBorderEnabled = true;
            this.lampOffButton.ImageDropShadow = true;
            this.lampOffButton.ImageFocused = null;
            this.lampOffButton.ImageInactive = null;
            this.lampOffButton.ImageMouseOver = null;
            this.lampOffButton.ImageNormal = null;
            this.lampOffButton.ImagePressed = null;
            this.lampOffButton.InnerBorderColor = System.Drawing.Color.LightGray;
            this.lampOffButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.lampOffButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.lampOffButton.Location = new System.Drawing.Point(88, 68);
            this.lampOffButton.Name = "lampOffButton";
            this.lampOffButton.OffsetPressedContent = true;
            this.lampOffButton.Pressed = false;
            this.lampOffButton.Size = new System.Drawing.Size(79, 24);
            this.lampOffButton.StretchImage = false;
            this.lampOffButton.TabIndex = 2;
            this.lampOffButton.Text = "OFF";
            this.lampOffButton.TextDropShadow = false;
            this.lampOffButton.UseVisualStyleBackColor = true;
            this.lampOffButton.Click += new System.EventHandler(this.LampOffButtonClick);
            // 
            // ActualLevelButton
            // 
            this.ActualLevelButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(236)))), ((int)(((byte)(255)))));
            this.ActualLevelButton.BorderColor = System.Drawing.Color.Transparent;
            this.ActualLevelButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ActualLevelButton.FocusRectangleEnabled = true;
            this.ActualLevelButton.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.ActualLevelButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(54)))), ((int)(((byte)(124)))));
            this.ActualLevelButton.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.ActualLevelButton.ImageBorderEnabled = true;
            this.ActualLevelButton.ImageDropShadow = true;
            this.ActualLevelButton.ImageFocused = null;
            this.ActualLevelButton.ImageInactive = null;
            this.ActualLevelButton.ImageMouseOver = null;
            this.ActualLevelButton.ImageNormal = null;
            this.ActualLevelButton.ImagePressed = null;
            this.ActualLevelButton.InnerBorderColor = System.Drawing.Color.LightGray;
            this.ActualLevelButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.ActualLevelButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.ActualLevelButton.Location = new System.Drawing.Point(173, 68);
            this.ActualLevelButton.Name = "ActualLevelButton";
            this.ActualLevelButton.OffsetPressedContent = true;
            this.ActualLevelButton.Pressed = false;
            this.ActualLevelButton.Size = new System.Drawing.Size(79, 24);
            this.ActualLevelButton.StretchImage = false;
            this.ActualLevelButton.TabIndex = 12;
            this.ActualLevelButton.Text = "Actual level";
            this.ActualLevelButton.TextDropShadow = false;
            this.ActualLevelButton.UseVisualStyleBackColor = true;
            this.ActualLevelButton.Click += new System.EventHandler(this.ActualLevelButtonClick);
            // 
            // downButton
            // 
            this.downButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(236)))), ((int)(((byte)(255)))));
            this.downButton.BorderColor = System.Drawing.Color.Transparent;
            this.downButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.downButton.FocusRectangleEnabled = true;
            this.downButton.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.downButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(54)))), ((int)(((byte)(124)))));
            this.downButton.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.downButton.ImageBorderEnabled = true;
            this.downButton.ImageDropShadow = true;
            this.downButton.ImageFocused = null;
            this.downButton.ImageInactive = null;
            this.downButton.ImageMouseOver = null;
            this.downButton.ImageNormal = null;
            this.downButton.ImagePressed = null;
            this.downButton.InnerBorderColor = System.Drawing.Color.LightGray;
            this.downButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.downButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.downButton.Location = new System.Drawing.Point(393, 68);
            this.downButton.Name = "downButton";
            this.downButton.OffsetPressedContent = true;
            this.downButton.Pressed = false;
            this.downButton.Size = new System.Drawing.Size(79, 24);
            this.downButton.StretchImage = false;
            this.downButton.TabIndex = 7;
            this.downButton.Text = "Down";
            this.downButton.TextDropShadow = false;
            this.downButton.UseVisualStyleBackColor = true;
            this.downButton.Click += new System.EventHandler(this.DownButtonClick);
            // 
            // upButton
            // 
            this.upButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(236)))), ((int)(((byte)(255)))));
            this.upButton.BorderColor = System.Drawing.Color.Transparent;
            this.upButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.upButton.FocusRectangleEnabled = true;
            this.upButton.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.upButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(54)))), ((int)(((byte)(124)))));
            this.upButton.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.upButton.ImageBorderEnabled = true;
            this.upButton.ImageDropShadow = true;
            this.upButton.ImageFocused = null;
            this.upButton.ImageInactive = null;
            this.upButton.ImageMouseOver = null;
            this.upButton.ImageNormal = null;
            this.upButton.ImagePressed = null;
            this.upButton.InnerBorderColor = System.Drawing.Color.LightGray;
            this.upButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.upButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.upButton.Location = new System.Drawing.Point(393, 38);
            this.upButton.Name = "upButton";
            this.upButton.OffsetPressedContent = true;
            this.upButton.Pressed = false;
            this.upButton.Size = new System.Drawing.Size(79, 24);
            this.upButton.StretchImage = false;
            this.upButton.TabIndex = 5;
            this.upButton.Text = "Up";
            this.upButton.TextDropShadow = false;
            this.upButton.UseVisualStyleBackColor = true;
            this.upButton.Click += new System.EventHandler(this.UpButtonClick);
            // 
            // maxButton
            // 
            this.maxButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(236)))), ((int)(((byte)(255)))));
            this.maxButton.BorderColor = System.Drawing.Color.Transparent;
            this.maxButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.maxButton.FocusRectangleEnabled = true;
            this.maxButton.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.maxButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(54)))), ((int)(((byte)(124)))));
            this.maxButton.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.maxButton.ImageBorderEnabled = true;
            this.maxButton.ImageDropShadow = true;
            this.maxButton.ImageFocused = null;
            this.maxButton.ImageInactive = null;
            this.maxButton.ImageMouseOver = null;
            this.maxButton.ImageNormal = null;
            this.maxButton.ImagePressed = null;
            this.maxButton.InnerBorderColor = System.Drawing.Color.LightGray;
            this.maxButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.maxButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.maxButton.Location = new System.Drawing.Point(308, 38);
            this.maxButton.Name = "maxButton";
            this.maxButton.OffsetPressedContent = true;
            this.maxButton.Pressed = false;
            this.maxButton.Size = new System.Drawing.Size(79, 24);
            this.maxButton.StretchImage = false;
            this.maxButton.TabIndex = 6;
            this.maxButton.Text = "Max";
            this.maxButton.TextDropShadow = false;
            this.maxButton.UseVisualStyleBackColor = true;
            this.maxButton.Click += new System.EventHandler(this.MaxButtonClick);
            // 
            // minButton
            // 
            this.minButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(236)))), ((int)(((byte)(255)))));
            this.minButton.BorderColor = System.Drawing.Color.Transparent;
            this.minButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.minButton.FocusRectangleEnabled = true;
            this.minButton.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.minButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(54)))), ((int)(((byte)(124)))));
            this.minButton.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.minButton.ImageBorderEnabled = true;
            this.minButton.ImageDropShadow = true;
            this.minButton.ImageFocused = null;
            this.minButton.ImageInactive = null;
            this.minButton.ImageMouseOver = null;
            this.minButton.ImageNormal = null;
            this.minButton.ImagePressed = null;
            this.minButton.InnerBorderColor = System.Drawing.Color.LightGray;
            this.minButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.minButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.minButton.Location = new System.Drawing.Point(308, 68);
            this.minButton.Name = "minButton";
            this.minButton.OffsetPressedContent = true;
            this.minButton.Pressed = false;
            this.minButton.Size = new System.Drawing.Size(79, 24);
            this.minButton.StretchImage = false;
            this.minButton.TabIndex = 8;
            this.minButton.Text = "Min";
            this.minButton.TextDropShadow = false;
            this.minButton.UseVisualStyleBackColor = true;
            this.minButton.Click += new System.EventHandler(this.MinButtonClick);
            // 
            // lightLevelTextBox
            // 
            this.lightLevelTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lightLevelTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lightLevelTextBox.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lightLevelTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lightLevelTextBox.Location = new System.Drawing.Point(480, 3);
            this.lightLevelTextBox.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.lightLevelTextBox.MaxLength = 3;
            this.lightLevelTextBox.Name = "lightLevelTextBox";
            this.lightLevelTextBox.Size = new System.Drawing.Size(79, 20);
            this.lightLevelTextBox.TabIndex = 4;
            this.lightLevelTextBox.Text = "0";
            this.lightLevelTextBox.WidgetStatus = LordeMex.BorderStatus.Inactive;
            this.lightLevelTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPressed);
            this.lightLevelTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.LightLevelTextBoxValidating);
            // 
            // chkSync
            // 
            this.chkSync.Checked = true;
            this.chkSync.ChildTag = null;
            this.tableLayoutPanel2.SetColumnSpan(this.chkSync, 3);
            this.chkSync.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.chkSync.LabelText = "Synchronize actual level";
            this.chkSync.Location = new System.Drawing.Point(3, 38);
            this.chkSync.Name = "chkSync";
            this.chkSync.ParentTag = null;
            this.chkSync.Size = new System.Drawing.Size(249, 20);
            this.chkSync.TabIndex = 13;
            this.chkSync.WidgetStatus = LordeMex.BorderStatus.Inactive;
            this.chkSync.CheckChangedEvent += new System.EventHandler(this.SyncCheckChanged);
            // 
            // CommandsLightControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.lightControlGroupBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CommandsLightControl";
            this.Size = new System.Drawing.Size(585, 133);
            this.lightControlGroupBox.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
