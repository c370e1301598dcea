/*
 * Exposes scene numbers, two group border states, their status messages and one checkbox of the
 * control as properties. Each getter reads the live widget. Each setter first compares against a
 * private cached field and returns early when the new value equals it; otherwise it records the
 * value and passes the widget update to Threading.ExecuteAction together with this control. The
 * cache changes only through the setters, so a value the user edits in a widget is seen by the
 * getter but not by the equality check. Each accessor begins with EnsureNotDisposed.
 */
#region Using Directives

using System.Windows.Forms;

using LordeMex;
using Utility;

#endregion

namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : UserControl
    {
        /// <summary>
        /// Scene13_2 and the other scene properties below each map one NumericUpDown to a byte.
        /// </summary>
        public byte Scene13_2
        {
            get
            {
                EnsureNotDisposed();
                // The explicit decimal-to-byte conversion drops any fraction toward zero, so 12.7
                // reads as 12. It throws OverflowException for values below 0 or above 255.
                return (byte)nudScene13_2.Value;
            }
            set
            {
                EnsureNotDisposed();
                // The comparison is against the cached field, not the widget. Setting the value
                // last set through this property does nothing, even if the widget has changed
                // since.
                if (_scene13_2 == value) return;
                _scene13_2 = value;
                // NumericUpDown.Value throws ArgumentOutOfRangeException when the byte lies
                // outside the widget's Minimum to Maximum range.
                Threading.ExecuteAction(() => nudScene13_2.Value = value, this);
            }
        }

        public byte Scene14
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudScene14.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene14 == value) return;
                _scene14 = value;
                Threading.ExecuteAction(() => nudScene14.Value = value, this);
            }
        }

        public byte Scene14_2
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudScene14_2.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene14_2 == value) return;
                _scene14_2 = value;
                Threading.ExecuteAction(() => nudScene14_2.Value = value, this);
            }
        }

        public byte Scene15
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudScene15.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene15 == value) return;
                _scene15 = value;
                Threading.ExecuteAction(() => nudScene15.Value = value, this);
            }
        }

        public byte Scene15_2
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudScene15_2.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_scene15_2 == value) return;
                _scene15_2 = value;
                Threading.ExecuteAction(() => nudScene15_2.Value = value, this);
            }
        }

        /// <summary>
        /// GroupStatus and GroupStatus2 follow the same pattern for the two group boxes,
        /// grpGearGroups and grpGroups2.
        /// </summary>
        public BorderStatus GroupStatus
        {
            get
            {
                EnsureNotDisposed();
                return grpGearGroups.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_groupStatus == value) return;
                _groupStatus = value;
                Threading.ExecuteAction(() => grpGearGroups.WidgetStatus = value, this);
            }
        }

        public BorderStatus GroupStatus2
        {
            get
            {
                EnsureNotDisposed();
                return grpGroups2.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_groupStatus2 == value) return;
                _groupStatus2 = value;
                Threading.ExecuteAction(() => grpGroups2.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// The message is held on a decorator object rather than on the group box itself;
        /// GroupStatusMessage2 uses the second decorator.
        /// </summary>
        public string GroupStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorGearGroups.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                // String == compares contents, so assigning an equal but separate string instance
                // is skipped, and null equals only null.
                if (_groupStatusMessage == value) return;
                _groupStatusMessage = value;
                Threading.ExecuteAction(() => _decoratorGearGroups.StatusMessage = value, this);
            }
        }

        public string GroupStatusMessage2
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorGearGroups_2.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_groupStatusMessage2 == value) return;
                _groupStatusMessage2 = value;
                Threading.ExecuteAction(() => _decoratorGearGroups_2.StatusMessage = value, this);
            }
        }

        public bool Group0
        {
            get
            {
                EnsureNotDisposed();
                return chkGroup0.Checked;
            }
            set
            {
                EnsureNotDisposed();
                if (_group0 == value) return;
                _group0 = value;
                // Writing Checked on a CheckBox raises its CheckedChanged event only when the
                // state actually changes.
                Threading.ExecuteAction(() => chkGroup0.Checked = value, this);
            }
        }

    }
}
