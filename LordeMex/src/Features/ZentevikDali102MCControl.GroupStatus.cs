/*
 * Exposes per-group settings of the control (scene levels, border statuses, status messages and
 * group 0 checkboxes) as properties. Each getter checks disposal, then reads the current widget
 * value. Each setter checks disposal and compares the value with a backing field. Only when they
 * differ does it store the value and pass the widget update to Utility.Threading.ExecuteAction
 * with this control. The backing field holds the last value set through the property, so edits
 * made directly in a widget reach the getter but not the setter's comparison.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
	public partial class ZentevikDali102MCControl : UserControl
	{
		/// <summary>
		/// Scene 15 level of group #2.
		/// </summary>
		public byte Scene15_2 {
			get {
				ThrowIfDisposed();
				// The decimal is truncated, so 12.7 gives 12; a value outside 0 to 255 makes this
				// explicit conversion throw OverflowException.
				return (byte) nudScene15_2.Value;
			}
			set {
				ThrowIfDisposed();
				// The comparison is against _scene15_2, not the spinner, so setting 5 twice in a
				// row starts only one widget update.
				if (_scene15_2 != value)
				{
					// The field is stored before the widget update is handed off.
					_scene15_2 = value;
					Utility.Threading.ExecuteAction(() => nudScene15_2.Value = value, this);
				}
			}
		}

		/// <summary>
		/// Scene 15 level of group #3.
		/// </summary>
		public byte Scene15_3 {
			get
			{
				ThrowIfDisposed();
				return (byte) nudScene15_3.Value;
			}
			set
			{
				ThrowIfDisposed();
				if (_scene15_3 != value)
				{
					_scene15_3 = value;
					Utility.Threading.ExecuteAction(() => nudScene15_3.Value = value, this);
				}
			}
		}

		/// <summary>
		/// Status of group #1.
		/// </summary>
		public BorderStatus GroupStatus {
			get {
				ThrowIfDisposed();
				return grpGearGroups.WidgetStatus;
			}
			set {
				ThrowIfDisposed();
				if (_groupStatus != value)
				{
					_groupStatus = value;
					Utility.Threading.ExecuteAction(() => grpGearGroups.WidgetStatus = value, this);
				}
			}
		}

		/// <summary>
		/// Status of group #2.
		/// </summary>
		public BorderStatus GroupStatus2
		{
			get
			{
				ThrowIfDisposed();
				return grpGroups2.WidgetStatus;
			}
			set
			{
				ThrowIfDisposed();
				if (_groupStatus2 != value)
				{
					_groupStatus2 = value;
					Utility.Threading.ExecuteAction(() => grpGroups2.WidgetStatus = value, this);
				}
			}
		}

		/// <summary>
		/// Status of group #3.
		/// </summary>
		public BorderStatus GroupStatus3
		{
			get
			{
				ThrowIfDisposed();
				return grpGroups3.WidgetStatus;
			}
			set
			{
				ThrowIfDisposed();
				if (_groupStatus3 != value)
				{
					_groupStatus3 = value;
					Utility.Threading.ExecuteAction(() => grpGroups3.WidgetStatus = value, this);
				}
			}
		}

		/// <summary>
		/// Status message of group #1.
		/// </summary>
		public string GroupStatusMessage {
			get {
				ThrowIfDisposed();
				return _decoratorGearGroups.StatusMessage;
			}
			set {
				ThrowIfDisposed();
				// String inequality compares content, so null and an empty string count as
				// different and switching between them starts an update.
				if (_groupStatusMessage != value)
				{
					_groupStatusMessage = value;
					Utility.Threading.ExecuteAction(() => _decoratorGearGroups.StatusMessage = value, this);
				}
			}
		}

		/// <summary>
		/// Status message of group #2.
		/// </summary>
		public string GroupStatusMessage2
		{
			get
			{
				ThrowIfDisposed();
				return _decoratorGearGroups_2.StatusMessage;
			}
			set
			{
				ThrowIfDisposed();
				if (_groupStatusMessage2 != value)
				{
					_groupStatusMessage2 = value;
					Utility.Threading.ExecuteAction(() => _decoratorGearGroups_2.StatusMessage = value, this);
				}
			}
		}

		/// <summary>
		/// Status message of group #3.
		/// </summary>
		public string GroupStatusMessage3
		{
			get
			{
				ThrowIfDisposed();
				return _decoratorGearGroups_3.StatusMessage;
			}
			set
			{
				ThrowIfDisposed();
				if (_groupStatusMessage3 != value)
				{
					_groupStatusMessage3 = value;
					Utility.Threading.ExecuteAction(() => _decoratorGearGroups_3.StatusMessage = value, this);
				}
			}
		}

		/// <summary>
		/// Group 0 selection of group #1.
		/// </summary>
		public bool Group0
		{
			get
			{
				ThrowIfDisposed();
				return chkGroup0.Checked;
			}
			set
			{
				ThrowIfDisposed();
				if (_group0 != value)
				{
					_group0 = value;
					Utility.Threading.ExecuteAction(() => chkGroup0.Checked = value, this);
				}
			}
		}

		/// <summary>
		/// Group 0 selection of group #2.
		/// </summary>
		public bool Group0_2
		{
			get
			{
				ThrowIfDisposed();
				return chkGroup0_2.Checked;
			}
			set
			{
				ThrowIfDisposed();
				// Same pattern as Group0, using the second group's checkbox and its own backing
				// field.
				if (_group0_2 != value)
				{
					_group0_2 = value;
					Utility.Threading.ExecuteAction(() => chkGroup0_2.Checked = value, this);
				}
			}
		}
	}
}
