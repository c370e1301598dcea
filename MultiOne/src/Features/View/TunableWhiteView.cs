/*
 * Shows the tunable-white parameters of a view model in a WinForms view and writes the user's
 * edits back into that view model. FeatureVersion chooses between two controls: version 1 gets a
 * control that also has power-on, system-failure, coolest and warmest Tc fields, and any other
 * version gets a control without them. The constructor creates the chosen control and subscribes
 * the change handlers, then fills its selection lists, pushes every value into it and applies the
 * edit privilege. PutValuesInView refreshes the control from the view model with the control's
 * events suspended. Each ControlOnChanged handler reads one field back, parses or casts it, and
 * assigns it to the matching view-model parameter. Every method tests FeatureVersion again instead
 * of remembering which control was built, so that value has to stay the same for the whole life of
 * the view.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using FeatureTunableWhite;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// A form view bound to one view model. It owns exactly one of the two controls below, chosen
    /// by FeatureVersion when AddControls runs.
    /// </summary>
    internal class TunableWhiteView : ViewBase
    {
        /// <summary>
        /// Source and destination of every value: the Update methods read its parameters (Value,
        /// Status, StatusMessage, Min, Max), and the handlers assign Value.
        /// </summary>
        private readonly FeatureTunableWhite.TunableWhiteViewModel _viewModel;
        /// <summary>
        /// Used only in InitializePrivileges, to decide whether the control allows configuration to
        /// be changed.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;
        /// <summary>
        /// Created in AddControls only when FeatureVersion is not 1, and null otherwise. It has no
        /// power-on, system-failure, coolest or warmest Tc fields.
        /// </summary>
        private ZentevikFlexTuneWithoutDALI209 _controlwithoutDALI209;
        /// <summary>
        /// Created in AddControls only when FeatureVersion is 1, and null otherwise. This is the
        /// only control that gets the four extra Tc fields and their limits.
        /// </summary>
        private ZentevikTunableWhiteControl _control;

        /// <summary>
        /// The order is required. InitializeComponent sets the view's font scaling and AutoScroll
        /// before AddControls adds the child control, and AddControls then does the rest of the
        /// setup, including the first fill of values.
        /// </summary>
        internal TunableWhiteView(TunableWhiteViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();

            AddControls();
        }

        /// <summary>
        /// Detaches the same handlers that AddControls attached, from whichever control exists for
        /// the current FeatureVersion. If that control was never created, both branches are skipped
        /// and the method still returns true.
        /// </summary>
        protected override bool DisposeControls()
        {
            // The version-1 branch also detaches the power-on, system-failure, coolest and warmest
            // Tc handlers, because only this control had them attached.
            if (_viewModel.FeatureVersion == 1 && _control != null)
            {
                _control.ChangedLedStringConfiguration -= ControlOnChangedLedStringConfiguration;
                _control.ChangedCoolRatedCurrent -= ControlOnChangedCoolRatedCurrent;
                _control.ChangedWarmRatedCurrent -= ControlOnChangedWarmRatedCurrent;
                _control.ChangedCoolX -= ControlOnChangedCoolX;
                _control.ChangedWarmX -= ControlOnChangedWarmX;
                _control.ChangedCoolY -= ControlOnChangedCoolY;
                _control.ChangedWarmY -= ControlOnChangedWarmY;
                _control.ChangedCoolTc -= ControlOnChangedCoolTc;
                _control.ChangedWarmTc -= ControlOnChangedWarmTc;
                _control.ChangedCoolRatedLumen -= ControlOnChangedCoolRatedLumen;
                _control.ChangedWarmRatedLumen -= ControlOnChangedWarmRatedLumen;
                _control.ChangedLightOutputOverTcRange -= ControlOnChangedLightOutputOverTcRange;
                _control.ChangedCoolLedLm -= ControlOnChangedCoolLedLm;
                _control.ChangedWarmLedLm -= ControlOnChangedWarmLedLm;
                _control.ChangedCoolLedLanralin -= ControlOnChangedCoolLedLanralin;
                _control.ChangedWarmLedLanralin -= ControlOnChangedWarmLedLanralin;
                _control.ChangedPowerOnTc -= ControlOnChangedPowerOnTc;
                _control.ChangedSystemFailureTc -= ControlOnChangedSystemFailureTc;
                _control.ChangedTcCoolest -= ControlOnChangedTcCoolest;
                _control.ChangedTcWarmest -= ControlOnChangedTcWarmest;
                _control.ChangedTcOffset -= ControlOnChangedTcOffset;
            }
            else if(_viewModel.FeatureVersion!=1 && _controlwithoutDALI209 != null)
            {
                _controlwithoutDALI209.ChangedLedStringConfiguration -= ControlOnChangedLedStringConfiguration;
                _controlwithoutDALI209.ChangedCoolRatedCurrent -= ControlOnChangedCoolRatedCurrent;
                _controlwithoutDALI209.ChangedWarmRatedCurrent -= ControlOnChangedWarmRatedCurrent;
                _controlwithoutDALI209.ChangedCoolX -= ControlOnChangedCoolX;
                _controlwithoutDALI209.ChangedWarmX -= ControlOnChangedWarmX;
                _controlwithoutDALI209.ChangedCoolY -= ControlOnChangedCoolY;
                _controlwithoutDALI209.ChangedWarmY -= ControlOnChangedWarmY;
                _controlwithoutDALI209.ChangedCoolTc -= ControlOnChangedCoolTc;
                _controlwithoutDALI209.ChangedWarmTc -= ControlOnChangedWarmTc;
                _controlwithoutDALI209.ChangedCoolRatedLumen -= ControlOnChangedCoolRatedLumen;
                _controlwithoutDALI209.ChangedWarmRatedLumen -= ControlOnChangedWarmRatedLumen;
                _controlwithoutDALI209.ChangedLightOutputOverTcRange -= ControlOnChangedLightOutputOverTcRange;
                _controlwithoutDALI209.ChangedCoolLedLm -= ControlOnChangedCoolLedLm;
                _controlwithoutDALI209.ChangedWarmLedLm -= ControlOnChangedWarmLedLm;
                _controlwithoutDALI209.ChangedCoolLedLanralin -= ControlOnChangedCoolLedLanralin;
                _controlwithoutDALI209.ChangedWarmLedLanralin -= ControlOnChangedWarmLedLanralin;
                _controlwithoutDALI209.ChangedTcOffset -= ControlOnChangedTcOffset;
            }
            
            // Returns true unconditionally. No branch reports a failure.
            return true;
        }

        /// <summary>
        /// Refreshes every field of the active control from the view model. If the control for the
        /// current version was never created, the method returns before suspending anything, so a
        /// later ResumeEvents is never left without its matching SuspendEvents.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (_control == null)
                    return;

                // The control's events are suspended before any field is written and resumed at
                // the end, so the refresh happens between SuspendEvents and ResumeEvents.
                _control.SuspendEvents();
            }
           else
            {
                if(_controlwithoutDALI209 == null)
                    return;

                _controlwithoutDALI209.SuspendEvents();
            }


            // The order below matters. The rated-current and rated-lumen updates refresh the LANRALIN
            // min/max before UpdateCoolLedLanralin and UpdateWarmLedLanralin set the values. The Tc updates
            // refresh the power-on, system-failure, coolest and warmest limits before those values
            // are written further down.
            UpdateLedStringConfiguration();
            UpdateCoolRatedCurrent();
            UpdateWarmRatedCurrent();
            UpdateCoolX();
            UpdateWarmX();
            UpdateCoolY();
            UpdateWarmY();
            UpdateCoolTc();
            UpdateWarmTc();
            UpdateCoolRatedLumen();
            UpdateWarmRatedLumen();
            UpdateLightOutputOverTcRange();
            UpdateCoolLedLm();
            UpdateWarmLedLm();
            UpdateCoolLedLanralin();
            UpdateWarmLedLanralin();
            // UpdateTcCoolest, UpdateTcWarmest, UpdatePowerOnTc and UpdateSystemFailureTc each
            // check FeatureVersion again themselves, so this outer test only skips the calls.
            if (_viewModel.FeatureVersion == 1)
            {
                UpdateTcCoolest();
                UpdateTcWarmest();
                UpdatePowerOnTc();
                UpdateSystemFailureTc();
            }
           
            // TcOffset is refreshed for both controls, after all other values.
            UpdateTcOffset();

            // Resumes the control that was suspended at the top. Both choices use the same
            // FeatureVersion test, so exactly one control is suspended and then resumed.
            if (_viewModel.FeatureVersion == 1)
            {
                _control.ResumeEvents();
            }
            else
            {
                _controlwithoutDALI209.ResumeEvents();
            }
            
        }

        /// <summary>
        /// Builds the control for the current FeatureVersion, subscribes its handlers, adds it to
        /// Controls and then runs the first fill. Handlers are attached before the control is
        /// added, and Init, PutValuesInView and InitializePrivileges run in that order.
        /// </summary>
        private void AddControls()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                // If the field already holds a control that is in Controls, the method returns at
                // once, so no second control or duplicate handlers are added. It also skips Init,
                // the value fill and the privileges.
                if (Controls.Contains(_control))
                    return;

                // Docked to the top, so with AutoScroll set in InitializeComponent the view can
                // scroll when the control is taller than the view.
                _control = new ZentevikTunableWhiteControl
                {
                    Dock = DockStyle.Top
                };

                // Every field on this control gets a handler, including the four version-1-only Tc
                // fields. DisposeControls removes these same handlers.
                _control.ChangedLedStringConfiguration += ControlOnChangedLedStringConfiguration;
                _control.ChangedCoolRatedCurrent += ControlOnChangedCoolRatedCurrent;
                _control.ChangedWarmRatedCurrent += ControlOnChangedWarmRatedCurrent;
                _control.ChangedCoolX += ControlOnChangedCoolX;
                _control.ChangedWarmX += ControlOnChangedWarmX;
                _control.ChangedCoolY += ControlOnChangedCoolY;
                _control.ChangedWarmY += ControlOnChangedWarmY;
                _control.ChangedCoolTc += ControlOnChangedCoolTc;
                _control.ChangedWarmTc += ControlOnChangedWarmTc;
                _control.ChangedCoolRatedLumen += ControlOnChangedCoolRatedLumen;
                _control.ChangedWarmRatedLumen += ControlOnChangedWarmRatedLumen;
                _control.ChangedLightOutputOverTcRange += ControlOnChangedLightOutputOverTcRange;
                _control.ChangedCoolLedLm += ControlOnChangedCoolLedLm;
                _control.ChangedWarmLedLm += ControlOnChangedWarmLedLm;
                _control.ChangedCoolLedLanralin += ControlOnChangedCoolLedLanralin;
                _control.ChangedWarmLedLanralin += ControlOnChangedWarmLedLanralin;
                _control.ChangedPowerOnTc += ControlOnChangedPowerOnTc;
                _control.ChangedSystemFailureTc += ControlOnChangedSystemFailureTc;
                _control.ChangedTcWarmest += ControlOnChangedTcWarmest;
                _control.ChangedTcOffset += ControlOnChangedTcOffset;
                _control.ChangedTcCoolest += ControlOnChangedTcCoolest;

                Controls.Add(_control);
            }
            else
            {
                // Same guard as the version-1 branch, applied to the other control.
                if(Controls.Contains(_controlwithoutDALI209))
                    return;

                _controlwithoutDALI209 = new ZentevikFlexTuneWithoutDALI209
                {
                    Dock = DockStyle.Top
                };

                // Same handler set as version 1, minus the power-on, system-failure, coolest and
                // warmest Tc handlers, which this control does not have.
                _controlwithoutDALI209.ChangedLedStringConfiguration += ControlOnChangedLedStringConfiguration;
                _controlwithoutDALI209.ChangedCoolRatedCurrent += ControlOnChangedCoolRatedCurrent;
                _controlwithoutDALI209.ChangedWarmRatedCurrent += ControlOnChangedWarmRatedCurrent;
                _controlwithoutDALI209.ChangedCoolX += ControlOnChangedCoolX;
                _controlwithoutDALI209.ChangedWarmX += ControlOnChangedWarmX;
                _controlwithoutDALI209.ChangedCoolY += ControlOnChangedCoolY;
                _controlwithoutDALI209.ChangedWarmY += ControlOnChangedWarmY;
                _controlwithoutDALI209.ChangedCoolTc += ControlOnChangedCoolTc;
                _controlwithoutDALI209.ChangedWarmTc += ControlOnChangedWarmTc;
                _controlwithoutDALI209.ChangedCoolRatedLumen += ControlOnChangedCoolRatedLumen;
                _controlwithoutDALI209.ChangedWarmRatedLumen += ControlOnChangedWarmRatedLumen;
                _controlwithoutDALI209.ChangedLightOutputOverTcRange += ControlOnChangedLightOutputOverTcRange;
                _controlwithoutDALI209.ChangedCoolLedLm += ControlOnChangedCoolLedLm;
                _controlwithoutDALI209.ChangedWarmLedLm += ControlOnChangedWarmLedLm;
                _controlwithoutDALI209.ChangedCoolLedLanralin += ControlOnChangedCoolLedLanralin;
                _controlwithoutDALI209.ChangedWarmLedLanralin += ControlOnChangedWarmLedLanralin;
                _controlwithoutDALI209.ChangedTcOffset += ControlOnChangedTcOffset;

                Controls.Add(_controlwithoutDALI209);
            }
            
            // Init fills the configuration-method and light-output selection lists before
            // PutValuesInView writes the selected values into those fields. InitializePrivileges
            // runs last, once the control holds its values.
            Init();
            PutValuesInView();
            InitializePrivileges();
        }

        /// <summary>
        /// Loads the two selection lists from the view model into the active control, with its
        /// events suspended during the load. It does nothing if the control for the current version
        /// does not exist.
        /// </summary>
        private void Init()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if(_control == null)
                    return;
                _control.SuspendEvents();

                // Supplies the choices for the LED string configuration field, whose selected
                // value UpdateLedStringConfiguration writes later.
                _control.SetConfigurationMethodList(_viewModel.ConfigurationMethodList);

                // Supplies the choices for the light output over Tc range field, whose selected
                // value UpdateLightOutputOverTcRange writes later.
                _control.SetLightOutputOverTcList(_viewModel.LightOutputOverTcList);
                
                _control.ResumeEvents();
            }
            else
            {
                if(_controlwithoutDALI209 == null)
                    return;
                _controlwithoutDALI209.SuspendEvents();

                _controlwithoutDALI209.SetConfigurationMethodList(_viewModel.ConfigurationMethodList);

                _controlwithoutDALI209.SetLightOutputOverTcList(_viewModel.LightOutputOverTcList);
                
                _controlwithoutDALI209.ResumeEvents();
            }
           
        }

        /// <summary>
        /// Every Update method follows the same pattern: the view model's parameter Status is
        /// converted to a border status by ViewUtility, then the status message is copied, then the
        /// value. This one copies ConfigurationMethod.Value unchanged.
        /// ControlOnChangedLedStringConfiguration casts it back to byte.
        /// </summary>
        private void UpdateLedStringConfiguration()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                // No null check is made here. PutValuesInView has already returned early when the
                // control for this version is missing.
                _control.LedStringConfigurationStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.ConfigurationMethod.Status);
                _control.LedStringConfigurationMessage = _viewModel.ConfigurationMethod.StatusMessage;
                _control.LedStringConfiguration = _viewModel.ConfigurationMethod.Value;
            }
            else
            {
                _controlwithoutDALI209.LedStringConfigurationStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.ConfigurationMethod.Status);
                _controlwithoutDALI209.LedStringConfigurationMessage = _viewModel.ConfigurationMethod.StatusMessage;
                _controlwithoutDALI209.LedStringConfiguration = _viewModel.ConfigurationMethod.Value;
                
            }
           


        }

        /// <summary>
        /// Writes status, message and value, then refreshes the LANRALIN limits. Those limits come from
        /// the view model and may depend on the rated current.
        /// </summary>
        private void UpdateCoolRatedCurrent()
        {
            // The rated current is shown as text formatted with the invariant culture. The handler
            // parses it back with int.TryParse.
            if (_viewModel.FeatureVersion == 1)
            {
                _control.CoolRatedCurrentStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolRatedCurrent.Status);
                _control.CoolRatedCurrentMessage = _viewModel.CoolRatedCurrent.StatusMessage;
                _control.CoolRatedCurrent = _viewModel.CoolRatedCurrent.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                _controlwithoutDALI209.CoolRatedCurrentStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolRatedCurrent.Status);
                _controlwithoutDALI209.CoolRatedCurrentMessage = _viewModel.CoolRatedCurrent.StatusMessage;
                _controlwithoutDALI209.CoolRatedCurrent = _viewModel.CoolRatedCurrent.Value.ToString(CultureInfo.InvariantCulture);
            }

            // Refreshes the LANRALIN limits after the rated current has been written.
            UpdateLightLevelConfigurationMinMax();
        }

        private void UpdateWarmRatedCurrent()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.WarmRatedCurrentStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmRatedCurrent.Status);
                _control.WarmRatedCurrentMessage = _viewModel.WarmRatedCurrent.StatusMessage;
                _control.WarmRatedCurrent = _viewModel.WarmRatedCurrent.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                _controlwithoutDALI209.WarmRatedCurrentStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmRatedCurrent.Status);
                _controlwithoutDALI209.WarmRatedCurrentMessage = _viewModel.WarmRatedCurrent.StatusMessage;
                _controlwithoutDALI209.WarmRatedCurrent = _viewModel.WarmRatedCurrent.Value.ToString(CultureInfo.InvariantCulture);
            }
            // Same limit refresh as for the cool rated current, because either current may change
            // the LANRALIN limits.
            UpdateLightLevelConfigurationMinMax();
        }

        /// <summary>
        /// Status and message are always written. The x value itself is written only while
        /// ConfigurationMethod.Value is 0, and any other method leaves the text already in the
        /// field untouched. The view model stores x as an integer scaled by XYMultiplyFactor, and
        /// the field shows it divided back.
        /// </summary>
        private void UpdateCoolX()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.CoolXStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolX.Status);
                _control.CoolXMessage = _viewModel.CoolX.StatusMessage;
                if (_viewModel.ConfigurationMethod.Value == 0)
                {
                    // Multiplying by 1.0 makes the division floating point. For example, a factor
                    // of 10000 and a stored 3127 show as "0.3127", where integer division of two
                    // integers would give 0.
                    _control.CoolX = (1.0 * _viewModel.CoolX.Value / _viewModel.XYMultiplyFactor).ToString(CultureInfo.InvariantCulture);
                }
            }
            else
            {
                _controlwithoutDALI209.CoolXStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolX.Status);
                _controlwithoutDALI209.CoolXMessage = _viewModel.CoolX.StatusMessage;
                // Same ConfigurationMethod.Value == 0 condition for the other control. This check
                // reads the view model, not the control's field.
                if (_viewModel.ConfigurationMethod.Value == 0)
                {
                    _controlwithoutDALI209.CoolX = (1.0 * _viewModel.CoolX.Value / _viewModel.XYMultiplyFactor).ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same as UpdateCoolX, applied to the warm x value.
        /// </summary>
        private void UpdateWarmX()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.WarmXStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmX.Status);
                _control.WarmXMessage = _viewModel.WarmX.StatusMessage;
                if (_viewModel.ConfigurationMethod.Value == 0)
                {
                    _control.WarmX = (1.0 * _viewModel.WarmX.Value / _viewModel.XYMultiplyFactor).ToString(CultureInfo.InvariantCulture);
                }
            }
            else
            {
                _controlwithoutDALI209.WarmXStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmX.Status);
                _controlwithoutDALI209.WarmXMessage = _viewModel.WarmX.StatusMessage;
                if (_viewModel.ConfigurationMethod.Value == 0)
                {
                    _controlwithoutDALI209.WarmX = (1.0 * _viewModel.WarmX.Value / _viewModel.XYMultiplyFactor).ToString(CultureInfo.InvariantCulture);
                }
            }
            
        }

        /// <summary>
        /// Same as UpdateCoolX, applied to the cool y value.
        /// </summary>
        private void UpdateCoolY()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.CoolYStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolY.Status);
                _control.CoolYMessage = _viewModel.CoolY.StatusMessage;
                if (_viewModel.ConfigurationMethod.Value == 0)
                {
                    _control.CoolY = (1.0 * _viewModel.CoolY.Value / _viewModel.XYMultiplyFactor).ToString(CultureInfo.InvariantCulture);
                }
            }
            else
            {
                _controlwithoutDALI209.CoolYStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolY.Status);
                _controlwithoutDALI209.CoolYMessage = _viewModel.CoolY.StatusMessage;
                if (_viewModel.ConfigurationMethod.Value == 0)
                {
                    _controlwithoutDALI209.CoolY = (1.0 * _viewModel.CoolY.Value / _viewModel.XYMultiplyFactor).ToString(CultureInfo.InvariantCulture);
                }
            }
           
        }

        /// <summary>
        /// Same as UpdateCoolX, applied to the warm y value.
        /// </summary>
        private void UpdateWarmY()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.WarmYStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmY.Status);
                _control.WarmYMessage = _viewModel.WarmY.StatusMessage;
                if (_viewModel.ConfigurationMethod.Value == 0)
                {
                    _control.WarmY = (1.0 * _viewModel.WarmY.Value / _viewModel.XYMultiplyFactor).ToString(CultureInfo.InvariantCulture);
                }
            }
            else
            {
                _controlwithoutDALI209.WarmYStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmY.Status);
                _controlwithoutDALI209.WarmYMessage = _viewModel.WarmY.StatusMessage;
                if (_viewModel.ConfigurationMethod.Value == 0)
                {
                    _controlwithoutDALI209.WarmY = (1.0 * _viewModel.WarmY.Value / _viewModel.XYMultiplyFactor).ToString(CultureInfo.InvariantCulture);
                }
            }
            
        }

        /// <summary>
        /// The control's CoolTc field shows TcPhysicalCoolest, not TcCoolest. TcCoolest has its own
        /// field, refreshed by UpdateTcCoolest.
        /// </summary>
        private void UpdateCoolTc()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.CoolTcStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.TcPhysicalCoolest.Status);
                _control.CoolTcMessage = _viewModel.TcPhysicalCoolest.StatusMessage;
                _control.CoolTc = _viewModel.TcPhysicalCoolest.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                _controlwithoutDALI209.CoolTcStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.TcPhysicalCoolest.Status);
                _controlwithoutDALI209.CoolTcMessage = _viewModel.TcPhysicalCoolest.StatusMessage;
                _controlwithoutDALI209.CoolTc = _viewModel.TcPhysicalCoolest.Value.ToString(CultureInfo.InvariantCulture);
            }
            
            // The new physical coolest value can change the limits of the extra Tc fields, so they
            // are refreshed here.
            UpdateAdditionalColorConfiguration();
        }

        /// <summary>
        /// The control's WarmTc field shows TcPhysicalWarmest. TcWarmest is written separately by
        /// UpdateTcWarmest.
        /// </summary>
        private void UpdateWarmTc()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.WarmTcStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.TcPhysicalWarmest.Status);
                _control.WarmTcMessage = _viewModel.TcPhysicalWarmest.StatusMessage;
                _control.WarmTc = _viewModel.TcPhysicalWarmest.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                _controlwithoutDALI209.WarmTcStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.TcPhysicalWarmest.Status);
                _controlwithoutDALI209.WarmTcMessage = _viewModel.TcPhysicalWarmest.StatusMessage;
                _controlwithoutDALI209.WarmTc = _viewModel.TcPhysicalWarmest.Value.ToString(CultureInfo.InvariantCulture);
            }
            
            // During a full refresh this runs a second time, after the cool call. Both calls read
            // the view model, so this one repeats the first with the same values.
            UpdateAdditionalColorConfiguration();
        }

        /// <summary>
        /// Refreshes the Min and Max of the power-on, system-failure, coolest and warmest Tc fields
        /// only when TcPhysicalCoolest is strictly greater than TcPhysicalWarmest. For example,
        /// 6500 and 2700 refresh the limits, but 2700 and 2700, or both at 0, return early and
        /// leave the previous limits in place.
        /// </summary>
        private void UpdateAdditionalColorConfiguration()
        {
            if (_viewModel.TcPhysicalCoolest.Value <= _viewModel.TcPhysicalWarmest.Value)
                return;

            // Min is set before Max. Both methods change the version-1 control only.
            UpdateAdditionalColorConfigurationMin();
            UpdateAdditionalColorConfigurationMax();
        }

        /// <summary>
        /// Rated lumen is shown as invariant-culture text and parsed back with int.TryParse by
        /// ControlOnChangedCoolRatedLumen.
        /// </summary>
        private void UpdateCoolRatedLumen()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.CoolRatedLumenStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolRatedLm.Status);
                _control.CoolRatedLumenMessage = _viewModel.CoolRatedLm.StatusMessage;
                _control.CoolRatedLumen = _viewModel.CoolRatedLm.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                _controlwithoutDALI209.CoolRatedLumenStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolRatedLm.Status);
                _controlwithoutDALI209.CoolRatedLumenMessage = _viewModel.CoolRatedLm.StatusMessage;
                _controlwithoutDALI209.CoolRatedLumen = _viewModel.CoolRatedLm.Value.ToString(CultureInfo.InvariantCulture);
            }
            
            // Rated lumen, like rated current, triggers a refresh of the LANRALIN limits.
            UpdateLightLevelConfigurationMinMax();
        }

        private void UpdateWarmRatedLumen()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.WarmRatedLumenStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmRatedLm.Status);
                _control.WarmRatedLumenMessage = _viewModel.WarmRatedLm.StatusMessage;
                _control.WarmRatedLumen = _viewModel.WarmRatedLm.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                _controlwithoutDALI209.WarmRatedLumenStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmRatedLm.Status);
                _controlwithoutDALI209.WarmRatedLumenMessage = _viewModel.WarmRatedLm.StatusMessage;
                _controlwithoutDALI209.WarmRatedLumen = _viewModel.WarmRatedLm.Value.ToString(CultureInfo.InvariantCulture);
            }
            
            // The warm rated lumen gets the same limit refresh.
            UpdateLightLevelConfigurationMinMax();
        }

        /// <summary>
        /// The value is copied as is into a field whose choices Init loaded.
        /// ControlOnChangedLightOutputOverTcRange casts the selection back to byte.
        /// </summary>
        private void UpdateLightOutputOverTcRange()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.LightOutputOverTcRangeStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.LightOutputOverTc.Status);
                _control.LightOutputOverTcRangeMessage = _viewModel.LightOutputOverTc.StatusMessage;
                _control.LightOutputOverTcRange = _viewModel.LightOutputOverTc.Value;
            }
            else
            {
                _controlwithoutDALI209.LightOutputOverTcRangeStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.LightOutputOverTc.Status);
                _controlwithoutDALI209.LightOutputOverTcRangeMessage = _viewModel.LightOutputOverTc.StatusMessage;
                _controlwithoutDALI209.LightOutputOverTcRange = _viewModel.LightOutputOverTc.Value;
            }
        }

        /// <summary>
        /// Shown as invariant-culture text. The handler accepts it back only if ushort.TryParse
        /// succeeds.
        /// </summary>
        private void UpdateCoolLedLm()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                // The border status, message and value all come from CoolLedLm.
                _control.CoolLedLmStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolLedLm.Status);
                _control.CoolLedLmMessage = _viewModel.CoolLedLm.StatusMessage;
                _control.CoolLedLm = _viewModel.CoolLedLm.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                _controlwithoutDALI209.CoolLedLmStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolLedLm.Status);
                _controlwithoutDALI209.CoolLedLmMessage = _viewModel.CoolLedLm.StatusMessage;
                _controlwithoutDALI209.CoolLedLm = _viewModel.CoolLedLm.Value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Same as UpdateCoolLedLm, applied to the warm value.
        /// </summary>
        private void UpdateWarmLedLm()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                // The border status, message and value all come from WarmLedLm.
                _control.WarmLedLmStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmLedLm.Status);
                _control.WarmLedLmMessage = _viewModel.WarmLedLm.StatusMessage;
                _control.WarmLedLm = _viewModel.WarmLedLm.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                _controlwithoutDALI209.WarmLedLmStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmLedLm.Status);
                _controlwithoutDALI209.WarmLedLmMessage = _viewModel.WarmLedLm.StatusMessage;
                _controlwithoutDALI209.WarmLedLm = _viewModel.WarmLedLm.Value.ToString(CultureInfo.InvariantCulture);
            }
            
        }

        /// <summary>
        /// Copies the value without formatting. By the time PutValuesInView calls this,
        /// UpdateLightLevelConfigurationMinMax has already set the Min and Max for this field.
        /// </summary>
        private void UpdateCoolLedLanralin()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.CoolLedLanralinStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolLANRALIN.Status);
                _control.CoolLedLanralinMessage = _viewModel.CoolLANRALIN.StatusMessage;
                _control.CoolLedLanralin = _viewModel.CoolLANRALIN.Value;
            }
            else
            {
                _controlwithoutDALI209.CoolLedLanralinStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolLANRALIN.Status);
                _controlwithoutDALI209.CoolLedLanralinMessage = _viewModel.CoolLANRALIN.StatusMessage;
                _controlwithoutDALI209.CoolLedLanralin = _viewModel.CoolLANRALIN.Value;
            }
            
        }

        /// <summary>
        /// Same as UpdateCoolLedLanralin, applied to the warm value.
        /// </summary>
        private void UpdateWarmLedLanralin()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.WarmLedLanralinStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmLANRALIN.Status);
                _control.WarmLedLanralinMessage = _viewModel.WarmLANRALIN.StatusMessage;
                _control.WarmLedLanralin = _viewModel.WarmLANRALIN.Value;
            }
            else
            {
                _controlwithoutDALI209.WarmLedLanralinStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmLANRALIN.Status);
                _controlwithoutDALI209.WarmLedLanralinMessage = _viewModel.WarmLANRALIN.StatusMessage;
                _controlwithoutDALI209.WarmLedLanralin = _viewModel.WarmLANRALIN.Value;
            }
            
        }

        /// <summary>
        /// Writes the power-on Tc only on the version-1 control. For any other version it does
        /// nothing, because the other control has no such field.
        /// </summary>
        private void UpdatePowerOnTc()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.PowerOnTcStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.PowerOnTc.Status);
                _control.PowerOnTcMessage = _viewModel.PowerOnTc.StatusMessage;
                _control.PowerOnTc = _viewModel.PowerOnTc.Value;
            }
        }

        /// <summary>
        /// Version-1-only, like UpdatePowerOnTc. Its limits come from
        /// UpdateAdditionalColorConfigurationMin and UpdateAdditionalColorConfigurationMax.
        /// </summary>
        private void UpdateSystemFailureTc()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.SystemFailureTcStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SystemFailureTc.Status);
                _control.SystemFailureTcMessage = _viewModel.SystemFailureTc.StatusMessage;
                _control.SystemFailureTc = _viewModel.SystemFailureTc.Value;
            }
        }

        /// <summary>
        /// Version-1-only. Writes TcCoolest, which is distinct from the TcPhysicalCoolest value
        /// shown in the CoolTc field.
        /// </summary>
        private void UpdateTcCoolest()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.TcCoolestStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.TcCoolest.Status);
                _control.TcCoolestMessage = _viewModel.TcCoolest.StatusMessage;
                _control.TcCoolest = _viewModel.TcCoolest.Value;
            }
        }

        /// <summary>
        /// Version-1-only. Writes TcWarmest, which is distinct from the TcPhysicalWarmest value
        /// shown in the WarmTc field.
        /// </summary>
        private void UpdateTcWarmest()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.TcWarmestStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.TcWarmest.Status);
                _control.TcWarmestMessage = _viewModel.TcWarmest.StatusMessage;
                _control.TcWarmest = _viewModel.TcWarmest.Value;
            }
        }

        /// <summary>
        /// TcOffset exists on both variants and is shown as an int. The handler casts it back to
        /// short.
        /// </summary>
        private void UpdateTcOffset()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.TcOffsetStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.TcOffset.Status);
                _control.TcOffsetMessage = _viewModel.TcOffset.StatusMessage;
                _control.TcOffset = _viewModel.TcOffset.Value;
            }
            else
            {
                // The other control shows the same TcOffset status, message and value.
                _controlwithoutDALI209.TcOffsetStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.TcOffset.Status);
                _controlwithoutDALI209.TcOffsetMessage = _viewModel.TcOffset.StatusMessage;
                _controlwithoutDALI209.TcOffset = _viewModel.TcOffset.Value;
            }
        }

        /// <summary>
        /// Copies the Min of the four version-1-only Tc parameters into the control. It is reached
        /// only through UpdateAdditionalColorConfiguration, so it runs only when the physical
        /// coolest value is above the physical warmest value.
        /// </summary>
        private void UpdateAdditionalColorConfigurationMin()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.PowerOnTcMin = _viewModel.PowerOnTc.Min;
                _control.TcWarmestMin = _viewModel.TcWarmest.Min;
                _control.TcCoolestMin = _viewModel.TcCoolest.Min;
                _control.SystemFailureTcMin = _viewModel.SystemFailureTc.Min;
            }
        }

        /// <summary>
        /// Copies the Max of the same four parameters. It always runs right after the Min method.
        /// </summary>
        private void UpdateAdditionalColorConfigurationMax()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.PowerOnTcMax = _viewModel.PowerOnTc.Max;
                _control.TcWarmestMax = _viewModel.TcWarmest.Max;
                _control.TcCoolestMax = _viewModel.TcCoolest.Max;
                _control.SystemFailureTcMax = _viewModel.SystemFailureTc.Max;
            }
        }

        /// <summary>
        /// Called after every rated-current and rated-lumen update. On the first fill, these limits
        /// are therefore set before the LANRALIN values that must lie inside them.
        /// </summary>
        private void UpdateLightLevelConfigurationMinMax()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _control.CoolLanralinLedMin = _viewModel.CoolLANRALIN.Min;
                _control.CoolLanralinLedMax = _viewModel.CoolLANRALIN.Max;
                _control.WarmLanralinLedMin = _viewModel.WarmLANRALIN.Min;
                _control.WarmLanralinLedMax = _viewModel.WarmLANRALIN.Max;
            }
            else
            {
                // The other control receives the same four LANRALIN limits.
                _controlwithoutDALI209.CoolLanralinLedMin = _viewModel.CoolLANRALIN.Min;
                _controlwithoutDALI209.CoolLanralinLedMax = _viewModel.CoolLANRALIN.Max;
                _controlwithoutDALI209.WarmLanralinLedMin = _viewModel.WarmLANRALIN.Min;
                _controlwithoutDALI209.WarmLanralinLedMax = _viewModel.WarmLANRALIN.Max;
            }
        }

        /// <summary>
        /// Sets ConfiguringAllowed from the privileges adapter's answer for modifying the
        /// TunableWhite configuration. It is called only from AddControls, so the answer is fixed
        /// when the view is built and PutValuesInView does not recheck it.
        /// </summary>
        private void InitializePrivileges()
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (_control == null)
                    return;

                _control.ConfiguringAllowed =
                    _privileges.OperationAllowedOnFeature(Feature.TunableWhite, FeatureOperation.ConfigurationModify);
            }
            else
            {
                if(_controlwithoutDALI209 == null)
                    return;

                _controlwithoutDALI209.ConfiguringAllowed =
                    _privileges.OperationAllowedOnFeature(Feature.TunableWhite, FeatureOperation.ConfigurationModify);
            }
        }

        /// <summary>
        /// Reads the selected configuration method from the active control and stores it as a byte.
        /// In the default unchecked context, a selection above 255 would keep only its low eight
        /// bits.
        /// </summary>
        private void ControlOnChangedLedStringConfiguration(object sender, EventArgs e)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _viewModel.ConfigurationMethod.Value = (byte)_control.LedStringConfiguration;
            }
            else
            {
                _viewModel.ConfigurationMethod.Value = (byte)_controlwithoutDALI209.LedStringConfiguration;
            }
            
        }

        /// <summary>
        /// Parses the text with the invariant culture, the same culture UpdateCoolX formats with.
        /// It then scales by XYMultiplyFactor, rounds and stores a ushort. For example, "0.3127"
        /// with a factor of 10000 gives about 3127.0 after multiplying, and Math.Round makes it
        /// 3127. Text that does not parse leaves CoolX unchanged.
        /// </summary>
        private void ControlOnChangedCoolX(object sender, EventArgs eventArgs)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (double.TryParse(_control.CoolX, NumberStyles.Float, CultureInfo.InvariantCulture,
                    out var value))
                {
                    // Math.Round without a mode rounds a midpoint to the even neighbour, so 3127.5
                    // becomes 3128 and 3126.5 becomes 3126. The result is not clamped to 0–65535
                    // before the ushort cast.
                    _viewModel.CoolX.Value = (ushort)Math.Round(value * _viewModel.XYMultiplyFactor);
                }
            }
            else
            {
                if (double.TryParse(_controlwithoutDALI209.CoolX, NumberStyles.Float, CultureInfo.InvariantCulture,
                    out var value))
                {
                    _viewModel.CoolX.Value = (ushort)Math.Round(value * _viewModel.XYMultiplyFactor);
                }
            }
            
        }

        /// <summary>
        /// Same parsing and scaling as ControlOnChangedCoolX, stored in WarmX.
        /// </summary>
        private void ControlOnChangedWarmX(object sender, EventArgs eventArgs)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (double.TryParse(_control.WarmX, NumberStyles.Float, CultureInfo.InvariantCulture,
                    out var value))
                {
                    _viewModel.WarmX.Value = (ushort)Math.Round(value * _viewModel.XYMultiplyFactor);
                }
            }
            else
            {
                if (double.TryParse(_controlwithoutDALI209.WarmX, NumberStyles.Float, CultureInfo.InvariantCulture,
                    out var value))
                {
                    _viewModel.WarmX.Value = (ushort)Math.Round(value * _viewModel.XYMultiplyFactor);
                }
            }
            
        }

        /// <summary>
        /// Same parsing and scaling as ControlOnChangedCoolX, stored in CoolY.
        /// </summary>
        private void ControlOnChangedCoolY(object sender, EventArgs eventArgs)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (double.TryParse(_control.CoolY, NumberStyles.Float, CultureInfo.InvariantCulture,
                    out var value))
                {
                    _viewModel.CoolY.Value = (ushort)Math.Round(value * _viewModel.XYMultiplyFactor);
                }
            }
            else
            {
                if (double.TryParse(_controlwithoutDALI209.CoolY, NumberStyles.Float, CultureInfo.InvariantCulture,
                    out var value))
                {
                    _viewModel.CoolY.Value = (ushort)Math.Round(value * _viewModel.XYMultiplyFactor);
                }
            }
            
        }

        /// <summary>
        /// Same parsing and scaling as ControlOnChangedCoolX, stored in WarmY.
        /// </summary>
        private void ControlOnChangedWarmY(object sender, EventArgs eventArgs)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (double.TryParse(_control.WarmY, NumberStyles.Float, CultureInfo.InvariantCulture,
                    out var value))
                {
                    _viewModel.WarmY.Value = (ushort)Math.Round(value * _viewModel.XYMultiplyFactor);
                }
            }
            else
            {
                if (double.TryParse(_controlwithoutDALI209.WarmY, NumberStyles.Float, CultureInfo.InvariantCulture,
                    out var value))
                {
                    _viewModel.WarmY.Value = (ushort)Math.Round(value * _viewModel.XYMultiplyFactor);
                }
            }
           
        }

        /// <summary>
        /// The CoolTc field edits TcPhysicalCoolest. int.TryParse is called here without a culture
        /// argument, so it uses the current culture, unlike the x and y handlers. Text that does
        /// not parse leaves the value unchanged.
        /// </summary>
        private void ControlOnChangedCoolTc(object sender, EventArgs eventArgs)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (int.TryParse(_control.CoolTc, out var value))
                {
                    _viewModel.TcPhysicalCoolest.Value = value;
                }
            }
            else
            {
                if (int.TryParse(_controlwithoutDALI209.CoolTc, out var value))
                {
                    _viewModel.TcPhysicalCoolest.Value = value;
                }
            }
            
        }

        /// <summary>
        /// The WarmTc field edits TcPhysicalWarmest, with the same int parsing and the same
        /// handling of bad text as ControlOnChangedCoolTc.
        /// </summary>
        private void ControlOnChangedWarmTc(object sender, EventArgs eventArgs)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (int.TryParse(_control.WarmTc, out var value))
                {
                    _viewModel.TcPhysicalWarmest.Value = value;
                }
            }
            else
            {
                if (int.TryParse(_controlwithoutDALI209.WarmTc, out var value))
                {
                    _viewModel.TcPhysicalWarmest.Value = value;
                }
            }
            
        }

        /// <summary>
        /// Stores the parsed integer in CoolRatedLm. Non-numeric text, such as an empty field, is
        /// ignored.
        /// </summary>
        private void ControlOnChangedCoolRatedLumen(object sender, EventArgs eventArgs)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (int.TryParse(_control.CoolRatedLumen, out var value))
                {
                    _viewModel.CoolRatedLm.Value = value;
                }
            }
            else
            {
                if (int.TryParse(_controlwithoutDALI209.CoolRatedLumen, out var value))
                {
                    _viewModel.CoolRatedLm.Value = value;
                }
            }
            
        }

        /// <summary>
        /// Same as ControlOnChangedCoolRatedLumen, stored in WarmRatedLm.
        /// </summary>
        private void ControlOnChangedWarmRatedLumen(object sender, EventArgs eventArgs)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (int.TryParse(_control.WarmRatedLumen, out var value))
                {
                    _viewModel.WarmRatedLm.Value = value;
                }
            }
            else
            {
                if (int.TryParse(_controlwithoutDALI209.WarmRatedLumen, out var value))
                {
                    _viewModel.WarmRatedLm.Value = value;
                }
            }
           
        }

        /// <summary>
        /// Stores the parsed integer in CoolRatedCurrent. This handler does not refresh the
        /// LANRALIN limits; that happens only in the Update methods, which PutValuesInView calls.
        /// </summary>
        private void ControlOnChangedCoolRatedCurrent(object sender, EventArgs e)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (int.TryParse(_control.CoolRatedCurrent, out var value))
                {
                    _viewModel.CoolRatedCurrent.Value = value;
                }
            }
            else
            {
                if (int.TryParse(_controlwithoutDALI209.CoolRatedCurrent, out var value))
                {
                    _viewModel.CoolRatedCurrent.Value = value;
                }
            }
            
        }

        /// <summary>
        /// Same as ControlOnChangedCoolRatedCurrent, stored in WarmRatedCurrent.
        /// </summary>
        private void ControlOnChangedWarmRatedCurrent(object sender, EventArgs eventArgs)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (int.TryParse(_control.WarmRatedCurrent, out var value))
                {
                    _viewModel.WarmRatedCurrent.Value = value;
                }
            }
            else
            {
                if (int.TryParse(_controlwithoutDALI209.WarmRatedCurrent, out var value))
                {
                    _viewModel.WarmRatedCurrent.Value = value;
                }
            }
            
        }

        /// <summary>
        /// Stores the selected light-output choice as a byte, with the same cast as
        /// ControlOnChangedLedStringConfiguration.
        /// </summary>
        private void ControlOnChangedLightOutputOverTcRange(object sender, EventArgs e)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _viewModel.LightOutputOverTc.Value = (byte)_control.LightOutputOverTcRange;
            }
            else
            {
                _viewModel.LightOutputOverTc.Value = (byte)_controlwithoutDALI209.LightOutputOverTcRange;
            }
            
        }

        /// <summary>
        /// ushort.TryParse rejects negative numbers and anything above 65535, so "70000" or "-5"
        /// leaves CoolLedLm unchanged instead of wrapping.
        /// </summary>
        private void ControlOnChangedCoolLedLm(object sender, EventArgs eventArgs)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (ushort.TryParse(_control.CoolLedLm, out var value))
                {
                    _viewModel.CoolLedLm.Value = value;
                }
            }
            else
            {
                if (ushort.TryParse(_controlwithoutDALI209.CoolLedLm, out var value))
                {
                    _viewModel.CoolLedLm.Value = value;
                }
            }
            
        }

        /// <summary>
        /// Same as ControlOnChangedCoolLedLm, stored in WarmLedLm.
        /// </summary>
        private void ControlOnChangedWarmLedLm(object sender, EventArgs eventArgs)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                if (ushort.TryParse(_control.WarmLedLm, out var value))
                {
                    _viewModel.WarmLedLm.Value = value;
                }
            }
            else
            {
                if (ushort.TryParse(_controlwithoutDALI209.WarmLedLm, out var value))
                {
                    _viewModel.WarmLedLm.Value = value;
                }
            }
            
        }

        private void ControlOnChangedCoolLedLanralin(object sender, EventArgs e)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                // The int-to-ushort cast wraps out-of-range values. The control's LanralinLedMin/Max
                // are expected to keep input inside range.
                _viewModel.CoolLANRALIN.Value = (ushort)_control.CoolLedLanralin;
            }
            else
            {
                _viewModel.CoolLANRALIN.Value = (ushort)_controlwithoutDALI209.CoolLedLanralin;
            }
            
        }

        /// <summary>
        /// The warm counterpart of ControlOnChangedCoolLedLanralin, with the same int-to-ushort
        /// cast.
        /// </summary>
        private void ControlOnChangedWarmLedLanralin(object sender, EventArgs e)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _viewModel.WarmLANRALIN.Value = (ushort)_control.WarmLedLanralin;
            }
            else
            {
                _viewModel.WarmLANRALIN.Value = (ushort)_controlwithoutDALI209.WarmLedLanralin;
            }
            
        }

        /// <summary>
        /// Version-1-only. The control's int value is cast to ushort and stored in PowerOnTc. For
        /// any other version the handler is never attached, and the test also makes it do nothing.
        /// </summary>
        private void ControlOnChangedPowerOnTc(object sender, EventArgs e)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _viewModel.PowerOnTc.Value = (ushort)_control.PowerOnTc;
            }
        }

        /// <summary>
        /// Version-1-only. Stores the system-failure Tc with the same ushort cast.
        /// </summary>
        private void ControlOnChangedSystemFailureTc(object sender, EventArgs e)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _viewModel.SystemFailureTc.Value = (ushort)_control.SystemFailureTc;
            }
        }

        /// <summary>
        /// Version-1-only. Stores TcCoolest with the same ushort cast.
        /// </summary>
        private void ControlOnChangedTcCoolest(object sender, EventArgs e)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _viewModel.TcCoolest.Value = (ushort)_control.TcCoolest;
            }
        }

        /// <summary>
        /// Version-1-only. Stores TcWarmest with the same ushort cast.
        /// </summary>
        private void ControlOnChangedTcWarmest(object sender, EventArgs e)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _viewModel.TcWarmest.Value = (ushort)_control.TcWarmest;
            }
        }

        /// <summary>
        /// TcOffset is the only value cast to a signed short, so negative offsets survive. For
        /// example, -100 is stored as -100.
        /// </summary>
        private void ControlOnChangedTcOffset(object sender, EventArgs e)
        {
            if (_viewModel.FeatureVersion == 1)
            {
                _viewModel.TcOffset.Value = (short)_control.TcOffset;
            }
            else
            {
                _viewModel.TcOffset.Value = (short)_controlwithoutDALI209.TcOffset;
            }
        }

        /// <summary>
        /// Sets font-based auto-scaling and AutoScroll on the view. The layout changes are batched
        /// between SuspendLayout and ResumeLayout(false), and false means no layout pass is forced
        /// at the end.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // TunableWhiteView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Name = "TunableWhiteView";
            ResumeLayout(false);
        }
    }
}
