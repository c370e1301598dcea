using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FeatureLpt;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// View for Lpt feature
    /// </summary>
    internal class LptView : ViewBase
    {
        /// <summary>
        /// Lpt view model
        /// </summary>
        private readonly LptViewModel _viewModel;

        /// <summary>
        /// Stores privileges manager instance
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Lpt control
        /// </summary>
        private ZentevikLptControl _control;

        /// <summary>
        /// Initializes a new instance of the <see cref="LptView"/> class.
        /// </summary>
        /// <param name="viewModel">view model object</param>
        /// <param name="privileges">Privileges adapter</param>
        internal LptView(LptViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        /// <summary>
        /// Overrides the unsubscribe method to do additional control unsubscriptions
        /// </summary>
        /// <returns>Returns false if Unsubscribe is called multiple times and sends false as Resubscribe state to parent view</returns>
        protected override bool DisposeControls()
        {
            // Contains is false while _control is null, so this also covers a view whose control
            // was never built.
            if (Controls.Contains(_control))
            {
                #region Unsubscribe

                _control.ExecutorStateValueChanged -= ExecutorStateValueChanged;
                _control.TestIdValueChanged -= TestIdValueChanged;

                #endregion
            }

            return true;
        }

        /// <summary>
        /// Sends data from the view models to the various controls
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            // Events stay suspended for the whole fill so setting the options and values does not
            // write back through the handlers.
            _control.SuspendEvents();

            _control.ExecutionState = _viewModel.ExecutionState.Value;
            _control.ExecutionStateMessage = _viewModel.ExecutionState.StatusMessage;
            _control.ExecutionStateStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExecutionState.Status);

            // TestResult.Value is used as a key into TestResultDefaults; a value with no entry
            // throws KeyNotFoundException.
            _control.TestResult = LptViewModelDefaults.TestResultDefaults[_viewModel.TestResult.Value];

            // Each available id maps to its own decimal text, for example 3 to "3"; options are
            // set before TestId so the value exists in the list.
            _control.SetTestIdOptions(_viewModel.AvailableTestId.ToDictionary(x => x, x => x.ToString()));
            _control.TestId = _viewModel.TestId.Value;
            _control.TestIdMessage = _viewModel.TestId.StatusMessage;
            _control.TestIdStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.TestId.Status);

            _control.ResumeEvents();
        }

        /// <summary>
        /// Adds various controls to view.
        /// </summary>
        private void AddControls()
        {
            if (!Controls.Contains(_control))
            {
                _control = new ZentevikLptControl
                {
                    Dock = DockStyle.Fill,
                };

                Controls.Add(_control);

                // The combo boxes are filled before PutValuesInView sets the execution state, and
                // handlers are attached only after the fill.
                _control.InitializeComboBoxes(LptViewModelDefaults.ExecutionStateDefaults);
                PutValuesInView();
                InitializePrivileges();

                #region Subscribe

                _control.ExecutorStateValueChanged += ExecutorStateValueChanged;
                _control.TestIdValueChanged += TestIdValueChanged;

                #endregion
            }
        }

        /// <summary>
        /// Initializes the privileges on controls.
        /// </summary>
        private void InitializePrivileges()
        {
            if (_control != null)
            {
                _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Lpt, FeatureOperation.ConfigurationModify);
            }
        }

        /// <summary>
        /// Event handler for Execution button status event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void ExecutorStateValueChanged(object sender, EventArgs e)
        {
            _viewModel.ExecutionState.Value = _control.ExecutionState;
        }

        /// <summary>
        /// Event handler for Test Id event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">e as eventargs</param>
        private void TestIdValueChanged(object sender, EventArgs e)
        {
            // With no test ids available, a selection change is ignored so the view model keeps
            // its current id.
            if (_viewModel.AvailableTestId.Any())
            {
                _viewModel.TestId.Value = _control.TestId;
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // LptView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LptView";
            this.Size = new System.Drawing.Size(616, 125);
            this.ResumeLayout(false);
        }
    }
}
