using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LordeMex;
using System.Drawing;

namespace LordeMex.Features
{
    /// <summary>
    /// Shows the counted working hours of a driver in a number box, so the count can be set, for
    /// example after a lamp change.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikWorkingHoursControl : UserControl
    {
        /// <summary>
        /// This field stores a value indicating whether configuring is allowed.
        /// </summary>
        private bool _configuringAllowed;
        private readonly ZentevikStatusDecorator _workingHoursDecorator;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel lblWorkingHours;
        private ZentevikNumericUpDown nudWorkingHours;
        private ZentevikLabel lblUnit;

        public event EventHandler WorkingHoursChanged;

        public ZentevikWorkingHoursControl()
        {
            _configuringAllowed = false;

            InitializeComponent();
            _workingHoursDecorator = new ZentevikStatusDecorator(nudWorkingHours);
            // The box starts disabled, because configuring is not allowed until the host sets
            // ConfiguringAllowed.
            UpdateControls();
        }

        public int WorkingHours
        {
            get
            {
                GuardDisposed();

                return (int)nudWorkingHours.Value;
            }

            set
            {
                GuardDisposed();

                Utility.Threading.ExecuteAction(() => this.nudWorkingHours.Value = value, this);
            }
        }

        public int MinWorkingHours
        {
            get
            {
                GuardDisposed();

                return (int)nudWorkingHours.Minimum;
            }

            set
            {
                GuardDisposed();

                Utility.Threading.ExecuteAction(() => this.nudWorkingHours.Minimum = value, this);
            }
        }

        public int MaxWorkingHours
        {
            get
            {
                GuardDisposed();

                return (int)nudWorkingHours.Maximum;
            }

            set
            {
                GuardDisposed();

                Utility.Threading.ExecuteAction(() => this.nudWorkingHours.Maximum = value, this);
            }
        }

        public BorderStatus WorkingHoursStatus
        {
            get
            {
                GuardDisposed();

                return nudWorkingHours.WidgetStatus;
            }

            set
            {
                GuardDisposed();

                Utility.Threading.ExecuteAction(() => this.nudWorkingHours.WidgetStatus = value, this);
            }
        }

        public string WorkingHoursStatusMessage
        {
            get
            {
                GuardDisposed();

                return _workingHoursDecorator.StatusMessage;
            }

            set
            {
                GuardDisposed();

                Utility.Threading.ExecuteAction(() => this._workingHoursDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// The unit shown after the number box.
        /// </summary>
        public string Unit
        {
            get
            {
                GuardDisposed();

                return lblUnit.Text;
            }

            set
            {
                GuardDisposed();

                Utility.Threading.ExecuteAction(() => this.lblUnit.Text = value, this);
            }
        }

        /// <summary>
        /// This property gets whether configuring is allowed and sets it.
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                GuardDisposed();

                return _configuringAllowed;
            }

            set
            {
                GuardDisposed();

                if (_configuringAllowed == value)
                {
                    return;
                }

                _configuringAllowed = value;

                Utility.Threading.ExecuteAction(UpdateControls, this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            _workingHoursDecorator.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every public accessor calls this first. Using the control after disposal throws instead
        /// of reaching the disposed number box.
        /// </summary>
        private void GuardDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void UpdateControls()
        {
            nudWorkingHours.Enabled = _configuringAllowed;
        }

        private void nudWorkingHours_ValueChanged(object sender, EventArgs e)
        {
            // The handler is copied to a local first, so a subscriber that detaches between the
            // null check and the call cannot make it null.
            EventHandler handler = WorkingHoursChanged;

            if (handler == null)
            {
                return;
            }

            handler(this, new EventArgs());
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblWorkingHours = new ZentevikLabel();
            this.nudWorkingHours = new ZentevikNumericUpDown();
            this.lblUnit = new ZentevikLabel();

            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZentevikWorkingHoursControl";
            this.Size = new Size(377, 35);

            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 142F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 145F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(this.lblWorkingHours, 0, 0);
            tableLayoutPanel1.Controls.Add(this.nudWorkingHours, 1, 0);
            tableLayoutPanel1.Controls.Add(this.lblUnit, 2, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(2, 2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(377, 35);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // lblWorkingHours
            // 
            this.lblWorkingHours.AutoSize = true;
            this.lblWorkingHours.Dock = DockStyle.Fill;
            this.lblWorkingHours.Name = "lblWorkingHours";
            this.lblWorkingHours.Text = "Working hours";
            this.lblWorkingHours.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // nudWorkingHours
            // 
            this.nudWorkingHours.Dock = DockStyle.Fill;
            this.nudWorkingHours.Name = "nudWorkingHours";
            this.nudWorkingHours.TabIndex = 1;
            this.nudWorkingHours.WidgetStatus = BorderStatus.Normal;
            this.nudWorkingHours.ValueChanged += new EventHandler(this.nudWorkingHours_ValueChanged);
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Dock = DockStyle.Fill;
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.TextAlign = ContentAlignment.MiddleLeft;

            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
