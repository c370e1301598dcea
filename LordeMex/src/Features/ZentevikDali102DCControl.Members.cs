using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// Members of ZentevikDali102DCControl that the other pieces call but none of them holds: the
    /// constructor, the handlers InitializeComponent wires for the scene and group widgets, and the
    /// notifications .PowerOnAndSystemFailureLevel.cs and .Handlers.cs call.
    /// </summary>
    public partial class ZentevikDali102DCControl
    {
        /// <summary>
        /// Builds the widgets, then gives each status decorator the widget whose status it shows.
        /// </summary>
        public ZentevikDali102DCControl()
        {
            InitializeComponent();

            _decoratorPowerOnLevel = new ZentevikStatusDecorator(slPowerOnLevel);
            _decoratorSystemFailureLevel = new ZentevikStatusDecorator(slSystemFailureLevel);
            _decoratorMinLevel = new ZentevikStatusDecorator(slMinLevel);
            _decoratorMaxLevel = new ZentevikStatusDecorator(slMaxLevel);
            _decoratorFadeTime = new ZentevikStatusDecorator(cboFadeTime);
            _decoratorFadeRate = new ZentevikStatusDecorator(cboFadeRate);
            _decoratorExtendedFadeTimeBase = new ZentevikStatusDecorator(cboExtendedFadeTimeBase);
            _decoratorExtendedFadeTimeMultiplier = new ZentevikStatusDecorator(cboExtendedFadeTimeMultiplier);
            _decoratorOperatingMode = new ZentevikStatusDecorator(nudOperatingMode);
            _decoratorShortAddress = new ZentevikStatusDecorator(nudShortAddress);
            _decoratorScenes = new ZentevikStatusDecorator(grpScenes);
            _decoratorGearGroups = new ZentevikStatusDecorator(grpGearGroups);

            _decoratorPowerOnLevel_2 = new ZentevikStatusDecorator(slPowerOnSlider2);
            _decoratorSystemFailureLevel_2 = new ZentevikStatusDecorator(slSystemFailureLevel2);
            _decoratorMinLevel_2 = new ZentevikStatusDecorator(slMinLevel2);
            _decoratorMaxLevel_2 = new ZentevikStatusDecorator(slMaxLevel2);
            _decoratorFadeTime_2 = new ZentevikStatusDecorator(cboFadeTime2);
            _decoratorFadeRate_2 = new ZentevikStatusDecorator(cboFadeRate2);
            _decoratorExtendedFadeTimeBase_2 = new ZentevikStatusDecorator(cboExtendedFadeTimeBase2);
            _decoratorExtendedFadeTimeMultiplier_2 = new ZentevikStatusDecorator(cboExtendedFadeTimeMultiplier2);
            _decoratorOperatingMode_2 = new ZentevikStatusDecorator(nudOperatingMode2);
            _decoratorShortAddress_2 = new ZentevikStatusDecorator(nudShortAddress2);
            _decoratorScenes_2 = new ZentevikStatusDecorator(grpScenes2);
            _decoratorGearGroups_2 = new ZentevikStatusDecorator(grpGroups2);
        }

        // The scene and group handlers name the widget that changed (nudScene3, chkGroup5_2 ...),
        // which is how the view tells the sixteen entries apart.
        private void nudScenes_ValueChanged(object sender, EventArgs e)
        {
            RaiseScenesChanged(new PropertyEventArgs(((Control)sender).Name));
        }

        private void nudScenes2_ValueChanged(object sender, EventArgs e)
        {
            RaiseScenes2Changed(new PropertyEventArgs(((Control)sender).Name));
        }

        private void chkGroups_CheckChangedEvent(object sender, EventArgs e)
        {
            RaiseGearGroupsChanged(new PropertyEventArgs(((Control)sender).Name));
        }

        private void chkGroups2_CheckChangedEvent(object sender, EventArgs e)
        {
            RaiseGearGroups2Changed(new PropertyEventArgs(((Control)sender).Name));
        }

        private void OnSystemFailureLevelChanged()
        {
            RaiseSystemFailureLevelChanged();
        }

        private void OnSystemFailureLevel2Changed()
        {
            RaiseSystemFailureLevel2Changed();
        }

        /// <summary>
        /// Called by the nudOperatingMode2 handler after it has put the mode in range.
        /// </summary>
        private void SetOperatingMode()
        {
            RaiseOperatingMode2Changed();
        }

        private void SetShortAddress()
        {
            RaiseShortAddressChanged();
        }

        private void SetShortAddress2()
        {
            RaiseShortAddress2Changed();
        }

        // A preset check box moves its slider to the preset level, so a toggle is a change of
        // that level.
        private void RaisePowerOnLevelPresetToggledEvent()
        {
            RaisePowerOnLevelChanged();
        }

        private void RaisePowerOnLevel2PresetToggledEvent()
        {
            RaisePowerOnLevel2Changed();
        }

        private void RaiseSystemFailureLevelPresetToggledEvent()
        {
            RaiseSystemFailureLevelChanged();
        }

        private void RaiseSystemFailureLevel2PresetToggledEvent()
        {
            RaiseSystemFailureLevel2Changed();
        }

        // Forms taking the widget's name, called by the sender-based handlers of .Handlers.cs.
        private void RaisePowerOnLevelPresetToggledEvent(PropertyEventArgs e)
        {
            RaisePowerOnLevelChanged();
        }

        private void RaiseSystemFailureLevel2PresetToggledEvent(PropertyEventArgs e)
        {
            RaiseSystemFailureLevel2Changed();
        }

        private void RaiseOperatingModeValueChanged(PropertyEventArgs e)
        {
            RaiseOperatingModeChanged();
        }

        private void RaiseShortAddressValueChanged(PropertyEventArgs e)
        {
            RaiseShortAddressChanged();
        }
    }
}
