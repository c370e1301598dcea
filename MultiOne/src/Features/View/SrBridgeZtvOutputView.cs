/*
 * Binds a settings view model to a hosted WinForms control that edits a curve choice and a
 * 19-point user-specified curve, each point pairing an output voltage with a dim level. The
 * constructor builds the control to fill the view, fills its curve combo box, attaches two change
 * handlers, copies model values into the control and then applies the modify privilege.
 * Model-to-control copying runs between SuspendEvents and ResumeEvents calls on the control.
 * Control-to-model writes go through the two handlers. Voltages are held raw in the model,
 * multiplied by _outputVoltageMultiplyFactor for display and divided by it again when written
 * back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FeatureSrBridgeZtvOutput;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
	/// <summary>
	/// View for one feature; it keeps no copy of the curve data itself, only the scale factor, so
	/// the view model stays the single store of values.
	/// </summary>
	internal class SrBridgeZtvOutputView : ViewBase
	{
		private readonly SrBridgeZtvOutputViewModel _viewModel;
		/// <summary>
		/// Read only once, in InitializePrivileges, so a privilege change after construction is not
		/// reflected in the control.
		/// </summary>
		private readonly IPrivilegesAdapter _privileges;
		private readonly ZentevikSrBridgeZtvOutputControl _control;

        /// <summary>
        /// Shared by both directions of the voltage conversion, so display and write-back always
        /// use the same scale. It starts at 0.1 and is replaced by the first curve point's factor
        /// in UpdateUserSpecifiedCurves. With 0.1, a raw value of 120 displays as about 12, and a
        /// displayed 12.5 is written back as 125.
        /// </summary>
        private double _outputVoltageMultiplyFactor = 0.1;

		internal SrBridgeZtvOutputView(SrBridgeZtvOutputViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
			_viewModel = viewModel;
			_privileges = privileges;

            InitializeComponent();

			// Filling the view means the control takes the size set in InitializeComponent.
			_control = new ZentevikSrBridgeZtvOutputControl 
			{
				Dock = DockStyle.Fill
			};

		    Controls.Add(_control);

            // The combo box is filled before PutValuesInView assigns the current selection, so the
            // items exist when the selection is set.
            _control.InitializeZtvCurveSelectionComboBox(SrBridgeZtvOutputViewModelDefaults.ZtvCurves);

			// Handlers are attached before the initial copy; that copy runs inside the control's
			// SuspendEvents and ResumeEvents calls.
			_control.ZtvCurveSelectionChanged += ControlOnZtvCurveSelectionChanged;
			_control.UserSpecifiedCurveChanged += ControlOnUserSpecifiedCurveChanged;

			// Values go in first; ConfiguringAllowed is set afterwards from the privilege check.
			PutValuesInView();
			InitializePrivileges();
		}

        /// <summary>
        /// Detaches both handlers so the control no longer calls into this view after disposal.
        /// </summary>
        protected override bool DisposeControls()
        {
            _control.ZtvCurveSelectionChanged -= ControlOnZtvCurveSelectionChanged;
            _control.UserSpecifiedCurveChanged -= ControlOnUserSpecifiedCurveChanged;

            return true;
        }

        /// <summary>
        /// Sealed because the constructor calls it, so no subclass can override it. The selection
        /// is updated before the curve points, and UpdateUserSpecifiedCurves refreshes the scale
        /// factor before it scales any voltage.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            _control.SuspendEvents();
            UpdateZtvCurveSelection();
            UpdateUserSpecifiedCurves();
            _control.ResumeEvents();
        }

		private void InitializePrivileges()
		{
			// True only when the privileges adapter allows configuration changes on this feature.
			_control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.SrBridgeZtvOutput, FeatureOperation.ConfigurationModify);
		}

		/// <summary>
		/// For the selection, status and message are assigned before the value itself.
		/// </summary>
		private void UpdateZtvCurveSelection()
		{
			_control.ZtvCurveSelectionStatus = _viewModel.ZtvCurveSelection.Status.ParameterStatusToBorderStatus();
			_control.ZtvCurveSelectionStatusMessage = _viewModel.ZtvCurveSelection.StatusMessage;
			_control.ZtvCurveSelection = _viewModel.ZtvCurveSelection.Value;
		}

		/// <summary>
		/// Indexes Parameters 0 through 18 directly, so the view model must supply 19 points. When
		/// there is at least one point, the first point supplies the scale factor and the dim-level
		/// and voltage limits for every point on the control.
		/// </summary>
		private void UpdateUserSpecifiedCurves()
		{
            if (_viewModel.UserSpecifiedCurves.Parameters.Any())
            {
                // Only the first point is read for the limits and factor; later points are assumed
                // to share them.
                var c = _viewModel.UserSpecifiedCurves.Parameters.First();

                // Replacing the field here also changes the factor that
                // ControlOnUserSpecifiedCurveChanged divides by on later edits.
                _outputVoltageMultiplyFactor = c.OutputVoltageMultiplyFactor;

                // The voltage minimum and maximum are multiplied into volts. Convert.ToInt32 rounds half
                // to even: 125 * 0.1 = 12.5 becomes 12, while 135 * 0.1 = 13.5 becomes 14.
                _control.InitializeUserSpecifiedCurveDefaults(c.DimLevel.Min, 
                                                              c.DimLevel.Max,
                                                              Convert.ToInt32(c.OutputVoltage.Min * _outputVoltageMultiplyFactor), Convert.ToInt32(c.OutputVoltage.Max * _outputVoltageMultiplyFactor));
            }

			// One status and message cover the whole curve rather than each point.
			_control.UserSpecifiedCurveStatus = _viewModel.UserSpecifiedCurves.Status.ParameterStatusToBorderStatus();
			_control.UserSpecifiedCurveStatusMessage = _viewModel.UserSpecifiedCurves.StatusMessage;

			// Each point becomes a pair: the key is the scaled voltage as a double and the value
			// is the unscaled dim level. For example, a raw voltage of 50 with factor 0.1 shows as
			// about 5.
			_control.UserSpecifiedCurve0 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[0].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		   _viewModel.UserSpecifiedCurves.Parameters[0].DimLevel.Value);

			_control.UserSpecifiedCurve1 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[1].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		   _viewModel.UserSpecifiedCurves.Parameters[1].DimLevel.Value);

			_control.UserSpecifiedCurve2 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[2].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		   _viewModel.UserSpecifiedCurves.Parameters[2].DimLevel.Value);

			_control.UserSpecifiedCurve3 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[3].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		   _viewModel.UserSpecifiedCurves.Parameters[3].DimLevel.Value);

			_control.UserSpecifiedCurve4 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[4].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		   _viewModel.UserSpecifiedCurves.Parameters[4].DimLevel.Value);

			// Points 1 to 18 repeat the pattern of point 0 with their own index and their own
			// control property.
			_control.UserSpecifiedCurve5 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[5].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		   _viewModel.UserSpecifiedCurves.Parameters[5].DimLevel.Value);

			_control.UserSpecifiedCurve6 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[6].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		   _viewModel.UserSpecifiedCurves.Parameters[6].DimLevel.Value);

			_control.UserSpecifiedCurve7 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[7].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		   _viewModel.UserSpecifiedCurves.Parameters[7].DimLevel.Value);

			_control.UserSpecifiedCurve8 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[8].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		   _viewModel.UserSpecifiedCurves.Parameters[8].DimLevel.Value);

			_control.UserSpecifiedCurve9 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[9].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		   _viewModel.UserSpecifiedCurves.Parameters[9].DimLevel.Value);

			_control.UserSpecifiedCurve10 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[10].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		    _viewModel.UserSpecifiedCurves.Parameters[10].DimLevel.Value);

			_control.UserSpecifiedCurve11 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[11].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		    _viewModel.UserSpecifiedCurves.Parameters[11].DimLevel.Value);

			_control.UserSpecifiedCurve12 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[12].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		    _viewModel.UserSpecifiedCurves.Parameters[12].DimLevel.Value);

			_control.UserSpecifiedCurve13 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[13].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																		    _viewModel.UserSpecifiedCurves.Parameters[13].DimLevel.Value);

			_control.UserSpecifiedCurve14 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[14].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																			_viewModel.UserSpecifiedCurves.Parameters[14].DimLevel.Value);

			_control.UserSpecifiedCurve15 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[15].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																			_viewModel.UserSpecifiedCurves.Parameters[15].DimLevel.Value);

			_control.UserSpecifiedCurve16 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[16].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																			_viewModel.UserSpecifiedCurves.Parameters[16].DimLevel.Value);

			_control.UserSpecifiedCurve17 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[17].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																			_viewModel.UserSpecifiedCurves.Parameters[17].DimLevel.Value);

			// Point 18 is the last one; adding a point would need another control property here
			// and two matching cases in the change handler.
			_control.UserSpecifiedCurve18 = new KeyValuePair<double, int>(_viewModel.UserSpecifiedCurves.Parameters[18].OutputVoltage.Value * _outputVoltageMultiplyFactor,
																			_viewModel.UserSpecifiedCurves.Parameters[18].DimLevel.Value);
		}

		/// <summary>
		/// Copies the control's selected curve into the view model whenever the control reports a
		/// selection change.
		/// </summary>
		private void ControlOnZtvCurveSelectionChanged(object sender, EventArgs eventArgs)
		{
			_viewModel.ZtvCurveSelection.Value = _control.ZtvCurveSelection;
		}

		/// <summary>
		/// Dispatches on the Name carried by the event: "nudInputVoltageN" updates OutputVoltage of
		/// point N and "nudDimlevelN" updates DimLevel of point N. Names not listed match no case
		/// and are ignored. Each case reads the whole pair from the control but writes back only
		/// the half that changed.
		/// </summary>
		private void ControlOnUserSpecifiedCurveChanged(object sender, PropertyEventArgs srBridgeZtvOutputEventArgs)
		{
			switch (srBridgeZtvOutputEventArgs.Name)
			{
				case "nudInputVoltage0":
					// Division by the factor undoes the display scaling; Convert.ToByte rounds to
					// the nearest whole number, half to even, so small floating-point error
					// disappears. For example, 12.5 / 0.1 comes out at about 125 and is stored as
					// 125. Results below 0 or above 255 make Convert.ToByte throw
					// OverflowException.
					_viewModel.UserSpecifiedCurves.Parameters[0].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve0.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel0":
					// Dim levels are not scaled; the int is narrowed to a byte, and values outside
					// 0 to 255 make Convert.ToByte throw OverflowException.
					_viewModel.UserSpecifiedCurves.Parameters[0].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve0.Value);
					break;

                // Cases for the remaining points follow the same voltage-then-dim-level pattern; a
                // name and its index must agree or an edit lands on the wrong point.
                case "nudInputVoltage1":
					_viewModel.UserSpecifiedCurves.Parameters[1].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve1.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel1":
					_viewModel.UserSpecifiedCurves.Parameters[1].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve1.Value);
					break;

				case "nudInputVoltage2":
					_viewModel.UserSpecifiedCurves.Parameters[2].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve2.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel2":
					_viewModel.UserSpecifiedCurves.Parameters[2].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve2.Value);
					break;

				case "nudInputVoltage3":
					_viewModel.UserSpecifiedCurves.Parameters[3].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve3.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel3":
					_viewModel.UserSpecifiedCurves.Parameters[3].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve3.Value);
					break;

				case "nudInputVoltage4":
					_viewModel.UserSpecifiedCurves.Parameters[4].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve4.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel4":
					_viewModel.UserSpecifiedCurves.Parameters[4].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve4.Value);
					break;

				case "nudInputVoltage5":
					_viewModel.UserSpecifiedCurves.Parameters[5].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve5.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel5":
					_viewModel.UserSpecifiedCurves.Parameters[5].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve5.Value);
					break;

				case "nudInputVoltage6":
					_viewModel.UserSpecifiedCurves.Parameters[6].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve6.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel6":
					_viewModel.UserSpecifiedCurves.Parameters[6].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve6.Value);
					break;

				case "nudInputVoltage7":
					_viewModel.UserSpecifiedCurves.Parameters[7].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve7.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel7":
					_viewModel.UserSpecifiedCurves.Parameters[7].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve7.Value);
					break;

				case "nudInputVoltage8":
					_viewModel.UserSpecifiedCurves.Parameters[8].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve8.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel8":
					_viewModel.UserSpecifiedCurves.Parameters[8].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve8.Value);
					break;

				case "nudInputVoltage9":
					_viewModel.UserSpecifiedCurves.Parameters[9].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve9.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel9":
					_viewModel.UserSpecifiedCurves.Parameters[9].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve9.Value);
					break;

				case "nudInputVoltage10":
					_viewModel.UserSpecifiedCurves.Parameters[10].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve10.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel10":
					_viewModel.UserSpecifiedCurves.Parameters[10].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve10.Value);
					break;

				case "nudInputVoltage11":
					_viewModel.UserSpecifiedCurves.Parameters[11].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve11.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel11":
					_viewModel.UserSpecifiedCurves.Parameters[11].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve11.Value);
					break;

				case "nudInputVoltage12":
					_viewModel.UserSpecifiedCurves.Parameters[12].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve12.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel12":
					_viewModel.UserSpecifiedCurves.Parameters[12].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve12.Value);
					break;

				case "nudInputVoltage13":
					_viewModel.UserSpecifiedCurves.Parameters[13].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve13.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel13":
					_viewModel.UserSpecifiedCurves.Parameters[13].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve13.Value);
					break;

				case "nudInputVoltage14":
					_viewModel.UserSpecifiedCurves.Parameters[14].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve14.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel14":
					_viewModel.UserSpecifiedCurves.Parameters[14].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve14.Value);
					break;

				case "nudInputVoltage15":
					_viewModel.UserSpecifiedCurves.Parameters[15].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve15.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel15":
					_viewModel.UserSpecifiedCurves.Parameters[15].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve15.Value);
					break;

				case "nudInputVoltage16":
					_viewModel.UserSpecifiedCurves.Parameters[16].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve16.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel16":
					_viewModel.UserSpecifiedCurves.Parameters[16].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve16.Value);
					break;

				case "nudInputVoltage17":
					_viewModel.UserSpecifiedCurves.Parameters[17].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve17.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel17":
					_viewModel.UserSpecifiedCurves.Parameters[17].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve17.Value);
					break;

				// Last pair of cases, matching UserSpecifiedCurve18 set in
				// UpdateUserSpecifiedCurves.
				case "nudInputVoltage18":
					_viewModel.UserSpecifiedCurves.Parameters[18].OutputVoltage.Value = Convert.ToByte(_control.UserSpecifiedCurve18.Key / _outputVoltageMultiplyFactor);
					break;

				case "nudDimlevel18":
					_viewModel.UserSpecifiedCurves.Parameters[18].DimLevel.Value = Convert.ToByte(_control.UserSpecifiedCurve18.Value);
					break;
			}
		}

		/// <summary>
		/// Sets font-based autoscaling and a base size of 341 by 641; the constructor calls it
		/// before adding the control, which then docks to fill this area.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Name = "SrBridgeZtvOutputView";
			Size = new Size(341, 641);
			ResumeLayout(false);
		}
	}
}
