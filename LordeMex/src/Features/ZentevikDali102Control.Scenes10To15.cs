/*
 * Exposes six scene byte values, a gear-group border status with its message, and two group check
 * states as properties of the control. Each getter reads the live widget, while each setter first
 * records the value in a private field and then hands the widget update to Threading.ExecuteAction
 * together with this control. ThrowIfDisposed runs first in every accessor, before any field or
 * widget is touched.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102Control : UserControl
    {
        public byte Scene10
        {
            // The decimal Value is converted explicitly, so a fraction is truncated toward zero
            // (12.7 gives 12) and anything outside 0 to 255 throws OverflowException.
            get { ThrowIfDisposed(); return (byte)nudScene10.Value; }
            set
            {
                ThrowIfDisposed();
                // The early return compares against the last value passed through this setter, not
                // against what the widget currently shows, so a user edit followed by setting the
                // earlier value again is skipped.
                if (_scene10 == value) return;
                _scene10 = value;
                // The field is assigned before the widget update is handed off, so the cached
                // value changes even if that update does not happen.
                Threading.ExecuteAction(() => nudScene10.Value = value, this);
            }
        }
        public byte Scene11
        {
            get { ThrowIfDisposed(); return (byte)nudScene11.Value; }
            set
            {
                ThrowIfDisposed();
                if (_scene11 == value) return;
                _scene11 = value;
                Threading.ExecuteAction(() => nudScene11.Value = value, this);
            }
        }
        public byte Scene12
        {
            get { ThrowIfDisposed(); return (byte)nudScene12.Value; }
            set
            {
                ThrowIfDisposed();
                if (_scene12 == value) return;
                _scene12 = value;
                Threading.ExecuteAction(() => nudScene12.Value = value, this);
            }
        }
        public byte Scene13
        {
            get { ThrowIfDisposed(); return (byte)nudScene13.Value; }
            set
            {
                ThrowIfDisposed();
                if (_scene13 == value) return;
                _scene13 = value;
                Threading.ExecuteAction(() => nudScene13.Value = value, this);
            }
        }
        public byte Scene14
        {
            get { ThrowIfDisposed(); return (byte)nudScene14.Value; }
            set
            {
                ThrowIfDisposed();
                if (_scene14 == value) return;
                _scene14 = value;
                Threading.ExecuteAction(() => nudScene14.Value = value, this);
            }
        }
        public byte Scene15
        {
            get { ThrowIfDisposed(); return (byte)nudScene15.Value; }
            set
            {
                ThrowIfDisposed();
                if (_scene15 == value) return;
                _scene15 = value;
                Threading.ExecuteAction(() => nudScene15.Value = value, this);
            }
        }
        public BorderStatus GroupStatus
        {
            get { ThrowIfDisposed(); return grpGearGroups.WidgetStatus; }
            set
            {
                ThrowIfDisposed();
                if (_groupStatus == value) return;
                _groupStatus = value;
                Threading.ExecuteAction(() => grpGearGroups.WidgetStatus = value, this);
            }
        }
        public string GroupStatusMessage
        {
            // Reads the message from the decorator object rather than from the group box that the
            // status property uses.
            get { ThrowIfDisposed(); return _decoratorGearGroups.StatusMessage; }
            set
            {
                ThrowIfDisposed();
                if (_groupStatusMessage == value) return;
                _groupStatusMessage = value;
                Threading.ExecuteAction(() => _decoratorGearGroups.StatusMessage = value, this);
            }
        }
        public bool Group0
        {
            get { ThrowIfDisposed(); return chkGroup0.Checked; }
            set
            {
                ThrowIfDisposed();
                if (_group0 == value) return;
                _group0 = value;
                Threading.ExecuteAction(() => chkGroup0.Checked = value, this);
            }
        }
        public bool Group1
        {
            get { ThrowIfDisposed(); return chkGroup1.Checked; }
            set
            {
                ThrowIfDisposed();
                // Same cached comparison as the scene setters; it works on the bool field only.
                if (_group1 == value) return;
                _group1 = value;
                Threading.ExecuteAction(() => chkGroup1.Checked = value, this);
            }
        }
    }
}
