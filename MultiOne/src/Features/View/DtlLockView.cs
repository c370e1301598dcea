using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FeatureDtlLock;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// View for DT8 mode Lock feature
    /// </summary>
    internal class DtlLockView : ViewBase
    {
        /// <summary>
        /// Storing the <see cref="DtlLockViewModel"/>
        /// </summary>
        private readonly DtlLockViewModel _viewModel;

        /// <summary>
        /// Storing privileges instance
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Storing the zentevik control <see cref="ZentevikDtlLockControl"/>
        /// </summary>
        private ZentevikDtlLockControl _control;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtlLockView"/> class.
        /// </summary>
        /// <param name="viewModel">view model object</param>
        /// <param name="privileges">Privileges instance</param>
        public DtlLockView(DtlLockViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();

            // A change of FeatureEnabled in the view model triggers the base refresh path, which
            // ends in PutValuesInView.
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
        }

        /// <summary>
        /// Disposing the controls
        /// </summary>
        /// <returns>returns true after disposing controls</returns>
        protected override bool DisposeControls()
        {
            // Both subscriptions made at construction are removed here; the control handler is
            // detached only if the control was ever built.
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;

            if (_control != null)
            {
                _control.FeatureEnabledChanged -= new EventHandler(EnabledChangedEvent);
            }

            return true;
        }

        /// <summary>
        /// Load data from view model to controls
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_control != null)
            {
                _control.FeatureEnabled = _viewModel.FeatureEnabled;
            }
        }

        /// <summary>
        /// Initializes the privileges on controls.
        /// </summary>
        private void InitializePrivileges()
        {
            if (_control != null)
            {
                // The edit right is read from the DtlLock feature, as the unlock screen reads it;
                // whether the user may toggle this control depends on that entry.
                _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.DtlLock, FeatureOperation.EnabledModify);
            }
        }

        /// <summary>
        /// Adds various controls to view, only when the controls are not present in controls collection
        /// They will be added
        /// </summary>
        private void AddControls()
        {
            // _control is null on the first call, so Controls.Contains(null) is false and the
            // control is built; a second call finds it already added and does nothing.
            if (!Controls.Contains(_control))
            {
                _control = new ZentevikDtlLockControl
                {
                    Dock = DockStyle.Fill,
                };

                Controls.Add(_control);

                // Privileges are applied before the initial value is set and before the change
                // handler is attached, so seeding FeatureEnabled here cannot write back into the
                // view model.
                InitializePrivileges();
                _control.FeatureEnabled = _viewModel.FeatureEnabled;
                _control.FeatureEnabledChanged += EnabledChangedEvent;
            }
        }

        /// <summary>
        /// Event called when <see cref="ZentevikDtlLockControl.FeatureEnabled"/> is updated
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="eventArgs">event arguments</param>
        private void EnabledChangedEvent(object sender, EventArgs eventArgs)
        {
            // Copies the control state back as a bool; PutValuesInView writes the same property
            // the other way, so the two stay mirrored.
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DtlLockView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DtlLockView";
            this.Size = new System.Drawing.Size(624, 356);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
