using System.Collections.Generic;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Base of the ActiLume screens. The ActiLume LordeMex controls do not build, so each screen
    /// holds a table of LordeMex widgets, one row per setting; a screen lists its rows in AddRows.
    /// </summary>
    internal abstract class ActiLumeTableView : ViewBase
    {
        private readonly IPrivilegesAdapter _privileges;

        protected readonly ActiLumeParameterTable Table = new ActiLumeParameterTable();

        protected ActiLumeTableView(FeatureViewModel viewModel, IPrivilegesAdapter privileges, string name)
            : base(viewModel)
        {
            _privileges = privileges;

            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Name = name;
            ResumeLayout(false);
            Controls.Add(Table);
        }

        /// <summary>
        /// Builds the rows and fills them; called last by each screen's constructor, once its view
        /// model is stored. Screens with group rows build them in PutValuesInView.
        /// </summary>
        protected void ShowValues()
        {
            if (Groups() == null)
            {
                AddRows();
            }
            PutValuesInView();
        }

        protected abstract void AddRows();

        /// <summary>
        /// The group parameters the rows are built from; null for a screen without groups.
        /// </summary>
        protected virtual IEnumerable<Parameter> Groups()
        {
            return null;
        }

        protected void AllowConfiguring()
        {
            Table.SetConfiguringAllowed(_privileges.OperationAllowedOnFeature(Feature.ActiLume, FeatureOperation.ConfigurationModify));
        }

        protected override bool DisposeControls()
        {
            Table.DetachWidgets();
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            SetUpdateState(true);
            // A view model copy brings new group parameters; their rows are built again.
            var groups = Groups();
            if (groups != null && !Table.ShowsGroups(groups))
            {
                Table.ClearRows(groups);
                AddRows();
            }
            Table.PutValues();
            SetUpdateState(false);
            InvokeViewUpdateCompleted();
        }
    }
}
