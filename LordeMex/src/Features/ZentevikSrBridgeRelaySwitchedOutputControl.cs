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
    /// Radio-button panel for choosing a relay behavior code. Clicking a button stores that
    /// button's key and raises ControlOutputChanged.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikSrBridgeRelaySwitchedOutputControl : UserControl
    {
        #region Private members

	    private const int RADIO_HEIGHT = 25;

	    private readonly Dictionary<byte, ZentevikRadioButton> _radioButtons = new Dictionary<byte, ZentevikRadioButton>();

        /// <summary>
        /// Default code until the property is set or a radio button is clicked. It stays even if no
        /// option carries that key.
        /// </summary>
        private byte _relayBehavior = 1;
        private bool _configuringAllowed = true;

        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel lblRelayBehavior;
        private TableLayoutPanel tlpRelayBehavior;
        
		#endregion

		#region Constructors

        public ZentevikSrBridgeRelaySwitchedOutputControl()
        {
            InitializeComponent();
        }

		#endregion

		#region Events

		#region Public events

		public event EventHandler ControlOutputChanged;

		/// <summary>
		/// Unhooks and forgets the radio buttons before the base disposal runs. Because it clears
		/// the inner panel's rows and controls, those buttons are no longer children of this
		/// control when the base disposal runs, so they are disposed here.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            foreach (var x in _radioButtons)
            {
                x.Value.Click -= RadioButtons_Click;
                if (disposing)
                    x.Value.Dispose();
            }

            _radioButtons.Clear();
            tlpRelayBehavior.RowStyles.Clear();
            tlpRelayBehavior.Controls.Clear();

            base.Dispose(disposing);
        }

		#endregion

		#endregion

		#region Methods

		#region Public methods

		/// <summary>
		/// Sets the available relay behavior options for this user control
		/// </summary>
		/// <param name="options">Relay behavior options</param>
		public void InitializeRelayBehaviorOptions(Dictionary<byte, string> options)
        {
            //  Expand the control to fit properly around all radio buttons
            tableLayoutPanel1.RowStyles[1].Height = options.Count * RADIO_HEIGHT;
            //  Clear the existing row styles (so we can readd them)
            tlpRelayBehavior.RowStyles.Clear();
            //  Clear the existing controls (so we can re-add them)
            tlpRelayBehavior.Controls.Clear();
            //  Forget the previous radio buttons (so we can re-add them)
            foreach (var x in _radioButtons)
            {
                x.Value.Click -= RadioButtons_Click;
                x.Value.Dispose();
            }
            // Handlers are detached before the dictionary is cleared, so buttons dropped from the
            // panel no longer call back into this control.
            _radioButtons.Clear();

            // Options are added in dictionary order. A duplicate key cannot occur because the
            // source is itself a dictionary.
            foreach (var option in options)
            {
                // Each button gets one absolute row of RADIO_HEIGHT. For example, four options set
                // the outer row to 4 * 25 = 100 pixels.
                var radio = new ZentevikRadioButton { 
                    LabelText = option.Value,
                    Anchor = AnchorStyles.Left
                };
                //  Add the radio button to the collection
                _radioButtons.Add(option.Key, radio);

                //  Listen for when the radio button is clicked
                radio.Click += RadioButtons_Click;
                //  Add the radio button to the control
                tlpRelayBehavior.Controls.Add(radio);
                //  Add a row style for each radio button in the container
                tlpRelayBehavior.RowStyles.Add(new RowStyle(SizeType.Absolute, RADIO_HEIGHT));
            }
        }

		#endregion 

        #region Private methods

        /// <summary>
        /// Event emitted when one of the radio buttons have been selected
        /// </summary>
        /// <param name="sender">Object that emitted the event</param>
        /// <param name="e">Event arguments</param>
        private void RadioButtons_Click(object sender, EventArgs e)
        {
            var radio = sender as ZentevikRadioButton;

            // Clicks from buttons that are no longer in the current option set are ignored, so
            // they cannot change the stored code.
            if (!_radioButtons.ContainsValue(radio))
                return;

            //  Update the relay behavior code
            _relayBehavior = _radioButtons.SingleOrDefault(x => x.Value == radio).Key;

            //  Emit the updated event
            if (ControlOutputChanged == null)
                return;
            ControlOutputChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Throws when the control has already been disposed
        /// </summary>
        private void VerifyNotDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            lblRelayBehavior = new ZentevikLabel();
            tlpRelayBehavior = new TableLayoutPanel();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            //
            // tableLayoutPanel1
            //
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(lblRelayBehavior, 0, 0);
            tableLayoutPanel1.Controls.Add(tlpRelayBehavior, 1, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(490, 50);
            tableLayoutPanel1.TabIndex = 3;
            //
            // lblRelayBehavior
            //
            lblRelayBehavior.AutoSize = true;
            lblRelayBehavior.BackColor = Color.FromArgb(240, 240, 240);
            tableLayoutPanel1.SetColumnSpan(lblRelayBehavior, 2);
            lblRelayBehavior.Dock = DockStyle.Fill;
            lblRelayBehavior.Font = new Font(Font.FontFamily, 9.75F);
            lblRelayBehavior.ForeColor = Color.FromArgb(64, 64, 64);
            lblRelayBehavior.Location = new Point(3, 0);
            lblRelayBehavior.Name = "lblRelayBehavior";
            lblRelayBehavior.Size = new Size(484, 25);
            lblRelayBehavior.TabIndex = 4;
            lblRelayBehavior.Text = string.Empty;
            lblRelayBehavior.TextAlign = ContentAlignment.MiddleLeft;
            //
            // tlpRelayBehavior
            //
            tlpRelayBehavior.ColumnCount = 1;
            tlpRelayBehavior.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpRelayBehavior.Dock = DockStyle.Fill;
            tlpRelayBehavior.Location = new Point(20, 25);
            tlpRelayBehavior.Margin = new Padding(0);
            tlpRelayBehavior.Name = "tlpRelayBehavior";
            tlpRelayBehavior.RowCount = 1;
            tlpRelayBehavior.RowStyles.Add(new RowStyle(SizeType.Absolute, 100F));
            tlpRelayBehavior.RowStyles.Add(new RowStyle(SizeType.Absolute, 100F));
            tlpRelayBehavior.RowStyles.Add(new RowStyle(SizeType.Absolute, 100F));
            tlpRelayBehavior.Size = new Size(470, 25);
            tlpRelayBehavior.TabIndex = 5;
            //
            // ZentevikSrBridgeRelaySwitchedOutputControl
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(tableLayoutPanel1);
            Name = "ZentevikSrBridgeRelaySwitchedOutputControl";
            Size = new Size(490, 50);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

		#endregion

		#region Properties

		#region Public properties

		/// <summary>
		/// The setter stores any code, including one with no matching radio button. The getter then
		/// returns that code even though no button shows it as selected.
		/// </summary>
		public byte FeatureRelayBehavior
		{
            get
            {
                VerifyNotDisposed();

				return _relayBehavior;
            }
            set
            {
				VerifyNotDisposed();

                //  Set the stored relay behavior code
                _relayBehavior = value;

                //  Configure the selection of the radio button group
                Utility.Threading.ExecuteAction(() => {
                    //  Ignore relay behavior codes that have no radio button
                    if (!_radioButtons.ContainsKey(_relayBehavior))
                        return;

                    //  Check the radio box of the relay behavior if it isn't already checked
                    if (!_radioButtons[_relayBehavior].Checked)
                        _radioButtons[_relayBehavior].Checked = true;
                }, this);
			}
		}

		public bool ConfiguringAllowed
		{
            get
            {
				VerifyNotDisposed();

				return _configuringAllowed;
            }
            set
            {
				VerifyNotDisposed();

				// Returns early on an unchanged value, so the panel's Enabled state is only
				// marshalled when it actually changes.
				if (_configuringAllowed == value)
					return;

                _configuringAllowed = value;

				Utility.Threading.ExecuteAction(() => tlpRelayBehavior.Enabled = value, this);
			}
		}

		#endregion

		#endregion
    }
}
