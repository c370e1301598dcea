/*
 * Exposes the daylight-override checkboxes of three groups as properties, each giving a checked
 * flag and a border status, with status messages for groups 1 and 2 held on separate decorator
 * objects. Every accessor calls EnsureNotDisposed first. Every setter passes its assignment to
 * Threading.ExecuteAction together with this control, as do the checked-flag getters.
 */
using Utility;

namespace LordeMex.Features
{
	public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
	{
		#region properties

		public bool Group1DaylightOverride
		{
			get
			{
				EnsureNotDisposed();
				bool isChecked = false;
				Threading.ExecuteAction(() => { isChecked = chkGroup1DaylightOverride.Checked; }, this);
				return isChecked;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => { chkGroup1DaylightOverride.Checked = value; }, this);
			}
		}

		public BorderStatus Group1DaylightOverrideStatus
		{
			get
			{
				EnsureNotDisposed();
				// The status getters read the widget directly, without ExecuteAction; only their
				// setters go through it.
				return chkGroup1DaylightOverride.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => { chkGroup1DaylightOverride.WidgetStatus = value; }, this);
			}
		}

		public string Group1DaylightOverrideStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				// The message lives on the decorator, not the checkbox, so it is read and written
				// there.
				return _group1DaylightOverrideDecorator.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => { _group1DaylightOverrideDecorator.StatusMessage = value; }, this);
			}
		}

		public bool Group2DaylightOverride
		{
			get
			{
				EnsureNotDisposed();
				bool value = false;
				// Same capture-then-return pattern as group 1; the value is false unless the
				// action has run.
				Threading.ExecuteAction(() => { value = chkGroup2DaylightOverride.Checked; }, this);
				return value;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => { chkGroup2DaylightOverride.Checked = value; }, this);
			}
		}

		public BorderStatus Group2DaylightOverrideStatus
		{
			get
			{
				EnsureNotDisposed();
				return chkGroup2DaylightOverride.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => { chkGroup2DaylightOverride.WidgetStatus = value; }, this);
			}
		}

		public string Group2DaylightOverrideStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return _group2DaylightOverrideDecorator.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => { _group2DaylightOverrideDecorator.StatusMessage = value; }, this);
			}
		}

		public bool Group3DaylightOverride
		{
			get
			{
				EnsureNotDisposed();
				bool value = false;
				Threading.ExecuteAction(() => { value = chkGroup3DaylightOverride.Checked; }, this);
				return value;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => { chkGroup3DaylightOverride.Checked = value; }, this);
			}
		}

		public BorderStatus Group3DaylightOverrideStatus
		{
			get
			{
				EnsureNotDisposed();
				return chkGroup3DaylightOverride.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => { chkGroup3DaylightOverride.WidgetStatus = value; }, this);
			}
		}

		#endregion properties
	}
}
