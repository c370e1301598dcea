/*
 * Exposes integer properties that read and write the values of a set of labelled sliders and one
 * combobox. Each getter calls ThrowExceptionIfNotOnUiThread and then returns the control's current
 * value. Each setter calls the same guard, then passes a lambda to Threading.ExecuteAction,
 * together with this control, that assigns the value and calls Refresh. Only Switching translates
 * between the number it is given and the combobox position it selects.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// This control displays sliders and comboboxes for
    /// invalbeto luminaire, switching, photocell on level,
    /// photocell off level, lamp life time, dimming interface,
    /// number of drivers, number of lamps, lamp technology, lux / lum gain.
    /// </summary>
    [ComVisible(false)]
    public partial class ZentevikComBoxControl : UserControl
    {
        #region Public Events

        /// <summary>
        /// This event is fired when one or more values are changed by the user.
        /// </summary>
        public event EventHandler ValuesChanged;

        #endregion Public Events

        #region Private Fields

        /// <summary>
        /// There is one decorator per setting named in the summary, ten in all; being readonly,
        /// they can be assigned only in a constructor or a field initializer.
        /// </summary>
        private readonly ZentevikStatusDecorator _invalbetoLuminairDecorator;
        private readonly ZentevikStatusDecorator _switchingDecorator;
        private readonly ZentevikStatusDecorator _photocellOnLevelDecorator;
        private readonly ZentevikStatusDecorator _photocellOffLevelDecorator;
        private readonly ZentevikStatusDecorator _lampLifeTimeDecorator;
        private readonly ZentevikStatusDecorator _dimmingInterfaceDecorator;
        private readonly ZentevikStatusDecorator _numberOfDriversDecorator;
        private readonly ZentevikStatusDecorator _numberOfLampsDecorator;
        private readonly ZentevikStatusDecorator _lampTechnologyDecorator;
        private readonly ZentevikStatusDecorator _luxLumGainDecorator;

        private bool _fireEvents;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Each setting pairs a ZentevikLabel with an input: nine of the inputs are ZentevikSlider,
        /// and Switching alone uses a ZentevikComboBox, which is why only its property maps numbers
        /// to list positions.
        /// </summary>
        private ZentevikLabel lblInvalbetoLuminair;
        private ZentevikSlider slrInvalbetoLuminair;
        private ZentevikLabel lblLuxLumGain;
        private ZentevikLabel lblLampTechnology;
        private ZentevikLabel lblNumberOfLamps;
        private ZentevikLabel lblNumberOfDrivers;
        private ZentevikLabel lblDimmingInterface;
        private ZentevikLabel lblLampLifeTime;
        private ZentevikLabel lblPhotocellOffLevel;
        private ZentevikLabel lblPhotocellOnLevel;
        private ZentevikLabel lblSwitching;
        private ZentevikComboBox cboSwitching;
        private ZentevikSlider slrPhotocellOnLevel;
        private ZentevikSlider slrPhotocellOffLevel;
        private ZentevikSlider slrLuxLumGain;
        private ZentevikSlider slrLampTechnology;
        private ZentevikSlider slrNumberOfLamps;
        private ZentevikSlider slrNumberOfDrivers;
        private ZentevikSlider slrDimmingInterface;
        private ZentevikSlider slrLampLifeTime;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the value selected in InvalbetoLuminair slider.
        /// </summary>
        public int InvalbetoLuminair
        {
            get
            {
                // The guard runs before the read as well as before writes; the slider's Value is
                // returned as-is, with no scaling or conversion.
                ThrowExceptionIfNotOnUiThread();
                return slrInvalbetoLuminair.Value;
            }
            set
            {
                ThrowExceptionIfNotOnUiThread();
                // The assignment and the repaint travel together in one lambda, so they run as a
                // unit. No range check is made here, so any limit on the value depends on the
                // slider's own Value setter.
                Threading.ExecuteAction(() =>
                    {
                        slrInvalbetoLuminair.Value = value;
                        // Control.Refresh invalidates the slider and repaints it at once, so the
                        // new position shows without waiting for the next paint cycle.
                        slrInvalbetoLuminair.Refresh();
                    },
                    this);
            }
        }

        /// <summary>
        /// Gets or sets the value selected in Switching combobox.
        /// </summary>
        public int Switching
        {
            get
            {
                ThrowExceptionIfNotOnUiThread();
                // The value is read through a helper rather than from SelectedIndex, because the
                // codes passed to the setter do not match the list positions one to one.
                return GetSwitchingComboBoxValue();
            }
            set
            {
                ThrowExceptionIfNotOnUiThread();
                Threading.ExecuteAction(() =>
                    {
                        // Codes map to positions as follows: 0 selects index 0 and 2 selects index
                        // 1. Every other value, for example 1, 3 or -1, falls to the default and
                        // selects index 2, so many different codes land on the same entry.
                        switch (value)
                        {
                            case 0:
                                cboSwitching.SelectedIndex = 0;
                                break;

                            case 2:
                                cboSwitching.SelectedIndex = 1;
                                break;

                            default:
                                cboSwitching.SelectedIndex = 2;
                                break;
                        }

                        // This Refresh sits after the switch, so the combobox is repainted once,
                        // whichever branch was taken.
                        cboSwitching.Refresh();
                    },
                    this);
            }
        }

        /// <summary>
        /// Gets or sets the value selected in PhotocellOnLevel slider.
        /// </summary>
        public int PhotocellOnLevel
        {
            get
            {
                ThrowExceptionIfNotOnUiThread();
                return slrPhotocellOnLevel.Value;
            }
            set
            {
                ThrowExceptionIfNotOnUiThread();
                // The setter follows the same pattern as InvalbetoLuminair: the guard first, then
                // the assignment and repaint inside one ExecuteAction lambda.
                Threading.ExecuteAction(() =>
                    {
                        slrPhotocellOnLevel.Value = value;
                        slrPhotocellOnLevel.Refresh();
                    },
                    this);
            }
        }

        /// <summary>
        /// Gets or sets the value selected in PhotocellOffLevel slider.
        /// </summary>
        public int PhotocellOffLevel
        {
            get
            {
                ThrowExceptionIfNotOnUiThread();
                return slrPhotocellOffLevel.Value;
            }
            set
            {
                ThrowExceptionIfNotOnUiThread();
                // The off level is set independently of the on level. Nothing in this property
                // orders the two, so an on level of 40 and an off level of 60 are both accepted as
                // given.
                Threading.ExecuteAction(() =>
                    {
                        slrPhotocellOffLevel.Value = value;
                        slrPhotocellOffLevel.Refresh();
                    },
                    this);
            }
        }

        /// <summary>
        /// Gets or sets the value selected in LampLifeTime slider.
        /// </summary>
        public int LampLifeTime
        {
            get
            {
                ThrowExceptionIfNotOnUiThread();
                return slrLampLifeTime.Value;
            }
            set
            {
                ThrowExceptionIfNotOnUiThread();
                Threading.ExecuteAction(() =>
                    {
                        // The value goes straight to the slider, so its units are whatever the
                        // slider's scale uses; nothing is converted here.
                        slrLampLifeTime.Value = value;
                        slrLampLifeTime.Refresh();
                    },
                    this);
            }
        }

        /// <summary>
        /// Gets or sets the value selected in DimmingInterface slider.
        /// </summary>
        public int DimmingInterface
        {
            get
            {
                ThrowExceptionIfNotOnUiThread();
                return slrDimmingInterface.Value;
            }
            set
            {
                ThrowExceptionIfNotOnUiThread();
                Threading.ExecuteAction(() =>
                    {
                        // The dimming interface is held as a slider position, so callers pass the
                        // slider's integer and not a combobox index.
                        slrDimmingInterface.Value = value;
                        slrDimmingInterface.Refresh();
                    },
                    this);
            }
        }

        /// <summary>
        /// Gets or sets the value selected in NumberOfDrivers slider.
        /// </summary>
        public int NumberOfDrivers
        {
            get
            {
                ThrowExceptionIfNotOnUiThread();
                return slrNumberOfDrivers.Value;
            }
            set
            {
                ThrowExceptionIfNotOnUiThread();
                Threading.ExecuteAction(() =>
                    {
                        // The number of drivers is not tied to the number of lamps in this code;
                        // each slider is written on its own.
                        slrNumberOfDrivers.Value = value;
                        slrNumberOfDrivers.Refresh();
                    },
                    this);
            }
        }

        /// <summary>
        /// Gets or sets the value selected in NumberOfLamps slider.
        /// </summary>
        public int NumberOfLamps
        {
            get
            {
                ThrowExceptionIfNotOnUiThread();
                return slrNumberOfLamps.Value;
            }
            set
            {
                ThrowExceptionIfNotOnUiThread();
                Threading.ExecuteAction(() =>
                    {
                        // As with the other sliders, a caller on the proper thread sets the value
                        // and repaints the slider in one ExecuteAction call.
                        slrNumberOfLamps.Value = value;
                        slrNumberOfLamps.Refresh();
                    },
                    this);
            }
        }

        #endregion Public Properties
    }
}
