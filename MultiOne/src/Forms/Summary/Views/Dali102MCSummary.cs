/*
 * Shows the values of a Dali102MCViewModel as a summary view built on SummaryBase. The constructor
 * passes the view model to the base class and builds the controls through InitializeComponent. It
 * then keeps its own typed reference to the view model, switches to the row layout, titles the
 * main group box from the string resources, and finally calls InitValues. The label fields form
 * three parallel sets: unsuffixed, suffixed with 2 and suffixed with 3. Each set covers the device
 * settings plus scenes 0 to 15 and groups 0 to 15.
 */
using FeatureDali102MC;
using MultiOne.Properties;
using LordeMex;
using PluginInterface;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Class to show Dali 102 MC Feature Summary values on UI
    /// </summary>
    internal partial class Dali102MCSummary : SummaryBase
    {
        #region Variables

        /// <summary>
        /// 0xFF equals 255, the largest value one unsigned byte can hold, and a bitwise AND with it
        /// keeps only the lowest eight bits of a value.
        /// </summary>
        private const int MASK = 0xFF;

        /// <summary>
        /// The same instance the constructor passes to SummaryBase, kept here with its concrete
        /// Dali102MCViewModel type; being readonly, it is set once in the constructor and never
        /// replaced.
        /// </summary>
        private readonly Dali102MCViewModel _viewModel;

        /// <summary>
        /// Labels of the first set for scenes 8 to 15 and groups 8 to 15; this set's scenes 0 to 7,
        /// groups 0 to 7 and device settings are declared further down with the same unsuffixed
        /// naming.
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
        /// The second set mirrors the first field for field, with names ending in Value2 or
        /// _Value2; its multiplier label is lblExtendedFadeTimeMultiplierValue2, while the first
        /// set's is lblExtendedFadeTimeMutiplierValue, so a search by name needs both spellings.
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
        /// Main group box of the view; its caption is assigned in the constructor from the string
        /// resources.
        /// </summary>
        private ZentevikGroupBox grpDali102MC;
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
        private ZentevikLabel zentevikLabel3;
        /// <summary>
        /// Third set: scene and setting labels end in _Value3 or Value3, but the group labels end
        /// only in _3, from lblGroup0_3 to lblGroup15_3.
        /// </summary>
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
        private ZentevikLabel lblGroup5_3T;

        #endregion

        #region Constructor

        /// <summary>
        /// Summary class to handle UI elements of Dali102MC Feature
        /// </summary>
        /// <param name="viewModel"></param>
        internal Dali102MCSummary(Dali102MCViewModel viewModel)
            : base(viewModel)
        {
            // Must run first: in the Windows Forms designer pattern InitializeComponent creates
            // the controls, and until then grpDali102MC is null, so setting its Text earlier would
            // throw a NullReferenceException.
            InitializeComponent();

            // The base constructor has already received this object; storing it here as well keeps
            // it typed as Dali102MCViewModel for this class's own code.
            _viewModel = viewModel;
            // Set before InitValues runs, so the row layout choice is already in place when values
            // are filled in.
            ViewType = SummaryViewType.RowLayout;
            // The caption comes from StringResource and replaces whatever text the designer gave
            // the group box.
            grpDali102MC.Text = StringResource.MULTI_INSTANCE_DALI102MC;            
            // Called last, once the controls exist, _viewModel is stored and the view type and
            // caption are set, so anything it reads from these is already in place.
            InitValues();
        }

        #endregion
    }
}
