/*
 * Declares the state of a partial WinForms UserControl that holds a cool/warm LED configuration
 * panel. It has status decorators, two flags, layout tables, labels, text boxes, combo box
 * selections, sliders, group boxes and change events. Each decorator's name matches one input
 * control: _decoratorCoolX goes with tbCoolX, and _decoratorLightOutputOverTcRange goes with
 * cbsLightOutputOverTcRange.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Languages;

namespace LordeMex.Features
{
    /// <summary>
    /// UserControl for the FlexTune without DALI configuration.
    /// </summary>
    [ComVisible(false)]
    public partial class ZentevikFlexTuneWithoutDALI209 : UserControl
    {
        #region Private Members
        /// <summary>
        /// The decorators are readonly, so each is assigned only during construction and can never
        /// be swapped out later. Most of them come in cool/warm pairs, one for each value entered
        /// per LED.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorLedStringConfiguration;
        private readonly ZentevikStatusDecorator _decoratorCoolRatedCurrent;
        private readonly ZentevikStatusDecorator _decoratorWarmRatedCurrent;
        private readonly ZentevikStatusDecorator _decoratorCoolX;
        private readonly ZentevikStatusDecorator _decoratorWarmX;
        private readonly ZentevikStatusDecorator _decoratorCoolY;
        private readonly ZentevikStatusDecorator _decoratorWarmY;
        private readonly ZentevikStatusDecorator _decoratorCoolTc;
        private readonly ZentevikStatusDecorator _decoratorWarmTc;
        private readonly ZentevikStatusDecorator _decoratorCoolRatedLumen;
        private readonly ZentevikStatusDecorator _decoratorWarmRatedLumen;
        private readonly ZentevikStatusDecorator _decoratorLightOutputOverTcRange;
        private readonly ZentevikStatusDecorator _decoratorCoolLedLm;
        private readonly ZentevikStatusDecorator _decoratorWarmLedLm;
        private readonly ZentevikStatusDecorator _decoratorCoolLedLanralin;
        private readonly ZentevikStatusDecorator _decoratorWarmLedLanralin;
		/// <summary>
		/// The Tc offset has one decorator, not a cool/warm pair, because it is a single value set
		/// with slTcOffset.
		/// </summary>
		private readonly ZentevikStatusDecorator _decoratorTcOffset;

        /// <summary>
        /// Both flags are mutable and start as false, the C# default for fields, until code sets
        /// them.
        /// </summary>
        private bool _configuringAllowed;
        private bool _holdEvents;

        /// <summary>
        /// The control fields are neither readonly nor initialized here, so they stay null until
        /// assigned. Any code that uses them must run after they are created.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TableLayoutPanel tlpTop;
        private ZentevikLabel lblCoolLed;
        private ZentevikLabel lblWarmLed;
        private ZentevikLabel lblX;
        private ZentevikLabel lblY;
        private ZentevikLabel lblTc;
        private ZentevikLabel lblWarmUnit;
        private ZentevikLabel lblRatedLumen;
        private ZentevikLabel lblCoolRatedLumenUnit;
        private ZentevikLabel lblWarmRatedLumenUnit;
        private ZentevikLabel lblCoolAt;
        private ZentevikLabel lblWarmAt;
        private ZentevikTextBox tbCoolRatedCurrent;
        private ZentevikTextBox tbWarmRatedCurrent;
        private ZentevikLabel lblCoolRatedCurrentUnit;
        private ZentevikLabel lblWarmRatedCurrentUnit;
        private ZentevikLabel lblRatedCurrent;
        private ZentevikTextBox tbCoolX;
        private ZentevikTextBox tbWarmX;
        private ZentevikTextBox tbCoolY;
        private ZentevikTextBox tbWarmY;
        private ZentevikTextBox tbCoolTc;
        private ZentevikTextBox tbWarmTc;
        private ZentevikTextBox tbCoolRatedLumen;
        private ZentevikTextBox tbWarmRatedLumen;
        private ZentevikLabel lblConfigurationByTcNote;
        private System.Windows.Forms.TableLayoutPanel tlpMiddle;
        private ZentevikLabel lblLightLevelConfiguration;
        /// <summary>
        /// Of the two combo box selections, one is for the light output over the Tc range and one
        /// is for the LED string configuration. Each has its own decorator.
        /// </summary>
        private ZentevikComboBoxSelection cbsLightOutputOverTcRange;
        private ZentevikLabel lblLedStringConfiguration;
        private ZentevikComboBoxSelection cbsLedStringConfiguration;
        /// <summary>
        /// The cool light-level group has its own table layout holding a lumen text box, a LANRALIN
        /// slider and their labels.
        /// </summary>
        private ZentevikGroupBox gbLlcCool;
        private System.Windows.Forms.TableLayoutPanel tlpLlcCool;
        private ZentevikLabel lblCoolLedUnit;
        private ZentevikTextBox tbCoolLedLm;
        private ZentevikLabel lblCoolLanralin;
        private ZentevikLabel lblCoolLedLm;
        /// <summary>
        /// The cool and warm LANRALIN values and the Tc offset are set with sliders, while lumen,
        /// current, x, y and Tc are entered in text boxes.
        /// </summary>
        private ZentevikSlider slCoolLedLanralin;
        /// <summary>
        /// The warm group mirrors the cool group field for field, so a change to one side usually
        /// needs the same change on the other.
        /// </summary>
        private ZentevikGroupBox gbLlcWarm;
        private System.Windows.Forms.TableLayoutPanel tlpLlcWarm;
        private ZentevikSlider slWarmLedLanralin;
        private ZentevikLabel lblWarmLedUnit;
        private ZentevikTextBox tbWarmLedLm;
        private ZentevikLabel lblWarmLanralin;
        private ZentevikLabel lblWarmLedLm;
        private ZentevikLabel lblCoolUnit;
        /// <summary>
        /// The bottom table holds the additional colour settings, here the Tc offset label and
        /// slider.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpBottom;
        private ZentevikLabel lblAdditionalColorConfiguration;
        private ZentevikLabel lblTcOffset;
        private ZentevikSlider slTcOffset;

        #endregion Private Members

        #region Events

        /// <summary>
        /// These events are plain EventHandler, so they pass no new value. Subscribers must read
        /// the changed value back from the control. Each event is null while nothing is subscribed,
        /// so any code that raises one must check for null first.
        /// </summary>
        public event EventHandler ChangedLedStringConfiguration;
        public event EventHandler ChangedCoolRatedCurrent;
        public event EventHandler ChangedWarmRatedCurrent;
        public event EventHandler ChangedCoolX;
        #endregion Events
    }
}
