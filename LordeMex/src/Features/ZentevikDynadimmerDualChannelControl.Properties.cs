/*
 * Exposes the public settings and the override-changed event of a dual-channel dimmer user
 * control. Every property accessor calls CheckDisposedStatus before touching any state, and
 * setters that change child controls hand that work to Threading.ExecuteAction with this control
 * as the second argument. Some values live in private fields, while others are read straight from
 * child widgets, LocationVm or the color scheme. The two schedule tables are stored as copies and
 * reloaded into the UI only when an incoming table differs from the stored one.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace LordeMex.Features
{
    using System.Drawing;
    using Utility;

    public partial class ZentevikDynadimmerDualChannelControl :
        UserControl,
        IDynadimmerDualChannelCommon
    {
        #region Event

        /// <summary>
        /// Subscribers are combined into overrideChangedHandler; unlike the properties, adding or
        /// removing a handler performs no disposal check.
        /// </summary>
        public event EventHandler OverrideChanged
        {
            add
            {
                overrideChangedHandler += value;
            }
            remove
            {
                overrideChangedHandler -= value;
            }
        }

        #endregion Event

        #region Properties

        public int MidnightLine
        {
            get
            {
                CheckDisposedStatus();

                return LocationVm.Width;
            }
            set
            {
                // The state object carries the bounds and the final value between the separate
                // actions run through ExecuteAction, so all steps share one set of numbers.
                var state = new MidnightLineState();
                state.Owner = this;

                CheckDisposedStatus();

                // Both bounds start at zero before the two capture actions run.
                state.upDownMin = default(decimal);
                state.upDownMax = default(decimal);

                Threading.ExecuteAction(state.CaptureMinimum, this);
                Threading.ExecuteAction(state.CaptureMaximum, this);

                // The incoming value is passed through Validation.Clip with the captured bounds
                // and converted to int; this result, not the raw value, is what gets applied and
                // stored.
                state.midnightLine = Convert.ToInt32(Validation.Clip(value, state.upDownMin, state.upDownMax));

                Threading.ExecuteAction(state.ApplyMidnightValue, this);

                // The stored width is what the getter returns, and it is written before
                // OnMidnightLineChanged so handlers read the new value.
                LocationVm.Width = state.midnightLine;

                OnMidnightLineChanged();
            }
        }

        /// <summary>
        /// Only the getter is overridden, so the inherited setter still exists, but reads always
        /// come from the color scheme regardless of what was assigned.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Back Color.")]
        public override Color BackColor
        {
            get
            {
                CheckDisposedStatus();

                return ColorScheme.GeneralColors.BackgroundColor1;
            }
        }

        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Can enable and disable")]
        [System.ComponentModel.DefaultValue(true)]
        public bool EnablingAllowed
        {
            get
            {
                CheckDisposedStatus();

                return _enablingAllowed;
            }
            set
            {
                CheckDisposedStatus();

                // The equality guard skips SetStatus and UpdateControls when nothing changed; when
                // it did change, SetStatus is dispatched before UpdateControls.
                if (_enablingAllowed != value)
                {
                    _enablingAllowed = value;

                    Threading.ExecuteAction(
                        () =>
                            {
                                SetStatus();
                            },
                        this);

                    Threading.ExecuteAction(
                        () =>
                            {
                                UpdateControls();
                            },
                        this);
                }
            }
        }

        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Can configure")]
        [System.ComponentModel.DefaultValue(true)]
        public bool ConfiguringAllowed
        {
            get
            {
                CheckDisposedStatus();

                return _configuringAllowed;
            }
            set
            {
                CheckDisposedStatus();

                // Same pattern as EnablingAllowed: status is refreshed first, then the controls,
                // and only on an actual change.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;

                    Threading.ExecuteAction(
                        () =>
                            {
                                SetStatus();
                            },
                        this);

                    Threading.ExecuteAction(
                        () =>
                            {
                                UpdateControls();
                            },
                        this);
                }
            }
        }

        public bool FeatureEnabled
        {
            get
            {
                CheckDisposedStatus();

                // The checkbox itself is the source of truth; there is no backing field for this
                // value.
                return chkEnabled.Checked;
            }

            set
            {
                CheckDisposedStatus();

                // While ShowEnabled is false an assignment is silently ignored, yet the getter
                // still reports the checkbox state.
                if (ShowEnabled && chkEnabled.Checked != value)
                {
                    Threading.ExecuteAction(
                        () =>
                            {
                                chkEnabled.Checked = value;
                            },
                            this);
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

                if (_showEnabled != value)
                {
                    _showEnabled = value;

                    // Unlike the other setters, SetStatus is called directly here rather than
                    // through ExecuteAction.
                    SetStatus();
                }
            }
        }

        public BorderStatus MidnightLineStatus
        {
            get
            {
                CheckDisposedStatus();

                // Status is held by the location group box and its message by the decorator, so
                // these two properties only forward to those objects.
                return locationGroupBox.WidgetStatus;
            }
            set
            {
                CheckDisposedStatus();

                Threading.ExecuteAction(
                    () =>
                        {
                            locationGroupBox.WidgetStatus = value;
                        },
                        this);
            }
        }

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

                Threading.ExecuteAction(
                    () =>
                        {
                            _locationDecorator.StatusMessage = value;
                        },
                        this);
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

                // Any value is accepted and nothing is refreshed or raised when it changes.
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

                // The stored table is a copy, so later edits to the caller's table do not reach
                // this control; the getter, however, hands out the internal table itself.
                if (Validation.DataTablesEqual(value, _values) == false)
                {
                    _values = value.Copy();

                    Threading.ExecuteAction(
                        () =>
                            {
                                LoadSchedule();
                            },
                        this);
                }
            }
        }

        public DataTable DynadimmerScheduleTwo
        {
            get
            {
                CheckDisposedStatus();

                return _valuesTwo;
            }
            set
            {
                CheckDisposedStatus();

                // Mirrors DynadimmerSchedule for the second channel, reloading through
                // LoadScheduleTwo.
                if (Validation.DataTablesEqual(value, _valuesTwo) == false)
                {
                    _valuesTwo = value.Copy();

                    Threading.ExecuteAction(
                        () =>
                            {
                                LoadScheduleTwo();
                            },
                        this);
                }
            }
        }

        /// <summary>
        /// This status reads and writes only the channel-one group box.
        /// </summary>
        public BorderStatus DynadimmerScheduleStatus
        {
            get
            {
                CheckDisposedStatus();

                return zentevikGroupBox1Channel1.WidgetStatus;
            }
            set
            {
                CheckDisposedStatus();

                Threading.ExecuteAction(
                    () =>
                        {
                            zentevikGroupBox1Channel1.WidgetStatus = value;
                        },
                        this);
            }
        }
        #endregion Properties
    }
}
