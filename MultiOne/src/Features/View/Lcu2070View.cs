using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using FeatureLcu2070;
using LordeMex;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the four LCU2070 colour group settings, one list each of the supported group
    /// values. No LordeMex control exists for this feature, so the view holds the lists itself.
    /// </summary>
    internal class Lcu2070View : ViewBase
    {
        private readonly Lcu2070ViewModel _viewModel;

        /// <summary>
        /// Kept like the other views; the licence has no LCU2070 entry to ask.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Each list with the group parameter it edits.
        /// </summary>
        private readonly Dictionary<ZentevikComboBox, Parameter<byte>> _lists = new Dictionary<ZentevikComboBox, Parameter<byte>>();

        private TableLayoutPanel _table;

        internal Lcu2070View(Lcu2070ViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            foreach (var list in _lists.Keys)
            {
                list.SelectedValueChanged -= ListSelectedValueChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            SetUpdateState(true);
            foreach (var pair in _lists)
            {
                pair.Key.WidgetStatus = pair.Value.Status.ParameterStatusToBorderStatus();
                pair.Key.SelectedValue = pair.Value.Value;
            }
            SetUpdateState(false);
        }

        private void AddControls()
        {
            if (Controls.Contains(_table))
            {
                return;
            }

            _table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AddGroupRow(_viewModel.RedGroupSettings);
            AddGroupRow(_viewModel.PurpleGroupSettings);
            AddGroupRow(_viewModel.GreenGroupSettings);
            AddGroupRow(_viewModel.YellowGroupSettings);
            Controls.Add(_table);

            PutValuesInView();
            foreach (var list in _lists.Keys)
            {
                list.SelectedValueChanged += ListSelectedValueChanged;
            }
        }

        private void AddGroupRow(Parameter<byte> parameter)
        {
            // The list is bound before any value is selected, so the stored value finds its entry.
            var list = new ZentevikComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            list.ValueMember = nameof(KeyValuePair<byte, string>.Key);
            list.DisplayMember = nameof(KeyValuePair<byte, string>.Value);
            list.DataSource = Lcu2070ViewModelDefaults.GroupSettings.ToList();
            _lists.Add(list, parameter);

            var row = _table.RowCount;
            _table.RowCount = row + 1;
            _table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            _table.Controls.Add(new ZentevikLabel { Dock = DockStyle.Fill, Text = parameter.ReadableName }, 0, row);
            _table.Controls.Add(list, 1, row);
        }

        private void ListSelectedValueChanged(object sender, EventArgs e)
        {
            var list = (ZentevikComboBox)sender;
            if (ViewIsUpdating || !(list.SelectedValue is byte))
            {
                return;
            }

            _lists[list].Value = (byte)list.SelectedValue;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "Lcu2070View";
            ResumeLayout(false);
        }
    }
}
