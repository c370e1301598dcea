/*
 * Binds a tunable-white view model to one hosted control on a Windows Forms screen. AddControls
 * creates the control, attaches seventeen Changed handlers, fills its two selection lists and
 * writes every view-model parameter into it, and PutValuesInView repeats that write-out whenever
 * it is called. In the other direction, each ControlOnChanged handler reads one field from the
 * control, parses or casts it, and stores it in the matching view-model parameter; text that fails
 * to parse is dropped. Chromaticity x and y are held in the view model as integers scaled by
 * XYMultiplyFactor and shown in the control as decimal text. DisposeControls removes the same
 * handlers that AddControls attaches.
 */
namespace MultiOne.Features.View
{
    using System;
    using System.Globalization;
    using FeatureGenerics.ViewModel;
    using LordeMex.Features;
    using FeatureTunableWhite;
    using PrivilegesWrapper;

    /// <summary>
    /// Screen for the tunable-white settings. It hosts one ZentevikFlexTuneWithoutDALI209 control
    /// and copies values both ways between that control and the view model. Each view-model
    /// parameter supplies a value, a status and a status message, and all three are shown.
    /// </summary>
    internal class TunableWhiteViewWithoutDALI209 : ViewBase
    {
        /// <summary>
        /// The same object handed to the base constructor, kept here with its concrete type so the
        /// update methods and handlers can reach its named parameters and lists.
        /// </summary>
        private readonly TunableWhiteWithoutDALI209ViewModel _viewModel;
        /// <summary>
        /// Read only in InitializePrivileges, to decide whether the control accepts edits.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;
        /// <summary>
        /// Null until AddControls runs. PutValuesInView, Init and InitializePrivileges check for
        /// null and do nothing while the control is missing.
        /// </summary>
        private ZentevikFlexTuneWithoutDALI209 _controlwithoutDALI209;

        /// <summary>
        /// InitializeComponent sets scaling and scrolling on this screen before AddControls docks
        /// the control into it and pushes the first values.
        /// </summary>
        internal TunableWhiteViewWithoutDALI209(TunableWhiteWithoutDALI209ViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;
            InitializeComponent();
            AddControls();
        }

        /// <summary>
        /// Detaches the seventeen handlers that AddControls attaches, one for one, so the control
        /// stops writing into the view model. Any handler added in AddControls needs a matching
        /// removal here.
        /// </summary>
        protected override bool DisposeControls()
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

            return true;
        }

        /// <summary>
        /// Copies every parameter from the view model to the control. The rated-current and
        /// rated-lumen updates refresh the LANRALIN limits, and they run before
        /// UpdateCoolLedLanralin and UpdateWarmLedLanralin, so the LANRALIN values are written
        /// after their latest Min and Max are in place.
        /// </summary>
        protected override sealed void PutValuesInView()
        {
            // Returns early when the control has not been created yet, so a call made before
            // AddControls has no effect.
            if (_controlwithoutDALI209 == null)
            {
                return;
            }

            // The writes are bracketed by SuspendEvents and ResumeEvents, the same pair Init uses,
            // so the control can hold back its Changed events. Otherwise each write could run a
            // ControlOnChanged handler that stores the value straight back into the view model.
            _controlwithoutDALI209.SuspendEvents();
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
            UpdateTcOffset();
            _controlwithoutDALI209.ResumeEvents();
        }

        /// <summary>
        /// Builds the control once and wires it up. The order is subscribe, add, load lists, write
        /// values, then apply privileges.
        /// </summary>
        private void AddControls()
        {
            // Guards against adding the control a second time when it is already in Controls.
            if (Controls.Contains(_controlwithoutDALI209))
            {
                return;
            }

            _controlwithoutDALI209 = new ZentevikFlexTuneWithoutDALI209 { Dock = System.Windows.Forms.DockStyle.Top };
            // Each Changed event is mapped to exactly one ControlOnChanged handler below, and each
            // handler writes exactly one view-model parameter.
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
            _controlwithoutDALI209.ChangedCoolLedLm  += ControlOnChangedCoolLedLm;
            _controlwithoutDALI209.ChangedWarmLedLm  += ControlOnChangedWarmLedLm;
            _controlwithoutDALI209.ChangedCoolLedLanralin += ControlOnChangedCoolLedLanralin;
            _controlwithoutDALI209.ChangedWarmLedLanralin += ControlOnChangedWarmLedLanralin;
            _controlwithoutDALI209.ChangedTcOffset   += ControlOnChangedTcOffset;               


            Controls.Add(_controlwithoutDALI209);
            // Init runs before PutValuesInView so the configuration-method and light-output lists
            // are already in the control when their selected values are written.
            Init();
            PutValuesInView();
            // Privileges are applied last, once the control is populated. They are not
            // re-evaluated in PutValuesInView.
            InitializePrivileges();
        }

        /// <summary>
        /// Loads the two selection lists. It is called only from AddControls, so later changes to
        /// those lists in the view model are not pushed to the control.
        /// </summary>
        private void Init()
        {
            if (_controlwithoutDALI209 == null)
            {
                return;
            }

            _controlwithoutDALI209.SuspendEvents();
            _controlwithoutDALI209.SetConfigurationMethodList(_viewModel.ConfigurationMethodList);
            _controlwithoutDALI209.SetLightOutputOverTcList(_viewModel.LightOutputOverTcList);
            _controlwithoutDALI209.ResumeEvents();
        }

        /// <summary>
        /// Every Update method follows the same pattern: the status is mapped to a border state
        /// through ViewUtility, then the message is set, then the value. Here the selection value
        /// is passed through without text formatting.
        /// </summary>
        private void UpdateLedStringConfiguration()
        {
            _controlwithoutDALI209.LedStringConfigurationStatus  =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.ConfigurationMethod.Status);
            _controlwithoutDALI209.LedStringConfigurationMessage = _viewModel.ConfigurationMethod.StatusMessage;
            _controlwithoutDALI209.LedStringConfiguration = _viewModel.ConfigurationMethod.Value;
        }

        private void UpdateCoolRatedCurrent()
        {
            // Numeric values are written as text using InvariantCulture, so the control sees the
            // same digits whatever the machine's regional settings are.
            _controlwithoutDALI209.CoolRatedCurrentStatus  =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolRatedCurrent.Status);
            _controlwithoutDALI209.CoolRatedCurrentMessage = _viewModel.CoolRatedCurrent.StatusMessage;
            _controlwithoutDALI209.CoolRatedCurrent = _viewModel.CoolRatedCurrent.Value.ToString(CultureInfo.InvariantCulture);
            // The LANRALIN limits come from the view model and may change when a rated current or rated
            // lumen value changes. They are refreshed on each of those updates, so the cool and
            // warm LANRALIN fields always use the current limits.
            UpdateLightLevelConfigurationMinMax();
        }

        private void UpdateWarmRatedCurrent()
        {
            _controlwithoutDALI209.WarmRatedCurrentStatus  =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmRatedCurrent.Status);
            _controlwithoutDALI209.WarmRatedCurrentMessage = _viewModel.WarmRatedCurrent.StatusMessage;
            _controlwithoutDALI209.WarmRatedCurrent = _viewModel.WarmRatedCurrent.Value.ToString(CultureInfo.InvariantCulture);
            // As with the cool current, a change in the warm current refreshes both sets of
            // LANRALIN limits.
            UpdateLightLevelConfigurationMinMax();
        }
        /// <summary>
        /// The status and message are always updated, but the x text is written only when
        /// ConfigurationMethod is 0. For any other method the field keeps whatever text it already
        /// had. For example, a Value of 3127 with a factor of 10000 is shown as 0.3127.
        /// </summary>
        private void UpdateCoolX()
        {
            _controlwithoutDALI209.CoolXStatus  =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolX.Status);
            _controlwithoutDALI209.CoolXMessage = _viewModel.CoolX.StatusMessage;
            
            if (_viewModel.ConfigurationMethod.Value == 0)
            {
                // Casting Value to double first keeps the fraction. An integer division would give
                // 0 for any Value below the factor.
                _controlwithoutDALI209.CoolX =
                    ((double)_viewModel.CoolX.Value / _viewModel.XYMultiplyFactor).ToString(CultureInfo.InvariantCulture);
            }
        }
        private void UpdateWarmX()
        {
            _controlwithoutDALI209.WarmXStatus  =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmX.Status);
            _controlwithoutDALI209.WarmXMessage = _viewModel.WarmX.StatusMessage;
            
            // Same rule as UpdateCoolX: the warm x text is written only while ConfigurationMethod
            // is 0.
            if (_viewModel.ConfigurationMethod.Value == 0)
            {
                _controlwithoutDALI209.WarmX =
                    ((double)_viewModel.WarmX.Value / _viewModel.XYMultiplyFactor).ToString(CultureInfo.InvariantCulture);
            }
        }
        private void UpdateCoolY()
        {
            _controlwithoutDALI209.CoolYStatus  =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolY.Status);
            _controlwithoutDALI209.CoolYMessage = _viewModel.CoolY.StatusMessage;
            
            // Same scaling as x: the stored integer is divided by XYMultiplyFactor for display.
            if (_viewModel.ConfigurationMethod.Value == 0)
            {
                _controlwithoutDALI209.CoolY =
                    ((double)_viewModel.CoolY.Value / _viewModel.XYMultiplyFactor).ToString(CultureInfo.InvariantCulture);
            }
        }
        private void UpdateWarmY()
        {
            _controlwithoutDALI209.WarmYStatus  =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmY.Status);
            _controlwithoutDALI209.WarmYMessage = _viewModel.WarmY.StatusMessage;
            
            // Warm y follows the same condition and scaling as the other three chromaticity
            // fields.
            if (_viewModel.ConfigurationMethod.Value == 0)
            {
                _controlwithoutDALI209.WarmY =
                    ((double)_viewModel.WarmY.Value / _viewModel.XYMultiplyFactor).ToString(CultureInfo.InvariantCulture);
            }
        }
        private void UpdateCoolTc()
        {
            // The control's cool Tc field is fed from TcPhysicalCoolest, not from a parameter
            // named CoolTc.
            _controlwithoutDALI209.CoolTcStatus  =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.TcPhysicalCoolest.Status);
            _controlwithoutDALI209.CoolTcMessage = _viewModel.TcPhysicalCoolest.StatusMessage;
            _controlwithoutDALI209.CoolTc = _viewModel.TcPhysicalCoolest.Value.ToString(CultureInfo.InvariantCulture);
            UpdateAdditionalColorConfiguration();
        }
        private void UpdateWarmTc()
        {
            // The control's warm Tc field is fed from TcPhysicalWarmest.
            _controlwithoutDALI209.WarmTcStatus  =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.TcPhysicalWarmest.Status);
            _controlwithoutDALI209.WarmTcMessage = _viewModel.TcPhysicalWarmest.StatusMessage;
            _controlwithoutDALI209.WarmTc = _viewModel.TcPhysicalWarmest.Value.ToString(CultureInfo.InvariantCulture);
            UpdateAdditionalColorConfiguration();
        }

        private void UpdateAdditionalColorConfiguration()
        {
            if (_viewModel.TcPhysicalCoolest.Value > _viewModel.TcPhysicalWarmest.Value)
            {
                return;
            }
        }

        /// <summary>
        /// Rated lumen, like rated current, feeds the LANRALIN limits, so they are refreshed after
        /// each lumen write.
        /// </summary>
        private void UpdateCoolRatedLumen()
        {
            _controlwithoutDALI209.CoolRatedLumenStatus  =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolRatedLm.Status);
            _controlwithoutDALI209.CoolRatedLumenMessage = _viewModel.CoolRatedLm.StatusMessage;
            _controlwithoutDALI209.CoolRatedLumen = _viewModel.CoolRatedLm.Value.ToString(CultureInfo.InvariantCulture);
            UpdateLightLevelConfigurationMinMax();
        }

        private void UpdateWarmRatedLumen()
        {
            _controlwithoutDALI209.WarmRatedLumenStatus  =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmRatedLm.Status);
            _controlwithoutDALI209.WarmRatedLumenMessage = _viewModel.WarmRatedLm.StatusMessage;
            _controlwithoutDALI209.WarmRatedLumen = _viewModel.WarmRatedLm.Value.ToString(CultureInfo.InvariantCulture);
            UpdateLightLevelConfigurationMinMax();
        }

        /// <summary>
        /// The selection value is passed through as it is; the list it selects from was loaded in
        /// Init.
        /// </summary>
        private void UpdateLightOutputOverTcRange()
        {
            _controlwithoutDALI209.LightOutputOverTcRangeStatus  =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.LightOutputOverTc.Status);
            _controlwithoutDALI209.LightOutputOverTcRangeMessage = _viewModel.LightOutputOverTc.StatusMessage;
            _controlwithoutDALI209.LightOutputOverTcRange = _viewModel.LightOutputOverTc.Value;
        }

        /// <summary>
        /// Formatted invariantly like the rated values, but unlike them it does not refresh any
        /// limits.
        /// </summary>
        private void UpdateCoolLedLm()
        {
            _controlwithoutDALI209.CoolLedLmStatus =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.CoolLedLm.Status);
            _controlwithoutDALI209.CoolLedLmMessage = _viewModel.CoolLedLm.StatusMessage;
            _controlwithoutDALI209.CoolLedLm = _viewModel.CoolLedLm.Value.ToString(CultureInfo.InvariantCulture);
        }

        private void UpdateWarmLedLm()
        {
            _controlwithoutDALI209.WarmLedLmStatus =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmLedLm.Status);
            _controlwithoutDALI209.WarmLedLmMessage = _viewModel.WarmLedLm.StatusMessage;
            _controlwithoutDALI209.WarmLedLm = _viewModel.WarmLedLm.Value.ToString(CultureInfo.InvariantCulture);
        }

        private void UpdateCoolLedLanralin()
        {
            // The LANRALIN value is assigned without text conversion, because the control takes it
            // as a number with Min and Max bounds.
            _controlwithoutDALI209.CoolLedLanralinStatus =
                ViewUtility.ParameterStatusToBorderStatus( _viewModel.CoolLANRALIN.Status);
            _controlwithoutDALI209.CoolLedLanralinMessage = _viewModel.CoolLANRALIN.StatusMessage;
            _controlwithoutDALI209.CoolLedLanralin = _viewModel.CoolLANRALIN.Value;
        }

        private void UpdateWarmLedLanralin()
        {
            _controlwithoutDALI209.WarmLedLanralinStatus =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmLANRALIN.Status);
            _controlwithoutDALI209.WarmLedLanralinMessage = _viewModel.WarmLANRALIN.StatusMessage;
            _controlwithoutDALI209.WarmLedLanralin = _viewModel.WarmLANRALIN.Value; 
        }

        private void UpdateTcOffset()
        {
            // The signed offset is assigned directly, so negative offsets reach the control
            // unchanged.
            _controlwithoutDALI209.TcOffsetStatus =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.TcOffset.Status);
            _controlwithoutDALI209.TcOffsetMessage = _viewModel.TcOffset.StatusMessage;
            _controlwithoutDALI209.TcOffset = _viewModel.TcOffset.Value;
        }

        /// <summary>
        /// Only the limits are set here. The LANRALIN values themselves are written by UpdateCoolLedLanralin
        /// and UpdateWarmLedLanralin.
        /// </summary>
        private void UpdateLightLevelConfigurationMinMax()
        {
            // The cool and warm limits are refreshed together, so a change to any single rated
            // value updates both pairs.
            _controlwithoutDALI209.CoolLanralinLedMin = _viewModel.CoolLANRALIN.Min;
            _controlwithoutDALI209.CoolLanralinLedMax = _viewModel.CoolLANRALIN.Max;
            _controlwithoutDALI209.WarmLanralinLedMin = _viewModel.WarmLANRALIN.Min;
            _controlwithoutDALI209.WarmLanralinLedMax = _viewModel.WarmLANRALIN.Max;
        }
        /// <summary>
        /// Turns the control's editing on or off according to the modify right for the
        /// tunable-white feature.
        /// </summary>
        private void InitializePrivileges()
        {
            if (_controlwithoutDALI209 == null)
            {
                return;
            }

            _controlwithoutDALI209.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.TunableWhite, FeatureOperation.ConfigurationModify);
        }

        /// <summary>
        /// The control's selection is narrowed to byte before it is stored in ConfigurationMethod.
        /// </summary>
        private void ControlOnChangedLedStringConfiguration(object sender, EventArgs e)
        {
            _viewModel.ConfigurationMethod.Value = (byte)_controlwithoutDALI209.LedStringConfiguration;
        }

        /// <summary>
        /// Reads the x text with InvariantCulture and the Float style, then scales it back to the
        /// stored integer. Text that does not parse leaves CoolX unchanged.
        /// </summary>
        private void ControlOnChangedCoolX(object sender, EventArgs e)
        {
            if (double.TryParse(_controlwithoutDALI209.CoolX, NumberStyles.Float, CultureInfo.InvariantCulture, out var val))
            {
                 // Math.Round uses round-half-to-even by default. With a factor of 1000, the text
                 // 0.3125 gives 312.5, which is stored as 312.
                 _viewModel.CoolX.Value = (ushort)Math.Round(val * _viewModel.XYMultiplyFactor);
            }
        }

        private void ControlOnChangedWarmX(object sender, EventArgs e)
        {
            if (double.TryParse(_controlwithoutDALI209.WarmX, NumberStyles.Float, CultureInfo.InvariantCulture, out var val))
            {
                // Warm x is parsed, scaled and rounded the same way as cool x.
                _viewModel.WarmX.Value = (ushort)Math.Round(val * _viewModel.XYMultiplyFactor);
            }
        }

        private void ControlOnChangedCoolY(object sender, EventArgs e)
        {
            if (double.TryParse(_controlwithoutDALI209.CoolY, NumberStyles.Float, CultureInfo.InvariantCulture, out var val))
            {
                // Cool y follows the same parse, scale and round path as x.
                _viewModel.CoolY.Value = (ushort)Math.Round(val * _viewModel.XYMultiplyFactor);
            }
        }

        private void ControlOnChangedWarmY(object sender, EventArgs e)
        {
            if (double.TryParse(_controlwithoutDALI209.WarmY, NumberStyles.Float, CultureInfo.InvariantCulture, out var val))
            {
                // Warm y follows the same parse, scale and round path.
                _viewModel.WarmY.Value = (ushort)Math.Round(val * _viewModel.XYMultiplyFactor);
            }
        }

        /// <summary>
        /// Tc text must parse as an integer, so text such as 6500.5 is rejected and
        /// TcPhysicalCoolest keeps its old value.
        /// </summary>
        private void ControlOnChangedCoolTc(object sender, EventArgs e)
        {
            if (int.TryParse(_controlwithoutDALI209.CoolTc, out var val))
            {
                _viewModel.TcPhysicalCoolest.Value = val;
            }
        }

        /// <summary>
        /// The warm Tc text goes to TcPhysicalWarmest under the same integer-only rule.
        /// </summary>
        private void ControlOnChangedWarmTc(object sender, EventArgs e)
        {
            if (int.TryParse(_controlwithoutDALI209.WarmTc, out var val))
            {
                _viewModel.TcPhysicalWarmest.Value = val;
            }
        }

        /// <summary>
        /// The rated lumen is accepted only as integer text and is stored in CoolRatedLm.
        /// </summary>
        private void ControlOnChangedCoolRatedLumen(object sender, EventArgs e)
        {
            if (int.TryParse(_controlwithoutDALI209.CoolRatedLumen, out var val))
            {
                _viewModel.CoolRatedLm.Value = val;
            }
        }

        /// <summary>
        /// The warm rated lumen follows the same integer-only rule and is stored in WarmRatedLm.
        /// </summary>
        private void ControlOnChangedWarmRatedLumen(object sender, EventArgs e)
        {
            if (int.TryParse(_controlwithoutDALI209.WarmRatedLumen, out var val))
            {
                _viewModel.WarmRatedLm.Value = val;
            }
        }


        private void ControlOnChangedCoolRatedCurrent(object sender, EventArgs e)
        {
            // A rated current is written only when the text parses as an integer. Writing it can
            // change the LANRALIN limits, which are shown again the next time PutValuesInView runs.
            if (int.TryParse(_controlwithoutDALI209.CoolRatedCurrent, out var val))
            {
                _viewModel.CoolRatedCurrent.Value = val;
            }
        }

        private void ControlOnChangedWarmRatedCurrent(object sender, EventArgs e)
        {
            // Same integer-only rule as the cool current, written to WarmRatedCurrent.
            if (int.TryParse(_controlwithoutDALI209.WarmRatedCurrent, out var val))
            {
                _viewModel.WarmRatedCurrent.Value = val;
            }
        }

        private void ControlOnChangedLightOutputOverTcRange(object sender, EventArgs e)
        {
            // The selected entry is narrowed to byte before it is stored in LightOutputOverTc.
            _viewModel.LightOutputOverTc.Value = (byte)_controlwithoutDALI209.LightOutputOverTcRange;
        }

        private void ControlOnChangedCoolLedLm(object sender, EventArgs e)
        {
            ushort val;
            // Only text in the range 0 to 65535 parses as a ushort, so values such as 70000 or -1
            // are dropped and CoolLedLm stays as it was.
            if (ushort.TryParse(_controlwithoutDALI209.CoolLedLm, out val))
            {
                _viewModel.CoolLedLm.Value =val;
            }
        }

        private void ControlOnChangedWarmLedLm(object sender, EventArgs e)
        {
            ushort val;
            // The warm LED lumen is parsed with the same ushort range rule.
            if (ushort.TryParse(_controlwithoutDALI209.WarmLedLm, out val))
            {
                _viewModel.WarmLedLm.Value =val;
            }
        }

        private void ControlOnChangedCoolLedLanralin(object sender, EventArgs e)
        {
            // The LANRALIN value is stored as a ushort. The range allowed in the control comes from the
            // Min and Max set in UpdateLightLevelConfigurationMinMax.
            _viewModel.CoolLANRALIN.Value = (ushort)_controlwithoutDALI209.CoolLedLanralin;
        }

        private void ControlOnChangedWarmLedLanralin(object sender, EventArgs e)
        {
            // The warm LANRALIN value is narrowed to ushort, the same way as the cool one.
            _viewModel.WarmLANRALIN.Value = (ushort)_controlwithoutDALI209.WarmLedLanralin;
        }

        private void ControlOnChangedTcOffset(object sender, EventArgs e)
        {
            // Stored as a signed short, so negative offsets from the control are kept.
            _viewModel.TcOffset.Value = (short)_controlwithoutDALI209.TcOffset;
        }

        /// <summary>
        /// Sets font-based scaling and turns on AutoScroll, so the screen can scroll when the
        /// docked control is taller than the visible area.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TunableWhiteView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "TunableWhiteView";
            this.ResumeLayout(false);
        }
    }
}
