using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// Control for the coded mains receiver: one numeric field for the control output, with its
    /// status on the field's border and its status message beside it.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikCodedMainsReceiverControl : UserControl
    {
        /// <summary>
        /// Raised when the user changes the control output; handlers read ControlOutput.
        /// </summary>
        public event EventHandler ControlOutputChanged;

        private readonly ZentevikStatusDecorator _controlOutputDecorator;

        private bool _holdEvents;

        private TableLayoutPanel tlpMain;
        private ZentevikLabel lblControlOutput;
        private ZentevikNumericUpDown nudControlOutput;

        public ZentevikCodedMainsReceiverControl()
        {
            InitializeComponent();
            _controlOutputDecorator = new ZentevikStatusDecorator(nudControlOutput);
        }

        /// <summary>
        /// Setting the value does not raise ControlOutputChanged.
        /// </summary>
        public byte ControlOutput
        {
            get { return (byte)nudControlOutput.Value; }
            set
            {
                Utility.Threading.ExecuteAction(() =>
                {
                    _holdEvents = true;
                    nudControlOutput.Value = value;
                    _holdEvents = false;
                }, this);
            }
        }

        public BorderStatus ControlOuputStatus
        {
            get { return nudControlOutput.WidgetStatus; }
            set { Utility.Threading.ExecuteAction(() => nudControlOutput.WidgetStatus = value, this); }
        }

        public string ControlOuputStatusMessage
        {
            get { return _controlOutputDecorator.StatusMessage; }
            set { Utility.Threading.ExecuteAction(() => _controlOutputDecorator.StatusMessage = value, this); }
        }

        public bool ConfiguringAllowed
        {
            get { return nudControlOutput.Enabled; }
            set { Utility.Threading.ExecuteAction(() => nudControlOutput.Enabled = value, this); }
        }

        protected override void Dispose(bool disposing)
        {
            _controlOutputDecorator.Dispose();
            base.Dispose(disposing);
        }

        private void NudControlOutputValueChanged(object sender, EventArgs e)
        {
            if (!_holdEvents)
            {
                ControlOutputChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            tlpMain = new TableLayoutPanel();
            lblControlOutput = new ZentevikLabel();
            nudControlOutput = new ZentevikNumericUpDown();
            tlpMain.SuspendLayout();
            SuspendLayout();
            // 
            // lblControlOutput
            // 
            lblControlOutput.AutoSize = true;
            lblControlOutput.Dock = DockStyle.Fill;
            lblControlOutput.Name = "lblControlOutput";
            lblControlOutput.TabIndex = 0;
            lblControlOutput.Text = "Control output:";
            lblControlOutput.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // nudControlOutput
            // 
            nudControlOutput.Dock = DockStyle.Left;
            nudControlOutput.Maximum = byte.MaxValue;
            nudControlOutput.Minimum = byte.MinValue;
            nudControlOutput.Name = "nudControlOutput";
            nudControlOutput.TabIndex = 1;
            nudControlOutput.ValueChanged += NudControlOutputValueChanged;
            // 
            // tlpMain
            // 
            tlpMain.ColumnCount = 2;
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMain.Controls.Add(lblControlOutput, 0, 0);
            tlpMain.Controls.Add(nudControlOutput, 1, 0);
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.Name = "tlpMain";
            tlpMain.RowCount = 2;
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // ZentevikCodedMainsReceiverControl
            // 
            BackColor = Color.FromArgb(255, 255, 255);
            Controls.Add(tlpMain);
            Name = "ZentevikCodedMainsReceiverControl";
            Size = new Size(500, 100);
            tlpMain.ResumeLayout(false);
            tlpMain.PerformLayout();
            ResumeLayout(false);
        }
    }
}
