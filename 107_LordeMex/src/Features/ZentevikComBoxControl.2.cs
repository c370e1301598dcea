using System.Windows.Forms;
using FeatureGenerics.Features;
using Languages;
using Utility;
using Utility.Extensions;

namespace LordeMex.Features
{
    public partial class ZentevikComBoxControl : UserControl
    {
        /// <summary>
        /// Every accessor calls Finished() before touching a widget, so a read never returns a
        /// value the user is still typing and a write never overwrites it.
        /// </summary>
        public int LampTechnology
        {
            get
            {
                Finished();

                return slrLampTechnology.Value;
            }
            set
            {
                Finished();
                // Setters go through Threading.ExecuteAction with this control, so they may be
                // called from any thread; getters read the widgets directly on the calling thread.
                Threading.ExecuteAction(() => slrLampTechnology.Value = value, this);
            }
        }
        /// <summary>
        /// Value is read and written as a plain int; any range limit is left to the slrLuxLumGain
        /// widget.
        /// </summary>
        public int LuxLumGain
        {
            get
            {
                Finished();

                return slrLuxLumGain.Value;
            }
            set
            {
                Finished();
                Threading.ExecuteAction(() => slrLuxLumGain.Value = value, this);
            }
        }
        /// <summary>
        /// Status and message come in pairs per widget; setting a status leaves its message
        /// unchanged, so callers set both.
        /// </summary>
        public BorderStatus InvalbetoLuminairStatus
        {
            get
            {
                Finished();

                return slrInvalbetoLuminair.WidgetStatus;
            }
            set
            {
                Finished();
                Threading.ExecuteAction(() => slrInvalbetoLuminair.WidgetStatus = value, this);
            }
        }
        public string InvalbetoLuminairStatusMessage
        {
            get
            {
                Finished();

                // The message is read from the decorator but written through the widget's
                // WidgetStatusMessage, so a value just set may differ from what this getter
                // returns until the decorator reflects it.
                return _invalbetoLuminairDecorator.StatusMessage;
            }
            set
            {
                Finished();
                Threading.ExecuteAction(() => slrInvalbetoLuminair.WidgetStatusMessage = value, this);
            }
        }
        public BorderStatus SwitchingStatus
        {
            get
            {
                Finished();

                return cboSwitching.WidgetStatus;
            }
            set
            {
                Finished();
                Threading.ExecuteAction(() => cboSwitching.WidgetStatus = value, this);
            }
        }
        public string SwitchingStatusMessage
        {
            get
            {
                Finished();

                return _switchingDecorator.StatusMessage;
            }
            set
            {
                Finished();
                Threading.ExecuteAction(() => cboSwitching.WidgetStatusMessage = value, this);
            }
        }

        public BorderStatus PhotocellOnLevelStatus
        {
            get
            {
                Finished();

                return slrPhotocellOnLevel.WidgetStatus;
            }
            set
            {
                Finished();
                Threading.ExecuteAction(() => slrPhotocellOnLevel.WidgetStatus = value, this);
            }
        }
        public string PhotocellOnLevelStatusMessage
        {
            get
            {
                Finished();

                return _photocellOnLevelDecorator.StatusMessage;
            }
            set
            {
                Finished();
                Threading.ExecuteAction(() => slrPhotocellOnLevel.WidgetStatusMessage = value, this);
            }
        }
        public BorderStatus PhotocellOffLevelStatus
        {
            get
            {
                Finished();

                return slrPhotocellOffLevel.WidgetStatus;
            }
            set
            {
                Finished();
                Threading.ExecuteAction(() => slrPhotocellOffLevel.WidgetStatus = value, this);
            }
        }
        public string PhotocellOffLevelStatusMessage
        {
            get
            {
                Finished();

                return _photocellOffLevelDecorator.StatusMessage;
            }
            set
            {
                Finished();
                Threading.ExecuteAction(() => slrPhotocellOffLevel.WidgetStatusMessage = value, this);
            }
        }
        /// <summary>
        /// Unlike the other widgets, the lamp lifetime exposes a status here but no status message.
        /// </summary>
        public BorderStatus LampLifeTimeStatus
        {
            get
            {
                Finished();

                return slrLampLifeTime.WidgetStatus;
            }
            set
            {
                Finished();
                Threading.ExecuteAction(() => slrLampLifeTime.WidgetStatus = value, this);
            }
        }
    }
}
