/*
 * Shows a read-only summary of two parallel sets of settings held by one Dali102DCViewModel,
 * copying each setting's text into its own label. The constructor stores the view model, picks the
 * row layout, blanks the caption of grpDali102DC and then calls InitValues once. The labels
 * therefore show the view model as it stood at construction, and nothing here refreshes them
 * later. InitValues fills the first label set from the unsuffixed view-model properties and the
 * second set from the matching properties ending in _2. Scene and level properties are read
 * through .Value, while the sixteen GearGroup properties per set are converted with ToString
 * directly.
 */
using System.Windows.Forms;
using FeatureDali102DC;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// The Dali102DCSummary class.
    /// </summary>
    /// <seealso cref="SummaryBase" />
    internal partial class Dali102DCSummary : SummaryBase
    {
        /// <summary>
        /// InitValues compares the power-on and system-failure levels of both sets against this
        /// value, 0xFF or 255. A level equal to it is written as MASK's decimal text, "255".
        /// </summary>
        private const int MASK = 0xFF;

        /// <summary>
        /// Holds the view model passed to the constructor; the same instance also goes to
        /// SummaryBase through base(viewModel). It is the only source for the label texts set in
        /// InitValues.
        /// </summary>
        private readonly Dali102DCViewModel _viewModel;

        private TableLayoutPanel tableLayoutPanel1;

        private LordeMex.ZentevikGroupBox zentevikGroupBox1;

        /// <summary>
        /// Labels whose names end in Value2 or _Value2 make up the second set and are filled from
        /// the view-model properties ending in _2. For example, lblGroup1_Value2 takes GearGroup1_2
        /// and lblScene0_Value2 takes Scene0_2.
        /// </summary>
        private LordeMex.ZentevikLabel lblGroup1_Value2;

        private LordeMex.ZentevikLabel lblScene1_Value2;

        private LordeMex.ZentevikLabel lblGroup0_Value2;

        private LordeMex.ZentevikLabel lblScene0_Value2;

        private LordeMex.ZentevikLabel lblShortAddressValue2;

        private LordeMex.ZentevikLabel lblFadeRateValue2;

        private LordeMex.ZentevikLabel lblOperatingModeValue2;

        private LordeMex.ZentevikLabel lblMaxLevelValue2;

        private LordeMex.ZentevikLabel lblExtendedFadeTimeMultiplierValue2;

        private LordeMex.ZentevikLabel lblMinLevelValue2;

        private LordeMex.ZentevikLabel lblExtendedFadeTimeBaseValue2;

        private LordeMex.ZentevikLabel lblSystemFailureLevelValue2;

        private LordeMex.ZentevikLabel lblFadeTimeValue2;

        private LordeMex.ZentevikLabel lblPowerOnLevelValue2;

        private LordeMex.ZentevikLabel lblScene2_Value2;

        private LordeMex.ZentevikLabel lblScene3_Value2;

        private LordeMex.ZentevikLabel lblScene4_Value2;

        private LordeMex.ZentevikLabel lblScene5_Value2;

        private LordeMex.ZentevikLabel lblScene6_Value2;

        private LordeMex.ZentevikLabel lblScene7_Value2;

        private LordeMex.ZentevikLabel lblGroup2_Value2;

        private LordeMex.ZentevikLabel lblGroup3_Value2;

        private LordeMex.ZentevikLabel lblGroup4_Value2;

        private LordeMex.ZentevikLabel lblGroup5_Value2;

        private LordeMex.ZentevikLabel lblGroup6_Value2;

        private LordeMex.ZentevikLabel lblGroup7_Value2;

        private LordeMex.ZentevikLabel lblScene8_Value2;

        private LordeMex.ZentevikLabel lblScene9_Value2;

        private LordeMex.ZentevikLabel lblScene10_Value2;

        private LordeMex.ZentevikLabel lblScene11_Value2;

        private LordeMex.ZentevikLabel lblScene12_Value2;

        private LordeMex.ZentevikLabel lblScene13_Value2;

        private LordeMex.ZentevikLabel lblScene14_Value2;

        private LordeMex.ZentevikLabel lblScene15_Value2;

        private LordeMex.ZentevikLabel lblGroup8_Value2;

        private LordeMex.ZentevikLabel lblGroup9_Value2;

        private LordeMex.ZentevikLabel lblGroup10_Value2;

        private LordeMex.ZentevikLabel lblGroup11_Value2;

        private LordeMex.ZentevikLabel lblGroup12_Value2;

        private LordeMex.ZentevikLabel lblGroup13_Value2;

        private LordeMex.ZentevikLabel lblGroup14_Value2;

        private LordeMex.ZentevikLabel lblGroup15_Value2;

        /// <summary>
        /// The constructor clears this group box's caption to an empty string after
        /// InitializeComponent, so any caption assigned before that point is replaced.
        /// </summary>
        private LordeMex.ZentevikGroupBox grpDali102DC;

        /// <summary>
        /// Labels whose names end in Value, without the 2, make up the first set and are filled
        /// from the unsuffixed view-model properties. For example, lblGroup1Value takes GearGroup1
        /// and lblScene1Value takes Scene1.
        /// </summary>
        private LordeMex.ZentevikLabel lblGroup1Value;

        private LordeMex.ZentevikLabel lblScene1Value;

        private LordeMex.ZentevikLabel lblGroup0Value;

        private LordeMex.ZentevikLabel lblScene0Value;

        private LordeMex.ZentevikLabel lblShortAddressValue;

        private LordeMex.ZentevikLabel lblFadeRateValue;

        private LordeMex.ZentevikLabel lblOperatingModeValue;

        private LordeMex.ZentevikLabel lblMaxLevelValue;

        /// <summary>
        /// This field is spelled lblExtendedFadeTimeMutiplierValue, unlike its second-set partner
        /// lblExtendedFadeTimeMultiplierValue2. Any code that refers to either label must use these
        /// exact spellings.
        /// </summary>
        private LordeMex.ZentevikLabel lblExtendedFadeTimeMutiplierValue;

        private LordeMex.ZentevikLabel lblMinLevelValue;

        private LordeMex.ZentevikLabel lblExtendedFadeTimeBaseValue;

        private LordeMex.ZentevikLabel lblSystemFailureLevelValue;

        private LordeMex.ZentevikLabel lblFadeTimeValue;

        private LordeMex.ZentevikLabel lblPowerOnLevelValue;

        private LordeMex.ZentevikLabel lblScene2Value;

        private LordeMex.ZentevikLabel lblScene3Value;

        private LordeMex.ZentevikLabel lblScene4Value;

        private LordeMex.ZentevikLabel lblScene5Value;

        private LordeMex.ZentevikLabel lblScene6Value;

        private LordeMex.ZentevikLabel lblScene7Value;

        private LordeMex.ZentevikLabel lblGroup2Value;

        private LordeMex.ZentevikLabel lblGroup3Value;

        private LordeMex.ZentevikLabel lblGroup4Value;

        private LordeMex.ZentevikLabel lblGroup5Value;

        private LordeMex.ZentevikLabel lblGroup6Value;

        private LordeMex.ZentevikLabel lblGroup7Value;

        private LordeMex.ZentevikLabel lblScene8Value;

        private LordeMex.ZentevikLabel lblScene9Value;

        private LordeMex.ZentevikLabel lblScene10Value;

        private LordeMex.ZentevikLabel lblScene11Value;

        private LordeMex.ZentevikLabel lblScene12Value;

        private LordeMex.ZentevikLabel lblScene13Value;

        private LordeMex.ZentevikLabel lblScene14Value;

        private LordeMex.ZentevikLabel lblScene15Value;

        private LordeMex.ZentevikLabel lblGroup8Value;

        private LordeMex.ZentevikLabel lblGroup9Value;

        private LordeMex.ZentevikLabel lblGroup10Value;

        private LordeMex.ZentevikLabel lblGroup11Value;

        private LordeMex.ZentevikLabel lblGroup12Value;

        private LordeMex.ZentevikLabel lblGroup13Value;

        private LordeMex.ZentevikLabel lblGroup14Value;

        private LordeMex.ZentevikLabel lblGroup15Value;

        private LordeMex.ZentevikLabel zentevikLabel1;

        private LordeMex.ZentevikLabel zentevikLabel2;

        private LordeMex.ZentevikGroupBox zentevikGroupBox2;


        /// <summary>
        /// Initializes a new instance of the <see cref="Dali102DCSummary"/> class.
        /// </summary>
        internal Dali102DCSummary(Dali102DCViewModel viewModel)
            : base(viewModel)
        {
            // This call comes first because InitValues, at the end of the constructor, writes to
            // every label field, and those fields must already hold controls by then.
            this.InitializeComponent();
            // _viewModel must be assigned before InitValues runs, because InitValues reads every
            // value through this field.
            this._viewModel = viewModel;

            // Selects the row layout for this summary view; SummaryBase decides how the setting is
            // applied.
            this.ViewType = SummaryViewType.RowLayout;
            this.grpDali102DC.Text = string.Empty;

            // Populates the labels a single time. Later changes in the view model do not appear
            // unless InitValues is called again.
            this.InitValues();
        }

      
        /// <summary>
        /// Marked sealed so that the call from the constructor cannot reach an override in a
        /// further derived class whose own fields are not yet set. The statements are independent
        /// of each other, so their order does not matter. If one property object is null, reading
        /// its .Value throws, and every label after it stays unset.
        /// </summary>
        protected sealed override void InitValues()
        {
            // Worked case: a PowerOnLevel.Value of 255 takes the first branch and shows "255" from
            // MASK. A value of 254 takes the second branch and shows its own ToString text.
            // SystemFailureLevel on the next line follows the same rule.
            lblPowerOnLevelValue.Text = this._viewModel.PowerOnLevel.Value == MASK ? MASK.ToString() : this._viewModel.PowerOnLevel.Value.ToString();
            lblSystemFailureLevelValue.Text = this._viewModel.SystemFailureLevel.Value == MASK ? MASK.ToString() : this._viewModel.SystemFailureLevel.Value.ToString();
            // The remaining settings show the plain ToString text of their Value, with no special
            // case for 255.
            lblMinLevelValue.Text = this._viewModel.MinLevel.Value.ToString();
            lblMaxLevelValue.Text = this._viewModel.MaxLevel.Value.ToString();
            lblFadeRateValue.Text = this._viewModel.FadeRate.Value.ToString();
            lblFadeTimeValue.Text = this._viewModel.FadeTime.Value.ToString();
            lblExtendedFadeTimeBaseValue.Text = this._viewModel.ExtendedFadeTimeBase.Value.ToString();
            lblExtendedFadeTimeMutiplierValue.Text = this._viewModel.ExtendedFadeTimeMultiplier.Value.ToString();
            lblOperatingModeValue.Text = this._viewModel.OperatingMode.Value.ToString();
            lblShortAddressValue.Text = this._viewModel.ShortAddress.Value.ToString();
            // Scenes 0 to 15 map one to one onto lblScene0Value through lblScene15Value. When
            // editing, keep each label paired with the scene of the same index.
            lblScene0Value.Text = this._viewModel.Scene0.Value.ToString();
            lblScene1Value.Text = this._viewModel.Scene1.Value.ToString();
            lblScene2Value.Text = this._viewModel.Scene2.Value.ToString();
            lblScene3Value.Text = this._viewModel.Scene3.Value.ToString();
            lblScene4Value.Text = this._viewModel.Scene4.Value.ToString();
            lblScene5Value.Text = this._viewModel.Scene5.Value.ToString();
            lblScene6Value.Text = this._viewModel.Scene6.Value.ToString();
            lblScene7Value.Text = this._viewModel.Scene7.Value.ToString();
            lblScene8Value.Text = this._viewModel.Scene8.Value.ToString();
            lblScene9Value.Text = this._viewModel.Scene9.Value.ToString();
            lblScene10Value.Text = this._viewModel.Scene10.Value.ToString();
            lblScene11Value.Text = this._viewModel.Scene11.Value.ToString();
            lblScene12Value.Text = this._viewModel.Scene12.Value.ToString();
            lblScene13Value.Text = this._viewModel.Scene13.Value.ToString();
            lblScene14Value.Text = this._viewModel.Scene14.Value.ToString();
            lblScene15Value.Text = this._viewModel.Scene15.Value.ToString();
            // GearGroup properties are converted without .Value, so each label shows whatever
            // ToString returns for that property's type. A null GearGroup property would throw
            // here.
            lblGroup0Value.Text = this._viewModel.GearGroup0.ToString();
            lblGroup1Value.Text = this._viewModel.GearGroup1.ToString();
            lblGroup2Value.Text = this._viewModel.GearGroup2.ToString();
            lblGroup3Value.Text = this._viewModel.GearGroup3.ToString();
            lblGroup4Value.Text = this._viewModel.GearGroup4.ToString();
            lblGroup5Value.Text = this._viewModel.GearGroup5.ToString();
            lblGroup6Value.Text = this._viewModel.GearGroup6.ToString();
            lblGroup7Value.Text = this._viewModel.GearGroup7.ToString();
            lblGroup8Value.Text = this._viewModel.GearGroup8.ToString();
            lblGroup9Value.Text = this._viewModel.GearGroup9.ToString();
            lblGroup10Value.Text = this._viewModel.GearGroup10.ToString();
            lblGroup11Value.Text = this._viewModel.GearGroup11.ToString();
            lblGroup12Value.Text = this._viewModel.GearGroup12.ToString();
            lblGroup13Value.Text = this._viewModel.GearGroup13.ToString();
            lblGroup14Value.Text = this._viewModel.GearGroup14.ToString();
            lblGroup15Value.Text = this._viewModel.GearGroup15.ToString();

            // The second set repeats the first set's pattern against the _2 properties, including
            // the special case for 255 on the power-on and system-failure levels.
            lblPowerOnLevelValue2.Text = this._viewModel.PowerOnLevel_2.Value == MASK ? MASK.ToString() : this._viewModel.PowerOnLevel_2.Value.ToString();
            lblSystemFailureLevelValue2.Text = this._viewModel.SystemFailureLevel_2.Value == MASK ? MASK.ToString() : this._viewModel.SystemFailureLevel_2.Value.ToString();
            lblMinLevelValue2.Text = this._viewModel.MinLevel_2.Value.ToString();
            lblMaxLevelValue2.Text = this._viewModel.MaxLevel_2.Value.ToString();
            lblFadeRateValue2.Text = this._viewModel.FadeRate_2.Value.ToString();
            lblFadeTimeValue2.Text = this._viewModel.FadeTime_2.Value.ToString();
            lblExtendedFadeTimeBaseValue2.Text = this._viewModel.ExtendedFadeTimeBase_2.Value.ToString();
            lblExtendedFadeTimeMultiplierValue2.Text = this._viewModel.ExtendedFadeTimeMultiplier_2.Value.ToString();
            lblOperatingModeValue2.Text = this._viewModel.OperatingMode_2.Value.ToString();
            // ShortAddress_2 is shown as plain ToString text of its Value, just like ShortAddress
            // in the first set.
            lblShortAddressValue2.Text = this._viewModel.ShortAddress_2.Value.ToString();
            // Second-set scenes 0 to 15 map by index onto lblScene0_Value2 through
            // lblScene15_Value2.
            lblScene0_Value2.Text = this._viewModel.Scene0_2.Value.ToString();
            lblScene1_Value2.Text = this._viewModel.Scene1_2.Value.ToString();
            lblScene2_Value2.Text = this._viewModel.Scene2_2.Value.ToString();
            lblScene3_Value2.Text = this._viewModel.Scene3_2.Value.ToString();
            lblScene4_Value2.Text = this._viewModel.Scene4_2.Value.ToString();
            lblScene5_Value2.Text = this._viewModel.Scene5_2.Value.ToString();
            lblScene6_Value2.Text = this._viewModel.Scene6_2.Value.ToString();
            lblScene7_Value2.Text = this._viewModel.Scene7_2.Value.ToString();
            lblScene8_Value2.Text = this._viewModel.Scene8_2.Value.ToString();
            lblScene9_Value2.Text = this._viewModel.Scene9_2.Value.ToString();
            lblScene10_Value2.Text = this._viewModel.Scene10_2.Value.ToString();
            lblScene11_Value2.Text = this._viewModel.Scene11_2.Value.ToString();
            lblScene12_Value2.Text = this._viewModel.Scene12_2.Value.ToString();
            lblScene13_Value2.Text = this._viewModel.Scene13_2.Value.ToString();
            lblScene14_Value2.Text = this._viewModel.Scene14_2.Value.ToString();
            lblScene15_Value2.Text = this._viewModel.Scene15_2.Value.ToString();
            // Second-set gear groups, like those in the first set, are converted without going
            // through .Value.
            lblGroup0_Value2.Text = this._viewModel.GearGroup0_2.ToString();
            lblGroup1_Value2.Text = this._viewModel.GearGroup1_2.ToString();
            lblGroup2_Value2.Text = this._viewModel.GearGroup2_2.ToString();
            lblGroup3_Value2.Text = this._viewModel.GearGroup3_2.ToString();
            lblGroup4_Value2.Text = this._viewModel.GearGroup4_2.ToString();
            lblGroup5_Value2.Text = this._viewModel.GearGroup5_2.ToString();
            lblGroup6_Value2.Text = this._viewModel.GearGroup6_2.ToString();
            lblGroup7_Value2.Text = this._viewModel.GearGroup7_2.ToString();
            lblGroup8_Value2.Text = this._viewModel.GearGroup8_2.ToString();
            lblGroup9_Value2.Text = this._viewModel.GearGroup9_2.ToString();
            lblGroup10_Value2.Text = this._viewModel.GearGroup10_2.ToString();
            lblGroup11_Value2.Text = this._viewModel.GearGroup11_2.ToString();
            lblGroup12_Value2.Text = this._viewModel.GearGroup12_2.ToString();
            lblGroup13_Value2.Text = this._viewModel.GearGroup13_2.ToString();
            lblGroup14_Value2.Text = this._viewModel.GearGroup14_2.ToString();
            // This is the last assignment; once it runs, all labels in both sets hold text taken
            // from the view model at that moment.
            lblGroup15_Value2.Text = this._viewModel.GearGroup15_2.ToString();
        }
    }
}
