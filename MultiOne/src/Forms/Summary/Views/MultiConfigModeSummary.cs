/*
 * Shows a one-row summary that labels the device's configuration mode. The constructor keeps the
 * view model, sets the group box title to the feature's short name, and fills the value label
 * through InitValues. The label text depends on an application setting and on which mode-support
 * flags the view model reports, matched against the current mode value.
 */
using System.Configuration;
using System.Timers;
using System.Windows.Forms;
using FeatureGenerics;
using FeatureMultiConfigMode;
using Utility;

namespace MultiOne.Forms.Summary.Views
{
    internal partial class MultiConfigModeSummary : SummaryBase
    {
        readonly MultiConfigModeViewModel _viewModel;
        internal MultiConfigModeSummary(MultiConfigModeViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;
            this.zentevikGroupBox1.Text = FeatureSet.MultiConfigMode.ShortName;
            // Runs after _viewModel is assigned, because InitValues reads the flags and the mode
            // value from it.
            InitValues();
        }

        protected sealed override void InitValues()
        {

            // Only the exact string "true" picks the two-way mapping; a missing key (null) or
            // "True" falls to the full list below.
            if (ConfigurationManager.AppSettings["timebasedDynadimmer"] == "true")
            {

                // In this two-way choice both conditions are needed: support for one 207 and mode 0
                // show the single-207 mode, and everything else shows mode 2.
                if (int.Parse(_viewModel.OneOf207.ToString()) == 1 && _viewModel.ConfigurationMode.Value == 0)
                {
                    ConfigurationModePlaceHolder.Text = ("[0]: 1 x 207");
                }
                else
                {
                    ConfigurationModePlaceHolder.Text = ("[2]: 3 x 207");
                }

            }
            else
            {

                // Each branch needs both the support flag to equal 1 and the mode value to match.
                // If no branch matches, the label keeps its designer text. int.Parse throws if a
                // flag's text is not an integer.
                if (int.Parse(_viewModel.OneOf207.ToString()) == 1 && (_viewModel.ConfigurationMode.Value == 0))
                {
                    ConfigurationModePlaceHolder.Text = ("[0]: 1 x 207");
                }
                else if (int.Parse(_viewModel.TwoOf207.ToString()) == 1 && (_viewModel.ConfigurationMode.Value == 1))
                {
                    // For example, mode 1 with TwoOf207 equal to 1 shows "[1]: 2 x 207", while
                    // mode 1 with TwoOf207 equal to 0 falls through every branch.
                    ConfigurationModePlaceHolder.Text = ("[1]: 2 x 207");
                }
                else if (int.Parse(_viewModel.ThreeOf207.ToString()) == 1 && (_viewModel.ConfigurationMode.Value == 2))
                {
                    ConfigurationModePlaceHolder.Text = ("[2]: 3 x 207");
                }
                else if (int.Parse(_viewModel.FourOf207.ToString()) == 1 && (_viewModel.ConfigurationMode.Value == 3))
                {
                    ConfigurationModePlaceHolder.Text = ("[3]: 4 x 207");
                }
                else if (int.Parse(_viewModel.OneOf209TC.ToString()) == 1 && (_viewModel.ConfigurationMode.Value == 4))
                {
                    ConfigurationModePlaceHolder.Text = ("[4]: 1 x 209(TC)");
                }
                else if (int.Parse(_viewModel.TwoOf209TC.ToString()) == 1 && (_viewModel.ConfigurationMode.Value == 5))
                {
                    ConfigurationModePlaceHolder.Text = ("[5]: 2 x 209(TC)");
                }
                else if (int.Parse(_viewModel.OneOf209RGBWAF.ToString()) == 1 && (_viewModel.ConfigurationMode.Value == 6))
                {
                    ConfigurationModePlaceHolder.Text = ("[6]: 1 x 209(RGBWAF)");
                }
                else if (int.Parse(_viewModel.OneOf209RGBWAFPlusXY.ToString()) == 1 && (_viewModel.ConfigurationMode.Value == 7))
                {
                    ConfigurationModePlaceHolder.Text = ("[7]: 1 x 209(RGBWAF + xy)");
                }
                else if (int.Parse(_viewModel.OneOf207PlusOneOf209TC.ToString()) == 1 && (_viewModel.ConfigurationMode.Value == 8))
                {
                    ConfigurationModePlaceHolder.Text = ("[8]: 1 x 207 + 1 x 209(Tc)");
                }


            }

        }
    }
}
