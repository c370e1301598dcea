using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
	using System.Drawing;

	using Utility;

	/// <summary>
	/// Coded light page: one check box that switches the feature on or off.
	/// </summary>
	[ComVisible(false)]
	public class ZentevikCodedLightControl : UserControl
	{
		private bool _enablingAllowed;

		private ZentevikCheckBox enableCheckBoxCodedLight;
		private TableLayoutPanel tableLayoutPanel1CodedLight;

		public ZentevikCodedLightControl()
		{
			_enablingAllowed = true;

			InitializeComponent();

			enableCheckBoxCodedLight.Checked = false;
		}

		public event EventHandler FeatureEnabledChanged;

		public bool FeatureEnabled
		{
			get
			{
				checkIfDisposed();
				return enableCheckBoxCodedLight.Checked;
			}
			set
			{
				checkIfDisposed();
				Threading.ExecuteAction(() => { enableCheckBoxCodedLight.Checked = value; }, this);
			}
		}

		public bool EnablingAllowed
		{
			get
			{
				checkIfDisposed();
				return _enablingAllowed;
			}
			set
			{
				checkIfDisposed();
				if (_enablingAllowed != value)
				{
					_enablingAllowed = value;
					Threading.ExecuteAction(() => { enableCheckBoxCodedLight.Enabled = _enablingAllowed; }, this);
				}
			}
		}

		private void checkIfDisposed()
		{
			if (IsDisposed)
				throw (new ObjectDisposedException(GetType().Name));
		}

		private void enableCheckBoxCodedLight_checkChangedEvent(object sender, EventArgs e)
		{
			EventHandler handler = FeatureEnabledChanged;
			if (handler == null)
				return;
			handler(this, new EventArgs());
		}

		private void InitializeComponent()
		{
			this.enableCheckBoxCodedLight = new ZentevikCheckBox();
			this.tableLayoutPanel1CodedLight = new TableLayoutPanel();
			this.tableLayoutPanel1CodedLight.SuspendLayout();
			this.SuspendLayout();
			// enableCheckBoxCodedLight
			this.enableCheckBoxCodedLight.Checked = false;
			this.enableCheckBoxCodedLight.Dock = DockStyle.Fill;
			this.enableCheckBoxCodedLight.Font = new Font("Calibri", 15F);
			this.enableCheckBoxCodedLight.LabelText = "Enable Coded Light";
			this.enableCheckBoxCodedLight.Location = new Point(10, 10);
			this.enableCheckBoxCodedLight.Name = "enableCheckBoxCodedLight";
			this.enableCheckBoxCodedLight.Size = new Size(37, 83);
			this.enableCheckBoxCodedLight.TabIndex = 5;
			this.enableCheckBoxCodedLight.CheckChangedEvent += enableCheckBoxCodedLight_checkChangedEvent;
			// tableLayoutPanel1CodedLight
			this.tableLayoutPanel1CodedLight.ColumnCount = 2;
			this.tableLayoutPanel1CodedLight.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
			this.tableLayoutPanel1CodedLight.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1CodedLight.Controls.Add(this.enableCheckBoxCodedLight, 0, 0);
			this.tableLayoutPanel1CodedLight.Dock = DockStyle.Fill;
			this.tableLayoutPanel1CodedLight.Location = new Point(0, 0);
			this.tableLayoutPanel1CodedLight.Name = "tableLayoutPanel1CodedLight";
			this.tableLayoutPanel1CodedLight.RowCount = 2;
			this.tableLayoutPanel1CodedLight.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel1CodedLight.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1CodedLight.Size = new Size(394, 62);
			this.tableLayoutPanel1CodedLight.TabIndex = 10;
			// ZentevikCodedLightControl
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.Controls.Add(this.tableLayoutPanel1CodedLight);
			this.Name = "ZentevikCodedLightControl";
			this.Size = new Size(394, 62);
			this.tableLayoutPanel1CodedLight.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
