/*
 * A Windows Forms user control that lays out ten buttons in a three-column table and turns each
 * button's Click into one of its own internal events. Each private handler ignores the clicked
 * button and raises its matching event with this control as sender and new empty EventArgs. A
 * parent form is expected to subscribe to these events and do the actual work, since the control
 * keeps no state beyond its child controls. The constructor must run InitializeComponent before
 * any event can fire, because that call creates the buttons and attaches their Click handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MultiOne.Forms.Commands.CommandsControl
{
    public class CommandsDali102Configuration : UserControl
    {
        public CommandsDali102Configuration()
        {
            // Creates the buttons and hooks up their Click handlers; without this call none of the
            // events below can ever be raised.
            InitializeComponent();
        }

        /// <summary>
        /// Each event fires once per click of its button, and a click with no subscriber is simply
        /// dropped by the null-conditional invoke.
        /// </summary>
        internal event EventHandler OnDtrToMaxLevelClicked;
        internal event EventHandler OnDtrToMinLevelClicked;
        internal event EventHandler OnDtrToPowerOnLevelClicked;
        internal event EventHandler OnActualLevelToDtrClicked;
        internal event EventHandler OnDtrToFadeTimeClicked;
        internal event EventHandler OnDtrToFadeRateClicked;
        internal event EventHandler OnResetClicked;
        internal event EventHandler OnDtrToSystemFailLevelClicked;
        /// <summary>
        /// The two step events come from the third column's buttons, which keep their default back
        /// and fore colors, unlike the other eight.
        /// </summary>
        internal event EventHandler OnStepUpButtonClicked;
        internal event EventHandler OnStepDownButtonClicked;

        /// <summary>
        /// The sender passed on is this control, not the button, so a subscriber that checks the
        /// sender sees the control.
        /// </summary>
        private void DtrToMaxLevelButtonClicked(object sender, EventArgs e)
        {
            OnDtrToMaxLevelClicked?.Invoke(this, new EventArgs());
        }

        private void DtrToMinLevelButtonClicked(object sender, EventArgs e)
        {
            OnDtrToMinLevelClicked?.Invoke(this, new EventArgs());
        }

        private void DtrToPowerOnLevelButtonClicked(object sender, EventArgs e)
        {
            OnDtrToPowerOnLevelClicked?.Invoke(this, new EventArgs());
        }

        private void ActLevelToDtrButtonClicked(object sender, EventArgs e)
        {
            OnActualLevelToDtrClicked?.Invoke(this, new EventArgs());
        }

        private void DtrToFadeTimeButtonClicked(object sender, EventArgs e)
        {
            OnDtrToFadeTimeClicked?.Invoke(this, new EventArgs());
        }

        private void DtrToFadeRateButtonClicked(object sender, EventArgs e)
        {
            OnDtrToFadeRateClicked?.Invoke(this, new EventArgs());
        }

        private void ResetButtonClicked(object sender, EventArgs e)
        {
            OnResetClicked?.Invoke(this, new EventArgs());
        }

        private void DtrToSystemFailLevelButtonClicked(object sender, EventArgs e)
        {
            OnDtrToSystemFailLevelClicked?.Invoke(this, new EventArgs());
        }

        private void StepUpButtonClicked(object sender, EventArgs e)
        {
            OnStepUpButtonClicked?.Invoke(this, new EventArgs());
        }

        private void StepDownButtonClicked(object sender, EventArgs e)
        {
            OnStepDownButtonClicked?.Invoke(this, new EventArgs());
        }

        #region "component designer generated code"

        //UserControl overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call frees the designer container, so the finalizer path never
            // touches managed objects.
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            // The base call runs on both paths and disposes the child controls, such as the table
            // and its buttons.
            base.Dispose(disposing);
        }

        ////Required by the Windows Form Designer
        private IContainer components = null;

        ////NOTE: The following procedure is required by the Windows Form Designer
        ////It can be modified using the Windows Form Designer.  
        ////Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnDtrToPowerOnLevel = new LordeMex.ZentevikButton();
            this.btnDtrToMaxLevel = new LordeMex.ZentevikButton();
            this.btnDtrToSystemFailLevel = new LordeMex.ZentevikButton();
            this.btnDdtrToMinLevel = new LordeMex.ZentevikButton();
            this.btnActLevelToDtr = new LordeMex.ZentevikButton();
            this.btnDtrToFadeTime = new LordeMex.ZentevikButton();
            this.btnDtrToFadeRate = new LordeMex.ZentevikButton();
            this.btnReset = new LordeMex.ZentevikButton();
            this.btnStepUp = new LordeMex.ZentevikButton();
            this.btnStepDown = new LordeMex.ZentevikButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            //tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 54.66667f));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45.33333f));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 122f));
            this.tableLayoutPanel1.Controls.Add(this.btnDtrToPowerOnLevel, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnDtrToMaxLevel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDtrToSystemFailLevel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnDdtrToMinLevel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnActLevelToDtr, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDtrToFadeTime, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnDtrToFadeRate, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnReset, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnStepUp, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnStepDown, 2, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 51.78571f));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.21429f));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28f));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29f));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(423, 117);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            //btnDtrToPowerOnLevel
            //
            this.btnDtrToPowerOnLevel.BackColor = System.Drawing.Color.FromArgb(234, 236, 255);
            this.btnDtrToPowerOnLevel.BorderColor = System.Drawing.Color.Transparent;
            this.btnDtrToPowerOnLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDtrToPowerOnLevel.FocusRectangleEnabled = true;
            this.btnDtrToPowerOnLevel.Font = new System.Drawing.Font("Verdana", 8f);
            this.btnDtrToPowerOnLevel.ForeColor = System.Drawing.Color.FromArgb(32, 54, 124);
            this.btnDtrToPowerOnLevel.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnDtrToPowerOnLevel.ImageBorderEnabled = true;
            this.btnDtrToPowerOnLevel.ImageDropShadow = true;
            this.btnDtrToPowerOnLevel.ImageFocused = null;
            this.btnDtrToPowerOnLevel.ImageInactive = null;
            this.btnDtrToPowerOnLevel.ImageMouseOver = null;
            this.btnDtrToPowerOnLevel.ImageNormal = null;
            this.btnDtrToPowerOnLevel.ImagePressed = null;
            this.btnDtrToPowerOnLevel.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnDtrToPowerOnLevel.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnDtrToPowerOnLevel.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnDtrToPowerOnLevel.Location = new System.Drawing.Point(3, 90);
            this.btnDtrToPowerOnLevel.Name = "btnDtrToPowerOnLevel";
            this.btnDtrToPowerOnLevel.OffsetPressedContent = true;
            this.btnDtrToPowerOnLevel.Pressed = false;
            this.btnDtrToPowerOnLevel.Size = new System.Drawing.Size(158, 24);
            this.btnDtrToPowerOnLevel.StretchImage = false;
            this.btnDtrToPowerOnLevel.TabIndex = 11;
            this.btnDtrToPowerOnLevel.Text = "DTR0 -> Power on level";
            this.btnDtrToPowerOnLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDtrToPowerOnLevel.TextDropShadow = false;
            this.btnDtrToPowerOnLevel.UseVisualStyleBackColor = true;
            this.btnDtrToPowerOnLevel.Click += DtrToPowerOnLevelButtonClicked;
            //
            //btnDtrToMaxLevel
            //
            this.btnDtrToMaxLevel.BackColor = System.Drawing.Color.FromArgb(234, 236, 255);
            this.btnDtrToMaxLevel.BorderColor = System.Drawing.Color.Transparent;
            this.btnDtrToMaxLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDtrToMaxLevel.FocusRectangleEnabled = true;
            this.btnDtrToMaxLevel.Font = new System.Drawing.Font("Verdana", 8f);
            this.btnDtrToMaxLevel.ForeColor = System.Drawing.Color.FromArgb(32, 54, 124);
            this.btnDtrToMaxLevel.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnDtrToMaxLevel.ImageBorderEnabled = true;
            this.btnDtrToMaxLevel.ImageDropShadow = true;
            this.btnDtrToMaxLevel.ImageFocused = null;
            this.btnDtrToMaxLevel.ImageInactive = null;
            this.btnDtrToMaxLevel.ImageMouseOver = null;
            this.btnDtrToMaxLevel.ImageNormal = null;
            this.btnDtrToMaxLevel.ImagePressed = null;
            this.btnDtrToMaxLevel.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnDtrToMaxLevel.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnDtrToMaxLevel.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnDtrToMaxLevel.Location = new System.Drawing.Point(3, 3);
            this.btnDtrToMaxLevel.Name = "btnDtrToMaxLevel";
            this.btnDtrToMaxLevel.OffsetPressedContent = true;
            this.btnDtrToMaxLevel.Pressed = false;
            this.btnDtrToMaxLevel.Size = new System.Drawing.Size(158, 25);
            this.btnDtrToMaxLevel.StretchImage = false;
            this.btnDtrToMaxLevel.TabIndex = 6;
            this.btnDtrToMaxLevel.Text = "DTR0 -> Max level";
            this.btnDtrToMaxLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDtrToMaxLevel.TextDropShadow = false;
            this.btnDtrToMaxLevel.UseVisualStyleBackColor = true;
            this.btnDtrToMaxLevel.Click += DtrToMaxLevelButtonClicked;
            //
            //btnDtrToSystemFailLevel
            //
            this.btnDtrToSystemFailLevel.BackColor = System.Drawing.Color.FromArgb(234, 236, 255);
            this.btnDtrToSystemFailLevel.BorderColor = System.Drawing.Color.Transparent;
            this.btnDtrToSystemFailLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDtrToSystemFailLevel.FocusRectangleEnabled = true;
            this.btnDtrToSystemFailLevel.Font = new System.Drawing.Font("Verdana", 8f);
            this.btnDtrToSystemFailLevel.ForeColor = System.Drawing.Color.FromArgb(32, 54, 124);
            this.btnDtrToSystemFailLevel.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnDtrToSystemFailLevel.ImageBorderEnabled = true;
            this.btnDtrToSystemFailLevel.ImageDropShadow = true;
            this.btnDtrToSystemFailLevel.ImageFocused = null;
            this.btnDtrToSystemFailLevel.ImageInactive = null;
            this.btnDtrToSystemFailLevel.ImageMouseOver = null;
            this.btnDtrToSystemFailLevel.ImageNormal = null;
            this.btnDtrToSystemFailLevel.ImagePressed = null;
            this.btnDtrToSystemFailLevel.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnDtrToSystemFailLevel.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnDtrToSystemFailLevel.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnDtrToSystemFailLevel.Location = new System.Drawing.Point(3, 62);
            this.btnDtrToSystemFailLevel.Name = "btnDtrToSystemFailLevel";
            this.btnDtrToSystemFailLevel.OffsetPressedContent = true;
            this.btnDtrToSystemFailLevel.Pressed = false;
            this.btnDtrToSystemFailLevel.Size = new System.Drawing.Size(158, 22);
            this.btnDtrToSystemFailLevel.StretchImage = false;
            this.btnDtrToSystemFailLevel.TabIndex = 8;
            this.btnDtrToSystemFailLevel.Text = "DTR0 -> System fail level";
            this.btnDtrToSystemFailLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDtrToSystemFailLevel.TextDropShadow = false;
            this.btnDtrToSystemFailLevel.UseVisualStyleBackColor = true;
            this.btnDtrToSystemFailLevel.Click += DtrToSystemFailLevelButtonClicked;
            //
            //btnDdtrToMinLevel
            //
            this.btnDdtrToMinLevel.BackColor = System.Drawing.Color.FromArgb(234, 236, 255);
            this.btnDdtrToMinLevel.BorderColor = System.Drawing.Color.Transparent;
            this.btnDdtrToMinLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDdtrToMinLevel.FocusRectangleEnabled = true;
            this.btnDdtrToMinLevel.Font = new System.Drawing.Font("Verdana", 8f);
            this.btnDdtrToMinLevel.ForeColor = System.Drawing.Color.FromArgb(32, 54, 124);
            this.btnDdtrToMinLevel.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnDdtrToMinLevel.ImageBorderEnabled = true;
            this.btnDdtrToMinLevel.ImageDropShadow = true;
            this.btnDdtrToMinLevel.ImageFocused = null;
            this.btnDdtrToMinLevel.ImageInactive = null;
            this.btnDdtrToMinLevel.ImageMouseOver = null;
            this.btnDdtrToMinLevel.ImageNormal = null;
            this.btnDdtrToMinLevel.ImagePressed = null;
            this.btnDdtrToMinLevel.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnDdtrToMinLevel.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnDdtrToMinLevel.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnDdtrToMinLevel.Location = new System.Drawing.Point(3, 34);
            this.btnDdtrToMinLevel.Name = "btnDdtrToMinLevel";
            this.btnDdtrToMinLevel.OffsetPressedContent = true;
            this.btnDdtrToMinLevel.Pressed = false;
            this.btnDdtrToMinLevel.Size = new System.Drawing.Size(158, 22);
            this.btnDdtrToMinLevel.StretchImage = false;
            this.btnDdtrToMinLevel.TabIndex = 7;
            this.btnDdtrToMinLevel.Text = "DTR0 -> Min level";
            this.btnDdtrToMinLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDdtrToMinLevel.TextDropShadow = false;
            this.btnDdtrToMinLevel.UseVisualStyleBackColor = true;
            this.btnDdtrToMinLevel.Click += DtrToMinLevelButtonClicked;
            //
            //btnActLevelToDtr
            //
            this.btnActLevelToDtr.BackColor = System.Drawing.Color.FromArgb(234, 236, 255);
            this.btnActLevelToDtr.BorderColor = System.Drawing.Color.Transparent;
            this.btnActLevelToDtr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnActLevelToDtr.FocusRectangleEnabled = true;
            this.btnActLevelToDtr.Font = new System.Drawing.Font("Verdana", 8f);
            this.btnActLevelToDtr.ForeColor = System.Drawing.Color.FromArgb(32, 54, 124);
            this.btnActLevelToDtr.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnActLevelToDtr.ImageBorderEnabled = true;
            this.btnActLevelToDtr.ImageDropShadow = true;
            this.btnActLevelToDtr.ImageFocused = null;
            this.btnActLevelToDtr.ImageInactive = null;
            this.btnActLevelToDtr.ImageMouseOver = null;
            this.btnActLevelToDtr.ImageNormal = null;
            this.btnActLevelToDtr.ImagePressed = null;
            this.btnActLevelToDtr.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnActLevelToDtr.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnActLevelToDtr.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnActLevelToDtr.Location = new System.Drawing.Point(167, 3);
            this.btnActLevelToDtr.Name = "btnActLevelToDtr";
            this.btnActLevelToDtr.OffsetPressedContent = true;
            this.btnActLevelToDtr.Pressed = false;
            this.btnActLevelToDtr.Size = new System.Drawing.Size(130, 25);
            this.btnActLevelToDtr.StretchImage = false;
            this.btnActLevelToDtr.TabIndex = 12;
            this.btnActLevelToDtr.Text = "Actual level -> DTR0";
            this.btnActLevelToDtr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnActLevelToDtr.TextDropShadow = false;
            this.btnActLevelToDtr.UseVisualStyleBackColor = true;
            this.btnActLevelToDtr.Click += ActLevelToDtrButtonClicked;
            //
            //btnDtrToFadeTime
            //
            this.btnDtrToFadeTime.BackColor = System.Drawing.Color.FromArgb(234, 236, 255);
            this.btnDtrToFadeTime.BorderColor = System.Drawing.Color.Transparent;
            this.btnDtrToFadeTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDtrToFadeTime.FocusRectangleEnabled = true;
            this.btnDtrToFadeTime.Font = new System.Drawing.Font("Verdana", 8f);
            this.btnDtrToFadeTime.ForeColor = System.Drawing.Color.FromArgb(32, 54, 124);
            this.btnDtrToFadeTime.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnDtrToFadeTime.ImageBorderEnabled = true;
            this.btnDtrToFadeTime.ImageDropShadow = true;
            this.btnDtrToFadeTime.ImageFocused = null;
            this.btnDtrToFadeTime.ImageInactive = null;
            this.btnDtrToFadeTime.ImageMouseOver = null;
            this.btnDtrToFadeTime.ImageNormal = null;
            this.btnDtrToFadeTime.ImagePressed = null;
            this.btnDtrToFadeTime.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnDtrToFadeTime.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnDtrToFadeTime.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnDtrToFadeTime.Location = new System.Drawing.Point(167, 34);
            this.btnDtrToFadeTime.Name = "btnDtrToFadeTime";
            this.btnDtrToFadeTime.OffsetPressedContent = true;
            this.btnDtrToFadeTime.Pressed = false;
            this.btnDtrToFadeTime.Size = new System.Drawing.Size(130, 22);
            this.btnDtrToFadeTime.StretchImage = false;
            this.btnDtrToFadeTime.TabIndex = 13;
            this.btnDtrToFadeTime.Text = "DTR0 -> Fade time";
            this.btnDtrToFadeTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDtrToFadeTime.TextDropShadow = false;
            this.btnDtrToFadeTime.UseVisualStyleBackColor = true;
            this.btnDtrToFadeTime.Click += DtrToFadeTimeButtonClicked;
            //
            //btnDtrToFadeRate
            //
            this.btnDtrToFadeRate.BackColor = System.Drawing.Color.FromArgb(234, 236, 255);
            this.btnDtrToFadeRate.BorderColor = System.Drawing.Color.Transparent;
            this.btnDtrToFadeRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDtrToFadeRate.FocusRectangleEnabled = true;
            this.btnDtrToFadeRate.Font = new System.Drawing.Font("Verdana", 8f);
            this.btnDtrToFadeRate.ForeColor = System.Drawing.Color.FromArgb(32, 54, 124);
            this.btnDtrToFadeRate.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnDtrToFadeRate.ImageBorderEnabled = true;
            this.btnDtrToFadeRate.ImageDropShadow = true;
            this.btnDtrToFadeRate.ImageFocused = null;
            this.btnDtrToFadeRate.ImageInactive = null;
            this.btnDtrToFadeRate.ImageMouseOver = null;
            this.btnDtrToFadeRate.ImageNormal = null;
            this.btnDtrToFadeRate.ImagePressed = null;
            this.btnDtrToFadeRate.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnDtrToFadeRate.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnDtrToFadeRate.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnDtrToFadeRate.Location = new System.Drawing.Point(167, 62);
            this.btnDtrToFadeRate.Name = "btnDtrToFadeRate";
            this.btnDtrToFadeRate.OffsetPressedContent = true;
            this.btnDtrToFadeRate.Pressed = false;
            this.btnDtrToFadeRate.Size = new System.Drawing.Size(130, 22);
            this.btnDtrToFadeRate.StretchImage = false;
            this.btnDtrToFadeRate.TabIndex = 14;
            this.btnDtrToFadeRate.Text = "DTR0 -> Fade rate";
            this.btnDtrToFadeRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDtrToFadeRate.TextDropShadow = false;
            this.btnDtrToFadeRate.UseVisualStyleBackColor = true;
            this.btnDtrToFadeRate.Click += DtrToFadeRateButtonClicked;
            //
            //btnReset
            //
            this.btnReset.BackColor = System.Drawing.Color.FromArgb(234, 236, 255);
            this.btnReset.BorderColor = System.Drawing.Color.Transparent;
            this.btnReset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnReset.FocusRectangleEnabled = true;
            this.btnReset.Font = new System.Drawing.Font("Verdana", 8f);
            this.btnReset.ForeColor = System.Drawing.Color.FromArgb(32, 54, 124);
            this.btnReset.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnReset.ImageBorderEnabled = true;
            this.btnReset.ImageDropShadow = true;
            this.btnReset.ImageFocused = null;
            this.btnReset.ImageInactive = null;
            this.btnReset.ImageMouseOver = null;
            this.btnReset.ImageNormal = null;
            this.btnReset.ImagePressed = null;
            this.btnReset.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnReset.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnReset.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnReset.Location = new System.Drawing.Point(167, 90);
            this.btnReset.Name = "btnReset";
            this.btnReset.OffsetPressedContent = true;
            this.btnReset.Pressed = false;
            this.btnReset.Size = new System.Drawing.Size(130, 24);
            this.btnReset.StretchImage = false;
            this.btnReset.TabIndex = 15;
            this.btnReset.Text = "Reset";
            this.btnReset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReset.TextDropShadow = false;
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += ResetButtonClicked;
            //
            //btnStepUp
            //
            this.btnStepUp.BorderColor = System.Drawing.Color.Transparent;
            this.btnStepUp.FocusRectangleEnabled = true;
            this.btnStepUp.Font = new System.Drawing.Font("Verdana", 8f);
            this.btnStepUp.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnStepUp.ImageBorderEnabled = true;
            this.btnStepUp.ImageDropShadow = true;
            this.btnStepUp.ImageFocused = null;
            this.btnStepUp.ImageInactive = null;
            this.btnStepUp.ImageMouseOver = null;
            this.btnStepUp.ImageNormal = null;
            this.btnStepUp.ImagePressed = null;
            this.btnStepUp.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnStepUp.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnStepUp.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnStepUp.Location = new System.Drawing.Point(303, 3);
            this.btnStepUp.Name = "btnStepUp";
            this.btnStepUp.OffsetPressedContent = true;
            this.btnStepUp.Pressed = false;
            this.btnStepUp.Size = new System.Drawing.Size(73, 24);
            this.btnStepUp.StretchImage = false;
            this.btnStepUp.TabIndex = 16;
            this.btnStepUp.Text = "Step Up";
            this.btnStepUp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStepUp.TextDropShadow = false;
            this.btnStepUp.UseVisualStyleBackColor = true;
            this.btnStepUp.Click += StepUpButtonClicked;
            //
            //btnStepDown
            //
            this.btnStepDown.BorderColor = System.Drawing.Color.Transparent;
            this.btnStepDown.FocusRectangleEnabled = true;
            this.btnStepDown.Font = new System.Drawing.Font("Verdana", 8f);
            this.btnStepDown.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.btnStepDown.ImageBorderEnabled = true;
            this.btnStepDown.ImageDropShadow = true;
            this.btnStepDown.ImageFocused = null;
            this.btnStepDown.ImageInactive = null;
            this.btnStepDown.ImageMouseOver = null;
            this.btnStepDown.ImageNormal = null;
            this.btnStepDown.ImagePressed = null;
            this.btnStepDown.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnStepDown.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnStepDown.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnStepDown.Location = new System.Drawing.Point(303, 34);
            this.btnStepDown.Name = "btnStepDown";
            this.btnStepDown.OffsetPressedContent = true;
            this.btnStepDown.Pressed = false;
            this.btnStepDown.Size = new System.Drawing.Size(73, 22);
            this.btnStepDown.StretchImage = false;
            this.btnStepDown.TabIndex = 17;
            this.btnStepDown.Text = "Step Down";
            this.btnStepDown.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStepDown.TextDropShadow = false;
            this.btnStepDown.UseVisualStyleBackColor = true;
            this.btnStepDown.Click += StepDownButtonClicked;
            //
            //CommandsDali102Configuration
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CommandsDali102Configuration";
            this.Size = new System.Drawing.Size(430, 120);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Column 0 holds max, min, system fail and power on in rows 0 to 3, column 1 holds actual
        /// level, fade time, fade rate and reset, and column 2 holds step up and step down.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private LordeMex.ZentevikButton btnDtrToMaxLevel;
        private LordeMex.ZentevikButton btnDdtrToMinLevel;
        private LordeMex.ZentevikButton btnDtrToSystemFailLevel;
        private LordeMex.ZentevikButton btnDtrToPowerOnLevel;
        private LordeMex.ZentevikButton btnActLevelToDtr;
        private LordeMex.ZentevikButton btnDtrToFadeTime;
        private LordeMex.ZentevikButton btnDtrToFadeRate;
        private LordeMex.ZentevikButton btnReset;
        private LordeMex.ZentevikButton btnStepUp;
        private LordeMex.ZentevikButton btnStepDown;
    }
}
