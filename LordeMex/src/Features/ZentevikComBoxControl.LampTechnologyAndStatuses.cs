/*
 * Exposes two slider values and several child widgets' border statuses and status messages as
 * properties of this control. Each accessor first calls ThrowIfDisposed. Getters then read the
 * child widget or decorator directly, while setters wrap the assignment in a lambda and pass it,
 * together with this control, to Threading.ExecuteAction. A status and its message are held by
 * different objects, the widget and its decorator, so callers set them separately.
 */
using System.Windows.Forms;
using Languages;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikComBoxControl : UserControl
    {
        /// <summary>
        /// Gets or sets the lamp technology slider's value; the getter returns
        /// slrLampTechnology.Value unchanged.
        /// </summary>
        public int LampTechnology
        {
            get
            {
                // Runs before the slider is touched, so a disposed control fails here instead of
                // reading its child.
                ThrowIfDisposed();

                return slrLampTechnology.Value;
            }
            set
            {
                ThrowIfDisposed();
                // The assignment is not done here but passed as a lambda that captures value; the
                // disposal check above has already run before it is handed over.
                Threading.ExecuteAction(() => slrLampTechnology.Value = value, this);
            }
        }
        public int LuxLumGain
        {
            get
            {
                ThrowIfDisposed();

                return slrLuxLumGain.Value;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => slrLuxLumGain.Value = value, this);
            }
        }
        /// <summary>
        /// The border status is stored on the slider widget itself, while its text message is held
        /// by _invalbetoLuminairDecorator.
        /// </summary>
        public BorderStatus InvalbetoLuminairStatus
        {
            get
            {
                ThrowIfDisposed();

                return slrInvalbetoLuminair.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => slrInvalbetoLuminair.WidgetStatus = value, this);
            }
        }
        public string InvalbetoLuminairStatusMessage
        {
            get
            {
                ThrowIfDisposed();

                return _invalbetoLuminairDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                // Writes only the decorator's text; the border status of slrInvalbetoLuminair is
                // left unchanged.
                Threading.ExecuteAction(() => _invalbetoLuminairDecorator.StatusMessage = value, this);
            }
        }
        /// <summary>
        /// Switching is a combo box rather than a slider, but its status and message keep the same
        /// widget and decorator split.
        /// </summary>
        public BorderStatus SwitchingStatus
        {
            get
            {
                ThrowIfDisposed();

                return cboSwitching.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => cboSwitching.WidgetStatus = value, this);
            }
        }
        public string SwitchingStatusMessage
        {
            get
            {
                ThrowIfDisposed();

                return _switchingDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => _switchingDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// The photocell on and off levels each have their own status, message and decorator, so
        /// setting one pair leaves the other untouched.
        /// </summary>
        public BorderStatus PhotocellOnLevelStatus
        {
            get
            {
                ThrowIfDisposed();

                return slrPhotocellOnLevel.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => slrPhotocellOnLevel.WidgetStatus = value, this);
            }
        }
        public string PhotocellOnLevelStatusMessage
        {
            get
            {
                ThrowIfDisposed();

                return _photocellOnLevelDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => _photocellOnLevelDecorator.StatusMessage = value, this);
            }
        }
        public BorderStatus PhotocellOffLevelStatus
        {
            get
            {
                ThrowIfDisposed();

                return slrPhotocellOffLevel.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => slrPhotocellOffLevel.WidgetStatus = value, this);
            }
        }
        public string PhotocellOffLevelStatusMessage
        {
            get
            {
                ThrowIfDisposed();

                return _photocellOffLevelDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => _photocellOffLevelDecorator.StatusMessage = value, this);
            }
        }
        /// <summary>
        /// Reads and writes the lamp life time slider's border status, with writes going through
        /// ExecuteAction like the other statuses.
        /// </summary>
        public BorderStatus LampLifeTimeStatus
        {
            get
            {
                ThrowIfDisposed();

                return slrLampLifeTime.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => slrLampLifeTime.WidgetStatus = value, this);
            }
        }
    }
}
