/*
 * Binds three luminaire maintenance parameters of a DiiA diagnostics view model to one
 * ZentevikDiiADiagnosticsLuminaireMaintenanceControl docked at the top of this view. Data flows
 * from the model to the screen through PutValuesInView, which AddControls calls once and which
 * runs again on each property change once the handle exists; it scales each stored value by its
 * multiply factor and shows a blank where the value equals its MASK constant. Data flows from the
 * screen to the model through the three Changed handlers. Each handler keeps the raw text in a
 * field and rejects text above a fixed ceiling; otherwise it divides by the factor, rounds and
 * clips through its Validate method, snaps the text to a multiple of the factor and writes the
 * result to the view model. The raw-text fields are shared between each handler and its Validate
 * method, which overwrites them, so the handler's reads depend on whether they come before or
 * after that call.
 */
using Color = System.Drawing.Color;
using Control = System.Windows.Forms.Control;

namespace MultiOne.Features.View
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Globalization;
    using System.ComponentModel;
    using System.Timers;

    using Utility;
    using Logging;
    using NetworkLayout;
    using DatabaseHandler;
    using FileHandler;
    using ComponentCloud;
    using PluginInterface;
    using Cpp;
    using PrivilegesWrapper;
    using FeatureGenerics.ViewModel;
    using Nullable = System.Nullable;
    using FeatureDiagnostics.DiiA;
    using LordeMex.Features;
    using MultiOne.Features;

    partial class DiiADiagnosticsLuminaireMaintenanceView : ViewBase
    {
        /// <summary>
        /// Text forms of the stored values that the view shows as an empty field; each T_ value
        /// sits one below its mask and is folded into the mask value when typed. The comparisons
        /// are on strings, so they match only the exact integer text that rounded.ToString()
        /// produces.
        /// </summary>
        private const string MASK_RATEDMEDIAN_VALUE = "255";
        private const string T_MASK_RATEDMEDIAN_VALUE = "254";
        private const string MASK_INTERNALCONTROLGEAR_VALUE = "195";
        private const string T_MASK_INTERNALCONTROLGEAR_VALUE = "194";
        private const string MASK_RATEDMEDIANUSEFULLIGHTSOURCE_VALUE = "65535";
        private const string T_MASK_RATEDMEDIANUSEFULLIGHTSOURCE_VALUE = "65534";
        /// <summary>
        /// Dividing by 1 leaves the temperature unscaled, so ValidateInternalControlValue only
        /// rounds and clips; unlike the other two fields, the temperature uses no factor from the
        /// view model.
        /// </summary>
        private const int INTERNAL_CONTROL_GEAR_MULTIPLICATION_FACTOR = 1;

        /// <summary>
        /// The View-Model associated with this View.
        /// </summary>
        private readonly FeatureDiagnostics.DiiA.DiiADiagnosticsLuminaireMaintenanceViewModel _viewModel;
        /// <summary>
        /// Read only in InitializePrivileges, where it is dereferenced without a check, so the
        /// constructor argument must not be null.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges = null;
        /// <summary>
        /// Built by AddControls; PutValuesInView, InitializePrivileges and DisposeControls treat
        /// null as not yet built.
        /// </summary>
        private LordeMex.Features.ZentevikDiiADiagnosticsLuminaireMaintenanceControl _control;
        private CustomControlGenerator _customControlGenerator;
        /// <summary>
        /// Scratch value shared by each Changed handler and its Validate method: it first holds the
        /// raw text typed by the user. After validation it holds the rounded and clipped stored
        /// value as text, or empty when the text does not parse.
        /// </summary>
        private string _controlValue;
        private string _controlInternalControlGearValue;
        private string _controlRatedMedianUsefulLightSourceStarts;

        #region Class Constructor
        /// <summary>
        /// Both fields are assigned before AddControls, which reads the view model factors and the
        /// privileges. InitializeComponent runs first so the designer's resources and scaling are
        /// applied before the child control is added.
        /// </summary>
        internal DiiADiagnosticsLuminaireMaintenanceView(FeatureDiagnostics.DiiA.DiiADiagnosticsLuminaireMaintenanceViewModel viewModel,
             IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;
            InitializeComponent();
            AddControls();
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Detaches the three handlers attached in AddControls and unhooks the generator from the
        /// view model. The new EventHandler delegates compare equal to the ones that were added
        /// because they wrap the same method on the same instance. Nothing is detached if
        /// AddControls never built the control, and true is returned either way.
        /// </summary>
        protected override bool DisposeControls()
        {
            if (_control != null)
            {
                _control.RatedLuminaireChanged -= new EventHandler(RatedLuminaireChanged);
                _control.InternalControlGearChanged -= new EventHandler(InternalControlGearChanged);
                _control.RatedMedianLightSourceStartChanged -= new EventHandler(RatedMedianLightSourceStartChanged);
                _customControlGenerator.UnhookEvents(_viewModel);
            }
            return true;
        }

        /// <summary>
        /// Property changes are ignored until the window handle exists (Created). After that the
        /// refresh is run through Utility.Threading.ExecuteAction, with this view passed as the
        /// control to run against.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (base.Created)
            {
                Utility.Threading.ExecuteAction(() => UpdateOnPropertyChanged(e), this);
            }
        }

        /// <summary>
        /// Pushes all three view model values into the control; it does nothing before AddControls
        /// has built the control.
        /// </summary>
        protected override sealed void PutValuesInView()
        {
            if (_control == null)
                return;

            UpdateRatedMedianUsefulLifeOfLuminaire();
            UpdateInternalControlGearReferenceTemperature();
            UpdateRatedMedianUsefulLightSourceStarts();
        }
        #endregion

        #region Private Event Handler
        /// <summary>
        /// Wraps the refresh in SetUpdateState(true) and SetUpdateState(false), then signals
        /// completion. The event arguments are not consulted, so any property change refreshes all
        /// three fields.
        /// </summary>
        private void UpdateOnPropertyChanged(PropertyChangedEventArgs e)
        {
            SetUpdateState(true);
            PutValuesInView();
            SetUpdateState(false);
            InvokeViewUpdateCompleted();
        }
        #endregion

        #region Other Methods

        /// <summary>
        /// Adds the controls
        /// </summary>
        private void AddControls()
        {
            // On the first call _control is still null and Controls.Contains returns false, so the
            // control is built; a later call made after the control was added returns early.
            if (this.Controls.Contains(_control))
                return;

            _control = new LordeMex.Features.ZentevikDiiADiagnosticsLuminaireMaintenanceControl
            {
                Dock = DockStyle.Top
            };
            // The multiply factors reach the control before the change handlers are hooked and
            // before the first PutValuesInView, so the first display already uses scaled values.
            _control.SetRatedMedianUsefulLifeOfLuminaireMultiplyFactor(_viewModel.RatedMedianUsefulLifeOfLuminaireMultiplyFactor);
            _control.SetRatedMedianUsefulLightSourceStartsMultiplyFactor(_viewModel.RatedMedianUsefulLightSourceStartsMultiplyFactor);
            _control.RatedLuminaireChanged += new EventHandler(RatedLuminaireChanged);
            _control.InternalControlGearChanged += new EventHandler(InternalControlGearChanged);
            _control.RatedMedianLightSourceStartChanged += new EventHandler(RatedMedianLightSourceStartChanged);
            _customControlGenerator = new CustomControlGenerator();
            _customControlGenerator.HookEvents(_viewModel);

            // The control is added before PutValuesInView and InitializePrivileges so that both
            // act on the live child control.
            this.Controls.Add(_control);
            PutValuesInView();
            InitializePrivileges();
        }

        private void InitializePrivileges()
        {
            if (_control == null)
                return;

            // Editing is allowed only when the adapter grants ConfigurationModify on this feature;
            // this is evaluated once, from AddControls, and is not re-read on later refreshes.
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.DiiADiagnosticsLuminaireMaintenance,
                FeatureOperation.ConfigurationModify);
        }

        private void UpdateRatedMedianUsefulLifeOfLuminaire()
        {
            // While the control shows the Invalid border, which RatedLuminaireChanged sets for
            // text above 255000, the typed text is left alone. A refresh therefore does not
            // overwrite the rejected input with the old stored value.
            if (_control.RatedMedianUsefulLifeOfLuminaireStatus != ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Invalid))
            {
                // A stored value equal to the mask (255) shows as an empty field; any other value
                // is multiplied by the factor, so with a factor of 1000 a stored 20 shows as
                // 20000.
                _control.RatedMedianUsefulLifeOfLuminaire = _viewModel.RatedMedianUsefulLifeOfLuminaire.Value == Convert.ToByte(MASK_RATEDMEDIAN_VALUE) ? string.Empty : (_viewModel.RatedMedianUsefulLifeOfLuminaire.Value * _viewModel.RatedMedianUsefulLifeOfLuminaireMultiplyFactor).ToString();
                _control.RatedMedianUsefulLifeOfLuminaireStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.RatedMedianUsefulLifeOfLuminaire.Status);
                _control.RatedMedianUsefulLifeOfLuminaireMessage = _viewModel.RatedMedianUsefulLifeOfLuminaire.StatusMessage;
            }
            else
            {
                // Reached only while the control shows Invalid; it re-applies Invalid and the
                // range message to the view model so that its status matches the control border.
                if (_control.RatedMedianUsefulLifeOfLuminaireStatus == ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Invalid))
                {
                    _viewModel.RatedMedianUsefulLifeOfLuminaire.Status = ParameterStatus.Invalid;
                    _viewModel.RatedMedianUsefulLifeOfLuminaire.StatusMessage = "please enter numbers between 0 to 255000";
                }
            }
        }

        private void UpdateInternalControlGearReferenceTemperature()
        {
            // Same scheme as the luminaire life, except the temperature is shown unscaled; the
            // Invalid branch holds text above 195 that was typed into the field.
            if (_control.InternalControlGearReferenceTemperatureStatus != ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Invalid))
            {
                // A stored 25 shows as "25", while a stored 195 shows as an empty field.
                _control.InternalControlGearReferenceTemperature = _viewModel.InternalControlGearReferenceTemperature.Value == Convert.ToInt16(MASK_INTERNALCONTROLGEAR_VALUE) ? string.Empty : _viewModel.InternalControlGearReferenceTemperature.Value.ToString();
                _control.InternalControlGearReferenceTemperatureStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.InternalControlGearReferenceTemperature.Status);
                _control.InternalControlGearReferenceTemperatureMessage = _viewModel.InternalControlGearReferenceTemperature.StatusMessage;
            }
            else
            {
                if (_control.InternalControlGearReferenceTemperatureStatus == ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Invalid))
                {
                    _viewModel.InternalControlGearReferenceTemperature.Status = ParameterStatus.Invalid;
                    _viewModel.InternalControlGearReferenceTemperature.StatusMessage = "please enter numbers between -60 to 195";
                }
            }
        }

        private void UpdateRatedMedianUsefulLightSourceStarts()
        {
            // Same scheme again with a ushort value: 65535 shows as empty and any other value is
            // multiplied by the starts factor, so with a factor of 100 a stored 500 shows as
            // 50000.
            if (_control.RatedMedianUsefulLightSourceStartsStatus != ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Invalid))
            {
                _control.RatedMedianUsefulLightSourceStarts = _viewModel.RatedMedianUsefulLightSourceStarts.Value == Convert.ToUInt16(MASK_RATEDMEDIANUSEFULLIGHTSOURCE_VALUE) ? string.Empty : (_viewModel.RatedMedianUsefulLightSourceStarts.Value * _viewModel.RatedMedianUsefulLightSourceStartsMultiplyFactor).ToString();
                _control.RatedMedianUsefulLightSourceStartsStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.RatedMedianUsefulLightSourceStarts.Status);
                _control.RatedMedianUsefulLightSourceStartsMessage = _viewModel.RatedMedianUsefulLightSourceStarts.StatusMessage;
            }
            else
            {
                if (_control.RatedMedianUsefulLightSourceStartsStatus == ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Invalid))
                {
                    _viewModel.RatedMedianUsefulLightSourceStarts.Status = ParameterStatus.Invalid;
                    _viewModel.RatedMedianUsefulLightSourceStarts.StatusMessage = "please enter numbers between 0 to 6553500";
                }
            }
        }
        #endregion

        #region user defined event handlers

        /// <summary>
        /// Turns the luminaire text into a stored count. It parses with the invariant culture,
        /// allowing only a sign and a decimal point, then divides by the factor, rounds, and clips
        /// to the view model Min..Max through Validation.Clip. Math.Round rounds half to even, so
        /// with a factor of 1000 "12600" gives 13 but "12500" gives 12. Text that is empty or does
        /// not parse leaves _controlValue empty.
        /// </summary>
        private void ValidateValue()
        {
            if (double.TryParse(_control.RatedMedianUsefulLifeOfLuminaire, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                                             CultureInfo.InvariantCulture, out var value))
            {
                double rounded = Math.Round(value / _viewModel.RatedMedianUsefulLifeOfLuminaireMultiplyFactor);
                rounded = Validation.Clip(rounded, _viewModel.RatedMedianUsefulLifeOfLuminaire.Min, _viewModel.RatedMedianUsefulLifeOfLuminaire.Max);
                _controlValue = rounded.ToString();
            }
            else
            {
                _controlValue = string.Empty;
            }
        }

        /// <summary>
        /// Handles an edit of the luminaire life text; the raw text is saved first so it can be
        /// written back if it is rejected.
        /// </summary>
        private void RatedLuminaireChanged(object sender, EventArgs e)
        {
            _controlValue = _control.RatedMedianUsefulLifeOfLuminaire;
            if (_control.RatedMedianUsefulLifeOfLuminaire != string.Empty)
            {
                if (double.TryParse(_control.RatedMedianUsefulLifeOfLuminaire, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                                                CultureInfo.InvariantCulture, out double result))
                {
                    // Only the upper bound is checked here; values below Min, including negatives,
                    // pass on and are raised to Min by the clip in ValidateValue. Text above
                    // 255000 marks both the view model and the control Invalid, writes the typed
                    // text back and leaves the stored value unchanged.
                    if (result > 255000)
                    {
                        _viewModel.RatedMedianUsefulLifeOfLuminaire.Status = ParameterStatus.Invalid;
                        _viewModel.RatedMedianUsefulLifeOfLuminaire.StatusMessage = "please enter numbers between 0 to 255000";
                        _control.RatedMedianUsefulLifeOfLuminaireStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.RatedMedianUsefulLifeOfLuminaire.Status);
                        _control.RatedMedianUsefulLifeOfLuminaireMessage = _viewModel.RatedMedianUsefulLifeOfLuminaire.StatusMessage;
                        _control.RatedMedianUsefulLifeOfLuminaire = _controlValue;
                    }
                    else
                    {
                        // ValidateValue replaces _controlValue with the rounded and clipped count;
                        // the text is then snapped to count times factor, so with a factor of 1000
                        // "12600" becomes "13000".
                        ValidateValue();
                        if (_control.RatedMedianUsefulLifeOfLuminaire != string.Empty)
                        {
                            _control.RatedMedianUsefulLifeOfLuminaire = (Convert.ToInt32(_controlValue) * _viewModel.RatedMedianUsefulLifeOfLuminaireMultiplyFactor).ToString(CultureInfo.InvariantCulture);
                        }
                        // decValue holds the stored count as text. Both the mask text and the text
                        // one below it are stored as the mask value and blank the field, so with a
                        // factor of 1000, typing 254000 or 255000 clears the field and stores 255.
                        var decValue = _controlValue.ToString();

                        if ((decValue == MASK_RATEDMEDIAN_VALUE) || (decValue == T_MASK_RATEDMEDIAN_VALUE))
                        {
                            _control.RatedMedianUsefulLifeOfLuminaireStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                            _control.RatedMedianUsefulLifeOfLuminaireMessage = " ";
                            _viewModel.RatedMedianUsefulLifeOfLuminaire.Value = Convert.ToByte(MASK_RATEDMEDIAN_VALUE);
                            _control.RatedMedianUsefulLifeOfLuminaire = string.Empty;
                        }
                        else if (decValue == string.Empty)
                        {
                            _control.RatedMedianUsefulLifeOfLuminaireStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                            _control.RatedMedianUsefulLifeOfLuminaireMessage = " ";
                            _viewModel.RatedMedianUsefulLifeOfLuminaire.Value = Convert.ToByte(MASK_RATEDMEDIAN_VALUE);
                        }
                        else
                        {
                            _control.RatedMedianUsefulLifeOfLuminaireStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                            _control.RatedMedianUsefulLifeOfLuminaireMessage = " ";
                            _viewModel.RatedMedianUsefulLifeOfLuminaire.Value = Convert.ToByte(decValue);
                        }
                    }
                }
                else
                {
                    // Text that does not parse as a number, such as "abc", is not flagged: the
                    // field is shown as Valid, its text stays as typed and the view model value
                    // drops to Min.
                    _control.RatedMedianUsefulLifeOfLuminaireStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                    _control.RatedMedianUsefulLifeOfLuminaireMessage = " ";
                    _viewModel.RatedMedianUsefulLifeOfLuminaire.Value = _viewModel.RatedMedianUsefulLifeOfLuminaire.Min;
                }
            }
            else
            {
                // For an empty field, ValidateValue leaves _controlValue empty and no snapping
                // happens; the empty branch below then stores the mask value, so clearing the
                // field stores 255.
                ValidateValue();
                if (_control.RatedMedianUsefulLifeOfLuminaire != string.Empty)
                {
                    _control.RatedMedianUsefulLifeOfLuminaire = (Convert.ToInt32(_controlValue) * _viewModel.RatedMedianUsefulLifeOfLuminaireMultiplyFactor).ToString(CultureInfo.InvariantCulture);
                }
                var decValue = _controlValue.ToString();

                if ((decValue == MASK_RATEDMEDIAN_VALUE) || (decValue == T_MASK_RATEDMEDIAN_VALUE))
                {
                    _control.RatedMedianUsefulLifeOfLuminaireStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                    _control.RatedMedianUsefulLifeOfLuminaireMessage = " ";
                    _viewModel.RatedMedianUsefulLifeOfLuminaire.Value = Convert.ToByte(MASK_RATEDMEDIAN_VALUE);
                    _control.RatedMedianUsefulLifeOfLuminaire = string.Empty;
                }
                else if (decValue == string.Empty)
                {
                    _control.RatedMedianUsefulLifeOfLuminaireStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                    _control.RatedMedianUsefulLifeOfLuminaireMessage = " ";
                    _viewModel.RatedMedianUsefulLifeOfLuminaire.Value = Convert.ToByte(MASK_RATEDMEDIAN_VALUE);
                }
                else
                {
                    _control.RatedMedianUsefulLifeOfLuminaireStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                    _control.RatedMedianUsefulLifeOfLuminaireMessage = " ";
                    _viewModel.RatedMedianUsefulLifeOfLuminaire.Value = Convert.ToByte(decValue);
                }
            }
        }

        /// <summary>
        /// Same flow as RatedLuminaireChanged but for the temperature, with no view model factor, a
        /// ceiling of 195 and mask texts of 195 and 194.
        /// </summary>
        private void InternalControlGearChanged(object sender, EventArgs e)
        {
            _controlInternalControlGearValue = _control.InternalControlGearReferenceTemperature;
            if (_control.InternalControlGearReferenceTemperature != string.Empty)
            {
                if (double.TryParse(_control.InternalControlGearReferenceTemperature, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                                               CultureInfo.InvariantCulture, out double result))
                {
                    // Only the ceiling is tested: a value such as -80 passes here and is raised to
                    // the view model Min by ValidateInternalControlValue.
                    if (result > 195)
                    {
                        _viewModel.InternalControlGearReferenceTemperature.Status = ParameterStatus.Invalid;
                        _viewModel.InternalControlGearReferenceTemperature.StatusMessage = "please enter numbers between-60 to 195";
                        _control.InternalControlGearReferenceTemperatureStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.InternalControlGearReferenceTemperature.Status);
                        _control.InternalControlGearReferenceTemperatureMessage = _viewModel.InternalControlGearReferenceTemperature.StatusMessage;
                        _control.InternalControlGearReferenceTemperature = _controlInternalControlGearValue;
                    }
                    else
                    {
                        ValidateInternalControlValue();
                        if (_control.InternalControlGearReferenceTemperature != string.Empty)
                        {
                            // Rewrites the text as the rounded whole number, so "25.6" becomes
                            // "26".
                            _control.InternalControlGearReferenceTemperature = Convert.ToInt16(_controlInternalControlGearValue).ToString(CultureInfo.InvariantCulture);
                        }
                        var decValue = _controlInternalControlGearValue.ToString();
                        // The mask constants are converted through Convert.ToInt16 and back to
                        // text, giving "195" and "194"; typing either one stores 195 and blanks
                        // the field.
                        if((decValue == Convert.ToInt16(MASK_INTERNALCONTROLGEAR_VALUE).ToString()) || (decValue == Convert.ToInt16(T_MASK_INTERNALCONTROLGEAR_VALUE).ToString()))
                        {
                            _control.InternalControlGearReferenceTemperatureStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                            _control.InternalControlGearReferenceTemperatureMessage = " ";
                            _viewModel.InternalControlGearReferenceTemperature.Value = Convert.ToInt16(MASK_INTERNALCONTROLGEAR_VALUE);
                            _control.InternalControlGearReferenceTemperature = string.Empty;
                        }
                        else if (decValue == string.Empty)
                        {
                            _control.InternalControlGearReferenceTemperatureStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                            _control.InternalControlGearReferenceTemperatureMessage = " ";
                            _viewModel.InternalControlGearReferenceTemperature.Value = Convert.ToInt16(MASK_INTERNALCONTROLGEAR_VALUE);
                        }
                        else
                        {
                            _control.InternalControlGearReferenceTemperatureStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                            _control.InternalControlGearReferenceTemperatureMessage = " ";
                            _viewModel.InternalControlGearReferenceTemperature.Value = Convert.ToInt16(decValue);
                        }
                    }
                }
                else
                {
                    // Text that does not parse is shown as Valid and left unchanged, while the
                    // stored temperature drops to Min.
                    _control.InternalControlGearReferenceTemperatureStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                    _control.InternalControlGearReferenceTemperatureMessage = " ";
                    _viewModel.InternalControlGearReferenceTemperature.Value = _viewModel.InternalControlGearReferenceTemperature.Min;
                }
            }
            else
            {
                // Clearing the field stores 195, the value that
                // UpdateInternalControlGearReferenceTemperature shows as empty.
                ValidateInternalControlValue();
                if (_control.InternalControlGearReferenceTemperature != string.Empty)
                {
                    _control.InternalControlGearReferenceTemperature = Convert.ToInt16(_controlInternalControlGearValue).ToString(CultureInfo.InvariantCulture);
                }
                var decValue = _controlInternalControlGearValue.ToString();
                if ((decValue == Convert.ToInt16(MASK_INTERNALCONTROLGEAR_VALUE).ToString()) || (decValue == Convert.ToInt16(T_MASK_INTERNALCONTROLGEAR_VALUE).ToString()))
                {
                    _control.InternalControlGearReferenceTemperatureStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                    _control.InternalControlGearReferenceTemperatureMessage = " ";
                    _viewModel.InternalControlGearReferenceTemperature.Value = Convert.ToInt16(MASK_INTERNALCONTROLGEAR_VALUE);
                    _control.InternalControlGearReferenceTemperature = string.Empty;
                }
                else if (decValue == string.Empty)
                {
                    _control.InternalControlGearReferenceTemperatureStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                    _control.InternalControlGearReferenceTemperatureMessage = " ";
                    _viewModel.InternalControlGearReferenceTemperature.Value = Convert.ToInt16(MASK_INTERNALCONTROLGEAR_VALUE);
                }
                else
                {
                    _control.InternalControlGearReferenceTemperatureStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                    _control.InternalControlGearReferenceTemperatureMessage = " ";
                    _viewModel.InternalControlGearReferenceTemperature.Value = Convert.ToInt16(decValue);
                }
            }
        }

        /// <summary>
        /// Same flow for the light source starts, with a ceiling of 6553500, the view model's
        /// starts factor, and mask texts 65535 and 65534, stored as a ushort.
        /// </summary>
        private void RatedMedianLightSourceStartChanged(object sender, EventArgs e)
        {
            _controlRatedMedianUsefulLightSourceStarts = _control.RatedMedianUsefulLightSourceStarts;
            if (_control.RatedMedianUsefulLightSourceStarts != string.Empty)
            {
                if (double.TryParse(_control.RatedMedianUsefulLightSourceStarts, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                                              CultureInfo.InvariantCulture, out double result))
                {
                    if (result > 6553500)
                    {
                        _viewModel.RatedMedianUsefulLightSourceStarts.Status = ParameterStatus.Invalid;
                        _viewModel.RatedMedianUsefulLightSourceStarts.StatusMessage = "please enter numbers between 0 to 6553500";
                        _control.RatedMedianUsefulLightSourceStartsStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.RatedMedianUsefulLightSourceStarts.Status);
                        _control.RatedMedianUsefulLightSourceStartsMessage = _viewModel.RatedMedianUsefulLightSourceStarts.StatusMessage;
                        _control.RatedMedianUsefulLightSourceStarts = _controlRatedMedianUsefulLightSourceStarts;
                    }
                    else
                    {
                        ValidateRatedMedianLightSourceControlValue();
                        if (_control.RatedMedianUsefulLightSourceStarts != string.Empty)
                        {
                            // Snaps the text to stored count times factor: with a factor of 100,
                            // "12345" gives 123.45, which rounds to 123 and is shown as "12300".
                            _control.RatedMedianUsefulLightSourceStarts = (Convert.ToInt32(_controlRatedMedianUsefulLightSourceStarts) * _viewModel.RatedMedianUsefulLightSourceStartsMultiplyFactor).ToString(CultureInfo.InvariantCulture);
                        }
                        var decValue = _controlRatedMedianUsefulLightSourceStarts.ToString();

                        // With a factor of 100, typing 6553400 or 6553500 gives a count of 65534
                        // or 65535; both are stored as 65535 and the field is blanked.
                        if ((decValue == MASK_RATEDMEDIANUSEFULLIGHTSOURCE_VALUE) || (decValue == T_MASK_RATEDMEDIANUSEFULLIGHTSOURCE_VALUE))
                        {
                            _control.RatedMedianUsefulLightSourceStartsStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                            _control.RatedMedianUsefulLightSourceStartsMessage = " ";
                            _viewModel.RatedMedianUsefulLightSourceStarts.Value = Convert.ToUInt16(MASK_RATEDMEDIANUSEFULLIGHTSOURCE_VALUE);
                            _control.RatedMedianUsefulLightSourceStarts = string.Empty;
                        }
                        else if (decValue == string.Empty)
                        {
                            _control.RatedMedianUsefulLightSourceStartsStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                            _control.RatedMedianUsefulLightSourceStartsMessage = " ";
                            _viewModel.RatedMedianUsefulLightSourceStarts.Value = Convert.ToUInt16(MASK_RATEDMEDIANUSEFULLIGHTSOURCE_VALUE);
                        }
                        else
                        {
                            _control.RatedMedianUsefulLightSourceStartsStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                            _control.RatedMedianUsefulLightSourceStartsMessage = " ";
                            _viewModel.RatedMedianUsefulLightSourceStarts.Value = Convert.ToUInt16(decValue);
                        }
                    }
                }
                else
                {
                    // Text that does not parse is shown as Valid and left as typed, while the
                    // stored starts value falls to Min.
                    _control.RatedMedianUsefulLightSourceStartsStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                    _control.RatedMedianUsefulLightSourceStartsMessage = " ";
                    _viewModel.RatedMedianUsefulLightSourceStarts.Value = _viewModel.RatedMedianUsefulLightSourceStarts.Min;
                }
            }
            else
            {
                // Clearing the field stores 65535, which the next refresh shows as empty.
                ValidateRatedMedianLightSourceControlValue();
                if (_control.RatedMedianUsefulLightSourceStarts != string.Empty)
                {
                    _control.RatedMedianUsefulLightSourceStarts = (Convert.ToInt32(_controlRatedMedianUsefulLightSourceStarts) * _viewModel.RatedMedianUsefulLightSourceStartsMultiplyFactor).ToString(CultureInfo.InvariantCulture);
                }
                var decValue = _controlRatedMedianUsefulLightSourceStarts.ToString();

                if ((decValue == MASK_RATEDMEDIANUSEFULLIGHTSOURCE_VALUE) || (decValue == T_MASK_RATEDMEDIANUSEFULLIGHTSOURCE_VALUE))
                {
                    _control.RatedMedianUsefulLightSourceStartsStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                    _control.RatedMedianUsefulLightSourceStartsMessage = " ";
                    _viewModel.RatedMedianUsefulLightSourceStarts.Value = Convert.ToUInt16(MASK_RATEDMEDIANUSEFULLIGHTSOURCE_VALUE);
                    _control.RatedMedianUsefulLightSourceStarts = string.Empty;
                }
                else if (decValue == string.Empty)
                {
                    _control.RatedMedianUsefulLightSourceStartsStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                    _control.RatedMedianUsefulLightSourceStartsMessage = " ";
                    _viewModel.RatedMedianUsefulLightSourceStarts.Value = Convert.ToUInt16(MASK_RATEDMEDIANUSEFULLIGHTSOURCE_VALUE);
                }
                else
                {
                    _control.RatedMedianUsefulLightSourceStartsStatus = ViewUtility.ParameterStatusToBorderStatus(ParameterStatus.Valid);
                    _control.RatedMedianUsefulLightSourceStartsMessage = " ";
                    _viewModel.RatedMedianUsefulLightSourceStarts.Value = Convert.ToUInt16(decValue);
                }
            }
        }

        /// <summary>
        /// Rounds and clips the temperature text to the view model Min..Max; dividing by 1 leaves
        /// it unscaled, so "-60.4" gives -60. Text that is empty or does not parse leaves the
        /// scratch value empty.
        /// </summary>
        private void ValidateInternalControlValue()
        {
            if (double.TryParse(_control.InternalControlGearReferenceTemperature, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                                                          CultureInfo.InvariantCulture, out var value))
            {
                double rounded = Math.Round(value / INTERNAL_CONTROL_GEAR_MULTIPLICATION_FACTOR);
                rounded = Validation.Clip(rounded, _viewModel.InternalControlGearReferenceTemperature.Min, _viewModel.InternalControlGearReferenceTemperature.Max);
                _controlInternalControlGearValue = rounded.ToString();
            }
            else
            {
                _controlInternalControlGearValue = string.Empty;
            }
        }

        /// <summary>
        /// Works like ValidateValue but for the starts field, using the starts factor and the
        /// starts Min..Max; with a factor of 100, "6553549" gives 65535.49, which rounds to 65535.
        /// </summary>
        private void ValidateRatedMedianLightSourceControlValue()
        {
            if (double.TryParse(_control.RatedMedianUsefulLightSourceStarts, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                                                          CultureInfo.InvariantCulture, out var value))
            {
                double rounded = Math.Round(value / _viewModel.RatedMedianUsefulLightSourceStartsMultiplyFactor);
                rounded = Validation.Clip(rounded, _viewModel.RatedMedianUsefulLightSourceStarts.Min, _viewModel.RatedMedianUsefulLightSourceStarts.Max);
                _controlRatedMedianUsefulLightSourceStarts = rounded.ToString();
            }
            else
            {
                _controlRatedMedianUsefulLightSourceStarts = string.Empty;
            }
        }
        #endregion
    }
}
