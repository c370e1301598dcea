/*
 * Exposes, as public properties of the control, the selected values and border statuses of the
 * second and third fade-time multiplier combo boxes, the first combo box's border status, three
 * decorator status messages and two scene group statuses. Getters read straight from the widget or
 * decorator. Setters compare with a private backing field, store the new value there, then pass a
 * delegate that writes the widget to Utility.Threading.ExecuteAction along with this control.
 */
using System.Windows.Forms;

namespace LordeMex.Features {
	public partial class ZentevikDali102MCControl : UserControl {
		public int ExtendedFadeTimeMultiplier2
        {
            // The getter unboxes SelectedValue directly, so it throws NullReferenceException when
            // nothing is selected and InvalidCastException when the selected value is not a boxed
            // int.
            get { ThrowIfDisposed(); return (int)cboExtendedFadeTimeMultiplier2.SelectedValue; }
            set
            {
                // ThrowIfDisposed runs first in both accessors, even when the value is
                // unchanged and no update follows.
                ThrowIfDisposed();
                // The change test uses the cached field, not the combo box, so if the selection
                // was changed by other means, assigning the value last set here, e.g. 2 after an
                // earlier set of 2, writes nothing to the widget.
                if (_extendedFadeTimeMultiplier2 != value)
                {
                    // The field is updated on the calling thread before ExecuteAction is called,
                    // so a repeat set with the same value is skipped whenever ExecuteAction runs
                    // the first delegate.
                    _extendedFadeTimeMultiplier2 = value;
                    // The anonymous delegate captures the setter's value parameter, so the widget
                    // receives exactly the value that passed the comparison.
                    Utility.Threading.ExecuteAction(delegate
                    {
                        cboExtendedFadeTimeMultiplier2.SelectedValue = value;
                    }, this);
                }
            }
        }
		public int ExtendedFadeTimeMultiplier3
        {
            // The same unboxing rule as ExtendedFadeTimeMultiplier2 applies to the third combo
            // box.
            get { ThrowIfDisposed(); return (int)cboExtendedFadeTimeMultiplier3.SelectedValue; }
            set
            {
                ThrowIfDisposed();
                if (_extendedFadeTimeMultiplier3 != value)
                {
                    _extendedFadeTimeMultiplier3 = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        cboExtendedFadeTimeMultiplier3.SelectedValue = value;
                    }, this);
                }
            }
        }
		public BorderStatus ExtendedFadeTimeMultiplierStatus
        {
            // Status getters read WidgetStatus from the combo box itself, so they report a status
            // set on the widget by any code, not only one assigned through this property.
            get { ThrowIfDisposed(); return cboExtendedFadeTimeMultiplier.WidgetStatus; }
            set
            {
                ThrowIfDisposed();
                if (_extendedFadeTimeMultiplierStatus != value)
                {
                    _extendedFadeTimeMultiplierStatus = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        cboExtendedFadeTimeMultiplier.WidgetStatus = value;
                    }, this);
                }
            }
        }
		public BorderStatus ExtendedFadeTimeMultiplierStatus2
        {
            get { ThrowIfDisposed(); return cboExtendedFadeTimeMultiplier2.WidgetStatus; }
            set
            {
                ThrowIfDisposed();
                if (_extendedFadeTimeMultiplierStatus2 != value)
                {
                    _extendedFadeTimeMultiplierStatus2 = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        cboExtendedFadeTimeMultiplier2.WidgetStatus = value;
                    }, this);
                }
            }
        }
		public BorderStatus ExtendedFadeTimeMultiplierStatus3
        {
            get { ThrowIfDisposed(); return cboExtendedFadeTimeMultiplier3.WidgetStatus; }
            set
            {
                ThrowIfDisposed();
                if (_extendedFadeTimeMultiplierStatus3 != value)
                {
                    _extendedFadeTimeMultiplierStatus3 = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        cboExtendedFadeTimeMultiplier3.WidgetStatus = value;
                    }, this);
                }
            }
        }
		public string ExtendedFadeTimeMultiplierStatusMessage
        {
            // Messages are held on decorator objects separate from the combo boxes, and the getter
            // returns the decorator's current StatusMessage.
            get { ThrowIfDisposed(); return _decoratorExtendedFadeTimeMultiplier.StatusMessage; }
            set
            {
                ThrowIfDisposed();
                // String inequality compares contents and treats two nulls as equal, so assigning
                // null while the cached message is null does nothing.
                if (_extendedFadeTimeMultiplierStatusMessage != value)
                {
                    _extendedFadeTimeMultiplierStatusMessage = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        _decoratorExtendedFadeTimeMultiplier.StatusMessage = value;
                    }, this);
                }
            }
        }
		public string ExtendedFadeTimeMultiplierStatusMessage2
        {
            get { ThrowIfDisposed(); return _decoratorExtendedFadeTimeMultiplier_2.StatusMessage; }
            set
            {
                ThrowIfDisposed();
                if (_extendedFadeTimeMultiplierStatusMessage2 != value)
                {
                    _extendedFadeTimeMultiplierStatusMessage2 = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        _decoratorExtendedFadeTimeMultiplier_2.StatusMessage = value;
                    }, this);
                }
            }
        }
		public string ExtendedFadeTimeMultiplierStatusMessage3
        {
            get { ThrowIfDisposed(); return _decoratorExtendedFadeTimeMultiplier_3.StatusMessage; }
            set
            {
                ThrowIfDisposed();
                if (_extendedFadeTimeMultiplierStatusMessage3 != value)
                {
                    _extendedFadeTimeMultiplierStatusMessage3 = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        _decoratorExtendedFadeTimeMultiplier_3.StatusMessage = value;
                    }, this);
                }
            }
        }
		public BorderStatus ScenesStatus
        {
            get { ThrowIfDisposed(); return grpScenes.WidgetStatus; }
            set
            {
                ThrowIfDisposed();
                // Each scene property pairs one group box with its own field: grpScenes with
                // _sceneStatus here, grpScenes2 with _sceneStatus2 below.
                if (_sceneStatus != value)
                {
                    _sceneStatus = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        grpScenes.WidgetStatus = value;
                    }, this);
                }
            }
        }
		public BorderStatus ScenesStatus2
        {
            get { ThrowIfDisposed(); return grpScenes2.WidgetStatus; }
            set
            {
                ThrowIfDisposed();
                if (_sceneStatus2 != value)
                {
                    _sceneStatus2 = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        grpScenes2.WidgetStatus = value;
                    }, this);
                }
            }
        }
    }
}
