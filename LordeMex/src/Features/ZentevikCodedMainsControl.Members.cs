using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// The members the other pieces of this control call but do not hold: construction, the
    /// event fields behind ChangedFallbackDetectionTime, ChangedPowerOnLevel and ChangedScenes,
    /// the slider handlers, the override note and the enabling of the inputs.
    /// </summary>
    public partial class ZentevikCodedMainsControl : UserControl
    {
        private EventHandler configuringAllowedChanged;
        private EventHandler fadeTimeChanged;
        private EventHandler<PropertyEventArgs> propertyChanged;

        public ZentevikCodedMainsControl()
        {
            // Rights are granted until the host says otherwise, as in the other feature controls.
            _enablingAllowed = true;
            _configuringAllowed = true;

            InitializeComponent();

            _decoratorOverride = new ZentevikStatusDecorator(overrideCheckBox);
            _decoratorFadeTime = new ZentevikStatusDecorator(cboFadeTime);
            _decoratorFastFadeTime = new ZentevikStatusDecorator(cboFastFadeTime);
            _decoratorFallbackDetectionTime = new ZentevikStatusDecorator(slFallbackDetectionTime);
            _decoratorPowerOnLevel = new ZentevikStatusDecorator(slPowerOnLevel);
            _decoratorScenes = new ZentevikStatusDecorator(grpScenes);
        }

        public bool ShowFastFadeTime
        {
            get
            {
                EnsureNotDisposed();
                return cboFastFadeTime.Visible;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() =>
                {
                    lblFastFadeTime.Visible = value;
                    cboFastFadeTime.Visible = value;
                }, this);
            }
        }

        private void sl_ValueChanged_DetectionTime(object sender, EventArgs e)
        {
            RaiseConfiguringAllowedChanged();
        }

        private void sl_ValueChanged_PowerOnLevel(object sender, EventArgs e)
        {
            RaiseFadeTimeChanged();
        }

        /// <summary>
        /// The override check box shows when the device has an override; when the interface
        /// selection handles the override, the note beside it shows too.
        /// </summary>
        private void SetOverride()
        {
            Threading.ExecuteAction(() =>
            {
                overrideCheckBox.Visible = _showOverride;
                pictureBoxOverrideNote.Visible = _showOverride && _overrideHandledByInterfaceSelection;
                lblOverrideNote.Visible = _showOverride && _overrideHandledByInterfaceSelection;
                UpdateControlStates();
            }, this);
        }

        /// <summary>
        /// The enable box follows ShowEnabled and EnablingAllowed; the settings can be edited while
        /// configuring is allowed, and the override only while the interface selection does not
        /// handle it.
        /// </summary>
        private void UpdateControlStates()
        {
            enabledCheckBox.Visible = _showEnabled;
            enabledCheckBox.Enabled = _enablingAllowed;
            overrideCheckBox.Enabled = _configuringAllowed && !_overrideHandledByInterfaceSelection;
            foreach (Control control in new Control[] { cboFadeTime, cboFastFadeTime, slFallbackDetectionTime, slPowerOnLevel, grpScenes })
            {
                control.Enabled = _configuringAllowed;
            }
        }
    }
}
