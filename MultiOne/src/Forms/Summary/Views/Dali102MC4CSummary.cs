/*
 * Declares the fields and the constructor of a WinForms summary view built on SummaryBase around a
 * Dali102MCViewModel. The fields hold four parallel sets of value labels, one per group box, each
 * with short address, fade rate, fade time, extended fade time base and multiplier, min and max
 * level, power-on and system-failure levels, operating mode, and scenes and groups 0 to 15. The
 * constructor builds the controls first, then keeps the view model, selects a row layout on the
 * base class, clears one group box caption and finally calls InitValues.
 */
using System.Windows.Forms;
using DeviceLayerInterface;
using FeatureDali102MC;
using LordeMex;
using PluginInterface;
using PluginManager;

namespace MultiOne.Forms.Summary.Views
{
    internal partial class Dali102MC4CSummary : SummaryBase
    {
        /// <summary>
        /// Equal to 255, so all eight low bits are set; no code in this part reads it.
        /// </summary>
        private const int MASK = 0xFF;
        /// <summary>
        /// The same view model that the constructor passes to the SummaryBase constructor, kept
        /// here for this class's own use; it is readonly, so only the constructor assigns it.
        /// </summary>
        private readonly Dali102MCViewModel _viewModel;
        /// <summary>
        /// First label set, scenes 8 to 15 and groups 8 to 15; the first set's device settings and
        /// scenes and groups 0 to 7 are declared further down, from lblGroup1Value on.
        /// </summary>
        private ZentevikLabel lblScene8Value;
        private ZentevikLabel lblScene9Value;
        private ZentevikLabel lblScene10Value;
        private ZentevikLabel lblScene11Value;
        private ZentevikLabel lblScene12Value;
        private ZentevikLabel lblScene13Value;
        private ZentevikLabel lblScene14Value;
        private ZentevikLabel lblScene15Value;
        private ZentevikLabel lblGroup8Value;
        private ZentevikLabel lblGroup9Value;
        private ZentevikLabel lblGroup10Value;
        private ZentevikLabel lblGroup11Value;
        private ZentevikLabel lblGroup12Value;
        private ZentevikLabel lblGroup13Value;
        private ZentevikLabel lblGroup14Value;
        private ZentevikLabel lblGroup15Value;
        private ZentevikLabel zentevikLabel1;
        private ZentevikLabel zentevikLabel2;
        private ZentevikGroupBox zentevikGroupBox1;
        /// <summary>
        /// Second label set, marked by the Value2 suffix; it has one label for each setting the
        /// first set has, including scenes and groups 0 to 15.
        /// </summary>
        private ZentevikLabel lblGroup1_Value2;
        private ZentevikLabel lblScene1_Value2;
        private ZentevikLabel lblGroup0_Value2;
        private ZentevikLabel lblScene0_Value2;
        private ZentevikLabel lblShortAddressValue2;
        private ZentevikLabel lblFadeRateValue2;
        private ZentevikLabel lblOperatingModeValue2;
        private ZentevikLabel lblMaxLevelValue2;
        private ZentevikLabel lblExtendedFadeTimeMultiplierValue2;
        private ZentevikLabel lblMinLevelValue2;
        private ZentevikLabel lblExtendedFadeTimeBaseValue2;
        private ZentevikLabel lblSystemFailureLevelValue2;
        private ZentevikLabel lblFadeTimeValue2;
        private ZentevikLabel lblPowerOnLevelValue2;
        private ZentevikLabel lblScene2_Value2;
        private ZentevikLabel lblScene3_Value2;
        private ZentevikLabel lblScene4_Value2;
        private ZentevikLabel lblScene5_Value2;
        private ZentevikLabel lblScene6_Value2;
        private ZentevikLabel lblScene7_Value2;
        private ZentevikLabel lblGroup2_Value2;
        private ZentevikLabel lblGroup3_Value2;
        private ZentevikLabel lblGroup4_Value2;
        private ZentevikLabel lblGroup5_Value2;
        private ZentevikLabel lblGroup6_Value2;
        private ZentevikLabel lblGroup7_Value2;
        private ZentevikLabel lblScene8_Value2;
        private ZentevikLabel lblScene9_Value2;
        private ZentevikLabel lblScene10_Value2;
        private ZentevikLabel lblScene11_Value2;
        private ZentevikLabel lblScene12_Value2;
        private ZentevikLabel lblScene13_Value2;
        private ZentevikLabel lblScene14_Value2;
        private ZentevikLabel lblScene15_Value2;
        private ZentevikLabel lblGroup8_Value2;
        private ZentevikLabel lblGroup9_Value2;
        private ZentevikLabel lblGroup10_Value2;
        private ZentevikLabel lblGroup11_Value2;
        private ZentevikLabel lblGroup12_Value2;
        private ZentevikLabel lblGroup13_Value2;
        private ZentevikLabel lblGroup14_Value2;
        private ZentevikLabel lblGroup15_Value2;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The group box whose caption the constructor sets to an empty string after the controls
        /// are built.
        /// </summary>
        private ZentevikGroupBox grpDali102MC;
        /// <summary>
        /// Rest of the first label set: device settings plus scenes and groups 0 to 7, with no
        /// suffix; lblExtendedFadeTimeMutiplierValue keeps that spelling, so any reference to it
        /// must match.
        /// </summary>
        private ZentevikLabel lblGroup1Value;
        private ZentevikLabel lblScene1Value;
        private ZentevikLabel lblGroup0Value;
        private ZentevikLabel lblScene0Value;
        private ZentevikLabel lblShortAddressValue;
        private ZentevikLabel lblFadeRateValue;
        private ZentevikLabel lblOperatingModeValue;
        private ZentevikLabel lblMaxLevelValue;
        private ZentevikLabel lblExtendedFadeTimeMutiplierValue;
        private ZentevikLabel lblMinLevelValue;
        private ZentevikLabel lblExtendedFadeTimeBaseValue;
        private ZentevikLabel lblSystemFailureLevelValue;
        private ZentevikLabel lblFadeTimeValue;
        private ZentevikLabel lblPowerOnLevelValue;
        private ZentevikLabel lblScene2Value;
        private ZentevikLabel lblScene3Value;
        private ZentevikLabel lblScene4Value;
        private ZentevikLabel lblScene5Value;
        private ZentevikLabel lblScene6Value;
        private ZentevikLabel lblScene7Value;
        private ZentevikLabel lblGroup2Value;
        private ZentevikLabel lblGroup3Value;
        private ZentevikLabel lblGroup4Value;
        private ZentevikLabel lblGroup5Value;
        private ZentevikLabel lblGroup6Value;
        private ZentevikLabel lblGroup7Value;
        private ZentevikGroupBox zentevikGroupBox2;
        private ZentevikGroupBox zentevikGroupBox3;
        /// <summary>
        /// Third label set: scene and setting labels end in Value3, while group labels end only in
        /// _3 (lblGroup0_3 to lblGroup15_3), so lookups by name must follow both patterns.
        /// </summary>
        private ZentevikLabel zentevikLabel3;
        private ZentevikLabel lblGroup1_3;
        private ZentevikLabel lblScene1_Value3;
        private ZentevikLabel lblGroup0_3;
        private ZentevikLabel lblScene0_Value3;
        private ZentevikLabel lblShortAddressValue3;
        private ZentevikLabel lblFadeRateValue3;
        private ZentevikLabel lblOperatingModeValue3;
        private ZentevikLabel lblMaxLevelValue3;
        private ZentevikLabel lblExtendedFadeTimeMultiplierValue3;
        private ZentevikLabel lblMinLevelValue3;
        private ZentevikLabel lblExtendedFadeTimeBaseValue3;
        private ZentevikLabel lblSystemFailureLevelValue3;
        private ZentevikLabel lblFadeTimeValue3;
        private ZentevikLabel lblPowerOnLevelValue3;
        private ZentevikLabel lblScene2_Value3;
        private ZentevikLabel lblScene3_Value3;
        private ZentevikLabel lblScene4_Value3;
        private ZentevikLabel lblScene5_Value3;
        private ZentevikLabel lblScene6_Value3;
        private ZentevikLabel lblScene7_Value3;
        private ZentevikLabel lblGroup2_3;
        private ZentevikLabel lblGroup3_3;
        private ZentevikLabel lblGroup4_3;
        private ZentevikLabel lblGroup5_3;
        private ZentevikLabel lblGroup6_3;
        private ZentevikLabel lblGroup7_3;
        private ZentevikLabel lblScene8_Value3;
        private ZentevikLabel lblScene9_Value3;
        private ZentevikLabel lblScene10_Value3;
        private ZentevikLabel lblScene11_Value3;
        private ZentevikLabel lblScene12_Value3;
        private ZentevikLabel lblScene13_Value3;
        private ZentevikLabel lblScene14_Value3;
        private ZentevikLabel lblScene15_Value3;
        private ZentevikLabel lblGroup8_3;
        private ZentevikLabel lblGroup9_3;
        private ZentevikLabel lblGroup10_3;
        private ZentevikLabel lblGroup11_3;
        private ZentevikLabel lblGroup12_3;
        private ZentevikLabel lblGroup13_3;
        private ZentevikLabel lblGroup14_3;
        private ZentevikLabel lblGroup15_3;
        /// <summary>
        /// An extra label in the third set besides lblGroup5_3, told apart only by the trailing T.
        /// </summary>
        private ZentevikLabel lblGroup5_3T;
        private ZentevikGroupBox zentevikGroupBox4;
        /// <summary>
        /// Fourth label set, named like the third: Value4 for scenes and settings, _4 for groups 0
        /// to 15, plus lblGroup5_4T.
        /// </summary>
        private ZentevikLabel zentevikLabel4;
        private ZentevikLabel lblGroup1_4;
        private ZentevikLabel lblScene1_Value4;
        private ZentevikLabel lblGroup0_4;
        private ZentevikLabel lblScene0_Value4;
        private ZentevikLabel lblShortAddressValue4;
        private ZentevikLabel lblFadeRateValue4;
        private ZentevikLabel lblOperatingModeValue4;
        private ZentevikLabel lblMaxLevelValue4;
        private ZentevikLabel lblExtendedFadeTimeMultiplierValue4;
        private ZentevikLabel lblMinLevelValue4;
        private ZentevikLabel lblExtendedFadeTimeBaseValue4;
        private ZentevikLabel lblSystemFailureLevelValue4;
        private ZentevikLabel lblFadeTimeValue4;
        private ZentevikLabel lblPowerOnLevelValue4;
        private ZentevikLabel lblScene2_Value4;
        private ZentevikLabel lblScene3_Value4;
        private ZentevikLabel lblScene4_Value4;
        private ZentevikLabel lblScene5_Value4;
        private ZentevikLabel lblScene6_Value4;
        private ZentevikLabel lblScene7_Value4;
        private ZentevikLabel lblGroup2_4;
        private ZentevikLabel lblGroup3_4;
        private ZentevikLabel lblGroup4_4;
        private ZentevikLabel lblGroup5_4;
        private ZentevikLabel lblGroup6_4;
        private ZentevikLabel lblGroup7_4;
        private ZentevikLabel lblScene8_Value4;
        private ZentevikLabel lblScene9_Value4;
        private ZentevikLabel lblScene10_Value4;
        private ZentevikLabel lblScene11_Value4;
        private ZentevikLabel lblScene12_Value4;
        private ZentevikLabel lblScene13_Value4;
        private ZentevikLabel lblScene14_Value4;
        private ZentevikLabel lblScene15_Value4;
        private ZentevikLabel lblGroup8_4;
        private ZentevikLabel lblGroup9_4;
        private ZentevikLabel lblGroup10_4;
        private ZentevikLabel lblGroup11_4;
        private ZentevikLabel lblGroup12_4;
        private ZentevikLabel lblGroup13_4;
        private ZentevikLabel lblGroup14_4;
        private ZentevikLabel lblGroup15_4;
        private ZentevikLabel lblGroup5_4T;

        /// <summary>
        /// Takes the view model once and hands it both to SummaryBase and to the _viewModel field;
        /// the body order matters because each later step relies on an earlier one.
        /// </summary>
        internal Dali102MC4CSummary(Dali102MCViewModel viewModel) : base(viewModel)
        {
            // Runs first, since the next lines touch controls such as grpDali102MC, which this
            // part never assigns; before this call those fields are still null and setting Text
            // would throw a NullReferenceException.
            InitializeComponent();
            // Stored before InitValues is called, so the field is already set when that call runs.
            this._viewModel = viewModel;
            // Chooses the row layout on the base class; it is set before InitValues, so that call
            // runs with the layout already chosen.
            base.ViewType = SummaryViewType.RowLayout;
            // Clears the caption of this one group box only; the other group boxes keep whatever
            // text InitializeComponent gave them.
            grpDali102MC.Text = "";
            // Called last, after the controls, the view model field, the layout type and the
            // caption are all in place.
            InitValues();
        }
    }
}
