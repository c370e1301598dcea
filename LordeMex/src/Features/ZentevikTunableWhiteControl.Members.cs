using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// The members the other pieces of this control call but do not hold: construction, the event
    /// fields, the combo lists and the LED string selection state.
    /// </summary>
    public partial class ZentevikTunableWhiteControl : UserControl
    {
        #region Event Fields

        private EventHandler coolRatedLumenChanged;
        private EventHandler warmRatedLumenChanged;
        private EventHandler lightOutputOverTcRangeChanged;
        private EventHandler coolLedLmChanged;
        private EventHandler warmLedLmChanged;
        private EventHandler coolLedLanralinChanged;
        private EventHandler warmLedLanralinChanged;
        private EventHandler powerOnTcChanged;
        private EventHandler systemFailureTcChanged;
        private EventHandler tcCoolestChanged;
        private EventHandler tcWarmestChanged;
        private EventHandler tcOffsetChanged;

        #endregion Event Fields

        public ZentevikTunableWhiteControl()
        {
            InitializeComponent();

            _decoratorLedStringConfiguration = new ZentevikStatusDecorator(cbsLedStringConfiguration);
            _decoratorCoolRatedCurrent = new ZentevikStatusDecorator(tbCoolRatedCurrent);
            _decoratorWarmRatedCurrent = new ZentevikStatusDecorator(tbWarmRatedCurrent);
            _decoratorCoolX = new ZentevikStatusDecorator(tbCoolX);
            _decoratorWarmX = new ZentevikStatusDecorator(tbWarmX);
            _decoratorCoolY = new ZentevikStatusDecorator(tbCoolY);
            _decoratorWarmY = new ZentevikStatusDecorator(tbWarmY);
            _decoratorCoolTc = new ZentevikStatusDecorator(tbCoolTc);
            _decoratorWarmTc = new ZentevikStatusDecorator(tbWarmTc);
            _decoratorCoolRatedLumen = new ZentevikStatusDecorator(tbCoolRatedLumen);
            _decoratorWarmRatedLumen = new ZentevikStatusDecorator(tbWarmRatedLumen);
            _decoratorLightOutputOverTcRange = new ZentevikStatusDecorator(cbsLightOutputOverTcRange);
            _decoratorCoolLedLm = new ZentevikStatusDecorator(tbCoolLedLm);
            _decoratorWarmLedLm = new ZentevikStatusDecorator(tbWarmLedLm);
            _decoratorCoolLedLanralin = new ZentevikStatusDecorator(slCoolLedLanralin);
            _decoratorWarmLedLanralin = new ZentevikStatusDecorator(slWarmLedLanralin);
            _decoratorPowerOnTc = new ZentevikStatusDecorator(slPowerOnTc);
            _decoratorSystemFailureTc = new ZentevikStatusDecorator(slSystemFailureTc);
            _decoratorTcCoolest = new ZentevikStatusDecorator(slTcCoolest);
            _decoratorTcWarmest = new ZentevikStatusDecorator(slTcWarmest);
            _decoratorTcOffset = new ZentevikStatusDecorator(slTcOffset);

            // A selection made by the user sets which fields can be edited, as the setters do.
            cbsLedStringConfiguration.SelectionChanged += (sender, e) => ManufacturingHueSatComboBox_SelectedIndexChanged(cbsLedStringConfiguration.SelectedIndex);
            cbsLightOutputOverTcRange.SelectionChanged += (sender, e) => ManufacturingStrategyComboBox_SelectedIndexChanged(cbsLightOutputOverTcRange.SelectedIndex);
        }

        /// <summary>
        /// The configuration method combo: keys are the values, strings the entries shown.
        /// </summary>
        private Dictionary<int, string> ConfigurationMethodList
        {
            set { cbsLedStringConfiguration.SetDataSource(value); }
        }

        /// <summary>
        /// The light output over Tc combo: keys are the values, strings the entries shown.
        /// </summary>
        private Dictionary<int, string> LightOutputOverTcRangeList
        {
            set { cbsLightOutputOverTcRange.SetDataSource(value); }
        }

        /// <summary>
        /// After a colour point changes, the Tc sliders keep their limits within the coolest and
        /// warmest Tc.
        /// </summary>
        private void UpdateDerivedValues()
        {
            ApplyTemperatureLimits();
        }

        /// <summary>
        /// Holds one LED string configuration value for the two actions of its setter.
        /// </summary>
        private class LedStringConfigurationState
        {
            public ZentevikTunableWhiteControl Owner;
            public int value;

            internal void SetSelectedIndex()
            {
                Owner.cbsLedStringConfiguration.SelectedIndex = value;
            }

            internal void ApplyLedStringSelection()
            {
                Owner.ManufacturingHueSatComboBox_SelectedIndexChanged(value);
            }
        }
    }
}
