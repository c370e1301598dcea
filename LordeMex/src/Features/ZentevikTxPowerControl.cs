using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;
using Label = LabelUtility.Label;

namespace LordeMex.Features
{
    /// <summary>
    /// user control that contains a slider and such for a TX power slider control
    /// </summary>
    [ComVisible(false)]
    public class ZentevikTxPowerControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public ZentevikTxPowerControl()
        {
            // InitializeComponent must run first because the decorator wraps slrTxPower, which
            // that method creates.
            InitializeComponent();
            _decoratorTxPower = new ZentevikStatusDecorator(slrTxPower);
        }

        /// <summary>
        /// event handler invokes that allows for eventually signaling events
        /// </summary>
        public event EventHandler ChangedTxPower;

        /// <summary>
        /// event that handles changed events
        /// </summary>
        private void sliderIsChanged(object sender, EventArgs e)
        {
            // Every slider change passes through OnChanged, so SuspendEvents can hold it back.
            OnChanged();
        }

        /// <summary>
        /// TX power value: read and write
        /// </summary>
        public int TxPower
        {
            get
            {
                CheckDisposed();
                // This reads the slider itself rather than the cached field, so values the user
                // dragged in are returned.
                return slrTxPower.Value;
            }
            set
            {
                CheckDisposed();
                if (_txPower == value && slrTxPower.Value == value) return;
                // The field is stored before the update is handed off because UpdateTxPower reads
                // the field rather than taking the value.
                _txPower = value;
                Threading.ExecuteAction(UpdateTxPower, this);
            }
        }

        /// <summary>
        /// text box status color: read and write
        /// </summary>
        public BorderStatus TxPowerStatus
        {
            get
            {
                CheckDisposed();
                return _txPowerStatus;
            }
            set
            {
                CheckDisposed();
                if (_txPowerStatus == value) return;
                _txPowerStatus = value;
                Threading.ExecuteAction(UpdateTxPowerStatus, this);
            }
        }

        /// <summary>
        /// text box message: read and write
        /// </summary>
        public string TxPowerMessage
        {
            get
            {
                CheckDisposed();
                return _txPowerMessage;
            }
            set
            {
                CheckDisposed();
                // String equality here compares by value, so assigning identical text, or null
                // again, does nothing.
                if (_txPowerMessage == value) return;
                _txPowerMessage = value;
                Threading.ExecuteAction(UpdateTxPowerMessage, this);
            }
        }

        /// <summary>
        /// minimum TX power setting: read and write
        /// </summary>
        public int TxPowerMin
        {
            get
            {
                CheckDisposed();
                return _txPowerMin;
            }
            set
            {
                CheckDisposed();
                if (_txPowerMin == value) return;
                _txPowerMin = value;
                Threading.ExecuteAction(UpdateTxPowerMin, this);
            }
        }

        /// <summary>
        /// maximum TX power setting: read and write
        /// </summary>
        public int TxPowerMax
        {
            get
            {
                CheckDisposed();
                return _txPowerMax;
            }
            set
            {
                CheckDisposed();
                if (_txPowerMax == value) return;
                _txPowerMax = value;
                Threading.ExecuteAction(UpdateTxPowerMax, this);
            }
        }

        /// <summary>
        /// suspend events
        /// </summary>
        public void SuspendEvents()
        {
            CheckDisposed();
            // This is a plain flag, not a count, so one ResumeEvents undoes any number of
            // SuspendEvents calls.
            _holdEvents = true;
        }

        /// <summary>
        /// resume events
        /// </summary>
        public void ResumeEvents()
        {
            CheckDisposed();
            _holdEvents = false;
        }

        /// <summary>
        /// dispose of the object
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so the null check keeps disposal from
            // throwing.
            if (disposing) components?.Dispose();
            _decoratorTxPower.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// peform a change event for folks who care
        /// </summary>
        private void OnChanged()
        {
            // Changes made while held are dropped, not queued, and nothing is raised on resume.
            if (_holdEvents) return;
            // With no subscribers this does nothing.
            ChangedTxPower?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// check if we're disposed or not
        /// </summary>
        private void CheckDisposed()
        {
            // Every public member calls this first, and the message uses the runtime type name, so
            // a subclass reports its own name.
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }

        #region Private

        /// <summary>
        /// initialize the TX power control
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            slrTxPower = new ZentevikSlider();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.ColumnCount = 0;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Controls.Add(slrTxPower, 0, 2);
            tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel.Location = new System.Drawing.Point(2, 2);
            tableLayoutPanel.Name = Label.TableLayoutPanel;
            tableLayoutPanel.RowCount = 3;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel.Size = new System.Drawing.Size(672, 19);
            tableLayoutPanel.TabIndex = 2;
            // 
            // slrTxPower
            // 
            slrTxPower.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            slrTxPower.Dock = System.Windows.Forms.DockStyle.Fill;
            slrTxPower.Location = new System.Drawing.Point(10, 10);
            slrTxPower.Name = Label.slrTxPower;
            slrTxPower.Size = new System.Drawing.Size(673, 184);
            slrTxPower.TabIndex = 2;
            slrTxPower.Unit = Label.Unit;
            slrTxPower.WidgetStatus = BorderStatus.Success;
            slrTxPower.ValueChangedEvent += sliderIsChanged;
            // 
            // ZentevikTxPowerControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel);
            Name = Label.ZentevikTxPowerControl;
            Size = new System.Drawing.Size(672, 19);
            tableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);

        }
        
        // implement IContainer for disposal purposes
        private System.ComponentModel.IContainer components;
        // layout panel that holds the slider
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        // TX power slider
        private ZentevikSlider slrTxPower;
        // holds events from getting sent
        private bool _holdEvents;
        // status decorator for the TX power slider
        private readonly ZentevikStatusDecorator _decoratorTxPower;
        // TX power value
        private int _txPower;
        /// <summary>
        /// status for the TX power control
        /// </summary>
        private BorderStatus _txPowerStatus;
        /// <summary>
        /// message for the TX power control
        /// </summary>
        private string _txPowerMessage;
        /// <summary>
        /// minimum TX power setting
        /// </summary>
        private int _txPowerMin;
        /// <summary>
        /// maximum TX power setting
        /// </summary>
        private int _txPowerMax;

        /// <summary>
        /// routines that handles the updating of member values
        /// </summary>
        private void UpdateTxPower() => slrTxPower.Value = _txPower;

        /// <summary>
        /// routine that updates the TX power control status
        /// </summary>
        private void UpdateTxPowerStatus() => slrTxPower.WidgetStatus = _txPowerStatus;

        /// <summary>
        /// routine that updates the decorator
        /// </summary>
        private void UpdateTxPowerMessage() => _decoratorTxPower.StatusMessage = _txPowerMessage;

        /// <summary>
        /// routine that updates the minimum TX power value
        /// </summary>
        private void UpdateTxPowerMin() => slrTxPower.Minimum = _txPowerMin;

        /// <summary>
        /// routine that updates the maximum TX power value
        /// </summary>
        private void UpdateTxPowerMax() => slrTxPower.Maximum = _txPowerMax;
        #endregion


    }
}
