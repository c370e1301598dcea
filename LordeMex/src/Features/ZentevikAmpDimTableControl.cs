/*
 * Shows the four integer settings of an AmpDimValues object as rows of a two-column DataTable
 * bound to a grid, with a check box above it. Each public accessor first checks that the control
 * is not disposed, and setters run their UI work through Threading.ExecuteAction with this
 * control. New values flow in through the Values setter, which rebuilds the table. Grid edits flow
 * back out: CellEndEdit reads every row into _values and raises ValuesChanged, while check box
 * toggles raise FeatureEnabledChanged. ShowEnabled, EnablingAllowed and ConfiguringAllowed
 * together drive UpdateLayout.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using LordeMex.UISettings;
using Utility;

namespace LordeMex.Features
{
	/// <summary>
	/// The ZentevikAmpDimTableControl presents the amp dim values in a table to the user
	/// <see cref="System.Windows.Forms.UserControl"/>
	/// </summary>
	[ComVisible(false)]
	public class ZentevikAmpDimTableControl : UserControl
	{
		#region DataMembers
		/// <summary>
		/// The grid stays bound to this one table instance, and UpdateTable reaches it again
		/// through DataSource to refill it.
		/// </summary>
		private readonly DataTable _datagridValues = new DataTable();
		private readonly ZentevikStatusDecorator _tableDecorator;
		private bool _showEnabled;
		private bool _enablingAllowed;
		private bool _configuringAllowed;
		/// <summary>
		/// Replaced with a copy by the Values setter and updated field by field in CellEndEdit.
		/// </summary>
		private AmpDimValues _values = new AmpDimValues();
		#endregion

		#region Constructor
		/// <summary>
		/// Instantiates a new amp dim table control.
		/// </summary>
		public ZentevikAmpDimTableControl()
		{
			InitializeComponent();
			_showEnabled = true;
			_enablingAllowed = true;
			_configuringAllowed = true;
			_datagridValues.Columns.Add(Loc.W_UI_Couple, typeof(string));
			_datagridValues.Columns.Add(Loc.W_UI_Value, typeof(int));

			// Row order is fixed at StopLevel, StopVoltage, StartLevel, then StartVoltage, because
			// CellEndEdit reads rows 0 to 3 by index and UpdateTable repeats this order.
			_datagridValues.Rows.Add(new object[] { "Unit4_Iend", _values.StopLevel });
			_datagridValues.Rows.Add(new object[] { "Unit2_Vend", _values.StopVoltage });
			_datagridValues.Rows.Add(new object[] { "Unit3_Istart", _values.StartLevel });
			_datagridValues.Rows.Add(new object[] { "Unit1_Vstart", _values.StartVoltage });

			valuesDataGridView.DataSource = _datagridValues;
			// The decorator wraps the group box and is disposed together with the control in
			// Dispose.
			_tableDecorator = new ZentevikStatusDecorator(valuesGroupBox);
		}
		#endregion

		#region Events
		public event EventHandler FeatureEnabledChanged;
		public event EventHandler ValuesChanged;

		#endregion

		#region Properties

		public bool ShowEnabled
		{
			get
			{
				AssertNotDisposed();
				return _showEnabled;
			}
			set
			{
				AssertNotDisposed();
				// The layout is updated only when the value actually changes, and the same holds
				// for EnablingAllowed and ConfiguringAllowed.
				if (_showEnabled != value)
				{
					_showEnabled = value;
					Threading.ExecuteAction(UpdateLayout, this);
				}
			}
		}

		public bool FeatureEnabled
		{
			get
			{
				AssertNotDisposed();
				return enableCheckBox.Checked;
			}
			set
			{
				AssertNotDisposed();
				// The check box holds this flag, so the comparison is made against its current
				// Checked state.
				if (FeatureEnabled != value)
				{
					Threading.ExecuteAction(delegate
					{ enableCheckBox.Checked = value; }, this);
				}
			}
		}

		public bool EnablingAllowed
		{
			get
			{
				AssertNotDisposed();
				return _enablingAllowed;
			}
			set
			{
				AssertNotDisposed();
				if (_enablingAllowed != value)
				{
					_enablingAllowed = value;
					Threading.ExecuteAction(UpdateLayout, this);
				}
			}
		}

		public bool ConfiguringAllowed
		{
			get
			{
				AssertNotDisposed();
				return _configuringAllowed;
			}
			set
			{
				AssertNotDisposed();
				if (_configuringAllowed != value)
				{
					_configuringAllowed = value;
					Threading.ExecuteAction(UpdateLayout, this);
				}
			}
		}

		public AmpDimValues Values
		{
			get
			{
				AssertNotDisposed();
				return _values;
			}
			set
			{
				AssertNotDisposed();
				// A copy is stored and the table rebuilt only when IsEqual reports a difference.
				if (!AmpDimValues.IsEqual(_values, value))
				{
					_values = new AmpDimValues(value);
					Threading.ExecuteAction(UpdateTable, this);
				}
			}
		}

		public BorderStatus ValuesStatus
		{
			get
			{
				AssertNotDisposed();
				// The status is read from the group box itself, while the message lives in the
				// decorator.
				return valuesGroupBox.WidgetStatus;
			}
			set
			{
				AssertNotDisposed();
				Threading.ExecuteAction(delegate
				{ valuesGroupBox.WidgetStatus = value; }, this);
			}
		}

		public string ValuesStatusMessage
		{
			get
			{
				AssertNotDisposed();
				return _tableDecorator.StatusMessage;
			}
			set
			{
				AssertNotDisposed();
				Threading.ExecuteAction(delegate
				{ _tableDecorator.StatusMessage = value; }, this);
			}
		}

		#endregion

		#region methods

		protected override void Dispose(bool disposing)
		{
			_tableDecorator.Dispose();
			base.Dispose(disposing);
		}

		private void AssertNotDisposed()
		{
			if (IsDisposed)
				throw new ObjectDisposedException(GetType().Name);
		}

		private void UpdateTable()
		{
			if (_values != null)
			{
				// Pending edits are committed first so that clearing the rows does not discard or
				// conflict with an open editor.
				valuesDataGridView.EndEdit();
				var table = valuesDataGridView.DataSource as DataTable;
				table.Rows.Clear();
				table.Rows.Add(new object[] { "Unit4_Iend", _values.StopLevel });
				table.Rows.Add(new object[] { "Unit2_Vend", _values.StopVoltage });
				table.Rows.Add(new object[] { "Unit3_Istart", _values.StartLevel });
				table.Rows.Add(new object[] { "Unit1_Vstart", _values.StartVoltage });
				valuesDataGridView.DataSource = table;
			}
			// After every rebuild the label column is made read-only, even when _values is null.
			valuesDataGridView.Columns[0].ReadOnly = true;
		}

		private void UpdateLayout()
		{
			ZentevikCheckBox checkBox = enableCheckBox;
			bool enabling = _enablingAllowed;
			checkBox.Enabled = enabling;
			enableCheckBox.Visible = _showEnabled;
			// Hiding the check box collapses its layout row to a height of 0, and showing it sets
			// the row to 41 instead of the designer's 23.
			tableLayoutPanel1.RowStyles[0].Height = _showEnabled ? 41 : 0;
			valuesGroupBox.Enabled = _configuringAllowed;
		}

		/// <summary>
		/// Notifies event handler that values have changed.
		/// </summary>
		private void NotifyValuesChanged()
		{
			if (ValuesChanged != null)
			{
				// Handlers are called synchronously, each with an empty EventArgs.
				ValuesChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Notifies event handler that enabled state has changed.
		/// </summary>
		private void NotifyFeatureEnabledChanged()
		{
			if (FeatureEnabledChanged != null)
			{
				FeatureEnabledChanged(this, new EventArgs());
			}
		}
		#endregion

		#region event handler
		private void valuesDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Only the value column is checked. Text that does not parse as an integer is replaced
			// in the editor by the cell's stored value, so typing "12.5" over 40 brings back 40.
			if (e.ColumnIndex != 0)
			{
				int parsed;
				if (!Int32.TryParse(Convert.ToString(e.FormattedValue), out parsed))
				{
					valuesDataGridView.EditingControl.Text = valuesDataGridView[e.ColumnIndex, e.RowIndex].Value.ToString();
				}
			}
		}

		private void valuesDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// All four rows are read back whatever cell was edited, and a single ValuesChanged
			// event follows.
			_values.StopLevel = Int32.Parse(Convert.ToString(valuesDataGridView.Rows[0].Cells[1].Value));
			_values.StopVoltage = Int32.Parse(Convert.ToString(valuesDataGridView.Rows[1].Cells[1].Value));
			_values.StartLevel = Int32.Parse(Convert.ToString(valuesDataGridView.Rows[2].Cells[1].Value));
			_values.StartVoltage = Int32.Parse(Convert.ToString(valuesDataGridView.Rows[3].Cells[1].Value));
			NotifyValuesChanged();
		}

		private void enableCheckBox_CheckChangedEvent(object sender, EventArgs e)
		{
			NotifyFeatureEnabledChanged();
		}

		private void valuesDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			// The grid may reuse the same editing control, so the handler is removed before it is
			// added to keep it attached only once.
			e.Control.KeyPress -= new KeyPressEventHandler(OnKeyPress);
			e.Control.KeyPress += new KeyPressEventHandler(OnKeyPress);
		}

		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			KeyPressEventArgs keyArgs = e;
			const char validationKey = '\u0105';
			// When this character is pressed, the sending control's CausesValidation is switched
			// on.
			if (keyArgs.KeyChar == validationKey)
			{
				((Control)sender).CausesValidation = true;
			}
			// Suppresses every character that is not a digit, '.' or Backspace.
			e.Handled = !this.funcWhichReplacedIsDigitOrComma(e) && e.KeyChar != '\b';
		}

		private Boolean funcWhichReplacedIsDigitOrComma(KeyPressEventArgs e)
		{
			// Used by OnKeyPress to decide which key presses are allowed through.
			return Char.IsDigit(e.KeyChar) || e.KeyChar == '\u002e';
		}

		#endregion

		#region component designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			tableLayoutPanel1 = new TableLayoutPanel();
			enableCheckBox = new ZentevikCheckBox();
			valuesGroupBox = new ZentevikGroupBox();
			tableLayoutPanel2 = new TableLayoutPanel();
			valuesDataGridView = new ZentevikDataGridView();
			tableLayoutPanel1.SuspendLayout();
			valuesGroupBox.SuspendLayout();
			tableLayoutPanel2.SuspendLayout();
			((ISupportInitialize)(valuesDataGridView)).BeginInit();
			SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			tableLayoutPanel1.Controls.Add(enableCheckBox, 0, 0);
			tableLayoutPanel1.Controls.Add(valuesGroupBox, 0, 1);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(2, 2);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			tableLayoutPanel1.Size = new Size(271, 381);
			tableLayoutPanel1.TabIndex = 0;
			// 
			// enableCheckBox
			// 
			enableCheckBox.Dock = DockStyle.Fill;
			enableCheckBox.Font = new Font("Zentevik Context Office Pro", 9.75F);
			enableCheckBox.LabelText = "check";
			enableCheckBox.Checked = false;
			enableCheckBox.Location = new Point(10, 10);
			enableCheckBox.Name = "enableCheckBox";
			enableCheckBox.Size = new Size(484, 83);
			enableCheckBox.TabIndex = 0;
			enableCheckBox.WidgetStatus = BorderStatus.Default;
			enableCheckBox.CheckChangedEvent += enableCheckBox_CheckChangedEvent;
			// 
			// valuesGroupBox
			// 
			valuesGroupBox.Dock = DockStyle.Fill;
			valuesGroupBox.Font = new Font("Zentevik Context Office Pro", 9.75F, FontStyle.Bold);
			valuesGroupBox.Location = new Point(10, 125);
			valuesGroupBox.Name = "valuesGroupBox";
			valuesGroupBox.Size = new Size(484, 305);
			valuesGroupBox.TabIndex = 1;
			valuesGroupBox.TabStop = false;
			valuesGroupBox.Text = Loc.W_FUN_GenericTable;
			valuesGroupBox.WidgetStatus = BorderStatus.Default;
			valuesGroupBox.Controls.Add(tableLayoutPanel2);
			// 
			// tableLayoutPanel2
			// 
			tableLayoutPanel2.ColumnCount = 1;
			tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			tableLayoutPanel2.Controls.Add(valuesDataGridView, 0, 0);
			tableLayoutPanel2.Dock = DockStyle.Fill;
			tableLayoutPanel2.Location = new Point(10, 5);
			tableLayoutPanel2.Name = "tableLayoutPanel2";
			tableLayoutPanel2.RowCount = 1;
			tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 188F));
			tableLayoutPanel2.Size = new Size(290, 636);
			tableLayoutPanel2.TabIndex = 0;
			// 
			// valuesDataGridView
			// 
			valuesDataGridView.AllowUserToAddRows = false;
			valuesDataGridView.AllowUserToDeleteRows = false;
			valuesDataGridView.AllowUserToResizeRows = false;
			valuesDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle.BackColor = Color.FromArgb(29, 29, 29);
			dataGridViewCellStyle.ForeColor = Color.FromArgb(33, 33, 33);
			dataGridViewCellStyle.SelectionBackColor = Color.FromArgb(34, 33, 0);
			dataGridViewCellStyle.SelectionForeColor = Color.FromArgb(27, 27, 27);
			dataGridViewCellStyle.Font = new Font("Zentevik Context Office Pro", 9.75F, FontStyle.Bold);
			dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
			valuesDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
			valuesDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			valuesDataGridView.ColumnHeadersVisible = false;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = Color.FromArgb(31, 31, 31);
			dataGridViewCellStyle2.ForeColor = Color.FromArgb(28, 28, 28);
			dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(34, 33, 0);
			dataGridViewCellStyle2.SelectionForeColor = Color.FromArgb(27, 27, 27);
			dataGridViewCellStyle2.Font = new Font("Zentevik Context Office Pro", 9.75F, FontStyle.Bold);
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
			valuesDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
			valuesDataGridView.Dock = DockStyle.Fill;
			valuesDataGridView.GridColor = Color.FromArgb(19, 19, 19);
			valuesDataGridView.Location = new Point(10, 10);
			valuesDataGridView.MultiSelect = false;
			valuesDataGridView.Name = "valuesDataGridView";
			dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle3.BackColor = Color.FromArgb(29, 29, 29);
			dataGridViewCellStyle3.ForeColor = Color.FromArgb(33, 33, 33);
			dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(34, 33, 0);
			dataGridViewCellStyle3.SelectionForeColor = Color.FromArgb(27, 27, 27);
			dataGridViewCellStyle3.Font = new Font("Zentevik Context Office Pro", 9.75F, FontStyle.Bold);
			dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
			valuesDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			valuesDataGridView.RowHeadersVisible = false;
			valuesDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			valuesDataGridView.RowTemplate.Height = 89;
			valuesDataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
			valuesDataGridView.Size = new Size(106, 341);
			valuesDataGridView.TabIndex = 0;
			valuesDataGridView.WidgetStatus = BorderStatus.Default;
			valuesDataGridView.CellValidating += valuesDataGridView_CellValidating;
			valuesDataGridView.CellEndEdit += valuesDataGridView_CellEndEdit;
			valuesDataGridView.EditingControlShowing += valuesDataGridView_EditingControlShowing;
			// 
			// AmpDimTableControl
			// 
			AutoScaleDimensions = new SizeF(8F, 9F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			Controls.Add(tableLayoutPanel1);
			Name = "AmpDimTableControl";
			Size = new Size(271, 381);
			tableLayoutPanel1.ResumeLayout(false);
			valuesGroupBox.ResumeLayout(false);
			tableLayoutPanel2.ResumeLayout(false);
			((ISupportInitialize)(valuesDataGridView)).EndInit();
			ResumeLayout(false);
		}

		private TableLayoutPanel tableLayoutPanel1;
		private ZentevikCheckBox enableCheckBox;
		private ZentevikGroupBox valuesGroupBox;
		private TableLayoutPanel tableLayoutPanel2;
		/// <summary>
		/// The grid is set so that users cannot add, delete or resize rows, which keeps the four
		/// rows fixed.
		/// </summary>
		private ZentevikDataGridView valuesDataGridView;
		#endregion
	}
}
