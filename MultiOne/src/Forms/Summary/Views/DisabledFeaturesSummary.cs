using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using LordeMex;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Summary of the features that can be switched off: one row per such feature that is
    /// disabled, refreshed when a feature is enabled or disabled.
    /// </summary>
    internal class DisabledFeaturesSummary : UserControl
    {
        private readonly List<FeatureViewModel> _viewModels = new List<FeatureViewModel>();
        private readonly ZentevikGroupBox _groupBox = new ZentevikGroupBox();
        private readonly TableLayoutPanel _table = new TableLayoutPanel();

        internal DisabledFeaturesSummary()
        {
            _groupBox.Text = SummaryStrings.DisabledFeatures;
            _groupBox.Font = new Font("Verdana", 8F, FontStyle.Bold);
            _groupBox.Location = new Point(0, 0);
            _groupBox.Size = new Size(274, 44);
            _groupBox.WidgetStatus = BorderStatus.Normal;
            _table.ColumnCount = 1;
            _table.Location = new Point(0, 19);
            _table.AutoSize = true;
            _groupBox.Controls.Add(_table);
            Controls.Add(_groupBox);
            Size = _groupBox.Size;
        }

        /// <summary>
        /// True once a feature with an enabled state has been added.
        /// </summary>
        internal bool HasEnabled => _viewModels.Count > 0;

        internal void Add(FeatureViewModel viewModel)
        {
            _viewModels.Add(viewModel);
            viewModel.FeatureEnabledChanged += OnFeatureEnabledChanged;
            InitValues();
        }

        private void OnFeatureEnabledChanged(object sender, EventArgs e)
        {
            Utility.Threading.ExecuteAction(InitValues, this);
        }

        private void InitValues()
        {
            _table.Controls.Clear();
            _table.RowStyles.Clear();
            var disabled = _viewModels.Where(viewModel => !viewModel.FeatureEnabled).ToList();
            _table.RowCount = disabled.Count;
            foreach (var viewModel in disabled)
            {
                _table.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
                _table.Controls.Add(new ZentevikLabel { AutoSize = true, Text = viewModel.ReadableName });
            }
            _groupBox.Height = 25 + 25 * disabled.Count;
            Height = _groupBox.Height;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _viewModels.ForEach(viewModel => viewModel.FeatureEnabledChanged -= OnFeatureEnabledChanged);
                _viewModels.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
