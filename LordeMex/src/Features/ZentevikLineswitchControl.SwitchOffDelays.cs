using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    ///     Verwaltung einstellbarer Verzögerungszeiten beim Ausschalten einer Leuchtenreihe
    /// </summary>
    public partial class ZentevikLineswitchControl : UserControl
    {
        #region Eigenschaften

        /// <summary>
        ///     Gibt die Wartezeit eines Aus-Befehls an.
        /// </summary>
        public int SwitchOffDelayTime
        {
            get
            {
                // Every accessor checks disposal first, before any slider is read or any update is
                // queued.
                CheckDisposed();

                return zentevikSliderSwitchOffDelayTime.Value;
            }
            set
            {
                CheckDisposed();

                // Only a real change reaches the slider and raises the change notice. Assigning
                // the current value does nothing, so listeners are not called for it.
                if (value != zentevikSliderSwitchOffDelayTime.Value)
                {
                    Threading.ExecuteAction(() => zentevikSliderSwitchOffDelayTime.Value = value, this);
                    // The notice is queued through the same helper right after the slider update,
                    // so listeners are told once the new value has been handed to the slider.
                    Threading.ExecuteAction(new Action(InvokeSwitchOffTimeValueChanged), this);
                }
            }
        }

        /// <summary>
        ///     Gibt die kleinstmögliche Wartezeit des Ausschaltens an
        /// </summary>
        public int MinSwitchOffDelayTime
        {
            get
            {
                CheckDisposed();

                return zentevikSliderSwitchOffDelayTime.Minimum;
            }
            set
            {
                CheckDisposed();

                // Limits go straight to the slider with no change check and raise no change
                // notice.
                Threading.ExecuteAction(() => zentevikSliderSwitchOffDelayTime.Minimum = value, this);
            }
        }

        /// <summary>
        ///     Gibt die größtmögliche Wartezeit des Ausschaltens an
        /// </summary>
        public int MaxSwitchOffDelayTime
        {
            get
            {
                CheckDisposed();

                return zentevikSliderSwitchOffDelayTime.Maximum;
            }
            set
            {
                CheckDisposed();

                Threading.ExecuteAction(() => zentevikSliderSwitchOffDelayTime.Maximum = value, this);
            }
        }

        /// <summary>
        ///     Gibt den Gültigkeitszustand der Verzögerung des Ausschaltens an.
        /// </summary>
        public BorderStatus SwitchOffDelayTimeStatus
        {
            get
            {
                CheckDisposed();

                return zentevikSliderSwitchOffDelayTime.WidgetStatus;
            }
            set
            {
                CheckDisposed();

                // The status is forwarded on every assignment, even when it is unchanged.
                Threading.ExecuteAction(() => zentevikSliderSwitchOffDelayTime.WidgetStatus = value, this);
            }
        }

        /// <summary>
        ///     Gibt die Statusmeldung einer ungültigen Eingabe der Verzögerung des Ausschaltens an.
        /// </summary>
        public string SwitchOffDelayTimeStatusMessage
        {
            get
            {
                CheckDisposed();

                return _switchOffDelayTimeDecorator.StatusMessage;
            }
            set
            {
                CheckDisposed();

                // The message is kept on the decorator rather than on the slider, which holds only
                // the status itself.
                Threading.ExecuteAction(() => _switchOffDelayTimeDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        ///     Gibt die Wartezeit der Stufe zwei an.
        /// </summary>
        public int LevelTwoSwitchOffDelayTime
        {
            get
            {
                CheckDisposed();

                return zentevikSliderLevelTwoDelay.Value;
            }
            set
            {
                CheckDisposed();

                // Same rule as the switch-off delay: an unchanged value neither updates the slider
                // nor notifies.
                if (value != zentevikSliderLevelTwoDelay.Value)
                {
                    Threading.ExecuteAction(() => zentevikSliderLevelTwoDelay.Value = value, this);
                    Threading.ExecuteAction(new Action(InvokeLevelTwoDelayValueChanged), this);
                }
            }
        }

        /// <summary>
        ///     Gibt die kleinstmögliche Wartezeit der Stufe zwei an
        /// </summary>
        public int MinSecondSwitchOffDelayTime
        {
            get
            {
                CheckDisposed();

                return zentevikSliderLevelTwoDelay.Minimum;
            }
            set
            {
                CheckDisposed();

                // Despite the "Second" naming, these limits belong to the same slider as
                // LevelTwoSwitchOffDelayTime.
                Threading.ExecuteAction(() => zentevikSliderLevelTwoDelay.Minimum = value, this);
            }
        }

        /// <summary>
        ///     Gibt die größtmögliche Wartezeit der Stufe zwei an
        /// </summary>
        public int MaxSecondSwitchOffDelayTime
        {
            get
            {
                CheckDisposed();

                return zentevikSliderLevelTwoDelay.Maximum;
            }
            set
            {
                CheckDisposed();

                Threading.ExecuteAction(() => zentevikSliderLevelTwoDelay.Maximum = value, this);
            }
        }

        /// <summary>
        ///     Gibt den Gültigkeitszustand der Wartezeit der Stufe zwei an.
        /// </summary>
        public BorderStatus SwitchOffSecondDelayTimeStatus
        {
            get
            {
                CheckDisposed();

                return zentevikSliderLevelTwoDelay.WidgetStatus;
            }
            set
            {
                CheckDisposed();

                Threading.ExecuteAction(() => zentevikSliderLevelTwoDelay.WidgetStatus = value, this);
            }
        }

        /// <summary>
        ///     Gibt die Statusmeldung einer ungültigen Eingabe der Wartezeit der Stufe zwei an.
        /// </summary>
        public string SwitchOffSecondDelayTimeStatusMessage
        {
            get
            {
                CheckDisposed();

                return _levelTwoDelayDecorator.StatusMessage;
            }
            set
            {
                CheckDisposed();

                Threading.ExecuteAction(() => _levelTwoDelayDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        ///     Gibt die Ausblendzeit an.
        /// </summary>
        public int FadeOffTime
        {
            get
            {
                CheckDisposed();

                return zentevikSliderFadeOffTime.Value;
            }
            set
            {
                CheckDisposed();

                // Same rule for the fade time: only a different value reaches the slider and the
                // notification.
                if (value != zentevikSliderFadeOffTime.Value)
                {
                    Threading.ExecuteAction(() => zentevikSliderFadeOffTime.Value = value, this);
                    Threading.ExecuteAction(new Action(InvokeFadeOffTimeValueChanged), this);
                }
            }
        }

        #endregion Eigenschaften
    }
}
