/*
 * Holds the fields of a Windows Forms user control built from sliders, check boxes, labels,
 * warning pictures and tooltips, plus five public change events. Each event stores its subscribers
 * in a private delegate field through explicit add and remove accessors, so the rest of the
 * partial class can raise an event by invoking that field.
 */
using System;
using System.Windows.Forms;

using LordeMex;

namespace LordeMex.Features
{
    public partial class ZentevikLineswitchControl : UserControl {
        /// <summary>
        /// Readonly, so each tooltip and decorator below is assigned once during construction and
        /// kept for the control's whole lifetime.
        /// </summary>
        private readonly ToolTip _activeLevelTip;
        private readonly ToolTip _inactiveLevelTip;
        private readonly ZentevikStatusDecorator _highVoltageLevelDecorator;
        private readonly ZentevikStatusDecorator _lowVoltageLevelDecorator;
        private readonly ZentevikStatusDecorator _fadeOnTimeDecorator;
        private readonly ZentevikStatusDecorator _switchOffDelayTimeDecorator;
        private readonly ZentevikStatusDecorator _fadeOffTimeDecorator;
        private readonly ZentevikStatusDecorator _levelTwoDelayDecorator;
        private readonly ZentevikStatusDecorator _levelTwoDecorator;

        /// <summary>
        /// Mutable flags and a level value that hold the control's display and permission state
        /// between calls.
        /// </summary>
        private bool _showEnabled; 
        private bool _showFadeOptions;
        private bool _enablingAllowed;
        private bool _configuringAllowed;
        private bool _showNote2;
        private int _minDimLevel;
        private bool _showLevelTwoValues;

        /// <summary>
        /// Each field starts as null and stays null until a handler is added, so any code that
        /// invokes one must check for null first.
        /// </summary>
        private System.EventHandler voltageLevelsChangedHandler;
        private System.EventHandler featureEnabledChangedHandler;
        private System.EventHandler fadeOnTimeChangedHandler;
        private System.EventHandler switchOffDelayTimeChangedHandler;
        private System.EventHandler fadeOffTimeChangedHandler;
        private System.EventHandler levelTwoEnabledChangedHandler;
        private System.EventHandler levelTwoChangedHandler;
        private System.EventHandler levelTwoChangedHandler2;

        /// <summary>
        /// With `+=`, a second subscription of the same handler is added again, so it runs twice.
        /// `-=` removes the last matching occurrence, does nothing for a handler that was never
        /// added, and sets the field back to null when the last handler goes.
        /// </summary>
        public event System.EventHandler VoltageLevelsChanged {
            add { voltageLevelsChangedHandler += value; }
            remove { voltageLevelsChangedHandler -= value; }
        }

        public event System.EventHandler FeatureEnabledChanged {
            add { featureEnabledChangedHandler += value; }
            remove { featureEnabledChangedHandler -= value; }
        }

        public event System.EventHandler FadeOnTimeChanged {
            add { fadeOnTimeChangedHandler += value; }
            remove { fadeOnTimeChangedHandler -= value; }
        }

        public event System.EventHandler SwitchOffDelayTimeChanged {
            add { switchOffDelayTimeChangedHandler += value; }
            remove { switchOffDelayTimeChangedHandler -= value; }
        }

        public event System.EventHandler FadeOffTimeChanged {
            add { fadeOffTimeChangedHandler += value; }
            remove { fadeOffTimeChangedHandler -= value; }
        }

        /// <summary>
        /// Child controls of the form, laid out inside the table layout panel.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel activeLevelLabel;
        private ZentevikLabel inactiveLevelLabel;
        private System.Windows.Forms.PictureBox warningPictureBox2;
        private System.Windows.Forms.PictureBox warningPictureBox1;
        private ZentevikCheckBox cbEnabled;
        private ZentevikSlider highVoltageLevel;
        private ZentevikSlider lowVoltageLevel;
        private ZentevikLabel lblNote2;
        private ZentevikLabel lblNote1;
        private ZentevikSlider zentevikSliderFadeOnTime;
        private ZentevikLabel zentevikLabelFadeOnTime;
        private ZentevikLabel zentevikLabelSwitchOffDelayTime;
        private ZentevikLabel zentevikLabelFadeOffTime;
        private ZentevikSlider zentevikSliderSwitchOffDelayTime;
        private ZentevikSlider zentevikSliderFadeOffTime;
        private ZentevikLabel zentevikCheckBoxLabelLevelTwoEnabled;
        private ZentevikSlider zentevikSliderLevelTwo;
        private ZentevikSlider zentevikSliderLevelTwoDelay;
        private ZentevikLabel zentevikLabelLevelTwoDelay;
        private ZentevikLabel zentevikLabelLevelTwo;
        private ZentevikCheckBox zentevikCheckBoxLevelTwoEnabled;
    }
}
