/*
 * Shows a byte-array Value as one named entry of EnumItems, using a drop-down-list combo box
 * inside the status base control. UpdateControl rebinds the list when EnumItems is replaced, then
 * selects the entry whose key equals Value read as a number. A user selection runs the other way:
 * the chosen key's low bytes are written back into Value, and InvokeValueChanged is raised. Each
 * paint maps State onto the combo box's border status.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.Linq;
using LordeMex;
namespace MelriVo
{
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public class ZentevikStatusComboBox : ZentevikStatusBaseControl, IMelriVo
	{
		private readonly ZentevikComboBox _comboBox;
		private Dictionary<int, string> _comboBoxItems;
		/// <summary>
		/// The inner combo box and item map must exist before InitializeComponent, which configures
		/// that combo box and places it in the layout panel.
		/// </summary>
		public ZentevikStatusComboBox()
		{
			_comboBox = new ZentevikComboBox();
			_comboBoxItems = new Dictionary<int, string>();
			InitializeComponent();
			writeCheckBox.TabStop = false;
			readCheckBox.TabStop = false;
		}

		/// <summary>
		/// Same setup as the parameterless constructor, but it first registers this control with
		/// the given container.
		/// </summary>
		public ZentevikStatusComboBox(global::System.ComponentModel.IContainer container)
		{
			_comboBox = new ZentevikComboBox();
			_comboBoxItems = new Dictionary<int, string>();
			container.Add(this);
			InitializeComponent();
			writeCheckBox.TabStop = false;
			readCheckBox.TabStop = false;
		}

		/// <summary>
		/// This is the byte width of Value. Setting it replaces Value with a zeroed array of that
		/// length, so 2 gives 00 00 and the previous value is discarded.
		/// </summary>
		public int NumberOfBytes
		{
			get
			{
				CheckDisposedStatus();
				return Value.Length;
			}
			set
			{
				CheckDisposedStatus();
				Value = new byte[value];
			}
		}

		private int _count = 1;
		public int Count
		{
			get
			{
				CheckDisposedStatus();
				return _count;
			}
			set
			{
				CheckDisposedStatus();
				_count = value;
			}
		}

		public override bool IsValueCorrectToWrite()
		{
			CheckDisposedStatus();
			return true;
		}

		public override bool ValidateValues()
		{
			CheckDisposedStatus();
			return true;
		}

		/// <summary>
		/// The check compares by reference, so only a different dictionary instance triggers a
		/// rebind. _comboBoxItems starts as a private empty dictionary, so the first EnumItems seen
		/// always rebinds.
		/// </summary>
		protected override void UpdateControl()
		{
			if (_comboBoxItems != EnumItems)
			{
				_comboBox.DataSource = EnumItems.Values.ToList();
				_comboBoxItems = EnumItems;
			}
			UpdateComboBoxItem();
		}

		protected override void OnPaint(global::System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);

			UpdateControlStatus();
		}

		protected override void OnResize(global::System.EventArgs e)
		{
			base.OnResize(e);
			_comboBox.Size = new global::System.Drawing.Size(DisplayRectangle.Width - 2, DisplayRectangle.Height - 2);
		}

		private void InitializeComponent()
		{
			_comboBox.Size = new global::System.Drawing.Size(DisplayRectangle.Width - 2, DisplayRectangle.Height - 2);
			_comboBox.Location = new global::System.Drawing.Point(1, 1);

			_comboBox.SelectedIndexChanged += OnComboBoxValueChanged;
			_comboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			_comboBox.Dock = global::System.Windows.Forms.DockStyle.Fill;
			_comboBox.Anchor =
				((global::System.Windows.Forms.AnchorStyles)
					(((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) | global::System.Windows.Forms.AnchorStyles.Left)) |
					  global::System.Windows.Forms.AnchorStyles.Right)));
			_comboBox.AutoSize = true;
			layoutPanel.Controls.Add(_comboBox, 2, 0);
		}

		/// <summary>
		/// If Value's numeric reading has no entry in EnumItems, the current selection is left as
		/// it is.
		/// </summary>
		private void UpdateComboBoxItem()
		{
			if (EnumItems.ContainsKey(Utilities.ToDecimal(Value)))
			{
				_comboBox.SelectedItem = EnumItems[Utilities.ToDecimal(Value)];
			}
		}

		private void OnComboBoxValueChanged(object sender, global::System.EventArgs e)
		{
			// SingleOrDefault finds the key whose text matches the selection. With no match, such
			// as no selection, the key is 0. Two entries sharing one text make it throw.
			var keyValue = EnumItems.Where(x => x.Value == (string) _comboBox.SelectedItem).Select(x => x.Key).SingleOrDefault();

			// The int is made little-endian, as Value is stored (Utilities.ToDecimal reads it
			// least significant byte first), e.g. key 258 becomes 02 01 00 00.
			byte[] byteValue = global::System.BitConverter.GetBytes(keyValue);
			if (!global::System.BitConverter.IsLittleEndian)
			{
				global::System.Array.Reverse(byteValue);
			}

			// Copies the low bytes by index: with two value bytes, key 258 stores 02 01. Bytes past
			// the fourth are left as they were.
			for (int i = Value.Length - 1; i >= 0; i--)
			{
				if (i < byteValue.Length)
				{
					Value[i] = byteValue[i];
				}
			}
			InvokeValueChanged();
		}

		/// <summary>
		/// Any state outside these four leaves the border status as it was.
		/// </summary>
		private void UpdateControlStatus()
		{
			switch (State)
			{
				case ControlState.Normal:
					_comboBox.WidgetStatus = BorderStatus.Inactive;
					break;
				case ControlState.Busy:
					_comboBox.WidgetStatus = BorderStatus.Busy;
					break;
				case ControlState.Error:
					_comboBox.WidgetStatus = BorderStatus.Error;
					break;
				case ControlState.Warning:
					_comboBox.WidgetStatus = BorderStatus.Warning;
					break;
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}

#pragma warning restore 1591
