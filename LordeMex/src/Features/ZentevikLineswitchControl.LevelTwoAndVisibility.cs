/*
 * Exposes the lineswitch control's level-two slider, its status border and message, the enabled
 * check boxes and several visibility and permission flags as properties. Every accessor first
 * calls CheckDisposed. Setters that change a child control wrap the value in a small updater
 * object whose Owner is this control, then pass its Apply to Threading.ExecuteAction. Flag setters
 * store the value in a private field and pass UpdateControls to the same call, so the layout is
 * rebuilt from those fields. Hiding fade options or level-two values also passes row-height
 * setters after UpdateControls.
 */
namespace LordeMex.Features
{
    using System.ComponentModel;


    using Utility;

    /// <summary>
    /// Provides lineswitch functionality.
    /// </summary>
    public partial class ZentevikLineswitchControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Gets or sets the level two.
        /// </summary>
        public int LevelTwo
        {
            get
            {
                CheckDisposed();
                // The slider itself holds the level; no backing field in this class mirrors it.
                return zentevikSliderLevelTwo.Value;
            }

            set
            {
                // The updater packs the owner and the new value so that Apply can be handed on as
                // a parameterless action.
                var updater = new LevelTwoUpdater();
                updater.Owner = this;
                updater.value = value;
                CheckDisposed();

                // An equal assignment does nothing: setting 5 while the slider already shows 5
                // passes neither Apply nor UpdateControls.
                if (zentevikSliderLevelTwo.Value != updater.value)
                {
                    // Apply is queued ahead of UpdateControls so the display is rebuilt after the
                    // new slider value has been set.
                    Threading.ExecuteAction(updater.Apply, this);
                    Threading.ExecuteAction(UpdateControls, this);
                }
            }
        }

        public BorderStatus LevelTwoStatus
        {
            get
            {
                CheckDisposed();
                // The status lives on the slider's WidgetStatus. The setter below has no change
                // check, so every assignment passes Apply, even with an unchanged status.
                return zentevikSliderLevelTwo.WidgetStatus;
            }

            set
            {
                var updater = new BorderStatusUpdater();
                updater.Owner = this;
                updater.value = value;
                CheckDisposed();
                Threading.ExecuteAction(updater.Apply, this);
            }
        }

        public string LevelTwoStatusMessage
        {
            get
            {
                CheckDisposed();
                // The message is read from _levelTwoDecorator rather than from a field of this
                // class.
                return _levelTwoDecorator.StatusMessage;
            }

            set
            {
                var updater = new LevelTwoMessageUpdater();
                updater.Owner = this;
                updater.value = value;
                CheckDisposed();
                Threading.ExecuteAction(updater.Apply, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether feature enabled.
        /// </summary>
        public bool FeatureEnabled
        {
            get
            {
                CheckDisposed();
                // Like LevelTwoEnabled, this reads a check box's Checked state directly, and its
                // setter passes Apply on every assignment without comparing values.
                return cbEnabled.Checked;
            }

            set
            {
                var updater = new EnabledCheckUpdater();
                updater.Owner = this;
                updater.value = value;
                CheckDisposed();
                Threading.ExecuteAction(updater.Apply, this);
            }
        }

        public bool ShowEnabled
        {
            get
            {
                CheckDisposed();
                return _showEnabled;
            }

            set
            {
                CheckDisposed();

                // Only a change of the flag triggers UpdateControls.
                if (value != _showEnabled)
                {
                    // The field is written before UpdateControls is passed on, so UpdateControls
                    // and the getter both see the new value.
                    _showEnabled = value;
                    Threading.ExecuteAction(UpdateControls, this);
                }
            }
        }

        public bool LevelTwoEnabled
        {
            get
            {
                CheckDisposed();
                return zentevikCheckBoxLevelTwoEnabled.Checked;
            }

            set
            {
                var updater = new LevelTwoEnabledCheckUpdater();
                updater.Owner = this;
                updater.value = value;
                CheckDisposed();
                // There is no comparison with the current check state here, unlike the LevelTwo
                // setter.
                Threading.ExecuteAction(updater.Apply, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show fade options.
        /// </summary>
        public bool ShowFadeOptions
        {
            get
            {
                CheckDisposed();
                return _showFadeOptions;
            }

            set
            {
                CheckDisposed();

                if (value != _showFadeOptions)
                {
                    _showFadeOptions = value;
                    Threading.ExecuteAction(UpdateControls, this);

                    // The row heights are set only when hiding. Showing again relies on
                    // UpdateControls alone.
                    if (!_showFadeOptions)
                    {
                        // These row-height setters are passed after UpdateControls, which keeps
                        // that order for the two calls.
                        Threading.ExecuteAction(SetRowHeight10, this);
                        Threading.ExecuteAction(SetRowHeight1, this);
                    }
                }
            }
        }

        public bool ShowLevelTwoValues
        {
            get
            {
                CheckDisposed();
                return _showLevelTwoValues;
            }

            set
            {
                CheckDisposed();
                if (value != _showLevelTwoValues)
                {
                    _showLevelTwoValues = value;
                    Threading.ExecuteAction(UpdateControls, this);

                    if (!_showLevelTwoValues)
                    {
                        // This follows the ShowFadeOptions pattern: the field changes first, then
                        // UpdateControls, then three row-height setters, but only when hiding.
                        Threading.ExecuteAction(SetRowHeight12, this);
                        Threading.ExecuteAction(SetRowHeight13, this);
                        Threading.ExecuteAction(SetRowHeight14, this);
                    }
                }
            }
        }

        public bool EnablingAllowed
        {
            get
            {
                CheckDisposed();
                return _enablingAllowed;
            }

            set
            {
                CheckDisposed();
                // Only a change triggers UpdateControls, so repeated equal assignments cost
                // nothing.
                if (_enablingAllowed != value)
                {
                    _enablingAllowed = value;
                    Threading.ExecuteAction(UpdateControls, this);
                }
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                CheckDisposed();
                return _configuringAllowed;
            }
            
            set
            {
                CheckDisposed();
                if (_configuringAllowed != value)
                {
                    // This works the same way as EnablingAllowed: the field changes first, then
                    // UpdateControls is passed, and only on a real change.
                    _configuringAllowed = value;
                    Threading.ExecuteAction(UpdateControls, this);
                }
            }
        }

        public bool ShowNote2
        {
            get
            {
                CheckDisposed();
                return _showNote2;
            }

            set
            {
                var updater = new NoteVisibilityUpdater();
                updater.Owner = this;
                updater.value = value;
                CheckDisposed();
                // The comparison is made against the _showNote2 field, not a child control.
                // Because the field is updated before Apply is passed, the getter reports the new
                // value however ExecuteAction schedules Apply.
                if (updater.value != _showNote2)
                {
                    _showNote2 = updater.value;
                    Threading.ExecuteAction(updater.Apply, this);
                }
            }
        }
        
        /// <summary>
        /// Gets the back color.
        /// </summary>
        [Description("Back Color.")]
        [Category("Appearance")]
        public override System.Drawing.Color BackColor
        {
            get
            {
                CheckDisposed();
                // The getter always returns the color scheme's BackgroundColor1. Only get is
                // overridden, so an assignment still reaches the base setter but does not change
                // what is read here.
                return ColorScheme.GeneralColors.BackgroundColor1;
            }
        }
    }
}
