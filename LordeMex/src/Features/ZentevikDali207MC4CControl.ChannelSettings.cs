/*
 * Exposes the control's per-channel dimming curve, fast fade time, border status and
 * configuring-allowed settings as int, BorderStatus and bool properties. Each getter reads the
 * current state from a combo box on the form, except ConfiguringAllowed, which returns its private
 * field. Each setter writes only a private backing field and, when the value changed, hands
 * OnSomePropertyChanged to Utility.Threading.ExecuteAction along with the control itself. Nothing
 * in these accessors copies a field into its combo box, so a read after a write returns what the
 * widget shows, not the value just assigned.
 */
using System.Windows.Forms;
namespace LordeMex.Features
{
    public partial class ZentevikDali207MC4CControl : UserControl
    {
        public int DimmingCurve2
        {
            get
            {
                ThrowIfDisposed();
                // The cast unboxes SelectedValue, so the combo box needs a selection holding a
                // boxed int. With no selection, SelectedValue is null and the unboxing throws
                // NullReferenceException; a value of any other type throws InvalidCastException.
                return (int)cboDimmingCurve2.SelectedValue;
            }

            set
            {
                {
                    // ThrowIfDisposed runs first in every accessor, before any field or
                    // control is read.
                    ThrowIfDisposed();
                    // The comparison keeps repeated assignments quiet: setting 5 when the field
                    // already holds 5 skips both the store and the notification, so listeners hear
                    // only about real changes.
                    if (_dimmingCurve2 != value)
                    {
                        _dimmingCurve2 = value;
                        // The notification is wrapped in a lambda and passed to ExecuteAction with
                        // this control, rather than being called directly.
                        Utility.Threading.ExecuteAction(() => OnSomePropertyChanged(), this);
                    }
                }
            }
        }

        public int FastFadeTime3
        {
            get
            {
                ThrowIfDisposed();
                // Reads cboFastFadeTimeMC2, while the setter below stores into _fastfadeTimeMC3.
                return (int)cboFastFadeTimeMC2.SelectedValue;
            }

            set
            {
                {
                    ThrowIfDisposed();
                    if (_fastfadeTimeMC3 != value)
                    {
                        _fastfadeTimeMC3 = value;
                        Utility.Threading.ExecuteAction(() => OnSomePropertyChanged(), this);
                    }
                }
            }
        }

        public int DimmingCurve3
        {
            get
            {
                ThrowIfDisposed();
                // Reads cboDimmingCurveMC2, while the setter below stores into _dimmingCurveMC3.
                return (int)cboDimmingCurveMC2.SelectedValue;
            }

            set
            {
                {
                    ThrowIfDisposed();
                    if (_dimmingCurveMC3 != value)
                    {
                        _dimmingCurveMC3 = value;
                        Utility.Threading.ExecuteAction(() => OnSomePropertyChanged(), this);
                    }
                }
            }
        }
        public int FastFadeTime4
        {
            get
            {
                ThrowIfDisposed();
                return (int)cboFastFadeTimeMC4.SelectedValue;
            }

            set
            {
                {
                    ThrowIfDisposed();
                    if (_fastfadeTimeMC4 != value)
                    {
                        _fastfadeTimeMC4 = value;
                        Utility.Threading.ExecuteAction(() => OnSomePropertyChanged(), this);
                    }
                }
            }
        }

        public int DimmingCurve4
        {
            get
            {
                ThrowIfDisposed();
                return (int)cboDimmingCurveMC4.SelectedValue;
            }

            set
            {
                {
                    ThrowIfDisposed();
                    if (_dimmingCurveMC4 != value)
                    {
                        _dimmingCurveMC4 = value;
                        Utility.Threading.ExecuteAction(() => OnSomePropertyChanged(), this);
                    }
                }
            }
        }
        public bool ConfiguringAllowed
        {
            get
            {
                ThrowIfDisposed();
                // Unlike the other getters, this one returns the backing field, so a read after a
                // write does give back the assigned value.
                return _configuringAllowed;
            }

            set
            {
                {
                    ThrowIfDisposed();
                    if (_configuringAllowed != value)
                    {
                        _configuringAllowed = value;
                        Utility.Threading.ExecuteAction(() => OnSomePropertyChanged(), this);
                    }
                }
            }
        }
        public BorderStatus FastFadeTimeStatus
        {
            get
            {
                ThrowIfDisposed();
                // Returns the border status shown by the cboFastFadeTime widget. The setter stores
                // _fastfadeTimeStatus instead and leaves the widget untouched.
                return cboFastFadeTime.WidgetStatus;
            }

            set
            {
                {
                    ThrowIfDisposed();
                    if (_fastfadeTimeStatus != value)
                    {
                        _fastfadeTimeStatus = value;
                        Utility.Threading.ExecuteAction(() => OnSomePropertyChanged(), this);
                    }
                }
            }
        }

        public BorderStatus FastFadeTimeStatus2
        {
            get
            {
                ThrowIfDisposed();
                return cboFastFadeTime2.WidgetStatus;
            }

            set
            {
                {
                    ThrowIfDisposed();
                    if (_fastfadeTimeStatus2 != value)
                    {
                        _fastfadeTimeStatus2 = value;
                        Utility.Threading.ExecuteAction(() => OnSomePropertyChanged(), this);
                    }
                }
            }
        }
        public BorderStatus FastFadeTimeStatus3
        {
            get
            {
                ThrowIfDisposed();
                // Reads the status of cboFastFadeTimeMC2, while the setter below stores into
                // _fastfadeTimeStatusMC3.
                return cboFastFadeTimeMC2.WidgetStatus;
            }

            set
            {
                {
                    ThrowIfDisposed();
                    if (_fastfadeTimeStatusMC3 != value)
                    {
                        _fastfadeTimeStatusMC3 = value;
                        Utility.Threading.ExecuteAction(() => OnSomePropertyChanged(), this);
                    }
                }
            }
        }
        public BorderStatus FastFadeTimeStatus4
        {
            get
            {
                ThrowIfDisposed();
                return cboFastFadeTimeMC4.WidgetStatus;
            }

            set
            {
                {
                    ThrowIfDisposed();
                    // As in the other setters, assigning the BorderStatus already held raises no
                    // notification.
                    if (_fastfadeTimeStatusMC4 != value)
                    {
                        _fastfadeTimeStatusMC4 = value;
                        Utility.Threading.ExecuteAction(() => OnSomePropertyChanged(), this);
                    }
                }
            }
        }
    }
}
