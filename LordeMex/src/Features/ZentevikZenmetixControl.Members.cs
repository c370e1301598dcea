using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// What the other pieces of this control call but no file held: the event fields behind
    /// PolarityChanged to EnableOutputOffChanged, the attaching of the handlers, the enabling of the
    /// inputs and the polarity state the radio buttons read.
    /// </summary>
    public partial class ZentevikZenmetixControl : UserControl
    {
        private EventHandler polarityChanged;
        private EventHandler fadeOnTimeChanged;
        private EventHandler holdOffDelayChanged;
        private EventHandler fadeOffTimeChanged;
        private EventHandler switchOffDelayChanged;
        private EventHandler enableOutputOffChanged;

        /// <summary>
        /// The logical polarity flags SetActive...FromLevel read; no file sets them, so they stay 0.
        /// </summary>
        private int logical;

        /// <summary>
        /// Each input reports to the handler ZentevikZenmetixControl.MethodsAndHandlers.cs holds for it.
        /// </summary>
        private void AttachEventHandlers()
        {
            modeComboBox.SelectedIndexChanged += HandleModeDecoratorChanged;
            activeDimLevelSlider.ValueChangedEvent += HandleActiveDimLevelChanged;
            inactiveDimLevelSlider.ValueChangedEvent += HandleInactiveDimLevelChanged;
            activeWhenHighLevelPresentRadioButton.CheckChangedEvent += HandlePolarityChanged;
            activeWhenLowLevelPresentRadioButton.CheckChangedEvent += HandlePolarityChanged;
            fadeOnTimeSlider.ValueChangedEvent += HandleFadeOnTimeChanged;
            holdOffDelaySlider.ValueChangedEvent += HandleHoldOffDelayChanged;
            fadeOffTimeSlider.ValueChangedEvent += HandleFadeOffTimeChanged;
            switchOffDelaySlider.ValueChangedEvent += HandleSwitchOffDelayChanged;
            enableOutputOffCheckBox.CheckChangedEvent += HandleEnableOutputOffChanged;
            enabledCheckBox.CheckChangedEvent += HandleSelectionChanged;
        }

        /// <summary>
        /// The enable box follows EnablingAllowed; every setting follows ConfiguringAllowed.
        /// </summary>
        private void UpdateControlsEnabled()
        {
            enabledCheckBox.Enabled = _enablingAllowed;
            foreach (Control control in new Control[] { modeComboBox, activeDimLevelSlider, inactiveDimLevelSlider, polarityGroupBox, fadeOnTimeSlider, holdOffDelaySlider, fadeOffTimeSlider, switchOffDelaySlider, enableOutputOffCheckBox })
            {
                control.Enabled = _configuringAllowed;
            }
        }
    }

    /// <summary>
    /// The logical polarity flag ZentevikZenmetixControl tests. No file gives its value; it is the
    /// minimum, 0.
    /// </summary>
    internal static class LogicalType
    {
        internal const int ACTIVE_DIM_HIGH = 0;
    }
}
