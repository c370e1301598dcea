/*
 * Adds properties to a partial control that toggle its override, time-based and fade-time sections
 * and pass status text to two schedule channels. Every property accessor first calls
 * CheckDisposedStatus. The show-flag setters for override, interface-selection override and
 * time-based skip unchanged values and otherwise call HandleAlternateUiUpdate. Setters that change
 * child controls or decorators hand the assignment to Threading.ExecuteAction along with this
 * control. GetDimmingScheduleTable builds a fixed one-column table of three schedule choices.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDynadimmerDualChannelControl
    {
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
                // An unchanged value returns here, so HandleAlternateUiUpdate runs only on a real
                // change.
                if (value == _dynadimOverride)
                {
                    return;
                }

                _dynadimOverride = value;
                HandleAlternateUiUpdate();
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
                if (value == _overrideHandledByInterfaceSelection)
                {
                    return;
                }

                _overrideHandledByInterfaceSelection = value;
                HandleAlternateUiUpdate();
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
                if (value == _showTimeBased)
                {
                    return;
                }

                _showTimeBased = value;
                HandleAlternateUiUpdate();
            }
        }

        public bool IsTimeBased
        {
            get
            {
                CheckDisposedStatus();
                // While the time-based section is hidden, this reports false whatever the checkbox
                // holds.
                return _showTimeBased ? chkTimeBased.Checked : false;
            }

            set
            {
                CheckDisposedStatus();

                // Writes are dropped while the section is hidden, so the hidden checkbox keeps its
                // state; an equal value also skips the ExecuteAction call.
                if (_showTimeBased == false || chkTimeBased.Checked == value)
                {
                    return;
                }

                Threading.ExecuteAction(() => chkTimeBased.Checked = value, this);
            }
        }

        public bool ShowFadeTime
        {
            get
            {
                CheckDisposedStatus();
                return _showFadeTime;
            }

            set
            {
                CheckDisposedStatus();

                // Unlike the other show flags, there is no unchanged check here. Both helpers run
                // on every set, show first and then hide.
                _showFadeTime = value;

                ShowFadeTimeSettings();
                HideFadeTimeSettings();
            }
        }

        private LocationViewModel LocationVm
        {
            get
            {
                CheckDisposedStatus();
                return _locationVm;
            }

            set
            {
                CheckDisposedStatus();

                _locationVm = value;
                // MidnightLine is recomputed from the new view model's Width on each assignment,
                // so a null value throws at this read.
                MidnightLine = _locationVm.Width;
            }
        }

        public BorderStatus DynadimmerScheduleStatusTwo
        {
            get
            {
                CheckDisposedStatus();
                // The getter reads the second channel's group box directly, while the setter goes
                // through ExecuteAction.
                return zentevikGroupBox2Channel2.WidgetStatus;
            }

            set
            {
                CheckDisposedStatus();
                Threading.ExecuteAction(() => zentevikGroupBox2Channel2.WidgetStatus = value, this);
            }
        }

        public string DynadimmerScheduleStatusMessage
        {
            get
            {
                CheckDisposedStatus();
                // The first channel's message lives on _tableDecorator; the Two variant below uses
                // _tableDecorator2.
                return _tableDecorator.StatusMessage;
            }

            set
            {
                CheckDisposedStatus();
                Threading.ExecuteAction(() => _tableDecorator.StatusMessage = value, this);
            }
        }

        public string DynadimmerScheduleStatusMessageTwo
        {
            get
            {
                CheckDisposedStatus();
                return _tableDecorator2.StatusMessage;
            }

            set
            {
                CheckDisposedStatus();
                Threading.ExecuteAction(() => _tableDecorator2.StatusMessage = value, this);
            }
        }

        public bool OverrideEnabled
        {
            get
            {
                CheckDisposedStatus();
                // The getter returns the checkbox even when the override section is hidden, though
                // the setter ignores writes then.
                return chkOverride.Checked;
            }

            set
            {
                CheckDisposedStatus();
                // Both conditions must hold: while ShowDynadimOverride is false, or the value
                // already matches, nothing is assigned.
                if (ShowDynadimOverride == true && chkOverride.Checked != value)
                {
                    Threading.ExecuteAction(() => chkOverride.Checked = value, this);
                }
            }
        }

        public static DataTable GetDimmingScheduleTable()
        {
            // The single unnamed column receives the default column name. The rows sit at indexes
            // 0 to 2 in the order added.
            var dataTable = new DataTable();

            dataTable.Columns.Add(new DataColumn());
            dataTable.Rows.Add(new Object[] {"Set Location Based"});
            dataTable.Rows.Add(new Object[] { "Set Time Based" });
            dataTable.Rows.Add(new Object[] {"Time Based"});

            return dataTable;
        }
    }
}
