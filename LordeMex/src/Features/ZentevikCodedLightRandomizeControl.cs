/*
 * A user control that holds one checkbox in a two-column table layout and exposes its checked
 * state as FeatureEnabled. Changes reported by the checkbox are re-raised as
 * FeatureEnabledChanged. Both property setters route checkbox updates through
 * Threading.ExecuteAction with this control. All property accessors throw ObjectDisposedException
 * once the control is disposed.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
	using System.Drawing;

	using Utility;

	[ComVisible(false)]
	public class ZentevikCodedLightRandomizeControl : UserControl
	{
		private bool _enablingAllowed;

		private ZentevikCheckBox enableCheckBoxRandomize;
		private TableLayoutPanel tableLayoutPanel1Randomize;

		public ZentevikCodedLightRandomizeControl()
		{
			_enablingAllowed = true;

			InitializeComponent();

			enableCheckBoxRandomize.Checked = false;
		}

		public event EventHandler FeatureEnabledChanged;

		public bool FeatureEnabled
		{
			get
			{
				checkIfDisposed();
				return enableCheckBoxRandomize.Checked;
			}
			set
			{
				checkIfDisposed();
				Threading.ExecuteAction(() => { enableCheckBoxRandomize.Checked = value; }, this);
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
				// Only a real change touches the checkbox, so setting the same value again does
				// nothing.
				if (_enablingAllowed != value)
				{
					_enablingAllowed = value;
					Threading.ExecuteAction(() => { enableCheckBoxRandomize.Enabled = _enablingAllowed; }, this);
				}
			}
		}

		private void checkIfDisposed()
		{
			if (IsDisposed)
				throw (new ObjectDisposedException(GetType().Name));
		}

		/// <summary>
		/// Forwards the checkbox's change notification with this control as sender.
		/// </summary>
		private void enableCheckBoxRandomize_checkChangedEvent(object sender, EventArgs e)
		{
			raiseFeatureEnabledChanged();
		}

		private void raiseFeatureEnabledChanged()
		{
			// Copying the handler first means an unsubscribe between the check and the call cannot
			// cause a null invocation.
			EventHandler handler = FeatureEnabledChanged;
			if (handler == null)
				return;
			handler(this, new EventArgs());
		}

		private void InitializeComponent()
		{
			this.enableCheckBoxRandomize = new ZentevikCheckBox();

			this.tableLayoutPanel1Randomize = new TableLayoutPanel();
			this.tableLayoutPanel1Randomize.SuspendLayout();
			this.SuspendLayout();

			this.tableLayoutPanel1Randomize.Dock = DockStyle.Fill;
			this.tableLayoutPanel1Randomize.Location = new Point(0, 0);

			this.tableLayoutPanel1Randomize.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
			this.tableLayoutPanel1Randomize.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1Randomize.Controls.Add(this.enableCheckBoxRandomize, 0, 0);
			this.tableLayoutPanel1Randomize.ColumnCount = 2;
			this.tableLayoutPanel1Randomize.Name = "tableLayoutPanel1Randomize";
			this.tableLayoutPanel1Randomize.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel1Randomize.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1Randomize.Size = new Size(394, 62);
			this.tableLayoutPanel1Randomize.RowCount = 2;

			this.BackColor = Color.White;
			this.Controls.Add(this.tableLayoutPanel1Randomize);
			this.Name = "ZentevikCodedLightRandomizeControl";
			this.Size = new Size(394, 62);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoScaleDimensions = new SizeF(6F, 13F);

			this.enableCheckBoxRandomize.TabIndex = 5;
			this.enableCheckBoxRandomize.CheckChangedEvent +=
				enableCheckBoxRandomize_checkChangedEvent;

			// enableCheckBoxRandomize
			this.enableCheckBoxRandomize.Checked = false;
			this.enableCheckBoxRandomize.Dock = DockStyle.Fill;
			this.enableCheckBoxRandomize.Font = new Font("Calibri", 15F);
			this.enableCheckBoxRandomize.LabelText = ZentevikCodedLightRandomizeStrings.RandomColorCheckBoxLableText;
			this.enableCheckBoxRandomize.Location = new Point(10, 10);
			this.enableCheckBoxRandomize.Name = "enableCheckBoxRandomize";
			this.enableCheckBoxRandomize.Size = new Size(37, 83);
			this.tableLayoutPanel1Randomize.TabIndex = 10;
			this.tableLayoutPanel1Randomize.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
