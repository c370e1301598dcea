/*
 * Exposes scenes 9 to 15 of channel 4 and three group border statuses as properties of the
 * control, each tied to one on-screen widget and one private field. Every setter returns early
 * when the value equals its field, records the value in the field, and passes the widget update to
 * Utility.Threading.ExecuteAction with this control. The update itself assigns only when the
 * widget shows something else. Every getter reads the widget, not the field, so it returns
 * whatever the widget shows, including edits made directly in it, and field and widget can
 * disagree until the update runs.
 */
using System.Windows.Forms;

using Languages;

namespace LordeMex.Features
{
	public partial class ZentevikDali102MC4Control : UserControl
    {
        public byte Scene9_4
        {
            get
            {
                AssertNotDisposed();
                // The spin box holds a decimal, and the explicit cast to byte throws
                // OverflowException if its value lies outside 0 to 255, so the box's range must
                // stay within a byte.
                return (byte)nudScene9_4.Value;
            }
            set
            {
                AssertNotDisposed();
                // This compares against the last value set through the property, not the widget:
                // after a set of 7, an edit in the box to 9 and another set of 7, the second set
                // returns here and the box keeps showing 9.
                if (_scene9_4 == value)
                    return;
                _scene9_4 = value;
                // The lambda captures value, so the update uses this call's value even if it runs
                // later.
                Utility.Threading.ExecuteAction(() =>
                {
                    if ((byte)nudScene9_4.Value == value)
                        return;
                    // NumericUpDown throws ArgumentOutOfRangeException for a value outside its
                    // Minimum to Maximum range, and that exception comes from wherever
                    // ExecuteAction runs this lambda.
                    nudScene9_4.Value = value;
                }, this);
            }
        }
        public byte Scene10_4
        {
            get
            {
                AssertNotDisposed();
                return (byte)nudScene10_4.Value;
            }
            set
            {
                AssertNotDisposed();
                if (_scene10_4 == value)
                    return;
                _scene10_4 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    if ((byte)nudScene10_4.Value == value)
                        return;
                    nudScene10_4.Value = value;
                }, this);
            }
        }
        public byte Scene11_4
        {
            get
            {
                AssertNotDisposed();
                return (byte)nudScene11_4.Value;
            }
            set
            {
                AssertNotDisposed();
                if (_scene11_4 == value)
                    return;
                _scene11_4 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    if ((byte)nudScene11_4.Value == value)
                        return;
                    nudScene11_4.Value = value;
                }, this);
            }
        }
        public byte Scene12_4
        {
            get
            {
                AssertNotDisposed();
                return (byte)nudScene12_4.Value;
            }
            set
            {
                AssertNotDisposed();
                if (_scene12_4 == value)
                    return;
                _scene12_4 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    if ((byte)nudScene12_4.Value == value)
                        return;
                    nudScene12_4.Value = value;
                }, this);
            }
        }
        public byte Scene13_4
        {
            get
            {
                AssertNotDisposed();
                return (byte)nudScene13_4.Value;
            }
            set
            {
                AssertNotDisposed();
                if (_scene13_4 == value)
                    return;
                _scene13_4 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    if ((byte)nudScene13_4.Value == value)
                        return;
                    nudScene13_4.Value = value;
                }, this);
            }
        }
        public byte Scene14_4
        {
            get
            {
                AssertNotDisposed();
                return (byte)nudScene14_4.Value;
            }
            set
            {
                AssertNotDisposed();
                if (_scene14_4 == value)
                    return;
                _scene14_4 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    if ((byte)nudScene14_4.Value == value)
                        return;
                    nudScene14_4.Value = value;
                }, this);
            }
        }
        public byte Scene15_4
        {
            get
            {
                AssertNotDisposed();
                return (byte)nudScene15_4.Value;
            }
            set
            {
                AssertNotDisposed();
                if (_scene15_4 == value)
                    return;
                // The field is written before the update is handed off, so a repeat set of the
                // same value returns early even if the widget has not changed yet.
                _scene15_4 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    if ((byte)nudScene15_4.Value == value)
                        return;
                    nudScene15_4.Value = value;
                }, this);
            }
        }
        public BorderStatus GroupStatus
        {
            get
            {
                AssertNotDisposed();
                // Reads the border status straight from the group widget, so the result reflects
                // the widget's current state rather than _groupStatus.
                return grpGearGroups.WidgetStatus;
            }
            set
            {
                AssertNotDisposed();
                if (_groupStatus == value)
                    return;
                _groupStatus = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    // Same pattern as the scene setters, comparing with ==, so the widget is
                    // assigned only when its status differs from the new value.
                    if (grpGearGroups.WidgetStatus == value)
                        return;
                    grpGearGroups.WidgetStatus = value;
                }, this);
            }
        }
        public BorderStatus GroupStatus2
        {
            get
            {
                AssertNotDisposed();
                return grpGroups2.WidgetStatus;
            }
            set
            {
                AssertNotDisposed();
                if (_groupStatus2 == value)
                    return;
                _groupStatus2 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    if (grpGroups2.WidgetStatus == value)
                        return;
                    // GroupStatus, GroupStatus2 and GroupStatus3 each drive their own widget and
                    // field, so setting one leaves the other two unchanged.
                    grpGroups2.WidgetStatus = value;
                }, this);
            }
        }
        public BorderStatus GroupStatus3
        {
            get
            {
                AssertNotDisposed();
                return grpGroups3.WidgetStatus;
            }
            set
            {
                AssertNotDisposed();
                if (_groupStatus3 == value)
                    return;
                _groupStatus3 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    if (grpGroups3.WidgetStatus == value)
                        return;
                    grpGroups3.WidgetStatus = value;
                }, this);
            }
        }
    }
}
