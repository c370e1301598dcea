/*
 * Shows six command buttons in a two-row, three-column grid inside a group box and re-raises each
 * click as its own internal event. InitializeComponent builds the layout and calls SetUpButton for
 * each button, which applies shared styling and wires the click to a private handler. Each handler
 * forwards to the matching event with this control as sender, so subscribers never see which
 * button object was clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms.Commands.CommandsControl
{
    public class CommandsControlDevice : UserControl
    {
        private ZentevikGroupBox zentevikGroupBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikButton btnRest;
        private ZentevikButton btnInhibit;
        private ZentevikButton btnReLight;
        private ZentevikButton btnStartFT;
        private ZentevikButton btnStartDT;
        private ZentevikButton btnStopTest;
        private IContainer components = null;

        internal CommandsControlDevice()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each event carries the original click arguments, and the null-conditional invoke makes a
        /// click do nothing when no handler is subscribed.
        /// </summary>
        internal event EventHandler<EventArgs> OnRestButtonClicked;

        internal event EventHandler<EventArgs> OnInhibitButtonClicked;

        internal event EventHandler<EventArgs> OnReLightButtonClicked;

        internal event EventHandler<EventArgs> OnStartFunctionTestButtonClicked;

        internal event EventHandler<EventArgs> OnStartDurationTestButtonClicked;

        internal event EventHandler<EventArgs> OnStopTestButtonClicked;

        private void RestButtonClick(object sender, EventArgs e)
        {
            OnRestButtonClicked?.Invoke(this, e);
        }

        private void InhibitButtonClick(object sender, EventArgs e)
        {
            OnInhibitButtonClicked?.Invoke(this, e);
        }

        private void ReLightButtonClick(object sender, EventArgs e)
        {
            OnReLightButtonClicked?.Invoke(this, e);
        }

        private void StartFunctionTestButtonClick(object sender, EventArgs e)
        {
            OnStartFunctionTestButtonClicked?.Invoke(this, e);
        }

        private void StartDurationTestButtonClick(object sender, EventArgs e)
        {
            OnStartDurationTestButtonClicked?.Invoke(this, e);
        }

        private void StopTestButtonClick(object sender, EventArgs e)
        {
            OnStopTestButtonClicked?.Invoke(this, e);
        }

        /// <summary>
        /// The designer container is disposed only on an explicit dispose, before the base class
        /// releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every button gets the same font, borders and 120x23 size with no images, so only name,
        /// text, position, tab order and click target differ. Calling it twice on one button would
        /// attach the handler twice.
        /// </summary>
        private static void SetUpButton(ZentevikButton button, string name, string text, Point location, int tabIndex, EventHandler clickHandler)
        {
            button.BorderColor = Color.Transparent;
            button.FocusRectangleEnabled = true;
            button.Font = new Font("Verdana", 8f);
            button.ImageBorderColor = Color.Chocolate;
            button.ImageBorderEnabled = true;
            button.ImageDropShadow = true;
            button.ImageFocused = null;
            button.ImageInactive = null;
            button.ImageMouseOver = null;
            button.ImageNormal = null;
            button.ImagePressed = null;
            button.InnerBorderColor = Color.LightGray;
            button.InnerBorderColor_Focus = Color.LightBlue;
            button.InnerBorderColor_MouseOver = Color.Gold;
            button.Location = location;
            button.Name = name;
            button.OffsetPressedContent = true;
            button.Pressed = false;
            button.Size = new Size(120, 23);
            button.StretchImage = false;
            button.TabIndex = tabIndex;
            button.Text = text;
            button.TextDropShadow = false;
            button.UseVisualStyleBackColor = true;
            button.Click += clickHandler;
        }

        /// <summary>
        /// Layout stays suspended while children are added and resumes without forcing a layout
        /// pass. The grid cell given to Controls.Add, not the Location passed to SetUpButton,
        /// decides where each button appears, and tab indexes 0 to 5 run row by row.
        /// </summary>
        private void InitializeComponent()
        {
            zentevikGroupBox1 = new ZentevikGroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            btnRest = new ZentevikButton();
            btnInhibit = new ZentevikButton();
            btnReLight = new ZentevikButton();
            btnStartFT = new ZentevikButton();
            btnStartDT = new ZentevikButton();
            btnStopTest = new ZentevikButton();
            zentevikGroupBox1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();

            // group box
            zentevikGroupBox1.Controls.Add(tableLayoutPanel1);
            zentevikGroupBox1.Font = new Font("Verdana", 8f, FontStyle.Bold);
            zentevikGroupBox1.Location = new Point(0, 0);
            zentevikGroupBox1.Margin = new Padding(0);
            zentevikGroupBox1.Name = "zentevikGroupBox1";
            zentevikGroupBox1.Size = new Size(607, 111);
            zentevikGroupBox1.TabIndex = 0;
            zentevikGroupBox1.TabStop = false;
            zentevikGroupBox1.Text = "Control Device";
            zentevikGroupBox1.WidgetStatus = BorderStatus.Selected;

            // button grid
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
            tableLayoutPanel1.Controls.Add(btnRest, 0, 0);
            tableLayoutPanel1.Controls.Add(btnInhibit, 1, 0);
            tableLayoutPanel1.Controls.Add(btnReLight, 2, 0);
            tableLayoutPanel1.Controls.Add(btnStartFT, 0, 1);
            tableLayoutPanel1.Controls.Add(btnStartDT, 1, 1);
            tableLayoutPanel1.Controls.Add(btnStopTest, 2, 1);
            tableLayoutPanel1.Location = new Point(39, 28);
            tableLayoutPanel1.Margin = new Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.Size = new Size(450, 68);
            tableLayoutPanel1.TabIndex = 0;

            // buttons
            SetUpButton(btnRest, "btnRest", "REST", new Point(3, 3), 0, RestButtonClick);
            SetUpButton(btnInhibit, "btnInhibit", "INHIBIT", new Point(153, 3), 1, InhibitButtonClick);
            SetUpButton(btnReLight, "btnReLight", "RE-LIGHT", new Point(303, 3), 2, ReLightButtonClick);
            SetUpButton(btnStartFT, "btnStartFT", "START FT", new Point(3, 37), 3, StartFunctionTestButtonClick);
            SetUpButton(btnStartDT, "btnStartDT", "START DT", new Point(153, 37), 4, StartDurationTestButtonClick);
            SetUpButton(btnStopTest, "btnStopTest", "STOP TEST", new Point(303, 37), 5, StopTestButtonClick);

            // control
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(zentevikGroupBox1);
            Margin = new Padding(0);
            Name = "CommandsControlDevice";
            Size = new Size(607, 111);
            zentevikGroupBox1.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
