/*
 * A Windows Forms control with a label and a drop-down list of configuration modes keyed by byte.
 * A caller fills the list through DimmingCurveConfigurations, then reads or sets the selected
 * mode, the border status and the status message through properties whose setters apply the change
 * through Threading.ExecuteAction. Changing the list's selection raises ChangedConfigMode, unless
 * SuspentEvents has been called with no ResumeEvents since.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

// ReSharper disable once CheckNamespace
namespace LordeMex.Features
{
	[ComVisible(false)]
	public class ZentevikMultiConfigModeControl : UserControl
	{
		/// <summary>
		/// Wraps the combo box and holds its status message; disposed together with this control.
		/// </summary>
		private ZentevikStatusDecorator _decoratorConfigMode;
		private bool _holdEvents;
		private int _configMode;
		/// <summary>
		/// Cached last-set values used only to skip repeated setter calls; the getters read the
		/// widgets instead.
		/// </summary>
		private BorderStatus _configModeStatus;
		private string _configModeStatusMessage;
		private bool _configuringAllowed;
		private TableLayoutPanel tableLayoutPanel1;
		private ZentevikLabel lblConfigMode;
		private ZentevikComboBox cboConfigMode;

		public ZentevikMultiConfigModeControl()
		{
			_configuringAllowed = true;
			InitializeComponent();
			_decoratorConfigMode = new ZentevikStatusDecorator(cboConfigMode);
		}

		public event EventHandler ChangedConfigMode;

		public byte ConfigurationMode
		{
			get
			{
				ThrowObjectIfDisposed();
				// The list must be loaded first, because a null SelectedValue cannot be unboxed to
				// byte.
				return (byte)cboConfigMode.SelectedValue;
			}
			set
			{
				ThrowObjectIfDisposed();
				// Skips only when the last value set through this property is also the list's
				// current selection.
				if (_configMode == value && Equals(cboConfigMode.SelectedValue, value))
					return;
				_configMode = value;
				// A value missing from the list selects the first entry, so _configMode can differ
				// from the selection; the Equals test above lets a later set of the same value run
				// again.
				Threading.ExecuteAction(() => SetComboBoxSelectedValue(cboConfigMode, value), this);
			}
		}

		public BorderStatus ConfigModeStatus
		{
			get
			{
				ThrowObjectIfDisposed();
				return cboConfigMode.WidgetStatus;
			}
			set
			{
				ThrowObjectIfDisposed();
				if (_configModeStatus == value)
					return;
				_configModeStatus = value;
				Threading.ExecuteAction(() => cboConfigMode.WidgetStatus = value, this);
			}
		}

		public string ConfigModeStatusMessage
		{
			get
			{
				ThrowObjectIfDisposed();
				return _decoratorConfigMode.StatusMessage;
			}
			set
			{
				ThrowObjectIfDisposed();
				if (_configModeStatusMessage == value)
					return;
				_configModeStatusMessage = value;
				Threading.ExecuteAction(() => _decoratorConfigMode.StatusMessage = value, this);
			}
		}

		public bool ConfiguringAllowed
		{
			get
			{
				ThrowObjectIfDisposed();
				return _configuringAllowed;
			}
			set
			{
				ThrowObjectIfDisposed();
				if (_configuringAllowed == value)
					return;
				_configuringAllowed = value;
				// Disabling the panel disables the label and the combo box together.
				Threading.ExecuteAction(() => tableLayoutPanel1.Enabled = value, this);
			}
		}

		public void DimmingCurveConfigurations(Dictionary<byte, string> configurations, byte defaultConfigMode)
		{
			InitializeComboBox(cboConfigMode, configurations, defaultConfigMode);
			//Default configuration
			SetComboBoxSelectedValue(cboConfigMode, defaultConfigMode);
		}

		public void SuspentEvents()
		{
			ThrowObjectIfDisposed();
			_holdEvents = true;
		}

		public void ResumeEvents()
		{
			ThrowObjectIfDisposed();
			_holdEvents = false;
		}

		protected override void Dispose(bool disposing)
		{
			// The decorator is released before the base control tears down its children.
			_decoratorConfigMode.Dispose();
			base.Dispose(disposing);
		}

		private static void ForEachControl(Control parent, Action<Control> action)
		{
			foreach (Control child in parent.Controls)
			{
				action(child);
				ForEachControl(child, action);
			}
		}

		private void ThrowObjectIfDisposed()
		{
			if (IsDisposed)
				throw new ObjectDisposedException(GetType().Name);
		}

		private void InitializeComboBox(ComboBox comboBox, Dictionary<byte, string> dataSource, byte defaultConfigMode)
		{
			if (dataSource == null)
				throw new ArgumentNullException("dataSource");
			if (dataSource.Count == 0)
				throw new ArgumentOutOfRangeException("dataSource", "Can not empty.");
			// The ToList result is the List<KeyValuePair<byte, string>> that
			// SetComboBoxSelectedValue casts DataSource back to, and ValueMember "Key" makes
			// SelectedValue the byte key.
			var list = dataSource.ToList();
			comboBox.ValueMember = "Key";
			comboBox.DisplayMember = "Value";
			comboBox.DataSource = list;
			SetComboBoxSelectedValue(comboBox, defaultConfigMode);
		}

		private void SetComboBoxSelectedValue(ComboBox comboBox, byte value)
		{
			// Example: with keys {1, 2, 5}, asking for 3 selects key 1, the first entry.
			if (((List<KeyValuePair<byte, string>>)comboBox.DataSource).Any(x => x.Key == value))
				comboBox.SelectedValue = value;
			else
				comboBox.SelectedValue = ((List<KeyValuePair<byte, string>>)comboBox.DataSource).First().Key;
		}

		private void RaiseChangedConfigMode()
		{
			if (_holdEvents)
				return;
			// Copying the delegate first keeps it from turning null between the check and the
			// call.
			var connector = ChangedConfigMode;
			if (connector == null)
				return;
			connector(this, EventArgs.Empty);
		}

		private void cboConfigMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			RaiseChangedConfigMode();
		}

		private void InitializeComponent()
		{
			tableLayoutPanel1 = new TableLayoutPanel();
			lblConfigMode = new ZentevikLabel();
			cboConfigMode = new ZentevikComboBox();
			tableLayoutPanel1.SuspendLayout();
			SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 2;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			tableLayoutPanel1.Controls.Add(lblConfigMode, 0, 0);
			tableLayoutPanel1.Controls.Add(cboConfigMode, 1, 0);
			tableLayoutPanel1.Location = new Point(0, 3);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 1;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanel1.Size = new Size(347, 27);
			tableLayoutPanel1.TabIndex = 12;
			// 
			// lblConfigMode
			// 
			lblConfigMode.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			lblConfigMode.AutoSize = true;
			lblConfigMode.BackColor = Color.FromArgb(240, 240, 240);
			lblConfigMode.Font = new Font("Microsoft Sans Serif", 8.25F);
			lblConfigMode.ForeColor = Color.FromArgb(64, 64, 64);
			lblConfigMode.Location = new Point(3, 7);
			lblConfigMode.Name = "lblConfigMode";
			lblConfigMode.Size = new Size(167, 13);
			lblConfigMode.TabIndex = 0;
			lblConfigMode.Text = "Configuration mode";
			lblConfigMode.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// cboConfigMode
			// 
			cboConfigMode.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			cboConfigMode.BackColor = Color.White;
			cboConfigMode.DropDownStyle = ComboBoxStyle.DropDownList;
			cboConfigMode.DropDownWidth = 200;
			cboConfigMode.Font = new Font("Microsoft Sans Serif", 8.25F);
			cboConfigMode.ForeColor = Color.FromArgb(51, 51, 51);
			cboConfigMode.FormattingEnabled = true;
			cboConfigMode.Location = new Point(176, 3);
			cboConfigMode.Name = "cboConfigMode";
			cboConfigMode.Size = new Size(168, 21);
			cboConfigMode.TabIndex = 1;
			cboConfigMode.WidgetStatus = BorderStatus.Normal;
			cboConfigMode.SelectedIndexChanged += cboConfigMode_SelectedIndexChanged;
			// 
			// ZentevikMultiConfigModeControl
			// 
			BackColor = Color.White;
			Controls.Add(tableLayoutPanel1);
			Name = "ZentevikMultiConfigModeControl";
			Size = new Size(350, 30);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
