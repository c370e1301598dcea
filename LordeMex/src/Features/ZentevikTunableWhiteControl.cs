/*
 * Declares the state of a partial Windows Forms user control for paired cool and warm LED
 * settings. It holds one status decorator per setting, the table panels, labels, text boxes,
 * sliders, combo boxes and group boxes of its layout, two flags, and public change events. The
 * decorators and the input controls follow the same naming, so each setting can be matched to both
 * its input and its decorator.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikTunableWhiteControl : UserControl
    {
        /// <summary>
        /// There is one decorator per setting, 21 in all. Cool and warm settings come in pairs, and
        /// the rest are single settings. Because they are readonly, they can only be assigned in a
        /// field initializer or a constructor, so the set of decorators is fixed once the control
        /// exists.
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
        private readonly ZentevikStatusDecorator _decoratorPowerOnTc;
        private readonly ZentevikStatusDecorator _decoratorSystemFailureTc;
        private readonly ZentevikStatusDecorator _decoratorTcCoolest;
        private readonly ZentevikStatusDecorator _decoratorTcWarmest;
        private readonly ZentevikStatusDecorator _decoratorTcOffset;

        /// <summary>
        /// Like any bool field, this flag and the next one start as false until code assigns them.
        /// </summary>
        private bool _configuringAllowed;
        private bool _holdEvents;

        /// <summary>
        /// Unlike the decorators, these control fields are not readonly and can be reassigned
        /// anywhere in the class. Each cool text box, slider or group box has a warm counterpart
        /// with the matching name, for example tbCoolX and tbWarmX.
        /// </summary>
        private TableLayoutPanel tlpMain;
        private TableLayoutPanel tlpTop;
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
        private TableLayoutPanel tlpMiddle;
        private ZentevikLabel lblLightLevelConfiguration;
        /// <summary>
        /// Combo-box selections cover choice-type settings, such as the LED string configuration
        /// and the light output over the Tc range, while free values use text boxes and sliders.
        /// </summary>
        private ZentevikComboBoxSelection cbsLightOutputOverTcRange;
        private TableLayoutPanel tlpBottom;
        private ZentevikLabel lblAdditionalColorConfiguration;
        private ZentevikLabel lblPowerOnTc;
        private ZentevikLabel lblSystemFailureTc;
        private ZentevikLabel lblTcCoolest;
        private ZentevikLabel lblTcWarmest;
        private ZentevikLabel lblTcOffset;
        private ZentevikSlider slPowerOnTc;
        private ZentevikSlider slSystemFailureTc;
        private ZentevikSlider slTcCoolest;
        private ZentevikSlider slTcWarmest;
        private ZentevikSlider slTcOffset;
        private ZentevikLabel lblLedStringConfiguration;
        private ZentevikComboBoxSelection cbsLedStringConfiguration;
        private ZentevikGroupBox gbLlcCool;
        private TableLayoutPanel tlpLlcCool;
        private ZentevikLabel lblCoolLedUnit;
        private ZentevikTextBox tbCoolLedLm;
        private ZentevikLabel lblCoolLanralin;
        private ZentevikLabel lblCoolLedLm;
        private ZentevikSlider slCoolLedLanralin;
        private ZentevikGroupBox gbLlcWarm;
        private TableLayoutPanel tlpLlcWarm;
        private ZentevikSlider slWarmLedLanralin;
        private ZentevikLabel lblWarmLedUnit;
        private ZentevikTextBox tbWarmLedLm;
        private ZentevikLabel lblWarmLanralin;
        private ZentevikLabel lblWarmLedLm;
        private ZentevikLabel lblCoolUnit;

        /// <summary>
        /// These are field-like events, so each one is null until a handler subscribes, and any
        /// code that raises them must allow for that. The four events match the first four
        /// decorated settings in declaration order, from the LED string configuration through cool
        /// X.
        /// </summary>
        public event EventHandler ChangedLedStringConfiguration;
        public event EventHandler ChangedCoolRatedCurrent;
        public event EventHandler ChangedWarmRatedCurrent;
        public event EventHandler ChangedCoolX;
    }
}
