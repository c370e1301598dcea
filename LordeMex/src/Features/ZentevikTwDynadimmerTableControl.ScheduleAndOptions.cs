/*
 * Exposes the control's schedule table, status messages and option checkboxes as properties. Every
 * getter and setter first calls CheckDisposedStatus. Writes that touch widgets or decorators go
 * through Threading.ExecuteAction with this control. Setters of the Show flags and
 * OverrideHandledByInterfaceSelection call UpdateControls only when the value actually changes.
 * Checkbox-backed setters do nothing while the matching Show flag is off.
 */
using System.Data;
using System.Windows.Forms;
using LordeMex;
using Utility;

namespace LordeMex.Features
{
	public partial class ZentevikTwDynadimmerTableControl : UserControl, IDynadimmerCommon
	{
		public string MidnightLineStatusMessage
		{
			get
			{
				CheckDisposedStatus();
				return _locationDecorator.StatusMessage;
			}
			set
			{
				CheckDisposedStatus();
				// Reads return the decorator's current message at once, but writes are handed to
				// Threading.ExecuteAction, the same path used for every widget write in this
				// class.
				Threading.ExecuteAction(delegate
				{
					_locationDecorator.StatusMessage = value;
				}, this);
			}
		}

		public int MaxNumberOfScenes
		{
			get
			{
				CheckDisposedStatus();
				return _maxNumberOfScenes;
			}
			set
			{
				CheckDisposedStatus();
				// Stored as given, with no range check and no UpdateControls or layout call.
				_maxNumberOfScenes = value;
			}
		}

		public DataTable DynadimmerSchedule
		{
			get
			{
				CheckDisposedStatus();
				return _values;
			}
			set
			{
				CheckDisposedStatus();
				// A table whose contents match the current one is ignored, so ApplyGridLayout runs
				// only on a real change; the stored table is a Copy of the caller's, while the
				// getter hands out _values itself.
				if (!Validation.DataTablesEqual(value, _values))
				{
					_values = value.Copy();
					Threading.ExecuteAction(delegate
					{
						ApplyGridLayout();
					}, this);
				}
			}
		}

		public BorderStatus DynadimmerScheduleStatus
		{
			get
			{
				CheckDisposedStatus();
				return scheduleGroupBox.WidgetStatus;
			}
			set
			{
				CheckDisposedStatus();
				Threading.ExecuteAction(delegate
				{
					scheduleGroupBox.WidgetStatus = value;
				}, this);
			}
		}

		public string DynadimmerScheduleStatusMessage
		{
			get
			{
				CheckDisposedStatus();
				return _tableDecorator.StatusMessage;
			}
			set
			{
				CheckDisposedStatus();
				Threading.ExecuteAction(delegate
				{
					_tableDecorator.StatusMessage = value;
				}, this);
			}
		}

		public bool FeatureEnabled
		{
			get
			{
				CheckDisposedStatus();
				return chkEnabled.Checked;
			}
			set
			{
				CheckDisposedStatus();
				// While ShowEnabled is false the write is dropped, so FeatureEnabled keeps
				// returning the checkbox's old state.
				if (ShowEnabled)
				{
					if (chkEnabled.Checked != value)
					{
						Threading.ExecuteAction(delegate
						{
							chkEnabled.Checked = value;
						}, this);
					}
				}
			}
		}

		public bool ShowEnabled
		{
			get
			{
				CheckDisposedStatus();
				return _showEnabled;
			}
			set
			{
				CheckDisposedStatus();
				// Unchanged values return early, so UpdateControls runs only on a real change.
				if (_showEnabled != value)
				{
					_showEnabled = value;
					UpdateControls();
				}
			}
		}

		public bool OverrideEnabled
		{
			get
			{
				CheckDisposedStatus();
				return chkOverride.Checked;
			}
			set
			{
				CheckDisposedStatus();
				// Both conditions must hold; with the override box hidden, OverrideEnabled cannot
				// be changed through this property.
				if (ShowDynadimOverride && chkOverride.Checked != value)
				{
					Threading.ExecuteAction(delegate
					{
						chkOverride.Checked = value;
					}, this);
				}
			}
		}

		public bool ShowDynadimOverride
		{
			get
			{
				CheckDisposedStatus();
				return _dynadimOverride;
			}
			set
			{
				CheckDisposedStatus();
				if (_dynadimOverride != value)
				{
					_dynadimOverride = value;
					UpdateControls();
				}
			}
		}

		public bool OverrideHandledByInterfaceSelection
		{
			get
			{
				CheckDisposedStatus();
				return _overrideHandledByInterfaceSelection;
			}
			set
			{
				CheckDisposedStatus();
				if (_overrideHandledByInterfaceSelection != value)
				{
					_overrideHandledByInterfaceSelection = value;
					UpdateControls();
				}
			}
		}

		public bool ShowTimeBased
		{
			get
			{
				CheckDisposedStatus();
				return _showTimeBased;
			}
			set
			{
				CheckDisposedStatus();
				if (_showTimeBased != value)
				{
					_showTimeBased = value;
					UpdateControls();
				}
			}
		}

		public bool IsTimeBased
		{
			get
			{
				CheckDisposedStatus();
				// When the time-based checkbox is hidden, the result instead depends on whether
				// ValueLookup.ltj(2) is nonzero, and the setter below has no effect.
				if (_showTimeBased)
				{
					return chkTimeBased.Checked;
				}
				return ValueLookup.ltj(2) != 0;
			}
			set
			{
				CheckDisposedStatus();
				if (_showTimeBased && chkTimeBased.Checked != value)
				{
					Threading.ExecuteAction(delegate
					{
						chkTimeBased.Checked = value;
					}, this);
				}
			}
		}
	}
}
