/*
 * Builds and drives the Windows Forms page for OEM traceability data. The page is one combined
 * control with fixed fields (content format, GTIN, identification number and a device-UID switch)
 * plus a table of dynamic fields that is rebuilt whenever the view model's format identifier
 * changes. GetContentFormat picks one of six ControlContentFormat builders by that identifier, and
 * CustomControlGenerator turns the description into controls whose getter and setter delegates
 * read and write view model parameters. Values flow from the view model into the view through
 * PutValuesInView, with events suspended on both sides, and flow back through the fixed-field
 * handlers and the generated delegates. Mask values mean "not set": helpers show them as empty
 * text, turn empty input back into the mask, and mark masked parameters UNSET.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureOemTraceability;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;
using static Utility.Threading;
using LordeMex.Properties;

namespace MultiOne.Features.View
{
	/// <summary>
	/// OEM Traceability view
	/// </summary>
	internal class OemTraceabilityView : ViewBase
	{
		/// <summary>
		/// Shown as empty text in PutValuesInView; GtinChanged stores it whenever the GTIN box is
		/// empty or holds exactly this text.
		/// </summary>
		private const string GTIN_MASK_VALUE = "281474976710655"; // GTIN_MASK_VALUE = 0xFFFF FFFF FFFF -> 281474976710655
		/// <summary>
		/// Same role for the identification number: shown as empty, and stored when
		/// IdentificationNumberChanged sees an empty box or exactly this text.
		/// </summary>
		private const string MASK_IDENTIFICATION_VALUE =
			"18446744073709551615"; // MASK_IDENTIFICATION_VALUE = 0xFFFF FFFF FFFF FFFF -> 18446744073709551615

		/// <summary>
		/// The Cct value that ticks the Part 209 check box in CreateCCTPartItem;
		/// ConvertAndApplyCCtValue shows it as empty text.
		/// </summary>
		private const int CCT_PART_209_MASK = 65534;
		/// <summary>
		/// Default mask for 16-bit numeric parameters; a value whose masked bits all equal it is
		/// shown as empty and marked UNSET by ConvertAndApplyMaskValue.
		/// </summary>
		private const int CCT_MASK = 65535;

		/// <summary>
		/// holds reference to the view model
		/// </summary>
		private readonly OemTraceabilityViewModel _viewModel;

		/// <summary>
		/// holds a reference to <see cref="IPrivilegesAdapter"/>
		/// </summary>
		private readonly IPrivilegesAdapter _privileges;

		/// <summary>
		/// Holds reference to the combined control
		/// </summary>
		private ZentevikOemTraceabilityControl _control;

		/// <summary>
		/// Holds reference to the generator object
		/// </summary>
		private CustomControlGenerator _customControlGenerator;

		/// <summary>
		/// Holds reference to the identification number backup string
		/// </summary>
		private string _identificationNumberBackup =  string.Empty;

		/// <summary>
		/// Initializes a new instance of <see cref="OemTraceabilityView"/>.
		/// </summary>
		/// <param name="viewModel">view model</param>
		/// <param name="privileges"><see cref="IPrivilegesAdapter"/></param>
		internal OemTraceabilityView(OemTraceabilityViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
		{
			// Both fields must be set before AddControls, which builds the content format from
			// _viewModel and calls InitializePrivileges, which reads _privileges.
			_viewModel = viewModel;
			_privileges = privileges;

			// Sets this view's own size and scaling first, so the combined control added next
			// docks into the sized container.
			InitializeComponent();
			// Creates the combined control, generates the dynamic items for the current format,
			// pushes the first values and applies privileges.
			AddControls();
		}

		/// <summary>
		/// Gets or sets the manufacture year and week
		/// the year and the week have a max of 2 characters each.
		/// </summary>
		private string ManufactureYearWeek
		{
			// Raw four-character year/week text; ManufactureYear and ManufactureWeek slice it, and
			// the split date items write it back through the setter.
			get => _viewModel.LuminaireDateOfManufacture.Value;
			// Left-pads with spaces to at least four characters, so a two-character value such as
			// "12" is stored as "  12", with an empty year and week "12".
			set => _viewModel.LuminaireDateOfManufacture.Value = value.PadLeft(4, ' ');
		}

		/// <summary>
		/// Gets the manufacture year.
		/// </summary>
		private string ManufactureYear
		{
			// First two characters of the padded date, trimmed; for "2407" this gives "24", and
			// for "  07" it gives an empty string.
			get => EmptyOrLuminareDateOfManufacture(ManufactureYearWeek, 0);
		}

		/// <summary>
		/// Gets the manufacture week.
		/// </summary>
		private string ManufactureWeek
		{
			// Characters three and four of the padded date, trimmed; for "2407" this gives "07".
			get => EmptyOrLuminareDateOfManufacture(ManufactureYearWeek, 2);
		}

		/// <summary>
		/// disposes the way that is specific for this feature.
		/// </summary>
		/// <returns>true if all controls have been disposed properly, otherwise false</returns>
		protected override bool DisposeControls()
		{
			// Nothing was built if the constructor did not reach AddControls, so there is nothing
			// to unhook or dispose.
			if (_control != null)
			{
				// Detaches the four fixed-field handlers that AddControls attached, so the
				// combined control no longer calls back into this view.
				_control.ContentFormatIdChanged -= ContentFormatIdChanged;
				_control.GtinChanged -= GtinChanged;
				_control.IdentificationNumberChanged -= IdentificationNumberChanged;
				_control.EnabledUseDeviceUidChanged -= OnEnabledUseDeviceUidChanged;
				// The generator's hooks are removed before the dynamic controls are disposed,
				// mirroring the order in UpdateFormatLayout.
				_customControlGenerator.UnhookEvents(_viewModel);

				// Copies the child controls to a list first, because removing items from Controls
				// while enumerating it directly would change the collection during enumeration.
				var items = _control.tlpDynamicItems.Controls.OfType<Control>().ToList();
				foreach (var control in items)
				{
					_control.tlpDynamicItems.Controls.Remove(control);
					// Each dynamic control is removed from the table before it is disposed.
					control.Dispose();
				}

				// Clears anything the OfType<Control> pass left behind, so the table ends up
				// empty.
				_control.tlpDynamicItems.Controls.Clear();
			}

			// Reports success in every case, including when _control is null.
			return true;
		}

		/// <summary>
		/// Called when a property changed happens.
		/// </summary>
		/// <param name="sender">property sender</param>
		/// <param name="e">the event argument including the name of the changed property</param>
		protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Property changes raised before the window handle exists are ignored; the first
			// values come from PutValuesInView in AddControls instead.
			if (Created)
			{
				// The update runs through ExecuteAction (imported statically from
				// Utility.Threading), with this view passed along.
				ExecuteAction(() => UpdateOnPropertyChanged(e), this);
			}
		}

		/// <summary>
		/// Puts the values from model to view feature specific.
		/// </summary>
		protected sealed override void PutValuesInView()
		{
			// Can be reached through the base class before AddControls has created the combined
			// control.
			if (_control is null)
			{
				return;
			}

			// contentFormatId changes can lead to a format layout change!
			if (_control.ContentFormatId != _viewModel.FormatIdentifier.Value)
			{
				// The layout is rebuilt only when the control's format id really differs, and this
				// happens before events are suspended below.
				_control.ContentFormatId = _viewModel.FormatIdentifier.Value;
				// Regenerates the dynamic table so its fields match the new format before any
				// values are pushed.
				UpdateFormatLayout();
			}

			// suspend view model events and change and resume view events
			_control.SuspendEvent();
			// Both sides are suspended so that writing control values here does not echo back into
			// the view model as edits.
			_viewModel.SuspendEvents();

			// string values and hex values are different
			_control.Gtin = _viewModel.Gtin.Value == GTIN_MASK_VALUE ? string.Empty : _viewModel.Gtin.Value;
			// A GTIN equal to the mask is shown as an empty box; any other value is shown as it
			// is.
			_control.GtinStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Gtin.Status);
			// The border and the message follow the view model's validation status for the GTIN
			// parameter.
			_control.GtinStatusMessage = _viewModel.Gtin.StatusMessage;

			// Tells the control whether the device-UID option applies to the current device.
			_control.HasUseDeviceUid = _viewModel.HasUseDeviceUid;

			// Set before the identification number so the control knows the switch state when the
			// number arrives.
			_control.EnabledUseDeviceUid = _viewModel.UseDeviceUid.Value;
			// Identification number equal to its mask is shown as empty, just as the GTIN is
			// above.
			_control.IdentificationNumber = _viewModel.IdentificationNumber.Value == MASK_IDENTIFICATION_VALUE ? string.Empty : _viewModel.IdentificationNumber.Value;
			// Validation status and message for the identification number, mapped the same way as
			// the GTIN.
			_control.IdentificationNumberStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.IdentificationNumber.Status);
			_control.IdentificationNumberStatusMessage = _viewModel.IdentificationNumber.StatusMessage;

			// Resumed in the reverse order of suspension: control first, then view model.
			_control.ResumeEvent();
			_viewModel.ResumeEvents();
		}

		/// <summary>
		/// Handles property changed events on the ViewModel to update the UI based on the changes
		/// </summary>
		/// <param name="e">Property changed arguments</param>
		private void UpdateOnPropertyChanged(PropertyChangedEventArgs e)
		{
			// A format identifier change must rebuild the dynamic table, because each format has a
			// different field set.
			if (e.PropertyName.Equals(_viewModel.FormatIdentifier.Name))
			{
				// PutValuesInView may then find the control's format id already equal and skip a
				// second rebuild.
				UpdateFormatLayout();
			}

			// Wraps the refresh in the base class update state, so changes made during it can be
			// told apart from user edits.
			SetUpdateState(true);
			PutValuesInView();
			SetUpdateState(false);
			// Signals listeners that this view has finished reacting to the property change.
			InvokeViewUpdateCompleted();
		}

		/// <summary>
		/// Adds the OemTraceability control to the view
		/// </summary>
		private void AddControls()
		{
			// Runs only while _control is not yet among this view's controls, so a repeated call
			// does not build a second combined control.
			if (!Controls.Contains(_control))
			{
				// Instantiate the OEM traceability combined control
				_control = new ZentevikOemTraceabilityControl
				{
					BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (255)))),
						((int) (((byte) (255))))),
					Dock = System.Windows.Forms.DockStyle.Fill,
					Location = new System.Drawing.Point(0, 0),
					Name = "_zentevikOTControl"
				};

				// Hook up the combined control events
				_control.ContentFormatIdChanged += ContentFormatIdChanged;
				// The handlers are attached before any values are pushed, so the first user edit
				// already reaches the view model.
				_control.GtinChanged += GtinChanged;
				// IdentificationNumberChanged maps an empty or mask text to
				// MASK_IDENTIFICATION_VALUE.
				_control.IdentificationNumberChanged += IdentificationNumberChanged;
				// Keeps _identificationNumberBackup in step with the device-UID switch.
				_control.EnabledUseDeviceUidChanged += OnEnabledUseDeviceUidChanged;

				// Create multiple custom layout controls based on the model and format ID
				_customControlGenerator = new CustomControlGenerator();
				// Builds the dynamic rows for whatever format the view model holds right now;
				// GetContentFormat falls back to format 0 for unknown ids.
				_customControlGenerator.GenerateCustomControls(_control.tlpDynamicItems, GetContentFormat());

				// Hook up all the created controls to update the model
				_customControlGenerator.HookEvents(_viewModel);

				// Add the combined control to this view
				Controls.Add(_control);
				// The combo boxes are filled after the control is in the view and before
				// PutValuesInView writes ContentFormatId into them.
				_control.InitializeComboBoxes(_viewModel.SupportedContentFormat);

				// First full push of view model values; it may also rebuild the layout if the
				// control's format id differs from the view model's.
				PutValuesInView();

				// Applied last, after every field exists, so the privilege setting covers the
				// whole control.
				InitializePrivileges();
			}
		}

		/// <summary>
		/// Updates the layout of the view by regenerating the custom controls based on the format identifier
		/// </summary>
		private void UpdateFormatLayout()
		{
			// Suspending layout avoids a relayout for every row removed and added during the
			// rebuild.
			_control.tlpDynamicItems.SuspendLayout();
			// Old controls are detached from the view model before they are disposed, so no stale
			// delegate writes into it.
			_customControlGenerator.UnhookEvents(_viewModel);

			// Clean the controls in the layout
			var items = _control.tlpDynamicItems.Controls.OfType<Control>().ToList();
			// Iterates over a copied list, because the loop removes items from the live
			// collection.
			foreach (var control in items)
			{
				_control.tlpDynamicItems.Controls.Remove(control);
				// Each removed control is disposed here because it will not be reused; fresh ones
				// are generated below.
				control.Dispose();
			}

			// Clears anything the OfType<Control> pass left behind, so the table ends up empty.
			_control.tlpDynamicItems.Controls.Clear();

			// Clean the table layout
			_control.tlpDynamicItems.RowStyles.Clear();
			// Resetting the row count and styles stops rows from the previous format from leaving
			// empty space.
			_control.tlpDynamicItems.RowCount = 0;
			// A single row at 100 percent is the base the generator builds on.
			_control.tlpDynamicItems.RowStyles.Add(new RowStyle(SizeType.Percent, 100));

			// The new rows come from the current FormatIdentifier, so callers must set it before
			// calling this method.
			_customControlGenerator.GenerateCustomControls(_control.tlpDynamicItems, GetContentFormat());
			// Hooks only the newly generated controls, mirroring the unhook at the start.
			_customControlGenerator.HookEvents(_viewModel);

			_control.tlpDynamicItems.ResumeLayout();
			// Forces an immediate layout pass after ResumeLayout, so the new rows are sized at
			// once.
			_control.tlpDynamicItems.PerformLayout();
		}

		/// <summary>
		/// The event handler for content ID changed controls
		/// </summary>
		/// <param name="sender">sender of event</param>
		/// <param name="e">event arguments</param>
		private void ContentFormatIdChanged(object sender, EventArgs e)
		{
			// The invalid case does more than pass the id on: it also resets an incomplete
			// manufacture date before switching format.
			if (_viewModel.IsValid == false)
			{
				// Detached so that any ContentFormatIdChanged raised during the assignments below
				// does not re-enter this handler.
				_control.ContentFormatIdChanged -= ContentFormatIdChanged;
				// The user's chosen format id is captured before the view model is touched.
				var contentFormatIdBackup = _control.ContentFormatId;

				// A date with fewer than four non-blank characters, such as "  07", is cleared and
				// marked UNSET instead of being carried into the new format.
				if (_viewModel.LuminaireDateOfManufacture.Value.Trim().Length < 4)
				{
					_viewModel.LuminaireDateOfManufacture.Value = string.Empty;
					_viewModel.LuminaireDateOfManufacture.Status = ParameterStatus.UNSET;
				}

				// Writing the format identifier triggers UpdateOnPropertyChanged, which rebuilds
				// the layout.
				_viewModel.FormatIdentifier.Value = contentFormatIdBackup;

				// Reattached so that later user selections are handled again.
				_control.ContentFormatIdChanged += ContentFormatIdChanged;
			}
			else
			{
				// Valid view model: the control's format id is written straight through.
				_viewModel.FormatIdentifier.Value = _control.ContentFormatId;
			}
		}

		/// <summary>
		/// The event handler for Gtin changed controls
		/// </summary>
		/// <param name="sender">sender of event</param>
		/// <param name="e">event arguments</param>
		private void GtinChanged(object sender, EventArgs e)
		{
			// A typed value equal to the mask is stored as the mask but the box is emptied, so the
			// mask text never stays visible.
			if (_control.Gtin == GTIN_MASK_VALUE)
			{
				_viewModel.Gtin.Value = GTIN_MASK_VALUE;
				_control.Gtin = string.Empty;
			}
			else if (_control.Gtin == string.Empty)
			{
				// An empty box means "no GTIN" and is stored as the mask value, not as an empty
				// string.
				_viewModel.Gtin.Value = GTIN_MASK_VALUE;
			}
			else
			{
				// Any other text, valid or not, is passed on, and the view model decides its
				// status.
				_viewModel.Gtin.Value = _control.Gtin;
			}
		}

		/// <summary>
		/// The event handler for identification number changed controls
		/// </summary>
		/// <param name="sender">sender of event</param>
		/// <param name="e">event arguments</param>
		private void IdentificationNumberChanged(object sender, EventArgs e)
		{
			// Same mapping as GtinChanged: the mask text is stored and the box is cleared.
			if (_control.IdentificationNumber == MASK_IDENTIFICATION_VALUE)
			{
				_viewModel.IdentificationNumber.Value = MASK_IDENTIFICATION_VALUE;
				_control.IdentificationNumber = string.Empty;
			}
			else if (_control.IdentificationNumber == string.Empty)
			{
				// An empty box is stored as MASK_IDENTIFICATION_VALUE.
				_viewModel.IdentificationNumber.Value = MASK_IDENTIFICATION_VALUE;
			}
			else
			{
				// Any other text is passed to the view model unchanged.
				_viewModel.IdentificationNumber.Value = _control.IdentificationNumber;
			}
		}

		/// <summary>
		/// Initializes the privileges
		/// </summary>
		private void InitializePrivileges()
		{
			// protect against a privileges without a feature set
			if (_control != null)
			{
				// Editing is allowed only when the privileges adapter permits ConfigurationModify
				// on the OEM traceability feature.
				_control.ConfiguringAllowed =
					_privileges.OperationAllowedOnFeature(Feature.OemTraceability, FeatureOperation.ConfigurationModify);
			}
		}

		/// <summary>
		/// Handles the changed even for the UseDeviceUid control
		/// </summary>
		/// <param name="sender">sender of event</param>
		/// <param name="e">event arguments</param>
		private void OnEnabledUseDeviceUidChanged(object sender, EventArgs e)
		{
			// Switching to device UID first keeps the current identification number, so it can be
			// put back later.
			if (_control.EnabledUseDeviceUid)
			{
				// Captured before UseDeviceUid is written, so it holds the number as it was before
				// the switch.
				_identificationNumberBackup = _viewModel.IdentificationNumber.Value;
			}

			// The switch state is passed to the view model whichever way it moved.
			_viewModel.UseDeviceUid.Value = _control.EnabledUseDeviceUid;

			// On switching off, the saved number is restored if one was saved; the backup is not
			// cleared afterwards, so a later switch-off with no switch-on in between restores the
			// same value again.
			if (!_control.EnabledUseDeviceUid && !string.IsNullOrEmpty(_identificationNumberBackup))
			{
				_viewModel.IdentificationNumber.Value = _identificationNumberBackup;
			}
		}

		/// <summary>
		/// Gets the correct content format depending on the format ID
		/// </summary>
		/// <returns>control content format object</returns>
		private ControlContentFormat GetContentFormat()
		{
			// Only ids 1, 3, 4, 5 and 200 have their own builders.
			switch (_viewModel.FormatIdentifier.Value)
			{
				case 1:
					return CreateContentFormat1();
				case 3:
					return CreateContentFormat3();
				case 200:
					return CreateContentFormat200();
				case 4:
					return CreateContentFormat4();
				case 5:
					return CreateContentFormat5();
				default:
					// Any other id, including 0 and 2, gets the single-field format 0.
					return CreateContentFormat0();
			}
		}

		/// <summary>
		/// Creates a content format for format 0
		/// </summary>
		/// <returns>control content format object</returns>
		private ControlContentFormat CreateContentFormat0()
		{
			// Each builder creates a fresh ControlContentFormat bound to the view model, so a
			// layout rebuild never reuses items from a previous format.
			ControlContentFormat format = new ControlContentFormat(_viewModel);

			// Only one control on Content Format 0...
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityAdditionalInfo, _viewModel.AdditionalInfo.Max),
				Convert.ToInt32(_viewModel.AdditionalInfo.Max),
				() => _viewModel.AdditionalInfo,
				() => _viewModel.AdditionalInfo.Value,
				v => _viewModel.AdditionalInfo.Value = v));

			// Format 0 has one text field whose label and length both come from
			// AdditionalInfo.Max.
			return format;
		}

		/// <summary>
		/// Creates a content format for format 1
		/// </summary>
		/// <returns>control content format object</returns>
		private ControlContentFormat CreateContentFormat1()
		{
			// Create the content layout for format 1
			ControlContentFormat format = new ControlContentFormat(_viewModel);

			// Text item: the label is formatted with the parameter's Max, Max also becomes the
			// length limit, and the three delegates give the parameter, read its value and write
			// the edited text back.
			format.Items.Add(
				new ControlContentItem<string>(typeof(TextBox),
					string.Format(ViewStrings.OemTraceabilityLuminaireIdentification,
						_viewModel.AdditionalInfo.Max),
					Convert.ToInt32(_viewModel.AdditionalInfo.Max),
					() => _viewModel.AdditionalInfo,
					() => _viewModel.AdditionalInfo.Value,
					v => _viewModel.AdditionalInfo.Value = v));

			// Format 1 uses the single-field date item, not the year/week split used by formats 3,
			// 4 and 5.
			format.Items.Add(CreateLuminaireManufactureDateItem());

			// Manufacturer name, limited to LuminaireManufacturerName.Max characters.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityLuminaireManufacturerName,
					_viewModel.LuminaireManufacturerName.Max),
				Convert.ToInt32(_viewModel.LuminaireManufacturerName.Max),
				() => _viewModel.LuminaireManufacturerName,
				() => _viewModel.LuminaireManufacturerName.Value,
				v => _viewModel.LuminaireManufacturerName.Value = v));

			// Luminaire style, built the same way.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityLuminaireStyle, _viewModel.LuminaireStyle.Max),
				Convert.ToInt32(_viewModel.LuminaireStyle.Max),
				() => _viewModel.LuminaireStyle,
				() => _viewModel.LuminaireStyle.Value,
				v => _viewModel.LuminaireStyle.Value = v));

			// Numeric items are typed int and bind the NumericUpDown straight to the parameter
			// value, with no mask handling.
			format.Items.Add(new ControlContentItem<int>(typeof(NumericUpDown),
				string.Format(ViewStrings.OemTraceabilityLuminaireLightSource, _viewModel.LuminaireLightSource.Max),
				Convert.ToInt32(_viewModel.LuminaireLightSource.Max),
				() => _viewModel.LuminaireLightSource,
				() => _viewModel.LuminaireLightSource.Value,
				v => _viewModel.LuminaireLightSource.Value = v));

			// Colour code uses the same pattern, with Max as its upper bound.
			format.Items.Add(new ControlContentItem<int>(typeof(NumericUpDown),
				string.Format(ViewStrings.OemTraceabilityLuminaireColorCode, _viewModel.LuminaireColorCode.Max),
				Convert.ToInt32(_viewModel.LuminaireColorCode.Max),
				() => _viewModel.LuminaireColorCode,
				() => _viewModel.LuminaireColorCode.Value,
				v => _viewModel.LuminaireColorCode.Value = v));

			// Formats 1 and 200 share the generic power, voltage, dim-level, CCT and sensor fields
			// appended here.
			CreateGenericControls(format);

			// Item order here is the row order in the table.
			return format;
		}

		/// <summary>
		/// Creates a content format for format 3
		/// </summary>
		/// <returns>control content format object</returns>
		private ControlContentFormat CreateContentFormat3()
		{
			// Create the content layout for format 3
			ControlContentFormat format = new ControlContentFormat(_viewModel);

			// The AdditionalInfo row appears only when its Max is above zero; a Max of 0 leaves it
			// out.
			if (Convert.ToInt32(_viewModel.AdditionalInfo.Max) > 0)
			{
				format.Items.Add(
					new ControlContentItem<string>(typeof(TextBox),
						string.Format(ViewStrings.OemTraceabilityAdditionalInfo,
							_viewModel.AdditionalInfo.Max),
						Convert.ToInt32(_viewModel.AdditionalInfo.Max),
						() => _viewModel.AdditionalInfo,
						() => _viewModel.AdditionalInfo.Value,
						v => _viewModel.AdditionalInfo.Value = v));
			}

			// Luminaire identification row for format 3.
			format.Items.Add(
				new ControlContentItem<string>(typeof(TextBox),
					string.Format(ViewStrings.OemTraceabilityLuminaireIdentification,
						_viewModel.LuminaireIdentification.Max),
					Convert.ToInt32(_viewModel.LuminaireIdentification.Max),
					() => _viewModel.LuminaireIdentification,
					() => _viewModel.LuminaireIdentification.Value,
					v => _viewModel.LuminaireIdentification.Value = v));

			// Date of manufacture as separate two-character year and week boxes.
			format.Items.Add(CreateLuminaireManufactureDateSplitItem());

			// Luminaire colour text, limited to LuminaireColor.Max.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityLuminaireColor, _viewModel.LuminaireColor.Max),
				Convert.ToInt32(_viewModel.LuminaireColor.Max),
				() => _viewModel.LuminaireColor,
				() => _viewModel.LuminaireColor.Value,
				v => _viewModel.LuminaireColor.Value = v));

			// Numeric text boxes use string values: the getter shows a masked value as empty, and
			// the setter stores an empty box as the mask, here CCT_MASK.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityNominalInputPower,
				Convert.ToInt32(_viewModel.NominalInputPower.Min),
				Convert.ToInt32(_viewModel.NominalInputPower.Max),
				() => _viewModel.NominalInputPower,
				() => ConvertAndApplyMaskValue(_viewModel.NominalInputPower, CCT_MASK),
				v => ConvertAndHandleEmptyValue(_viewModel.NominalInputPower, v, CCT_MASK),
				unitDelegate: () => _viewModel.NominalInputPower.Unit));

			// Minimum AC mains voltage, with the same mask handling as the input power above.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityNominalMinAcMainsVoltage,
				Convert.ToInt32(_viewModel.MinAcMainsVoltage.Min),
				Convert.ToInt32(_viewModel.MinAcMainsVoltage.Max),
				() => _viewModel.MinAcMainsVoltage,
				() => ConvertAndApplyMaskValue(_viewModel.MinAcMainsVoltage, CCT_MASK),
				v => ConvertAndHandleEmptyValue(_viewModel.MinAcMainsVoltage, v, CCT_MASK),
				unitDelegate: () => _viewModel.MinAcMainsVoltage.Unit));

			// Maximum AC mains voltage, handled the same way.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityNominalMaxAcMainsVoltage,
				Convert.ToInt32(_viewModel.MaxAcMainsVoltage.Min),
				Convert.ToInt32(_viewModel.MaxAcMainsVoltage.Max),
				() => _viewModel.MaxAcMainsVoltage,
				() => ConvertAndApplyMaskValue(_viewModel.MaxAcMainsVoltage, CCT_MASK),
				v => ConvertAndHandleEmptyValue(_viewModel.MaxAcMainsVoltage, v, CCT_MASK),
				unitDelegate: () => _viewModel.MaxAcMainsVoltage.Unit));

			// Power at minimum dim level, again with CCT_MASK as the empty value.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityPowerAtMinimumDimlevel,
				Convert.ToInt32(_viewModel.PowerMinDimLevel.Min),
				Convert.ToInt32(_viewModel.PowerMinDimLevel.Max),
				() => _viewModel.PowerMinDimLevel,
				() => ConvertAndApplyMaskValue(_viewModel.PowerMinDimLevel, CCT_MASK),
				v => ConvertAndHandleEmptyValue(_viewModel.PowerMinDimLevel, v, CCT_MASK),
				unitDelegate: () => _viewModel.PowerMinDimLevel.Unit));

			// Light output uses the wider 16777215 mask, which equals the 0xFFFFFF default of the
			// NominalLightOutput helpers.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityNominalLightOutput,
				Convert.ToInt32(_viewModel.NominalLightOutput.Min),
				Convert.ToInt32(_viewModel.NominalLightOutput.Max),
				() => _viewModel.NominalLightOutput,
				() => ConvertAndApplyMaskValueForNominalLightOutput(_viewModel.NominalLightOutput, 16777215),
				v => ConvertAndHandleEmptyValueNominalLightOutput(_viewModel.NominalLightOutput, v, 16777215),
				unitDelegate: () => _viewModel.NominalLightOutput.Unit));

			// CRI uses mask 255, so only a value whose low eight bits are all set is shown as
			// empty.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox), ViewStrings.OemTraceabilityCri,
				Convert.ToInt32(_viewModel.Cri.Min),
				Convert.ToInt32(_viewModel.Cri.Max),
				() => _viewModel.Cri,
				() => ConvertAndApplyMaskValue(_viewModel.Cri, 255),
				v => ConvertAndHandleEmptyValue(_viewModel.Cri, v, 255),
				unitDelegate: () => _viewModel.Cri.Unit));

			// CCT comes as a combined item with the Part 209 check box.
			format.Items.Add(CreateCCTPartItem());

			// Distribution type is masked at 255 and shows no unit label.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityLightDistributionType,
				Convert.ToInt32(_viewModel.DistributionType.Min),
				Convert.ToInt32(_viewModel.DistributionType.Max),
				() => _viewModel.DistributionType,
				() => ConvertAndApplyMaskValue(_viewModel.DistributionType, 255),
				v => ConvertAndHandleEmptyValue(_viewModel.DistributionType, v, 255)));

			// Format 3 does not call CreateGenericControls; its numeric fields are all masked text
			// boxes.
			return format;
		}

		/// <summary>
		/// Creates a content format for format 200
		/// </summary>
		/// <returns>control content format object</returns>
		private ControlContentFormat CreateContentFormat200()
		{
			// Create the content layout for format 200
			ControlContentFormat format = new ControlContentFormat(_viewModel);

			// Unlike formats 3, 4 and 5, format 200 always includes AdditionalInfo, even when its
			// Max is zero.
			format.Items.Add(
				new ControlContentItem<string>(typeof(TextBox),
					string.Format(ViewStrings.OemTraceabilityAdditionalInfo,
						_viewModel.AdditionalInfo.Max),
					Convert.ToInt32(_viewModel.AdditionalInfo.Max),
					() => _viewModel.AdditionalInfo,
					() => _viewModel.AdditionalInfo.Value,
					v => _viewModel.AdditionalInfo.Value = v));

			// Service tag text field.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityServiceTag, _viewModel.ServiceTag.Max),
				Convert.ToInt32(_viewModel.ServiceTag.Max),
				() => _viewModel.ServiceTag,
				() => _viewModel.ServiceTag.Value,
				v => _viewModel.ServiceTag.Value = v));

			// Luminaire designation text field.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityLuminaireDesignation, _viewModel.LuminaireDesignation.Max),
				Convert.ToInt32(_viewModel.LuminaireDesignation.Max),
				() => _viewModel.LuminaireDesignation,
				() => _viewModel.LuminaireDesignation.Value,
				v => _viewModel.LuminaireDesignation.Value = v));

			// Then the shared generic numeric and check-box fields, as in format 1.
			CreateGenericControls(format);

			// Format 200 therefore mixes three text fields with the generic NumericUpDown set.
			return format;
		}

		/// <summary>
		/// Creates a content format for format 4
		/// </summary>
		/// <returns>control content format object</returns>
		private ControlContentFormat CreateContentFormat4()
		{
			// Create the content layout for format 4
			ControlContentFormat format = new ControlContentFormat(_viewModel);

			// Format 4 starts with the split date and then lists the same masked numeric fields as
			// format 3, in a different order.
			format.Items.Add(CreateLuminaireManufactureDateSplitItem());

			// Input power: masked text box with unit.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityNominalInputPower,
				Convert.ToInt32(_viewModel.NominalInputPower.Min),
				Convert.ToInt32(_viewModel.NominalInputPower.Max),
				() => _viewModel.NominalInputPower,
				() => ConvertAndApplyMaskValue(_viewModel.NominalInputPower, CCT_MASK),
				v => ConvertAndHandleEmptyValue(_viewModel.NominalInputPower, v, CCT_MASK),
				unitDelegate: () => _viewModel.NominalInputPower.Unit));

			// Power at minimum dim level appears before the mains voltages in this format.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityPowerAtMinimumDimlevel,
				Convert.ToInt32(_viewModel.PowerMinDimLevel.Min),
				Convert.ToInt32(_viewModel.PowerMinDimLevel.Max),
				() => _viewModel.PowerMinDimLevel,
				() => ConvertAndApplyMaskValue(_viewModel.PowerMinDimLevel, CCT_MASK),
				v => ConvertAndHandleEmptyValue(_viewModel.PowerMinDimLevel, v, CCT_MASK),
				unitDelegate: () => _viewModel.PowerMinDimLevel.Unit));


			// Minimum mains voltage.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityNominalMinAcMainsVoltage,
				Convert.ToInt32(_viewModel.MinAcMainsVoltage.Min),
				Convert.ToInt32(_viewModel.MinAcMainsVoltage.Max),
				() => _viewModel.MinAcMainsVoltage,
				() => ConvertAndApplyMaskValue(_viewModel.MinAcMainsVoltage, CCT_MASK),
				v => ConvertAndHandleEmptyValue(_viewModel.MinAcMainsVoltage, v, CCT_MASK),
				unitDelegate: () => _viewModel.MinAcMainsVoltage.Unit));

			// Maximum mains voltage.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityNominalMaxAcMainsVoltage,
				Convert.ToInt32(_viewModel.MaxAcMainsVoltage.Min),
				Convert.ToInt32(_viewModel.MaxAcMainsVoltage.Max),
				() => _viewModel.MaxAcMainsVoltage,
				() => ConvertAndApplyMaskValue(_viewModel.MaxAcMainsVoltage, CCT_MASK),
				v => ConvertAndHandleEmptyValue(_viewModel.MaxAcMainsVoltage, v, CCT_MASK),
				unitDelegate: () => _viewModel.MaxAcMainsVoltage.Unit));

			// Light output with the 24-bit mask.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityNominalLightOutput,
				Convert.ToInt32(_viewModel.NominalLightOutput.Min),
				Convert.ToInt32(_viewModel.NominalLightOutput.Max),
				() => _viewModel.NominalLightOutput,
				() => ConvertAndApplyMaskValueForNominalLightOutput(_viewModel.NominalLightOutput, 16777215),
				v => ConvertAndHandleEmptyValueNominalLightOutput(_viewModel.NominalLightOutput, v, 16777215),
				unitDelegate: () => _viewModel.NominalLightOutput.Unit));

			// CRI, masked at 255.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox), ViewStrings.OemTraceabilityCri,
				Convert.ToInt32(_viewModel.Cri.Min),
				Convert.ToInt32(_viewModel.Cri.Max),
				() => _viewModel.Cri,
				() => ConvertAndApplyMaskValue(_viewModel.Cri, 255),
				v => ConvertAndHandleEmptyValue(_viewModel.Cri, v, 255),
				unitDelegate: () => _viewModel.Cri.Unit));

			// CCT with the Part 209 option.
			format.Items.Add(CreateCCTPartItem());

			// Distribution type, masked at 255.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityLightDistributionType,
				Convert.ToInt32(_viewModel.DistributionType.Min),
				Convert.ToInt32(_viewModel.DistributionType.Max),
				() => _viewModel.DistributionType,
				() => ConvertAndApplyMaskValue(_viewModel.DistributionType, 255),
				v => ConvertAndHandleEmptyValue(_viewModel.DistributionType, v, 255)));

			// Text fields follow the numeric block in formats 4 and 5, the reverse of format 3.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityLuminaireColor, _viewModel.LuminaireColor.Max),
				Convert.ToInt32(_viewModel.LuminaireColor.Max),
				() => _viewModel.LuminaireColor,
				() => _viewModel.LuminaireColor.Value,
				v => _viewModel.LuminaireColor.Value = v));

			// Luminaire identification.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityLuminaireIdentification,
					_viewModel.LuminaireIdentification.Max),
				Convert.ToInt32(_viewModel.LuminaireIdentification.Max),
				() => _viewModel.LuminaireIdentification,
				() => _viewModel.LuminaireIdentification.Value,
				v => _viewModel.LuminaireIdentification.Value = v));

			// Light distribution text, limited to LightDistribution.Max.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityLightDistribution,
					_viewModel.LightDistribution.Max),
				Convert.ToInt32(_viewModel.LightDistribution.Max),
				() => _viewModel.LightDistribution,
				() => _viewModel.LightDistribution.Value,
				v => _viewModel.LightDistribution.Value = v));

			// AdditionalInfo comes last and only when its Max is above zero.
			if (Convert.ToInt32(_viewModel.AdditionalInfo.Max) > 0)
			{
				format.Items.Add(
					new ControlContentItem<string>(typeof(TextBox),
						string.Format(ViewStrings.OemTraceabilityAdditionalInfo,
							_viewModel.AdditionalInfo.Max),
						Convert.ToInt32(_viewModel.AdditionalInfo.Max),
						() => _viewModel.AdditionalInfo,
						() => _viewModel.AdditionalInfo.Value,
						v => _viewModel.AdditionalInfo.Value = v));
			}

			// Format 5 repeats this list and adds further fields.
			return format;
		}

		/// <summary>
		/// Creates a content format for format 5
		/// </summary>
		/// <returns>control content format object</returns>
		private ControlContentFormat CreateContentFormat5()
		{
			// Create the content layout for format 5
			ControlContentFormat format = new ControlContentFormat(_viewModel);

			// Format 5 begins with the same rows as format 4.
			format.Items.Add(CreateLuminaireManufactureDateSplitItem());

			// Input power, masked at CCT_MASK.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityNominalInputPower,
				Convert.ToInt32(_viewModel.NominalInputPower.Min),
				Convert.ToInt32(_viewModel.NominalInputPower.Max),
				() => _viewModel.NominalInputPower,
				() => ConvertAndApplyMaskValue(_viewModel.NominalInputPower, CCT_MASK),
				v => ConvertAndHandleEmptyValue(_viewModel.NominalInputPower, v, CCT_MASK),
				unitDelegate: () => _viewModel.NominalInputPower.Unit));

			// Power at minimum dim level.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityPowerAtMinimumDimlevel,
				Convert.ToInt32(_viewModel.PowerMinDimLevel.Min),
				Convert.ToInt32(_viewModel.PowerMinDimLevel.Max),
				() => _viewModel.PowerMinDimLevel,
				() => ConvertAndApplyMaskValue(_viewModel.PowerMinDimLevel, CCT_MASK),
				v => ConvertAndHandleEmptyValue(_viewModel.PowerMinDimLevel, v, CCT_MASK),
				unitDelegate: () => _viewModel.PowerMinDimLevel.Unit));


			// Minimum mains voltage.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityNominalMinAcMainsVoltage,
				Convert.ToInt32(_viewModel.MinAcMainsVoltage.Min),
				Convert.ToInt32(_viewModel.MinAcMainsVoltage.Max),
				() => _viewModel.MinAcMainsVoltage,
				() => ConvertAndApplyMaskValue(_viewModel.MinAcMainsVoltage, CCT_MASK),
				v => ConvertAndHandleEmptyValue(_viewModel.MinAcMainsVoltage, v, CCT_MASK),
				unitDelegate: () => _viewModel.MinAcMainsVoltage.Unit));

			// Maximum mains voltage.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityNominalMaxAcMainsVoltage,
				Convert.ToInt32(_viewModel.MaxAcMainsVoltage.Min),
				Convert.ToInt32(_viewModel.MaxAcMainsVoltage.Max),
				() => _viewModel.MaxAcMainsVoltage,
				() => ConvertAndApplyMaskValue(_viewModel.MaxAcMainsVoltage, CCT_MASK),
				v => ConvertAndHandleEmptyValue(_viewModel.MaxAcMainsVoltage, v, CCT_MASK),
				unitDelegate: () => _viewModel.MaxAcMainsVoltage.Unit));

			// Light output, 24-bit mask.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityNominalLightOutput,
				Convert.ToInt32(_viewModel.NominalLightOutput.Min),
				Convert.ToInt32(_viewModel.NominalLightOutput.Max),
				() => _viewModel.NominalLightOutput,
				() => ConvertAndApplyMaskValueForNominalLightOutput(_viewModel.NominalLightOutput, 16777215),
				v => ConvertAndHandleEmptyValueNominalLightOutput(_viewModel.NominalLightOutput, v, 16777215),
				unitDelegate: () => _viewModel.NominalLightOutput.Unit));

			// CRI, mask 255.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox), ViewStrings.OemTraceabilityCri,
				Convert.ToInt32(_viewModel.Cri.Min),
				Convert.ToInt32(_viewModel.Cri.Max),
				() => _viewModel.Cri,
				() => ConvertAndApplyMaskValue(_viewModel.Cri, 255),
				v => ConvertAndHandleEmptyValue(_viewModel.Cri, v, 255),
				unitDelegate: () => _viewModel.Cri.Unit));

			// CCT with Part 209.
			format.Items.Add(CreateCCTPartItem());

			// Distribution type, mask 255.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityLightDistributionType,
				Convert.ToInt32(_viewModel.DistributionType.Min),
				Convert.ToInt32(_viewModel.DistributionType.Max),
				() => _viewModel.DistributionType,
				() => ConvertAndApplyMaskValue(_viewModel.DistributionType, 255),
				v => ConvertAndHandleEmptyValue(_viewModel.DistributionType, v, 255)));

			// Luminaire colour.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityLuminaireColor, _viewModel.LuminaireColor.Max),
				Convert.ToInt32(_viewModel.LuminaireColor.Max),
				() => _viewModel.LuminaireColor,
				() => _viewModel.LuminaireColor.Value,
				v => _viewModel.LuminaireColor.Value = v));

			// Luminaire identification.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityLuminaireIdentification,
					_viewModel.LuminaireIdentification.Max),
				Convert.ToInt32(_viewModel.LuminaireIdentification.Max),
				() => _viewModel.LuminaireIdentification,
				() => _viewModel.LuminaireIdentification.Value,
				v => _viewModel.LuminaireIdentification.Value = v));

			// Light distribution.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityLightDistribution,
					_viewModel.LightDistribution.Max),
				Convert.ToInt32(_viewModel.LightDistribution.Max),
				() => _viewModel.LightDistribution,
				() => _viewModel.LightDistribution.Value,
				v => _viewModel.LightDistribution.Value = v));

			// OEM name, the first of the fields that format 4 lacks.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityOemName, _viewModel.OemName.Max),
				Convert.ToInt32(_viewModel.OemName.Max),
				() => _viewModel.OemName,
				() => _viewModel.OemName.Value,
				v => _viewModel.OemName.Value = v));

			// Customer stocking number text.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityCustomerStockingNumber,
					_viewModel.CustomerStockingNumber.Max),
				Convert.ToInt32(_viewModel.CustomerStockingNumber.Max),
				() => _viewModel.CustomerStockingNumber,
				() => _viewModel.CustomerStockingNumber.Value,
				v => _viewModel.CustomerStockingNumber.Value = v));

			// Lamp current at 100 percent arc power, a masked numeric text box using CCT_MASK.
			format.Items.Add(new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
				ViewStrings.OemTraceabilityLampCurrentAt100_ArcPower,
				Convert.ToInt32(_viewModel.LampCurrentAt100ArcPower.Min),
				Convert.ToInt32(_viewModel.LampCurrentAt100ArcPower.Max),
				() => _viewModel.LampCurrentAt100ArcPower,
				() => ConvertAndApplyMaskValue(_viewModel.LampCurrentAt100ArcPower, CCT_MASK),
				v => ConvertAndHandleEmptyValue(_viewModel.LampCurrentAt100ArcPower, v, CCT_MASK),
				unitDelegate: () => _viewModel.LampCurrentAt100ArcPower.Unit));

			// Free-use characters text, limited to FreeUseCharacters.Max.
			format.Items.Add(new ControlContentItem<string>(typeof(TextBox),
				string.Format(ViewStrings.OemTraceabilityFreeUseCharacters,
					_viewModel.FreeUseCharacters.Max),
				Convert.ToInt32(_viewModel.FreeUseCharacters.Max),
				() => _viewModel.FreeUseCharacters,
				() => _viewModel.FreeUseCharacters.Value,
				v => _viewModel.FreeUseCharacters.Value = v));

			// Conditional AdditionalInfo, as in formats 3 and 4.
			if (Convert.ToInt32(_viewModel.AdditionalInfo.Max) > 0)
			{
				format.Items.Add(
					new ControlContentItem<string>(typeof(TextBox),
						string.Format(ViewStrings.OemTraceabilityAdditionalInfo,
							_viewModel.AdditionalInfo.Max),
						Convert.ToInt32(_viewModel.AdditionalInfo.Max),
						() => _viewModel.AdditionalInfo,
						() => _viewModel.AdditionalInfo.Value,
						v => _viewModel.AdditionalInfo.Value = v));
			}

			// Format 5 holds the largest field set of the six formats.
			return format;
		}

		/// <summary>
		/// Adds generic controls to the content format provided
		/// </summary>
		/// <param name="format">Content format object to add controls to</param>
		private void CreateGenericControls(ControlContentFormat format)
		{
			// Generic items use NumericUpDown with int values; input power is bound directly, with
			// no mask conversion.
			format.Items.Add(new ControlContentItem<int>(typeof(NumericUpDown),
				ViewStrings.OemTraceabilityNominalInputPower,
				Convert.ToInt32(_viewModel.NominalInputPower.Min),
				Convert.ToInt32(_viewModel.NominalInputPower.Max),
				() => _viewModel.NominalInputPower,
				() => _viewModel.NominalInputPower.Value,
				v => _viewModel.NominalInputPower.Value = v,
				unitDelegate: () => _viewModel.NominalInputPower.Unit));

			// The mains voltage getters go through ConvertAndApplyMaskValueForNumericTextbox,
			// which clamps the parameter into Min..Max and writes the result back, so simply
			// reading the value can change the view model.
			format.Items.Add(new ControlContentItem<int>(typeof(NumericUpDown),
				ViewStrings.OemTraceabilityMinAcMainsVoltage,
				Convert.ToInt32(_viewModel.MinAcMainsVoltage.Min),
				Convert.ToInt32(_viewModel.MinAcMainsVoltage.Max),
				() => _viewModel.MinAcMainsVoltage,
				() => ConvertAndApplyMaskValueForNumericTextbox(_viewModel.MinAcMainsVoltage, CCT_MASK),
				v => _viewModel.MinAcMainsVoltage.Value = v,
				unitDelegate: () => _viewModel.MinAcMainsVoltage.Unit));

			// Same clamping for the maximum voltage; a stored CCT_MASK turns into Max.
			format.Items.Add(new ControlContentItem<int>(typeof(NumericUpDown),
				ViewStrings.OemTraceabilityMaxAcMainsVoltage,
				Convert.ToInt32(_viewModel.MaxAcMainsVoltage.Min),
				Convert.ToInt32(_viewModel.MaxAcMainsVoltage.Max),
				() => _viewModel.MaxAcMainsVoltage,
				() => ConvertAndApplyMaskValueForNumericTextbox(_viewModel.MaxAcMainsVoltage, CCT_MASK),
				v => _viewModel.MaxAcMainsVoltage.Value = v,
				unitDelegate: () => _viewModel.MaxAcMainsVoltage.Unit));

			// Input power at nominal input power, bound directly.
			format.Items.Add(new ControlContentItem<int>(typeof(NumericUpDown),
				ViewStrings.OemTraceabilityInputPowerAtNominalInputPower,
				Convert.ToInt32(_viewModel.InputPowerAtNominalInputPower.Min),
				Convert.ToInt32(_viewModel.InputPowerAtNominalInputPower.Max),
				() => _viewModel.InputPowerAtNominalInputPower,
				() => _viewModel.InputPowerAtNominalInputPower.Value,
				v => _viewModel.InputPowerAtNominalInputPower.Value = v,
				unitDelegate: () => _viewModel.InputPowerAtNominalInputPower.Unit));

			// Input power at physical minimum level, bound directly.
			format.Items.Add(new ControlContentItem<int>(typeof(NumericUpDown),
				ViewStrings.OemTraceabilityInputPowerAtPhysicalMinLevel,
				Convert.ToInt32(_viewModel.InputPowerAtPhysicalMinLevel.Min),
				Convert.ToInt32(_viewModel.InputPowerAtPhysicalMinLevel.Max),
				() => _viewModel.InputPowerAtPhysicalMinLevel,
				() => _viewModel.InputPowerAtPhysicalMinLevel.Value,
				v => _viewModel.InputPowerAtPhysicalMinLevel.Value = v,
				unitDelegate: () => _viewModel.InputPowerAtPhysicalMinLevel.Unit));

			// The unit label for the dim levels is worked out on each read: "≈ ", the light level
			// that Utility.Dali.ArcPowerToLightLevel gives for the current value, then the
			// percentage text.
			format.Items.Add(new ControlContentItem<int>(typeof(NumericUpDown),
				ViewStrings.OemTraceabilityDaliDimLevelAtZeroDotNine,
				Convert.ToInt32(_viewModel.DaliDimLevelPfZeroDotNine.Min),
				Convert.ToInt32(_viewModel.DaliDimLevelPfZeroDotNine.Max),
				() => _viewModel.DaliDimLevelPfZeroDotNine,
				() => _viewModel.DaliDimLevelPfZeroDotNine.Value,
				v => _viewModel.DaliDimLevelPfZeroDotNine.Value = v,
				unitDelegate: () => string.Format("≈ {0} {1}",
					Utility.Dali.ArcPowerToLightLevel(_viewModel.DaliDimLevelPfZeroDotNine.Value),
					FeatureGenericStrings.ViewModel_Percentage)));

			// Same approximated light-level label for the second dim level.
			format.Items.Add(new ControlContentItem<int>(typeof(NumericUpDown),
				ViewStrings.OemTraceabilityDaliDimLevelAtZeroDotEight,
				Convert.ToInt32(_viewModel.DaliDimLevelPfZeroDotEight.Min),
				Convert.ToInt32(_viewModel.DaliDimLevelPfZeroDotEight.Max),
				() => _viewModel.DaliDimLevelPfZeroDotEight,
				() => _viewModel.DaliDimLevelPfZeroDotEight.Value,
				v => _viewModel.DaliDimLevelPfZeroDotEight.Value = v,
				unitDelegate: () => string.Format("≈ {0} {1}",
					Utility.Dali.ArcPowerToLightLevel(_viewModel.DaliDimLevelPfZeroDotEight.Value),
					FeatureGenericStrings.ViewModel_Percentage)));

			// And for the third.
			format.Items.Add(new ControlContentItem<int>(typeof(NumericUpDown),
				ViewStrings.OemTraceabilityDaliDimLevelAtZeroDotSeven,
				Convert.ToInt32(_viewModel.DaliDimLevelPfZeroDotSeven.Min),
				Convert.ToInt32(_viewModel.DaliDimLevelPfZeroDotSeven.Max),
				() => _viewModel.DaliDimLevelPfZeroDotSeven,
				() => _viewModel.DaliDimLevelPfZeroDotSeven.Value,
				v => _viewModel.DaliDimLevelPfZeroDotSeven.Value = v,
				unitDelegate: () => string.Format("≈ {0} {1}",
					Utility.Dali.ArcPowerToLightLevel(_viewModel.DaliDimLevelPfZeroDotSeven.Value),
					FeatureGenericStrings.ViewModel_Percentage)));

			// In the generic set, light output is bound directly, not through the 24-bit mask
			// helpers used by formats 3 to 5.
			format.Items.Add(new ControlContentItem<int>(typeof(NumericUpDown),
				ViewStrings.OemTraceabilityNominalLightOutput,
				Convert.ToInt32(_viewModel.NominalLightOutput.Min),
				Convert.ToInt32(_viewModel.NominalLightOutput.Max),
				() => _viewModel.NominalLightOutput,
				() => _viewModel.NominalLightOutput.Value,
				v => _viewModel.NominalLightOutput.Value = v,
				unitDelegate: () => _viewModel.NominalLightOutput.Unit));

			// CCT here is a clamped NumericUpDown, not the Part 209 combined item used by formats
			// 3 to 5.
			format.Items.Add(new ControlContentItem<int>(typeof(NumericUpDown),
				ViewStrings.OemTraceabilityCct,
				Convert.ToInt32(_viewModel.Cct.Min),
				Convert.ToInt32(_viewModel.Cct.Max),
				() => _viewModel.Cct,
				() => ConvertAndApplyMaskValueForNumericTextbox(_viewModel.Cct, CCT_MASK),
				v => _viewModel.Cct.Value = v,
				unitDelegate: () => _viewModel.Cct.Unit));

			// Distribution type without a unit delegate.
			format.Items.Add(new ControlContentItem<int>(typeof(NumericUpDown),
				ViewStrings.OemTraceabilityDistributionType,
				Convert.ToInt32(_viewModel.DistributionType.Min),
				Convert.ToInt32(_viewModel.DistributionType.Max),
				() => _viewModel.DistributionType,
				() => _viewModel.DistributionType.Value,
				v => _viewModel.DistributionType.Value = v));

			// Check boxes are gathered into one list and added as a single group box item.
			var luminaireGroup = new List<ControlContentItem>();

			// Boolean items have no length or range arguments.
			luminaireGroup.Add(new ControlContentItem<bool>(typeof(CheckBox),
				ViewStrings.OemTraceabilityIndependentOccupancySensorPresent,
				() => _viewModel.IndependentOccupancySensorPresent,
				() => _viewModel.IndependentOccupancySensorPresent.Value,
				v => _viewModel.IndependentOccupancySensorPresent.Value = v));

			luminaireGroup.Add(new ControlContentItem<bool>(typeof(CheckBox),
				ViewStrings.OemTraceabilityZenmetixDevicePresent,
				() => _viewModel.ZenmetixDevicePresent,
				() => _viewModel.ZenmetixDevicePresent.Value,
				v => _viewModel.ZenmetixDevicePresent.Value = v));

			// The group is the last generic row.
			format.Items.Add(new ControlContentItem(typeof(GroupBox),
				ViewStrings.OemTraceabilityLuminaireConfiguration, luminaireGroup));
		}

		/// <summary>
		/// Creates the Luminaire Date of Manufacturer control at once
		/// </summary>
		/// <returns>Control content item</returns>
		private ControlContentItem CreateLuminaireManufactureDateItem()
		{
			// Three parts shown as one combined control: a text box for the whole date, its unit
			// label, and the dynamic-date check box.
			var items = new List<ControlContentItem>
			{
				new ControlContentItem<string>(
					typeof(TextBox),
					string.Format(ViewStrings.OemTraceabilityLuminaireDateOfManufacture,
						_viewModel.LuminaireDateOfManufacture.Max),
					Convert.ToInt32(_viewModel.LuminaireDateOfManufacture.Min),
					Convert.ToInt32(_viewModel.LuminaireDateOfManufacture.Max),
					() => _viewModel.LuminaireDateOfManufacture,
					() => _viewModel.LuminaireDateOfManufacture.Value,
					v => _viewModel.LuminaireDateOfManufacture.Value = v,
					() => !_viewModel.UseDynamicDateIndicator.Value),
				new ControlContentItem<string>(
					typeof(Label),
					_viewModel.LuminaireDateOfManufacture.Unit,
					() => _viewModel.LuminaireDateOfManufacture,
					() => _viewModel.LuminaireDateOfManufacture.Unit),
				new ControlContentItem<bool>(
					typeof(CheckBox),
					ViewStrings.OemTraceabilityLuminaireDateOfManufactureDynamicDate,
					() => _viewModel.UseDynamicDateIndicator,
					() => _viewModel.UseDynamicDateIndicator.Value,
					v => _viewModel.UseDynamicDateIndicator.Value = v)
			};

			// The outer label uses the same formatted text as the inner text box.
			return new ControlContentItem(typeof(ZentevikCombinedControl),
				string.Format(ViewStrings.OemTraceabilityLuminaireDateOfManufacture,
					_viewModel.LuminaireDateOfManufacture.Max),
				items);
		}

		/// <summary>
		/// Creates the Luminaire Date of Manufacturer control in 2 part
		/// </summary>
		/// <returns>Control content item</returns>
		private ControlContentItem CreateLuminaireManufactureDateSplitItem()
		{
			// Each half gets half of the date's Max length; for a Max of 4 that is two characters
			// for the year and two for the week.
			int lengthSplitString = Convert.ToInt32(_viewModel.LuminaireDateOfManufacture.Max) / 2;
			// Keeps only the label text before the first '('; text with no '(' is kept whole.
			string lableText = ViewStrings.OemTraceabilityLuminaireDateOfManufacture.Split('(')[0];
			// The trimmed label gets a colon added and is used as the table's caption.
			string lableYearWeek = lableText.Trim() + ":";

			// Year half: its setter rebuilds the full four-character value from the new year and
			// the current week.
			var firstPart = new List<ControlContentItem>
			{
				new ControlContentItem<string>(
					typeof(TextBox),
					string.Empty,
					Convert.ToInt32(_viewModel.LuminaireDateOfManufacture.Min),
					lengthSplitString,
					() => _viewModel.LuminaireDateOfManufacture,
					() => ManufactureYear,
					value => ManufactureYearWeek = AppendYearWeek(value, ManufactureWeek),
					() => !_viewModel.UseDynamicDateIndicator.Value),
				new ControlContentItem<string>(
					typeof(Label),
					_viewModel.LuminaireDateOfManufacture.Unit,
					() => _viewModel.LuminaireDateOfManufacture,
					() => _viewModel.LuminaireDateOfManufacture.Unit.Substring(0, 2)),
			};

			// Week half, with the dynamic-date check box, which is shared with the year box
			// through the same view model parameter.
			var secondPart = new List<ControlContentItem>
			{
				new ControlContentItem<string>(
					typeof(TextBox),
					string.Empty,
					Convert.ToInt32(_viewModel.LuminaireDateOfManufacture.Min),
					lengthSplitString,
					() => _viewModel.LuminaireDateOfManufacture,
					() => ManufactureWeek,
					value => ManufactureYearWeek = AppendYearWeek(ManufactureYear, value),
					() => !_viewModel.UseDynamicDateIndicator.Value),
				new ControlContentItem<string>(
					typeof(Label),
					_viewModel.LuminaireDateOfManufacture.Unit,
					() => _viewModel.LuminaireDateOfManufacture,
					() => _viewModel.LuminaireDateOfManufacture.Unit.Substring(2, 2)),
				new ControlContentItem<bool>(
					typeof(CheckBox),
					ViewStrings.OemTraceabilityLuminaireDateOfManufactureDynamicDate,
					() => _viewModel.UseDynamicDateIndicator,
					() => _viewModel.UseDynamicDateIndicator.Value,
					v => _viewModel.UseDynamicDateIndicator.Value = v)
			};

			// Both halves go into one flat list, in year-then-week order.
			var items = new List<ControlContentItem>();

			items.AddRange(firstPart);
			items.AddRange(secondPart);

			// A TableLayoutPanel item lays the five parts out in one row. The unit labels take
			// characters 0-1 and 2-3 of the Unit text, so the Unit must be at least four
			// characters long.
			return new ControlContentItem(typeof(TableLayoutPanel), lableYearWeek, items);
		}


		/// <summary>
		/// 	Add year and week text
		/// </summary>
		/// <param name="yearText">Year text</param>
		/// <param name="weekText">Week text</param>
		/// <returns>the concatenated string</returns>
		private string AppendYearWeek(string yearText, string weekText)
		{
			// Pads each trimmed part with zeros to two characters, so a year of "5" becomes "05".
			string paddedYeartStr = yearText.Trim().PadLeft(2, '0');
			string paddedWeekStr = weekText.Trim().PadLeft(2, '0');

			// Both parts blank gives four spaces, which the ManufactureYearWeek getters read back
			// as an empty year and week.
			if (string.IsNullOrWhiteSpace(yearText) && string.IsNullOrWhiteSpace(weekText))
			{
				return "    ";
			}
			else if (string.IsNullOrEmpty(yearText))
			{
				// An empty year keeps two spaces in its place, so week "3" gives "  03" and still
				// reads back as week "03".
				return "  " + paddedWeekStr;
			}
			else if (string.IsNullOrEmpty(weekText))
			{
				// An empty week gives, for example, "24  ".
				return paddedYeartStr + "  ";
			}

			// Both parts present: "5" and "12" give "0512". A year made only of spaces with week
			// "7" passes none of the checks above and becomes "0007".
			return paddedYeartStr + paddedWeekStr;
		}

		/// <summary>
		/// Creates the Cct control with Part 209 check box
		/// </summary>
		/// <returns>control content item</returns>
		private ControlContentItem CreateCCTPartItem()
		{
			// A standalone parameter used only as the check box's parameter object; the box's
			// state is worked out from Cct, not stored here.
			Parameter<bool> part209Param = new Parameter<bool>("Part209", "", true, 65535, false);
			// Text box, unit label and Part 209 check box share one combined row.
			var items = new List<ControlContentItem>
			{
				new ControlContentItem<string>(typeof(ZentevikNumericTextbox),
					ViewStrings.OemTraceabilityCct,
					_viewModel.Cct.Min,
					_viewModel.Cct.Max,
					() => _viewModel.Cct,
					() => ConvertAndApplyCCtValue(_viewModel.Cct),
					v => ConvertAndHandleEmptyValue(_viewModel.Cct, v, CCT_MASK), () => _viewModel.Cct.Unit,
					() => _viewModel.Cct.Value != CCT_PART_209_MASK),
				new ControlContentItem<string>(typeof(Label),
					_viewModel.Cct.Unit,
					() => _viewModel.Cct,
					() => _viewModel.Cct.Unit),
				new ControlContentItem<bool>(typeof(CheckBox),
					ViewStrings.OemTraceabilityPart209Implemented,
					() => part209Param,
					() => _viewModel.Cct.Value == CCT_PART_209_MASK,
					v => _viewModel.Cct.Value = v ? CCT_PART_209_MASK : CCT_MASK)
			};

			// The combined item's label is ViewStrings.OemTraceabilityCct formatted with true.
			return new ControlContentItem(typeof(ZentevikCombinedControl),
				string.Format(ViewStrings.OemTraceabilityCct, true), items);
		}

		/// <summary>
		/// Convert the mask value to string of number, or empty string for view.
		/// </summary>
		/// <param name="value">value that need to be converted</param>
		/// <returns>string value</returns>
		private string ConvertAndApplyCCtValue(Parameter<int> value)
		{
			// Checked first: every value with the same bits as CCT_PART_209_MASK set, including
			// 65534 and 65535, is shown as an empty box with UNSET status.
			if ((value.Value & CCT_PART_209_MASK) == CCT_PART_209_MASK)
			{
				value.Status = ParameterStatus.UNSET;
				value.StatusMessage = string.Empty;
				return string.Empty;
			}

			// Checks a 16-bit mask in the same way; any value with all CCT_MASK bits set leads to
			// the same empty result.
			if ((value.Value & CCT_MASK) == CCT_MASK)
			{
				value.Status = ParameterStatus.UNSET;
				value.StatusMessage = string.Empty;
				return string.Empty;
			}

			// Any other value is converted with Convert.ToString on the parameter itself.
			return Convert.ToString(value);
		}

		/// <summary>
		/// Convert the mask value to string of number, or empty string for view.
		/// </summary>
		/// <param name="value">value that need to be converted</param>
		/// <param name="mask">mask value</param>
		/// <returns>string value</returns>
		private string ConvertAndApplyMaskValue(Parameter<int> value, int mask = CCT_MASK)
		{
			// A bitwise test, not equality: with mask 255, both 255 and 511 show as empty, while
			// 300 (low byte 44) does not.
			if ((value.Value & mask) == mask)
			{
				// Reading the value has side effects: a masked parameter loses its error status
				// and message, so an empty box never shows a validation border.
				value.Status = ParameterStatus.UNSET;
				value.StatusMessage = string.Empty;
				return string.Empty;
			}

			// Unmasked values are converted with Convert.ToString on the parameter itself.
			return Convert.ToString(value);
		}

		/// <summary>
		/// Convert the mask value to string of number, or empty string for view.
		/// </summary>
		/// <param name="value">value that need to be converted</param>
		/// <param name="mask">mask value</param>
		/// <returns>string value</returns>
		private string ConvertAndApplyMaskValueForNominalLightOutput(Parameter<int> value, int mask = 0xFFFFFF)
		{
			// Same bitwise check as ConvertAndApplyMaskValue, with a 24-bit default mask.
			if ((value.Value & mask) == mask)
			{
				// Masked light output is marked UNSET with no message.
				value.Status = ParameterStatus.UNSET;
				value.StatusMessage = string.Empty;
				return string.Empty;
			}

			// Otherwise the parameter is converted to text.
			return Convert.ToString(value);
		}

		/// <summary>
		/// Converts an empty value to the required mask value.
		/// </summary>
		/// <param name="parameter">the parameter that holds the value of the value that is needed to be converted.</param>
		/// <param name="value">value that need to be converted</param>
		/// <param name="mask">mask value</param>
		private void ConvertAndHandleEmptyValueNominalLightOutput(Parameter<int> parameter, string value,
			int mask = 0xFFFFFF)
		{
			// An empty or null box stores the mask value, the counterpart of the empty text shown
			// for masked values.
			if (string.IsNullOrEmpty(value))
			{
				parameter.Value = mask;
			}
			else
			{
				// Typing the mask digits explicitly needs special care when the parameter already
				// holds that number.
				if (value == mask.ToString())
				{
					if (parameter.Value == Convert.ToInt32(value))
					{
						// Writes 1 first, so the next assignment changes the value instead of
						// repeating the value already stored.
						parameter.Value = 1;
						parameter.Value = Convert.ToInt32(value);
					}
					else
					{
						// The parameter held something else, so a plain assignment already counts
						// as a change.
						parameter.Value = Convert.ToInt32(value);
					}
				}
				else
				{
					// Convert.ToInt32 throws on text that is not a number or does not fit in an
					// int.
					parameter.Value = Convert.ToInt32(value);
				}
			}
		}

		/// <summary>
		/// Keeps the value within its range, replacing the mask value by the maximum.
		/// </summary>
		/// <param name="value">value that need to be converted</param>
		/// <param name="mask">mask value</param>
		/// <returns>Int value</returns>
		private int ConvertAndApplyMaskValueForNumericTextbox(Parameter<int> value, int mask = CCT_MASK)
		{
			// Values above Max, and the mask itself, become Max; for example a Max of 300 and a
			// stored 65535 give 300.
			if ((value.Value > value.Max) || (value.Value == mask))
			{
				value.Value = value.Max;
			}
			else if (value.Value < value.Min)
			{
				// Values below Min become Min.
				value.Value = value.Min;
			}

			// Returns the value after it has been written back, so the view model and the box
			// agree.
			return value.Value;
		}

		/// <summary>
		/// Converts an empty value to the required mask value.
		/// </summary>
		/// <param name="parameter">the parameter that holds the value of the value that is needed to be converted.</param>
		/// <param name="value">value that need to be converted</param>
		/// <param name="mask">mask value</param>
		private void ConvertAndHandleEmptyValue(Parameter<int> parameter, string value, int mask = CCT_MASK)
		{
			// Empty input stores the mask, so clearing the box means "not set".
			if (string.IsNullOrEmpty(value))
			{
				parameter.Value = mask;
			}
			else
			{
				// The entered text equals the mask's decimal form, for example "65535".
				if (value == mask.ToString())
				{
					if (parameter.Value == Convert.ToInt32(value))
					{
						// The temporary 1 makes the following write a change from 1 to the mask,
						// not a repeat of the current value.
						parameter.Value = 1;
						parameter.Value = Convert.ToInt32(value);
					}
					else
					{
						// Otherwise the mask value is simply assigned.
						parameter.Value = Convert.ToInt32(value);
					}
				}
				else
				{
					// Ordinary numbers go straight in; Convert.ToInt32 throws on text that is not
					// numeric.
					parameter.Value = Convert.ToInt32(value);
				}
			}
		}

		/// <summary>
		/// Get string year or week value from the Luminaire Date of Manufacture string, or empty string if the value is empty.
		/// </summary>
		/// <param name="value">value that need to be converted</param>
		/// <param name="subStringIndex">the sub index for the Luminaire Date of Manufacture string</param>
		/// <returns>string value</returns>
		private string EmptyOrLuminareDateOfManufacture(string value, int subStringIndex = 0)
		{
			// Empty or null date text gives an empty year and week, so Substring is never called
			// on missing text.
			if (string.IsNullOrEmpty(value))
			{
				return string.Empty;
			}

			// Zero-pads short text to four characters, so "7" becomes "0007", giving year "00" and
			// week "07".
			var valuePadLeft = value?.PadLeft(4, '0');
			// Takes two characters from subStringIndex (0 for year, 2 for week), then trims, so
			// space padding from the setter becomes empty text.
			return valuePadLeft.Substring(subStringIndex, 2).Trim();
		}

		/// <summary>
		/// Initializes the layout of this view
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Name = "OemTraceabilityView";
			Size = new System.Drawing.Size(595, 666);
			ResumeLayout(false);
		}
	}
}
