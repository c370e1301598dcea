using System;
using System.Drawing;
using System.Windows.Forms;
using LordeMex;
using Utility;

namespace MultiOne.Forms
{
    /// <summary>
    /// Modal dialog shown while a long action runs: once shown it starts the action on a worker
    /// thread, shows the texts the caller sets, and stays up until Stop is called. An optional
    /// abort button reports clicks through AbortButtonClicked.
    /// </summary>
    internal class WaitingForm : Form
    {
        private readonly Action _action;
        private bool _stopRequested;
        private ZentevikLabel lblHeader;
        private ZentevikLabel lblSubheader1;
        private ZentevikLabel lblSubheader2;
        private ZentevikLabel lblText1;
        private ZentevikLabel lblText2;
        private ZentevikProgressBar progressBar;
        private ZentevikButton btnAbort;
        private TableLayoutPanel tableLayoutPanel;

        internal WaitingForm(Action action)
        {
            _action = action;
            InitializeComponent();
        }

        internal event EventHandler AbortButtonClicked;

        internal string HeaderText
        {
            set { SetLabel(lblHeader, value); }
        }

        internal string SubheaderTextLine1
        {
            set { SetLabel(lblSubheader1, value); }
        }

        internal string SubheaderTextLine2
        {
            set { SetLabel(lblSubheader2, value); }
        }

        internal string CustomTextLine1
        {
            set { SetLabel(lblText1, value); }
        }

        internal string CustomTextLine2
        {
            set { SetLabel(lblText2, value); }
        }

        internal void ShowAbortButton(bool show)
        {
            btnAbort.Visible = show;
            btnAbort.Enabled = show;
        }

        /// <summary>
        /// Closes the dialog, from any thread. Called before the dialog is shown, it closes as soon
        /// as it appears.
        /// </summary>
        internal void Stop()
        {
            _stopRequested = true;
            if (IsHandleCreated && !IsDisposed)
            {
                // A modal dialog ends through its DialogResult (Cancel, as Close gives it): Mono's
                // Close leaves it open while another modal form is the active window.
                Threading.ExecuteAction(() => { if (Modal) DialogResult = DialogResult.Cancel; else Close(); }, this);
            }
        }

        /// <summary>
        /// Shows a message box on top of this dialog, from any thread.
        /// </summary>
        internal DialogResult ShowMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return (DialogResult)Threading.ExecuteActionWithReturn(() => ZentevikMessageBox.Show(this, message, caption, buttons), this);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (_stopRequested)
            {
                Close();
                return;
            }
            Threading.ThreadedExecution(_action, "WaitingFormAction");
        }

        /// <summary>
        /// Only Stop closes the dialog; the user cannot close it while the action runs.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_stopRequested && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }

        private void SetLabel(Label label, string text)
        {
            label.Text = text;
            label.Visible = !string.IsNullOrEmpty(text);
        }

        private void AbortButtonClick(object sender, EventArgs e)
        {
            btnAbort.Enabled = false;
            AbortButtonClicked?.Invoke(this, e);
        }

        private void InitializeComponent()
        {
            lblHeader = new ZentevikLabel();
            lblSubheader1 = new ZentevikLabel();
            lblSubheader2 = new ZentevikLabel();
            lblText1 = new ZentevikLabel();
            lblText2 = new ZentevikLabel();
            progressBar = new ZentevikProgressBar();
            btnAbort = new ZentevikButton();
            tableLayoutPanel = new TableLayoutPanel();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();

            lblHeader.Font = new Font(Font.FontFamily, 10F, FontStyle.Bold);
            foreach (Label label in new Label[] { lblHeader, lblSubheader1, lblSubheader2, lblText1, lblText2 })
            {
                label.AutoSize = true;
                label.Visible = false;
                label.Anchor = AnchorStyles.Left;
            }

            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.Dock = DockStyle.Fill;
            progressBar.Height = 20;

            btnAbort.Text = "Abort";
            btnAbort.Visible = false;
            btnAbort.Anchor = AnchorStyles.Right;
            btnAbort.Click += AbortButtonClick;

            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.Padding = new Padding(10);
            tableLayoutPanel.ColumnCount = 1;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.RowCount = 7;
            tableLayoutPanel.Controls.Add(lblHeader, 0, 0);
            tableLayoutPanel.Controls.Add(lblSubheader1, 0, 1);
            tableLayoutPanel.Controls.Add(lblSubheader2, 0, 2);
            tableLayoutPanel.Controls.Add(lblText1, 0, 3);
            tableLayoutPanel.Controls.Add(lblText2, 0, 4);
            tableLayoutPanel.Controls.Add(progressBar, 0, 5);
            tableLayoutPanel.Controls.Add(btnAbort, 0, 6);
            for (int row = 0; row < tableLayoutPanel.RowCount; row++)
            {
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            }

            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(400, 200);
            Controls.Add(tableLayoutPanel);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "WaitingForm";
            Text = string.Empty;
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
