/*
 * Exposes the fourth max-level status message and the value, maximum and minimum of the four
 * min-level sliders as public properties. Each getter checks that the control is not disposed and
 * then reads directly from the child control. Each setter checks disposal, stores the value in a
 * private backing field, returns early if it equals that field, and passes the assignment to
 * Utility.Threading.ExecuteAction along with the control itself. The backing field therefore holds
 * the last value set through the property, which may not be what the child control currently
 * shows.
 */
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        public string MaxLevelStatusMessage4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                // Reads the decorator rather than _maxLevelStatusMessage4, so the result is
                // whatever the decorator currently holds.
                return _decoratorMaxLevel_4.StatusMessage;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // Compares against the last value set here, not the decorator's current text, so
                // setting the same value again does nothing even if the decorator was changed
                // elsewhere.
                if (_maxLevelStatusMessage4 == value)
                    return;
                _maxLevelStatusMessage4 = value;
                // The lambda reads the backing field when it runs, not when it is created, so if a
                // second set happens first, the later value is the one applied.
                Utility.Threading.ExecuteAction(() =>
                    _decoratorMaxLevel_4.StatusMessage = _maxLevelStatusMessage4, this);
            }
        }

        public int MinLevel
        {
            get
            {
                VerifyObjectIsNotDisposed();
                // Returns the slider's live position, which can differ from _minLevel after the
                // user moves the slider.
                return slMinLevel.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // For example, setting 5, then the slider moving to 7, then setting 5 again skips
                // the second set, and the slider stays at 7.
                if (_minLevel == value)
                    return;
                _minLevel = value;
                Utility.Threading.ExecuteAction(() => slMinLevel.Value = _minLevel, this);
            }
        }

        public int MinLevel2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMinLevel2.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevel2 == value)
                    return;
                _minLevel2 = value;
                // Same pattern as MinLevel, applied to slMinLevel2; the third and fourth sliders
                // follow it as well.
                Utility.Threading.ExecuteAction(() => slMinLevel2.Value = _minLevel2, this);
            }
        }

        public int MinLevel3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMinLevel3.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevel3 == value)
                    return;
                _minLevel3 = value;
                Utility.Threading.ExecuteAction(() => slMinLevel3.Value = _minLevel3, this);
            }
        }

        public int MinLevel4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMinLevel4.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevel4 == value)
                    return;
                _minLevel4 = value;
                Utility.Threading.ExecuteAction(() => slMinLevel4.Value = _minLevel4, this);
            }
        }

        public int MinLevelMax
        {
            get
            {
                VerifyObjectIsNotDisposed();
                // Only slMinLevel's Maximum is read and written here; slMinLevel2 to slMinLevel4
                // each have their own MinLevelMax property.
                return slMinLevel.Maximum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevelMax == value)
                    return;
                _minLevelMax = value;
                Utility.Threading.ExecuteAction(() => slMinLevel.Maximum = _minLevelMax, this);
            }
        }

        public int MinLevelMax2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMinLevel2.Maximum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevelMax2 == value)
                    return;
                _minLevelMax2 = value;
                Utility.Threading.ExecuteAction(() => slMinLevel2.Maximum = _minLevelMax2, this);
            }
        }

        public int MinLevelMax3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMinLevel3.Maximum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevelMax3 == value)
                    return;
                _minLevelMax3 = value;
                Utility.Threading.ExecuteAction(() => slMinLevel3.Maximum = _minLevelMax3, this);
            }
        }

        public int MinLevelMax4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMinLevel4.Maximum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevelMax4 == value)
                    return;
                _minLevelMax4 = value;
                Utility.Threading.ExecuteAction(() => slMinLevel4.Maximum = _minLevelMax4, this);
            }
        }

        public int MinLevelMin
        {
            get
            {
                VerifyObjectIsNotDisposed();
                // Reads and sets only slMinLevel's Minimum, and no property here changes the
                // Minimum of the other three sliders.
                return slMinLevel.Minimum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevelMin == value)
                    return;
                _minLevelMin = value;
                Utility.Threading.ExecuteAction(() => slMinLevel.Minimum = _minLevelMin, this);
            }
        }
    }
}
