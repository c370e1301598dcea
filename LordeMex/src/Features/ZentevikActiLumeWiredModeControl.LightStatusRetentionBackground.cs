/*
 * Exposes the wired-mode control's grace-fading, retention-time, light-status and background-level
 * settings as properties. Every accessor calls EnsureNotDisposed first. Each setter, and the
 * getters that read a combo box's selected value, routes the control access through
 * Utility.Threading.ExecuteAction with this control. The status and message getters read the
 * widget or decorator directly. BackgroundLevel is backed by a field, and only its setter touches
 * the control.
 */
using System.ComponentModel.Design;
using System.Resources;
using System.Windows.Forms;
using Hashtable = System.Collections.Hashtable;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// Status getters read chkGraceFading directly, while the setter passes the assignment
        /// through ExecuteAction, so reads and writes take different paths.
        /// </summary>
        public BorderStatus GraceFadingStatus
        {
            get
            {
                EnsureNotDisposed();
                return chkGraceFading.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => chkGraceFading.WidgetStatus = value, this);
            }
        }
        /// <summary>
        /// The message is held by a decorator object rather than the checkbox itself, so it is read
        /// from and written to _graceFadingDecorator.
        /// </summary>
        public string GraceFadingStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _graceFadingDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => _graceFadingDecorator.StatusMessage = value, this);
            }
        }
        public int RetentionTime
        {
            get
            {
                // The lambda assigns this captured local, and that is what gets returned. It stays
                // 0 unless the lambda sets it.
                int value = 0;
                EnsureNotDisposed();
                // With no item selected, SelectedIndex is -1, so the property yields 0 instead of
                // calling GetComboBoxValue.
                Utility.Threading.ExecuteAction(() => value = cboRetentionTime.SelectedIndex < 0 ? 0 : GetComboBoxValue(cboRetentionTime), this);
                return value;
            }
            set
            {
                EnsureNotDisposed();
                // SetComboBoxValue decides which item value selects; this property only marshals
                // the call.
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboRetentionTime, value), this);
            }
        }
        public BorderStatus RetentionTimeStatus
        {
            get
            {
                EnsureNotDisposed();
                return cboRetentionTime.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => cboRetentionTime.WidgetStatus = value, this);
            }
        }
        public string RetentionTimeStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _retentionTimeDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => _retentionTimeDecorator.StatusMessage = value, this);
            }
        }
        public int LightStatus
        {
            get
            {
                int value = 0;
                EnsureNotDisposed();
                // Same rule as RetentionTime: SelectedIndex -1 gives 0, otherwise
                // GetComboBoxValue(cboLightStatus) is returned.
                Utility.Threading.ExecuteAction(() => value = cboLightStatus.SelectedIndex < 0 ? 0 : GetComboBoxValue(cboLightStatus), this);
                return value;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboLightStatus, value), this);
            }
        }
        public BorderStatus LightStatusStatus
        {
            get
            {
                EnsureNotDisposed();
                return cboLightStatus.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => cboLightStatus.WidgetStatus = value, this);
            }
        }
        public string LightStatusStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _lightStatusDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => _lightStatusDecorator.StatusMessage = value, this);
            }
        }
        public int BackgroundLevel
        {
            get 
            {
                EnsureNotDisposed();
                // Returns the stored field, not a value read back from the control's colour.
                return _backgroundLevel;
            }
            set
            {
                EnsureNotDisposed();
                // Skipping equal values means setting 3 twice runs LevelToBackColor only once.
                if (_backgroundLevel == value)
                    return;

                // The field is updated on the calling thread before the colour change is handed to
                // ExecuteAction, so the getter already sees the new level.
                _backgroundLevel = value;

                // Ensure we don't call Control Base methods on the wrong thread.
                Utility.Threading.ExecuteAction(() => LevelToBackColor(value), this);
            }
        }
    }
}
