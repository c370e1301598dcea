/*
 * Exposes the light status, background level and grace fading settings of a
 * ZentevikActiLumeModeControl, plus the border status and status message for each, as properties
 * backed by combo boxes, a checkbox and decorator fields. Every accessor first calls
 * ThrowIfDisposed. Every setter, and the getters that read widget values, hand their work to
 * Utility.Threading.ExecuteAction with this control. Getters for WidgetStatus and decorator
 * messages read directly on the calling thread.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
        #region | Feature State Methods |

        /// <summary>
        /// The message lives on _graceTimerDecorator rather than on a widget, so the getter reads
        /// the field directly while the setter still goes through ExecuteAction.
        /// </summary>
        public string GraceTimerStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _graceTimerDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => _graceTimerDecorator.StatusMessage = value, this);
            }
        }

        public int LightStatus
        {
            get
            {
                ThrowIfDisposed();
                // The combo box is read inside the delegate so it is touched on the interface thread.
                // The captured local carries the value back, and it stays 0 if the delegate never
                // assigns it.
                int selectedValue = 0;
                // Convert.ToInt32 maps a null SelectedValue, as when nothing is selected, to 0, so
                // an empty selection and an unassigned local both return 0.
                Utility.Threading.ExecuteAction(() => selectedValue = System.Convert.ToInt32(cboLightStatus.SelectedValue), this);
                return selectedValue;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => cboLightStatus.SelectedValue = value, this);
            }
        }

        /// <summary>
        /// WidgetStatus belongs to the combo box itself, separate from the message kept on
        /// _lightStatusDecorator.
        /// </summary>
        public BorderStatus LightStatusStatus
        {
            get
            {
                ThrowIfDisposed();
                return cboLightStatus.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => cboLightStatus.WidgetStatus = value, this);
            }
        }

        public string LightStatusStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _lightStatusDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => _lightStatusDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Follows the same capture pattern as LightStatus, but reads and writes
        /// cboBackgroundLevel.
        /// </summary>
        public int BackgroundLevel
        {
            get
            {
                ThrowIfDisposed();
                int selectedValue = 0;
                Utility.Threading.ExecuteAction(() => selectedValue = System.Convert.ToInt32(cboBackgroundLevel.SelectedValue), this);
                return selectedValue;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => cboBackgroundLevel.SelectedValue = value, this);
            }
        }

        public BorderStatus BackgroundLevelStatus
        {
            get
            {
                ThrowIfDisposed();
                return cboBackgroundLevel.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => cboBackgroundLevel.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Paired with BackgroundLevelStatus: that property sets the combo's border, and this one
        /// sets text on _backgroundLevelDecorator.
        /// </summary>
        public string BackgroundLevelStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _backgroundLevelDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => _backgroundLevelDecorator.StatusMessage = value, this);
            }
        }

        public bool GraceFading
        {
            get
            {
                ThrowIfDisposed();
                // Stays false if the delegate does not assign it, so false is indistinguishable
                // from an unchecked box.
                bool isChecked = false;
                Utility.Threading.ExecuteAction(() => isChecked = chkGraceFading.Checked, this);
                return isChecked;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() => chkGraceFading.Checked = value, this);
            }
        }

        #endregion
    }
}
