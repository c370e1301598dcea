/*
 * Exposes this control's minimum-level status, four minimum-level status messages and
 * operating-mode numbers as properties. Every getter checks that the control is not disposed, then
 * reads the widget itself. Every setter checks disposal and compares the new value with a private
 * cached field. Only when the value has changed does it store the value and pass the widget update
 * to Threading.ExecuteAction with this control. Because the comparison uses the cache and not the
 * widget, setting the same value twice in a row does nothing the second time.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        public BorderStatus MinLevelStatus4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                // The value comes from the slMinLevel4 widget, so it can differ from
                // _minLevelStatus4 until the queued update has run.
                return slMinLevel4.WidgetStatus;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // The value is compared with the cached field, not the widget, so repeating the
                // last value set skips the UI call.
                if (_minLevelStatus4 == value)
                    return;
                _minLevelStatus4 = value;
                // The anonymous method captures this call's value, so the widget receives it even
                // if the cache has changed again before the action runs.
                Threading.ExecuteAction(delegate { slMinLevel4.WidgetStatus = value; }, this);
            }
        }

        public string MinLevelStatusMessage
        {
            get
            {
                VerifyObjectIsNotDisposed();
                // Reads the decorator's current message; the other three message properties follow
                // the same pattern, each with its own decorator and cache.
                return _decoratorMinLevel.StatusMessage;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevelStatusMessage == value)
                    return;
                _minLevelStatusMessage = value;
                Threading.ExecuteAction(delegate { _decoratorMinLevel.StatusMessage = value; }, this);
            }
        }

        public string MinLevelStatusMessage2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return _decoratorMinLevel_2.StatusMessage;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevelStatusMessage2 == value)
                    return;
                _minLevelStatusMessage2 = value;
                Threading.ExecuteAction(delegate { _decoratorMinLevel_2.StatusMessage = value; }, this);
            }
        }

        public string MinLevelStatusMessage3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return _decoratorMinLevel_3.StatusMessage;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevelStatusMessage3 == value)
                    return;
                _minLevelStatusMessage3 = value;
                Threading.ExecuteAction(delegate { _decoratorMinLevel_3.StatusMessage = value; }, this);
            }
        }

        public string MinLevelStatusMessage4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return _decoratorMinLevel_4.StatusMessage;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevelStatusMessage4 == value)
                    return;
                _minLevelStatusMessage4 = value;
                Threading.ExecuteAction(delegate { _decoratorMinLevel_4.StatusMessage = value; }, this);
            }
        }

        public byte OperatingMode
        {
            get
            {
                VerifyObjectIsNotDisposed();
                // NumericUpDown.Value is a decimal; the explicit cast to byte drops any fraction
                // and throws OverflowException outside 0 to 255.
                return (byte)nudOperatingMode.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_operatingMode == value)
                    return;
                _operatingMode = value;
                // A byte widens to decimal without loss, but NumericUpDown rejects a value outside
                // its Minimum and Maximum with ArgumentOutOfRangeException, and _operatingMode has
                // already been updated by then.
                Threading.ExecuteAction(delegate { nudOperatingMode.Value = value; }, this);
            }
        }

        public byte OperatingMode2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)nudOperatingMode2.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_operatingMode2 == value)
                    return;
                _operatingMode2 = value;
                Threading.ExecuteAction(delegate { nudOperatingMode2.Value = value; }, this);
            }
        }

        public byte OperatingMode3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)nudOperatingMode3.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_operatingMode3 == value)
                    return;
                _operatingMode3 = value;
                Threading.ExecuteAction(delegate { nudOperatingMode3.Value = value; }, this);
            }
        }

        public byte OperatingMode4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)nudOperatingMode4.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_operatingMode4 == value)
                    return;
                _operatingMode4 = value;
                Threading.ExecuteAction(delegate { nudOperatingMode4.Value = value; }, this);
            }
        }

        /// <summary>
        /// Only nudOperatingMode's Maximum is read or written here; the spinners behind
        /// OperatingMode2 to OperatingMode4 keep their own limits.
        /// </summary>
        public decimal OperatingModeMax
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return nudOperatingMode.Maximum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_operatingModeMax == value)
                    return;
                _operatingModeMax = value;
                // Setting Maximum below the current Value makes NumericUpDown lower its Value to
                // match, which changes what OperatingMode returns without updating _operatingMode.
                Threading.ExecuteAction(delegate { nudOperatingMode.Maximum = value; }, this);
            }
        }
    }
}
