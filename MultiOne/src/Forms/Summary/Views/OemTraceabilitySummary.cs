/*
 * Displays OEM traceability data from an OemTraceabilityViewModel in a group box. Three fixed rows
 * (content format text, GTIN, identification number) sit above a table of rows whose set depends
 * on the view model's format identifier. The constructor fills the captions, generates the dynamic
 * rows once and hooks the generator to the view model; InitValues then fills the fixed values and
 * calls UpdateContentLayout, which tears the dynamic rows down and generates them again.
 * GetContentFormat maps the format identifier to one of the CreateContentFormat builders, and each
 * builder also sets this control's Height for that format. Numeric rows pass through mask checks
 * so that a value equal to a mask constant is shown blank instead of as a number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using FeatureOemTraceability;

using MultiOne.Features;
using MultiOne.Features.View;

using FeatureGenerics;

using Utility;

using FeatureGenerics.ViewModel;
using LordeMex;
using System.Drawing;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// A summary view built on SummaryBase; the base constructor receives the same view model that
    /// this class keeps in _viewModel.
    /// </summary>
    internal class OemTraceabilitySummary : SummaryBase
    {
        /// <summary>
        /// Row height shared by the three fixed rows in InitializeComponent, by the rows the
        /// generator creates, and by the extra height a builder adds when it includes the optional
        /// additional-info row.
        /// </summary>
        private const float SUMMARY_ITEM_ROW_HEIGHT = 20;
        /// <summary>
        /// Height used only by the format 0 builder, which shows a single additional-info row.
        /// </summary>
        private const int MINIMUM_HEIGHT = 110;
        /// <summary>
        /// A GTIN string equal to this value is shown as an empty label instead of a number.
        /// </summary>
        private const string GTIN_MASK_VALUE = "281474976710655";
        /// <summary>
        /// An identification number equal to this value is shown as an empty label, unless the
        /// device UID option takes precedence.
        /// </summary>
        private const string MASK_IDENTIFICATION_VALUE = "18446744073709551615";
        /// <summary>
        /// Compared, after conversion to int, with power, voltage, CCT and lamp-current values; a
        /// match is shown as a single space.
        /// </summary>
        private const string MASK_HIGH_VALUE = "65535";
        /// <summary>
        /// Separate mask used only for the nominal light output rows, which go through their own
        /// check method.
        /// </summary>
        private const string MASK_HIGH_VALUE_NominalLightOutput = "16777215";
        /// <summary>
        /// Compared with CRI and light distribution type in formats 3, 4 and 5; a match shows only
        /// the unit.
        /// </summary>
        private const string MASK_LOW_VALUE = "255";
        /// <summary>
        /// First-column widths of the dynamic table; AlignDynamicItemsTableWidth picks 160 for
        /// format ID 0 and 290 for every other ID.
        /// </summary>
        private const float DYNAMIC_ITEMS_FIRST_COLUMN_WIDTH_FORMAT_0 = 160;
        private const float DYNAMIC_ITEMS_FIRST_COLUMN_WIDTH_OTHER_FORMATS = 290;
        /// <summary>
        /// Chooses the narrow column width and is the dictionary key used for the content format
        /// text when the current ID is not supported.
        /// </summary>
        private const ushort FALLBACK_FORMAT_ID = 0;
        private readonly OemTraceabilityViewModel _viewModel;
        /// <summary>
        /// Creates the dynamic rows in tlpDynamicItems and hooks or unhooks them to the view model;
        /// its hook and unhook calls are kept paired around each rebuild.
        /// </summary>
        private readonly CustomControlGenerator _customControlGenerator;
        private TableLayoutPanel tlpOemTraceability;
        private ZentevikGroupBox grpBoxDeviceInfo;
        private ZentevikLabel lblGtinText;
        private ZentevikLabel lblIdentificationNumberText;
        private ZentevikLabel lblGtin;
        private ZentevikLabel lblIdentificationNumber;
        private TableLayoutPanel tlpFixedItems;
        private ZentevikLabel lblContentFormatIdText;
        private ZentevikLabel lblContentFormatId;
        /// <summary>
        /// Emptied and refilled on every rebuild. Its first column width is changed at run time, so
        /// the designer value is only a starting point.
        /// </summary>
        public TableLayoutPanel tlpDynamicItems;

        /// <summary>
        /// The order matters here: the designer controls must exist before any text is set, and the
        /// column width must be aligned before the first generation. InitValues runs last and
        /// rebuilds the dynamic rows once more through UpdateContentLayout.
        /// </summary>
        internal OemTraceabilitySummary(OemTraceabilityViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            ViewType = SummaryViewType.RowLayout;

            grpBoxDeviceInfo.Text = _viewModel.ReadableName;

            lblContentFormatId.Text = SummaryStrings.OemTraceabilityContentFormatID;
            lblGtin.Text = SummaryStrings.OemTraceabilityGtinEan13;
            lblIdentificationNumber.Text = SummaryStrings.OemTraceabilityIdentificationNumber;

            _customControlGenerator = new CustomControlGenerator();

            // The generator lays rows out in the table as it is at this moment, so the
            // first-column width is set before generation.
            AlignDynamicItemsTableWidth();
            _customControlGenerator.GenerateCustomControls(tlpDynamicItems, GetContentFormat(), SUMMARY_ITEM_ROW_HEIGHT);        //First initialization of tableLayoutPanel based on FormatID value
            // Hooked after generation so the new controls exist; DisposeControls and
            // UpdateContentLayout unhook before removing them.
            _customControlGenerator.HookEvents(_viewModel);
            // Fills the fixed labels and triggers a second, full rebuild of the dynamic rows.
            InitValues();
        }

        /// <summary>
        /// Unhooks the generator, then removes and disposes every dynamic control. It returns true
        /// once all controls are gone.
        /// </summary>
        protected override sealed bool DisposeControls()
        {
            _customControlGenerator.UnhookEvents(_viewModel);

            //First we clear the table, to stop high CPU loads caused by re-drawing on every control removal
            List<Control> listOfUIElements = tlpDynamicItems.Controls.OfType<Control>().ToList();

            // The loop walks the copied list, so removing a control does not change the set being
            // iterated. Each control is disposed right after it leaves the table.
            foreach (Control element in listOfUIElements)
            {
                tlpDynamicItems.Controls.Remove(element);
                element.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Fills the fixed rows from the view model and then rebuilds the dynamic rows. The view
        /// can call it again to refresh after values change.
        /// </summary>
        protected sealed override void InitValues()
        {
            // Goes through GetContentFormatIdText, so an unsupported ID still shows the text for
            // the fallback ID instead of failing the lookup.
            lblContentFormatIdText.Text = GetContentFormatIdText(_viewModel.FormatIdentifier.Value);
            // A mask-valued GTIN shows as blank; any other value is formatted into the label.
            lblGtinText.Text = _viewModel.Gtin.Value == GTIN_MASK_VALUE
                ? string.Empty
                : $"{_viewModel.Gtin.Value:D13}";

            // The device UID option wins over the stored number. The option is checked only when
            // the view model reports that it has it, and only when its value is true.
            if (_viewModel.HasUseDeviceUid && _viewModel.UseDeviceUid.Value == true)
            {
                lblIdentificationNumberText.Text = SummaryStrings.OemTraceabilityUseDeviceUID;
            }
            else
            {
                // With the option off or absent, a mask-valued identification number is blank and
                // any other value is shown as stored.
                if (_viewModel.IdentificationNumber.Value == MASK_IDENTIFICATION_VALUE)
                {
                    lblIdentificationNumberText.Text = string.Empty;
                }
                else
                {
                    lblIdentificationNumberText.Text = _viewModel.IdentificationNumber.Value;
                }
            }

            // Dynamic rows are rebuilt last so the format builders see the current format
            // identifier and set the matching Height.
            UpdateContentLayout();
        }

        /// <summary>
        /// Rebuilds the dynamic rows for the current format identifier. It suspends layout, unhooks
        /// and disposes the old rows, resets the grid, realigns the column width and generates new
        /// rows. It then rehooks the generator and lays the table out once at the end.
        /// </summary>
        private void UpdateContentLayout()
        {
            // Layout is suspended while rows are removed and added, so the table is not laid out
            // after each individual change.
            tlpDynamicItems.SuspendLayout();

            // Must come before the controls are disposed so the generator's handlers are detached
            // from the old controls first.
            _customControlGenerator.UnhookEvents(_viewModel);

            //First we clear the table, to stop high CPU loads caused by re-drawing on every control removal
            List<Control> listOfUIElements = tlpDynamicItems.Controls.OfType<Control>().ToList();

            foreach (Control element in listOfUIElements)
            {
                tlpDynamicItems.Controls.Remove(element);
                element.Dispose();
            }

            // With the controls gone, the row styles and row count are reset so the generator
            // starts from an empty grid.
            tlpDynamicItems.Controls.Clear();
            tlpDynamicItems.RowStyles.Clear();
            tlpDynamicItems.RowCount = 0;

            // The format identifier may have changed since the last build, which can switch the
            // first column between 160 and 290.
            AlignDynamicItemsTableWidth();
            tlpDynamicItems.RowStyles.Add(new RowStyle(SizeType.Percent, 100));     //This is required for making the table layout fit all of the space available
            // GetContentFormat also sets this control's Height as a side effect, so the summary is
            // resized on every rebuild.
            _customControlGenerator.GenerateCustomControls(tlpDynamicItems, GetContentFormat(), SUMMARY_ITEM_ROW_HEIGHT);

            // Rehooks the newly generated controls, keeping each UnhookEvents call matched by a
            // HookEvents call.
            _customControlGenerator.HookEvents(_viewModel);

            // Resuming and then forcing a layout applies all the row and column changes in a
            // single pass.
            tlpDynamicItems.ResumeLayout();
            tlpDynamicItems.PerformLayout();
        }

        /// <summary>
        /// Sets the first column of the dynamic table. Only ID 0 gets 160. IDs 2 and unlisted IDs,
        /// which still use the format 0 builder, keep 290.
        /// </summary>
        private void AlignDynamicItemsTableWidth()
        {
            tlpDynamicItems.ColumnStyles[0].Width = _viewModel.FormatIdentifier.Value == FALLBACK_FORMAT_ID
                ? DYNAMIC_ITEMS_FIRST_COLUMN_WIDTH_FORMAT_0
                : DYNAMIC_ITEMS_FIRST_COLUMN_WIDTH_OTHER_FORMATS;
        }

        /// <summary>
        /// Returns the supported content format text for the ID. For example, if 200 is a key, its
        /// text is returned; if 7 is not a key, the text for key 0 is returned. This requires the
        /// dictionary to contain key 0.
        /// </summary>
        private string GetContentFormatIdText(ushort formatId)
        {
            // The check uses the parameter while the lookup reads FormatIdentifier.Value. The only
            // caller passes that same value, so the two agree.
            return _viewModel.SupportedContentFormat.Keys.Contains(formatId)
                ? _viewModel.SupportedContentFormat[_viewModel.FormatIdentifier.Value]
                : _viewModel.SupportedContentFormat[FALLBACK_FORMAT_ID];
        }

        /// <summary>
        /// Maps the format identifier to a builder. Every builder returns a new
        /// ControlContentFormat and sets Height, so calling this method also resizes the control.
        /// </summary>
        private ControlContentFormat GetContentFormat()
        {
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
                // ID 2 and any ID not listed fall through to the single-row format 0 builder.
                case 2:
                default:
                    return CreateContentFormat0();
            }
        }

        /// <summary>
        /// Builds the smallest layout: one additional-info row. The caption is formatted with
        /// AdditionalInfo.Max, and the height is MINIMUM_HEIGHT.
        /// </summary>
        private ControlContentFormat CreateContentFormat0()
        {
            int height = MINIMUM_HEIGHT;
            var format = new ControlContentFormat(_viewModel);
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityAdditionalInfo,
                   _viewModel.AdditionalInfo.Max),
               () => _viewModel.AdditionalInfo,
               () => _viewModel.AdditionalInfo.Value));

            // Height is set through Threading.ExecuteAction with this control rather than by
            // direct assignment. The same pattern ends every builder.
            Threading.ExecuteAction(() => Height = height, this);

            return format;
        }

        /// <summary>
        /// Builds six luminaire text rows followed by the generic electrical rows. The height is
        /// fixed at 470, since no row here is optional.
        /// </summary>
        private ControlContentFormat CreateContentFormat1()
        {
            int height = 470;
            var format = new ControlContentFormat(_viewModel);
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireIdentification,
                   _viewModel.AdditionalInfo.Max),
               () => _viewModel.AdditionalInfo,
               () => _viewModel.AdditionalInfo.Value));

            // While UseDynamicDateIndicator is true, the dynamic-date text is shown in place of
            // the stored date. The same rule is used in formats 3, 4 and 5.
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireDateOfManufacture,
                   _viewModel.LuminaireDateOfManufacture.Max),
               () => _viewModel.LuminaireDateOfManufacture,
               () => _viewModel.UseDynamicDateIndicator.Value
               ? SummaryStrings.OemTraceabilityDynamicDate
               : _viewModel.LuminaireDateOfManufacture.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireManufacturerName,
                   _viewModel.LuminaireManufacturerName.Max),
               () => _viewModel.LuminaireManufacturerName,
               () => _viewModel.LuminaireManufacturerName.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireStyle,
                   _viewModel.LuminaireStyle.Max),
               () => _viewModel.LuminaireStyle,
               () => _viewModel.LuminaireStyle.Value));

            // Light source and color code are converted with ToString, unlike the neighbouring
            // rows, which show Value directly.
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireLightSource,
                   _viewModel.LuminaireLightSource.Max),
               () => _viewModel.LuminaireLightSource,
               () => _viewModel.LuminaireLightSource.Value.ToString()));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireColorCode,
                   _viewModel.LuminaireColorCode.Max),
               () => _viewModel.LuminaireColorCode,
               () => _viewModel.LuminaireColorCode.Value.ToString()));

            // Appends the shared rows with value and unit, without mask checks, as format 200 also
            // does.
            CreateGenericContentFormat(format);

            Threading.ExecuteAction(() => Height = height, this);

            return format;
        }

        /// <summary>
        /// Builds the luminaire rows and the masked numeric rows. The height starts at 310 and
        /// grows by one row when additional info is present, so a length of 5 gives 310 + 20 = 330.
        /// </summary>
        private ControlContentFormat CreateContentFormat3()
        {
            int height = 310;
            var format = new ControlContentFormat(_viewModel);
            // The additional-info row is added only for a positive length, and the height grows
            // only in that case.
            if (_viewModel.AdditionalInfoLength > 0)
            {
                format.Items.Add(new ControlContentItem<string>(typeof(Label),
                    string.Format(ViewStrings.OemTraceabilityAdditionalInfo,
                        _viewModel.AdditionalInfo.Max),
                    () => _viewModel.AdditionalInfo,
                    () => _viewModel.AdditionalInfo.Value));

                height += (int)SUMMARY_ITEM_ROW_HEIGHT;
            }

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireIdentification,
                   _viewModel.LuminaireIdentification.Max),
               () => _viewModel.LuminaireIdentification,
               () => _viewModel.LuminaireIdentification.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireDateOfManufacture,
                   _viewModel.LuminaireDateOfManufacture.Max),
               () => _viewModel.LuminaireDateOfManufacture,
               () => _viewModel.UseDynamicDateIndicator.Value
               ? SummaryStrings.OemTraceabilityDynamicDate
               : _viewModel.LuminaireDateOfManufacture.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireColor,
                   _viewModel.LuminaireColor.Max),
               () => _viewModel.LuminaireColor,
               () => _viewModel.LuminaireColor.Value));

            // Mask-checked numeric rows show a single space for a mask value; otherwise they show
            // value and unit, so 40 with unit "W" gives "40 W".
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityNominalInputPower,
               () => _viewModel.NominalInputPower,
               () => CheckValueEqualsToMaxMaskValue(_viewModel.NominalInputPower)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityNominalMinAcMainsVoltage,
               () => _viewModel.MinAcMainsVoltage,
               () => CheckValueEqualsToMaxMaskValue(_viewModel.MinAcMainsVoltage)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityNominalMaxAcMainsVoltage,
              () => _viewModel.MaxAcMainsVoltage,
              () => CheckValueEqualsToMaxMaskValue(_viewModel.MaxAcMainsVoltage)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityPowerAtMinimumDimlevel,
               () => _viewModel.PowerMinDimLevel,
              () => CheckValueEqualsToMaxMaskValue(_viewModel.PowerMinDimLevel)));

            // Nominal light output is checked against its own mask constant, not MASK_HIGH_VALUE.
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityNominalLightOutput,
               () => _viewModel.NominalLightOutput,
               () => CheckValueEqualsToMaxMaskValueForNominalLightOutput(_viewModel.NominalLightOutput)));

            // CRI uses the low mask: a matching value shows only the unit; any other value shows
            // value and unit.
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityCri,
               () => _viewModel.Cri,
               () => CheckValueEqualsToMinMaskValue(_viewModel.Cri)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityCct,
               () => _viewModel.Cct,
               () => CheckValueEqualsToMaxMaskValue(_viewModel.Cct)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityLightDistributionType,
               () => _viewModel.DistributionType,
               () => CheckValueEqualsToMinMaskValue(_viewModel.DistributionType)));

            Threading.ExecuteAction(() => Height = height, this);

            return format;
        }

        /// <summary>
        /// Builds three text rows (additional info, service tag and designation) followed by the
        /// generic rows, at a fixed height of 410.
        /// </summary>
        private ControlContentFormat CreateContentFormat200()
        {
            int height = 410;
            var format = new ControlContentFormat(_viewModel);
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityAdditionalInfo,
                   _viewModel.AdditionalInfo.Max),
               () => _viewModel.AdditionalInfo,
               () => _viewModel.AdditionalInfo.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityServiceTag,
               _viewModel.ServiceTag.Max),
               () => _viewModel.ServiceTag,
               () => _viewModel.ServiceTag.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireDesignation,
                   _viewModel.LuminaireDesignation.Max),
               () => _viewModel.LuminaireDesignation,
               () => _viewModel.LuminaireDesignation.Value));

            CreateGenericContentFormat(format);

            Threading.ExecuteAction(() => Height = height, this);

            return format;
        }

        /// <summary>
        /// Builds format 4: the date, the masked numeric rows and the text rows, with additional
        /// info added last when present. The height is 330, or 350 with additional info.
        /// </summary>
        private ControlContentFormat CreateContentFormat4()
        {
            int height = 330;

            var format = new ControlContentFormat(_viewModel);
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireDateOfManufacture,
                   _viewModel.LuminaireDateOfManufacture.Max),
               () => _viewModel.LuminaireDateOfManufacture,
               () => _viewModel.UseDynamicDateIndicator.Value
               ? SummaryStrings.OemTraceabilityDynamicDate
               : _viewModel.LuminaireDateOfManufacture.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityNominalInputPower,
               () => _viewModel.NominalInputPower,
               () => CheckValueEqualsToMaxMaskValue(_viewModel.NominalInputPower)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityPowerAtMinimumDimlevel,
              () => _viewModel.PowerMinDimLevel,
              () => CheckValueEqualsToMaxMaskValue(_viewModel.PowerMinDimLevel)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityNominalMinAcMainsVoltage,
               () => _viewModel.MinAcMainsVoltage,
               () => CheckValueEqualsToMaxMaskValue(_viewModel.MinAcMainsVoltage)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityNominalMaxAcMainsVoltage,
              () => _viewModel.MaxAcMainsVoltage,
              () => CheckValueEqualsToMaxMaskValue(_viewModel.MaxAcMainsVoltage)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityNominalLightOutput,
               () => _viewModel.NominalLightOutput,
               () => CheckValueEqualsToMaxMaskValueForNominalLightOutput(_viewModel.NominalLightOutput)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityCri,
               () => _viewModel.Cri,
               () => CheckValueEqualsToMinMaskValue(_viewModel.Cri)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityCct,
               () => _viewModel.Cct,
               () => CheckValueEqualsToMaxMaskValue(_viewModel.Cct)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityLightDistributionType,
               () => _viewModel.DistributionType,
               () => CheckValueEqualsToMinMaskValue(_viewModel.DistributionType)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireColor,
                   _viewModel.LuminaireColor.Max),
               () => _viewModel.LuminaireColor,
               () => _viewModel.LuminaireColor.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireIdentification,
                   _viewModel.LuminaireIdentification.Max),
               () => _viewModel.LuminaireIdentification,
               () => _viewModel.LuminaireIdentification.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLightDistribution,
                   _viewModel.LightDistribution.Max),
               () => _viewModel.LightDistribution,
               () => _viewModel.LightDistribution.Value));

            // Unlike format 3, the optional additional-info row comes at the end of the list.
            if (_viewModel.AdditionalInfoLength > 0)
            {
                format.Items.Add(new ControlContentItem<string>(typeof(Label),
                    string.Format(ViewStrings.OemTraceabilityAdditionalInfo,
                        _viewModel.AdditionalInfo.Max),
                    () => _viewModel.AdditionalInfo,
                    () => _viewModel.AdditionalInfo.Value));

                height += (int)SUMMARY_ITEM_ROW_HEIGHT;
            }

            Threading.ExecuteAction(() => Height = height, this);

            return format;
        }

        /// <summary>
        /// Builds format 5: the same rows as format 4, plus OEM name, stocking number, lamp current
        /// and free-use characters before the optional additional info. The height is 410, or 430
        /// with that row.
        /// </summary>
        private ControlContentFormat CreateContentFormat5()
        {
            int height = 410;

            var format = new ControlContentFormat(_viewModel);
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireDateOfManufacture,
                   _viewModel.LuminaireDateOfManufacture.Max),
               () => _viewModel.LuminaireDateOfManufacture,
               () => _viewModel.UseDynamicDateIndicator.Value
               ? SummaryStrings.OemTraceabilityDynamicDate
               : _viewModel.LuminaireDateOfManufacture.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityNominalInputPower,
               () => _viewModel.NominalInputPower,
               () => CheckValueEqualsToMaxMaskValue(_viewModel.NominalInputPower)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityPowerAtMinimumDimlevel,
              () => _viewModel.PowerMinDimLevel,
              () => CheckValueEqualsToMaxMaskValue(_viewModel.PowerMinDimLevel)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityNominalMinAcMainsVoltage,
               () => _viewModel.MinAcMainsVoltage,
               () => CheckValueEqualsToMaxMaskValue(_viewModel.MinAcMainsVoltage)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityNominalMaxAcMainsVoltage,
              () => _viewModel.MaxAcMainsVoltage,
              () => CheckValueEqualsToMaxMaskValue(_viewModel.MaxAcMainsVoltage)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityNominalLightOutput,
               () => _viewModel.NominalLightOutput,
               () => CheckValueEqualsToMaxMaskValueForNominalLightOutput(_viewModel.NominalLightOutput)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityCri,
               () => _viewModel.Cri,
               () => CheckValueEqualsToMinMaskValue(_viewModel.Cri)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityCct,
               () => _viewModel.Cct,
               () => CheckValueEqualsToMaxMaskValue(_viewModel.Cct)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityLightDistributionType,
               () => _viewModel.DistributionType,
               () => CheckValueEqualsToMinMaskValue(_viewModel.DistributionType)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireColor,
                   _viewModel.LuminaireColor.Max),
               () => _viewModel.LuminaireColor,
               () => _viewModel.LuminaireColor.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLuminaireIdentification,
                   _viewModel.LuminaireIdentification.Max),
               () => _viewModel.LuminaireIdentification,
               () => _viewModel.LuminaireIdentification.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityLightDistribution,
                   _viewModel.LightDistribution.Max),
               () => _viewModel.LightDistribution,
               () => _viewModel.LightDistribution.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityOemName,
                   _viewModel.OemName.Max),
               () => _viewModel.OemName,
               () => _viewModel.OemName.Value));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityCustomerStockingNumber,
                   _viewModel.CustomerStockingNumber.Max),
               () => _viewModel.CustomerStockingNumber,
               () => _viewModel.CustomerStockingNumber.Value));

            // Lamp current goes through the same high-mask check as power and voltage.
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityLampCurrentAt100_ArcPower,
              () => _viewModel.LampCurrentAt100ArcPower,
              () => CheckValueEqualsToMaxMaskValue(_viewModel.LampCurrentAt100ArcPower)));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               string.Format(ViewStrings.OemTraceabilityFreeUseCharacters,
                   _viewModel.FreeUseCharacters.Max),
               () => _viewModel.FreeUseCharacters,
               () => _viewModel.FreeUseCharacters.Value));

            if (_viewModel.AdditionalInfoLength > 0)
            {
                format.Items.Add(new ControlContentItem<string>(typeof(Label),
                    string.Format(ViewStrings.OemTraceabilityAdditionalInfo,
                        _viewModel.AdditionalInfo.Max),
                    () => _viewModel.AdditionalInfo,
                    () => _viewModel.AdditionalInfo.Value));

                height += (int)SUMMARY_ITEM_ROW_HEIGHT;
            }

            Threading.ExecuteAction(() => Height = height, this);

            return format;
        }

        /// <summary>
        /// Adds the electrical and lighting rows shared by formats 1 and 200. Values are shown with
        /// their units and no mask checks. The dim-level rows add an approximate percentage, and
        /// the two presence flags are shown through ToString.
        /// </summary>
        private void CreateGenericContentFormat(ControlContentFormat format)
        {
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
              ViewStrings.OemTraceabilityNominalInputPower,
              () => _viewModel.NominalInputPower,
              () => $"{_viewModel.NominalInputPower.Value} {_viewModel.NominalInputPower.Unit}"));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityMinAcMainsVoltage,
               () => _viewModel.MinAcMainsVoltage,
               () => $"{_viewModel.MinAcMainsVoltage.Value} {_viewModel.MinAcMainsVoltage.Unit}"));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
                ViewStrings.OemTraceabilityMaxAcMainsVoltage,
                () => _viewModel.MaxAcMainsVoltage,
                () => $"{_viewModel.MaxAcMainsVoltage.Value} {_viewModel.MaxAcMainsVoltage.Unit}"));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
                ViewStrings.OemTraceabilityInputPowerAtNominalInputPower,
                () => _viewModel.InputPowerAtNominalInputPower,
                () => $"{_viewModel.InputPowerAtNominalInputPower.Value} {_viewModel.InputPowerAtNominalInputPower.Unit}"));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
                ViewStrings.OemTraceabilityInputPowerAtPhysicalMinLevel,
                () => _viewModel.InputPowerAtPhysicalMinLevel,
                () => $"{_viewModel.InputPowerAtPhysicalMinLevel.Value} {_viewModel.InputPowerAtPhysicalMinLevel.Unit}"));

            // Shows the raw dim level, then "(≈ x %)", where x is the result of
            // Dali.ArcPowerToLightLevel for that value and the sign comes from the percentage
            // resource string.
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
                ViewStrings.OemTraceabilityDaliDimLevelAtZeroDotNine,
                () => _viewModel.DaliDimLevelPfZeroDotNine,
                () => $"{_viewModel.DaliDimLevelPfZeroDotNine.Value}" +
                      $" (≈ {Dali.ArcPowerToLightLevel(_viewModel.DaliDimLevelPfZeroDotNine.Value)} " +
                      $"{FeatureGenericStrings.ViewModel_Percentage})"));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
                ViewStrings.OemTraceabilityDaliDimLevelAtZeroDotEight,
                () => _viewModel.DaliDimLevelPfZeroDotEight,
                () => $"{_viewModel.DaliDimLevelPfZeroDotEight.Value}" +
                      $" (≈ {Dali.ArcPowerToLightLevel(_viewModel.DaliDimLevelPfZeroDotEight.Value)} " +
                      $"{FeatureGenericStrings.ViewModel_Percentage})"));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
                ViewStrings.OemTraceabilityDaliDimLevelAtZeroDotSeven,
                () => _viewModel.DaliDimLevelPfZeroDotSeven,
                () => $"{_viewModel.DaliDimLevelPfZeroDotSeven.Value}" +
                      $" (≈ {Dali.ArcPowerToLightLevel(_viewModel.DaliDimLevelPfZeroDotSeven.Value)} " +
                      $"{FeatureGenericStrings.ViewModel_Percentage})"));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityNominalLightOutput,
               () => _viewModel.NominalLightOutput,
               () => $"{_viewModel.NominalLightOutput.Value} {_viewModel.NominalLightOutput.Unit}"));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityCct,
               () => _viewModel.Cct,
               () => $"{_viewModel.Cct.Value} {_viewModel.Cct.Unit}"));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
               ViewStrings.OemTraceabilityDistributionType,
               () => _viewModel.DistributionType,
               () => _viewModel.DistributionType.Value.ToString()));

            // A colon is appended to this caption and the next one; the other captions are used as
            // given or formatted with Max.
            format.Items.Add(new ControlContentItem<string>(typeof(Label),
                ViewStrings.OemTraceabilityIndependentOccupancySensorPresent + ':',
                () => _viewModel.IndependentOccupancySensorPresent,
                () => _viewModel.IndependentOccupancySensorPresent.Value.ToString()));

            format.Items.Add(new ControlContentItem<string>(typeof(Label),
                ViewStrings.OemTraceabilityZenmetixDevicePresent + ':',
                () => _viewModel.ZenmetixDevicePresent,
                () => _viewModel.ZenmetixDevicePresent.Value.ToString()));
        }

        /// <summary>
        /// Formats a parameter as value, a space, then unit; a value of 230 with unit "V" gives
        /// "230 V".
        /// </summary>
        private string ConvertToStringWithUnit(Parameter<int> param)
        {
            return string.Format("{0} {1}", param.Value, param.Unit);
        }

        /// <summary>
        /// Converts the mask string to int on each call and compares it with the value. A match
        /// gives a single space; anything else goes to ConvertToStringWithUnit.
        /// </summary>
        private string CheckValueEqualsToMaxMaskValue(Parameter<int> param)
        {
            if (param.Value == Convert.ToInt32(MASK_HIGH_VALUE))
            {
                // Both parts are empty, so the result is exactly one space.
                return string.Empty + " " + string.Empty;
            }
            else
            {
                return ConvertToStringWithUnit(param);
            }
        }

        /// <summary>
        /// Same logic as CheckValueEqualsToMaxMaskValue, with MASK_HIGH_VALUE_NominalLightOutput as
        /// the mask.
        /// </summary>
        private string CheckValueEqualsToMaxMaskValueForNominalLightOutput(Parameter<int> param)
        {
            if (param.Value == Convert.ToInt32(MASK_HIGH_VALUE_NominalLightOutput))
            {
                return string.Empty + " " + string.Empty;
            }
            else
            {
                return ConvertToStringWithUnit(param);
            }
        }

        /// <summary>
        /// A value equal to MASK_LOW_VALUE gives a space followed by the unit, so the unit still
        /// shows without a number. Other values give value and unit.
        /// </summary>
        private string CheckValueEqualsToMinMaskValue(Parameter<int> param)
        {
            if (param.Value == Convert.ToInt32(MASK_LOW_VALUE))
            {
                return string.Empty + " " + param.Unit;
            }
            else
            {
                return ConvertToStringWithUnit(param);
            }
        }

        /// <summary>
        /// Builds the layout: a group box filling the control holds a one-column table, with the
        /// fixed-items table in row 0 and the dynamic table in row 1. The fixed table has captions
        /// in column 0 and values in column 1, on three rows of SUMMARY_ITEM_ROW_HEIGHT. The
        /// "Placeholder" texts and the group title are replaced at run time by the constructor and
        /// InitValues.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpBoxDeviceInfo = new LordeMex.ZentevikGroupBox();
            this.tlpOemTraceability = new System.Windows.Forms.TableLayoutPanel();
            this.tlpFixedItems = new System.Windows.Forms.TableLayoutPanel();
            this.lblIdentificationNumberText = new LordeMex.ZentevikLabel();
            this.lblContentFormatIdText = new LordeMex.ZentevikLabel();
            this.lblGtinText = new LordeMex.ZentevikLabel();
            this.lblIdentificationNumber = new LordeMex.ZentevikLabel();
            this.lblContentFormatId = new LordeMex.ZentevikLabel();
            this.lblGtin = new LordeMex.ZentevikLabel();
            this.tlpDynamicItems = new System.Windows.Forms.TableLayoutPanel();
            this.grpBoxDeviceInfo.SuspendLayout();
            this.tlpOemTraceability.SuspendLayout();
            this.tlpFixedItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxDeviceInfo
            // 
            this.grpBoxDeviceInfo.AutoSize = true;
            this.grpBoxDeviceInfo.Controls.Add(this.tlpOemTraceability);
            this.grpBoxDeviceInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBoxDeviceInfo.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.grpBoxDeviceInfo.Location = new System.Drawing.Point(0, 0);
            this.grpBoxDeviceInfo.Name = "grpBoxDeviceInfo";
            this.grpBoxDeviceInfo.Size = new System.Drawing.Size(595, 100);
            this.grpBoxDeviceInfo.TabIndex = 0;
            this.grpBoxDeviceInfo.TabStop = false;
            this.grpBoxDeviceInfo.Text = "Luminaire Info";
            this.grpBoxDeviceInfo.WidgetStatus = LordeMex.BorderStatus.Recommended;
            // 
            // tlpOemTraceability
            // 
            this.tlpOemTraceability.ColumnCount = 1;
            this.tlpOemTraceability.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpOemTraceability.Controls.Add(this.tlpFixedItems, 0, 0);
            this.tlpOemTraceability.Controls.Add(this.tlpDynamicItems, 0, 1);
            this.tlpOemTraceability.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpOemTraceability.Location = new System.Drawing.Point(3, 16);
            this.tlpOemTraceability.Name = "tlpOemTraceability";
            this.tlpOemTraceability.RowCount = 3;
            this.tlpOemTraceability.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOemTraceability.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOemTraceability.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpOemTraceability.Size = new System.Drawing.Size(589, 81);
            this.tlpOemTraceability.TabIndex = 0;
            // 
            // tlpFixedItems
            // 
            this.tlpFixedItems.AutoSize = true;
            this.tlpFixedItems.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpFixedItems.ColumnCount = 2;
            this.tlpFixedItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 289F));
            this.tlpFixedItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFixedItems.Controls.Add(this.lblIdentificationNumberText, 1, 2);
            this.tlpFixedItems.Controls.Add(this.lblContentFormatIdText, 1, 0);
            this.tlpFixedItems.Controls.Add(this.lblGtinText, 1, 1);
            this.tlpFixedItems.Controls.Add(this.lblIdentificationNumber, 0, 2);
            this.tlpFixedItems.Controls.Add(this.lblContentFormatId, 0, 0);
            this.tlpFixedItems.Controls.Add(this.lblGtin, 0, 1);
            this.tlpFixedItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpFixedItems.Location = new System.Drawing.Point(3, 0);
            this.tlpFixedItems.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.tlpFixedItems.Name = "tlpFixedItems";
            this.tlpFixedItems.RowCount = 3;
            this.tlpFixedItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, SUMMARY_ITEM_ROW_HEIGHT));
            this.tlpFixedItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, SUMMARY_ITEM_ROW_HEIGHT));
            this.tlpFixedItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, SUMMARY_ITEM_ROW_HEIGHT));
            this.tlpFixedItems.Size = new System.Drawing.Size(583, 60);
            this.tlpFixedItems.TabIndex = 4;
            // 
            // lblIdentificationNumberText
            // 
            this.lblIdentificationNumberText.AutoSize = true;
            this.lblIdentificationNumberText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblIdentificationNumberText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblIdentificationNumberText.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblIdentificationNumberText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblIdentificationNumberText.Location = new System.Drawing.Point(292, 40);
            this.lblIdentificationNumberText.Name = "lblIdentificationNumberText";
            this.lblIdentificationNumberText.Size = new System.Drawing.Size(288, 20);
            this.lblIdentificationNumberText.TabIndex = 3;
            this.lblIdentificationNumberText.Text = "Placeholder";
            this.lblIdentificationNumberText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblContentFormatIdText
            // 
            this.lblContentFormatIdText.AutoSize = true;
            this.lblContentFormatIdText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblContentFormatIdText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblContentFormatIdText.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblContentFormatIdText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblContentFormatIdText.Location = new System.Drawing.Point(292, 0);
            this.lblContentFormatIdText.Name = "lblContentFormatIdText";
            this.lblContentFormatIdText.Size = new System.Drawing.Size(288, 20);
            this.lblContentFormatIdText.TabIndex = 7;
            this.lblContentFormatIdText.Text = "Placeholder";
            this.lblContentFormatIdText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGtinText
            // 
            this.lblGtinText.AutoSize = true;
            this.lblGtinText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblGtinText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGtinText.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblGtinText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblGtinText.Location = new System.Drawing.Point(292, 20);
            this.lblGtinText.Name = "lblGtinText";
            this.lblGtinText.Size = new System.Drawing.Size(288, 20);
            this.lblGtinText.TabIndex = 1;
            this.lblGtinText.Text = "Placeholder";
            this.lblGtinText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblIdentificationNumber
            // 
            this.lblIdentificationNumber.AutoSize = true;
            this.lblIdentificationNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblIdentificationNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblIdentificationNumber.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblIdentificationNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblIdentificationNumber.Location = new System.Drawing.Point(3, 40);
            this.lblIdentificationNumber.Name = "lblIdentificationNumber";
            this.lblIdentificationNumber.Size = new System.Drawing.Size(283, 20);
            this.lblIdentificationNumber.TabIndex = 2;
            this.lblIdentificationNumber.Text = "Placeholder";
            this.lblIdentificationNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblContentFormatId
            // 
            this.lblContentFormatId.AutoSize = true;
            this.lblContentFormatId.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblContentFormatId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblContentFormatId.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblContentFormatId.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblContentFormatId.Location = new System.Drawing.Point(3, 0);
            this.lblContentFormatId.Name = "lblContentFormatId";
            this.lblContentFormatId.Size = new System.Drawing.Size(283, 20);
            this.lblContentFormatId.TabIndex = 6;
            this.lblContentFormatId.Text = "Placeholder";
            this.lblContentFormatId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGtin
            // 
            this.lblGtin.AutoSize = true;
            this.lblGtin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblGtin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGtin.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblGtin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblGtin.Location = new System.Drawing.Point(3, 20);
            this.lblGtin.Name = "lblGtin";
            this.lblGtin.Size = new System.Drawing.Size(283, 20);
            this.lblGtin.TabIndex = 0;
            this.lblGtin.Text = "Placeholder";
            this.lblGtin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpDynamicItems
            // 
            this.tlpDynamicItems.AutoSize = true;
            this.tlpDynamicItems.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpDynamicItems.ColumnCount = 2;
            this.tlpDynamicItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, DYNAMIC_ITEMS_FIRST_COLUMN_WIDTH_OTHER_FORMATS));
            this.tlpDynamicItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 439F));
            this.tlpDynamicItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDynamicItems.Location = new System.Drawing.Point(3, 60);
            this.tlpDynamicItems.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.tlpDynamicItems.Name = "tlpDynamicItems";
            this.tlpDynamicItems.RowCount = 1;
            this.tlpDynamicItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDynamicItems.Size = new System.Drawing.Size(583, 1);
            this.tlpDynamicItems.TabIndex = 5;
            // 
            // OemTraceabilitySummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBoxDeviceInfo);
            this.Name = "OemTraceabilitySummary";
            this.Size = new System.Drawing.Size(595, 100);
            this.grpBoxDeviceInfo.ResumeLayout(false);
            this.tlpOemTraceability.ResumeLayout(false);
            this.tlpOemTraceability.PerformLayout();
            this.tlpFixedItems.ResumeLayout(false);
            this.tlpFixedItems.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
