using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Settings of the FCC RED radio test: whether the test runs, the test id, the wireless
    /// interface, its channel and the light level during the test. Each value has its own border
    /// status and status message; the Changed events are held while events are suspended.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikFccRedControl : UserControl
    {
        #region Private data

        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikCheckBox chkStateEnabled;
        private ZentevikLabel lblTestId;
        private ZentevikComboBox cboTestId;
        private ZentevikLabel lblInterface;
        private ZentevikComboBox cboInterface;
        private ZentevikLabel lblChannel;
        private ZentevikComboBox cboChannel;
        private ZentevikLabel lblLightLevel;
        private ZentevikNumericUpDown nudLightLevel;

        private readonly ZentevikStatusDecorator _decoratorStateEnabled;
        private readonly ZentevikStatusDecorator _decoratorTestId;
        private readonly ZentevikStatusDecorator _decoratorInterface;
        private readonly ZentevikStatusDecorator _decoratorChannel;
        private readonly ZentevikStatusDecorator _decoratorLightLevel;

        private bool _holdEvents;

        #endregion

        #region Constructor

        public ZentevikFccRedControl()
        {
            InitializeComponent();

            // The decorators wrap the widgets InitializeComponent creates, so they come after it.
            _decoratorStateEnabled = new ZentevikStatusDecorator(chkStateEnabled);
            _decoratorTestId = new ZentevikStatusDecorator(cboTestId);
            _decoratorInterface = new ZentevikStatusDecorator(cboInterface);
            _decoratorChannel = new ZentevikStatusDecorator(cboChannel);
            _decoratorLightLevel = new ZentevikStatusDecorator(nudLightLevel);
        }

        #endregion

        #region Events

        public event EventHandler ChangedStateEnabled;
        public event EventHandler ChangedTestId;
        public event EventHandler ChangedInterface;
        public event EventHandler ChangedChannel;
        public event EventHandler ChangedLightLevel;

        #endregion

        #region Properties

        public bool StateEnabled
        {
            get { ThrowIfDisposed(); return chkStateEnabled.Checked; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => chkStateEnabled.Checked = value, this); }
        }

        public BorderStatus StateEnabledStatus
        {
            get { ThrowIfDisposed(); return chkStateEnabled.WidgetStatus; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => chkStateEnabled.WidgetStatus = value, this); }
        }

        public string StateEnabledMessage
        {
            get { ThrowIfDisposed(); return _decoratorStateEnabled.StatusMessage; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => _decoratorStateEnabled.StatusMessage = value, this); }
        }

        /// <summary>
        /// The test ids offered; each id is shown as its number.
        /// </summary>
        public List<int> TestMaskIds
        {
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => Bind(cboTestId, value.ToDictionary(id => id, id => id.ToString())), this);
            }
        }

        public int TestId
        {
            get { ThrowIfDisposed(); return SelectedValue(cboTestId); }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => Select(cboTestId, value), this); }
        }

        public BorderStatus TestIdStatus
        {
            get { ThrowIfDisposed(); return cboTestId.WidgetStatus; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => cboTestId.WidgetStatus = value, this); }
        }

        public string TestIdMessage
        {
            get { ThrowIfDisposed(); return _decoratorTestId.StatusMessage; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => _decoratorTestId.StatusMessage = value, this); }
        }

        /// <summary>
        /// The wireless interfaces offered: the key is the interface's value, the text is shown.
        /// </summary>
        public Dictionary<int, string> WirelessInterfaces
        {
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => Bind(cboInterface, value), this); }
        }

        public int Interface
        {
            get { ThrowIfDisposed(); return SelectedValue(cboInterface); }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => Select(cboInterface, value), this); }
        }

        public BorderStatus InterfaceStatus
        {
            get { ThrowIfDisposed(); return cboInterface.WidgetStatus; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => cboInterface.WidgetStatus = value, this); }
        }

        public string InterfaceMessage
        {
            get { ThrowIfDisposed(); return _decoratorInterface.StatusMessage; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => _decoratorInterface.StatusMessage = value, this); }
        }

        /// <summary>
        /// The channels of the selected interface: the key is the channel's value, the text is
        /// shown.
        /// </summary>
        public Dictionary<int, string> Channels
        {
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => Bind(cboChannel, value), this); }
        }

        public int Channel
        {
            get { ThrowIfDisposed(); return SelectedValue(cboChannel); }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => Select(cboChannel, value), this); }
        }

        public BorderStatus ChannelStatus
        {
            get { ThrowIfDisposed(); return cboChannel.WidgetStatus; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => cboChannel.WidgetStatus = value, this); }
        }

        public string ChannelMessage
        {
            get { ThrowIfDisposed(); return _decoratorChannel.StatusMessage; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => _decoratorChannel.StatusMessage = value, this); }
        }

        /// <summary>
        /// A value outside LightLevelMin..LightLevelMax is clipped to the nearer bound.
        /// </summary>
        public int LightLevel
        {
            get { ThrowIfDisposed(); return (int)nudLightLevel.Value; }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => nudLightLevel.Value = Math.Max(nudLightLevel.Minimum, Math.Min(nudLightLevel.Maximum, value)), this);
            }
        }

        public int LightLevelMin
        {
            get { ThrowIfDisposed(); return (int)nudLightLevel.Minimum; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => nudLightLevel.Minimum = value, this); }
        }

        public int LightLevelMax
        {
            get { ThrowIfDisposed(); return (int)nudLightLevel.Maximum; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => nudLightLevel.Maximum = value, this); }
        }

        public BorderStatus LightLevelStatus
        {
            get { ThrowIfDisposed(); return nudLightLevel.WidgetStatus; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => nudLightLevel.WidgetStatus = value, this); }
        }

        public string LightLevelMessage
        {
            get { ThrowIfDisposed(); return _decoratorLightLevel.StatusMessage; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => _decoratorLightLevel.StatusMessage = value, this); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Holds the Changed events until ResumeEvents; changes made meanwhile raise none.
        /// </summary>
        public void SuspendEvents()
        {
            ThrowIfDisposed();
            _holdEvents = true;
        }

        public void ResumeEvents()
        {
            ThrowIfDisposed();
            _holdEvents = false;
        }

        #endregion

        #region Protected overrides

        protected override void Dispose(bool disposing)
        {
            _decoratorStateEnabled.Dispose();
            _decoratorTestId.Dispose();
            _decoratorInterface.Dispose();
            _decoratorChannel.Dispose();
            _decoratorLightLevel.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Private methods

        private void ThrowIfDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Binds the choices to a combo box: the key is the selected value, the text is shown.
        /// Binding keeps the selected value when the new choices hold it.
        /// </summary>
        private void Bind(ComboBox comboBox, Dictionary<int, string> choices)
        {
            int? selected = comboBox.SelectedValue as int?;

            comboBox.ValueMember = "Key";
            comboBox.DisplayMember = "Value";
            comboBox.DataSource = choices.ToList();

            if (selected.HasValue)
                Select(comboBox, selected.Value);
        }

        /// <summary>
        /// Selects the choice with the given value; with no such choice nothing is selected.
        /// </summary>
        private static void Select(ComboBox comboBox, int value)
        {
            var choices = comboBox.DataSource as List<KeyValuePair<int, string>>;

            if (choices != null && choices.Any(choice => choice.Key == value))
                comboBox.SelectedValue = value;
            else
                comboBox.SelectedIndex = -1;
        }

        /// <summary>
        /// The selected choice's value; -1 while nothing is selected.
        /// </summary>
        private static int SelectedValue(ComboBox comboBox)
        {
            return comboBox.SelectedValue is int value ? value : -1;
        }

        private void Raise(EventHandler handler)
        {
            if (_holdEvents || handler == null)
                return;

            handler(this, EventArgs.Empty);
        }

        private void ChkStateEnabledChanged(object sender, EventArgs e) => Raise(ChangedStateEnabled);
        private void CboTestIdChanged(object sender, EventArgs e) => Raise(ChangedTestId);
        private void CboInterfaceChanged(object sender, EventArgs e) => Raise(ChangedInterface);
        private void CboChannelChanged(object sender, EventArgs e) => Raise(ChangedChannel);
        private void NudLightLevelChanged(object sender, EventArgs e) => Raise(ChangedLightLevel);

        #endregion

        #region Component designer

        private static ZentevikLabel NewLabel(string name, string text)
        {
            return new ZentevikLabel
            {
                Anchor = AnchorStyles.Left,
                AutoSize = true,
                Name = name,
                Text = text
            };
        }

        private static ZentevikComboBox NewComboBox(string name)
        {
            return new ZentevikComboBox
            {
                Anchor = AnchorStyles.Left | AnchorStyles.Right,
                DropDownStyle = ComboBoxStyle.DropDownList,
                Name = name
            };
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            chkStateEnabled = new ZentevikCheckBox { LabelText = "Run FCC RED test", Name = "chkStateEnabled", Size = new Size(200, 24) };
            lblTestId = NewLabel("lblTestId", "Test ID");
            cboTestId = NewComboBox("cboTestId");
            lblInterface = NewLabel("lblInterface", "Wireless interface");
            cboInterface = NewComboBox("cboInterface");
            lblChannel = NewLabel("lblChannel", "Channel");
            cboChannel = NewComboBox("cboChannel");
            lblLightLevel = NewLabel("lblLightLevel", "Light level");
            nudLightLevel = new ZentevikNumericUpDown { Anchor = AnchorStyles.Left, Name = "nudLightLevel" };
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            tableLayoutPanel1.Controls.Add(chkStateEnabled, 0, 0);
            tableLayoutPanel1.SetColumnSpan(chkStateEnabled, 2);
            tableLayoutPanel1.Controls.Add(lblTestId, 0, 1);
            tableLayoutPanel1.Controls.Add(cboTestId, 1, 1);
            tableLayoutPanel1.Controls.Add(lblInterface, 0, 2);
            tableLayoutPanel1.Controls.Add(cboInterface, 1, 2);
            tableLayoutPanel1.Controls.Add(lblChannel, 0, 3);
            tableLayoutPanel1.Controls.Add(cboChannel, 1, 3);
            tableLayoutPanel1.Controls.Add(lblLightLevel, 0, 4);
            tableLayoutPanel1.Controls.Add(nudLightLevel, 1, 4);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 5;
            for (int row = 0; row < 5; row++)
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            // 
            // events
            // 
            chkStateEnabled.CheckChangedEvent += ChkStateEnabledChanged;
            cboTestId.SelectedIndexChanged += CboTestIdChanged;
            cboInterface.SelectedIndexChanged += CboInterfaceChanged;
            cboChannel.SelectedIndexChanged += CboChannelChanged;
            nudLightLevel.ValueChanged += NudLightLevelChanged;
            // 
            // ZentevikFccRedControl
            // 
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(tableLayoutPanel1);
            Name = "ZentevikFccRedControl";
            Size = new Size(380, 160);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
