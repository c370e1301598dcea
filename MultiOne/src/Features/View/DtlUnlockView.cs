using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FeatureDtlUnlock;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;
using static Utility.FeatureSet;

namespace MultiOne.Features.View
{
    /// <summary>
    /// View for DT8 mode Unlock feature
    /// </summary>
    internal class DtlUnlockView : ViewBase
    {
        /// <summary>
        /// Byte codes held by the view model parameters; the control only sees bools, compared
        /// against ACTIVATED and LOCKED.
        /// </summary>
        private const byte DEACTIVATED = 0;
        private const byte ACTIVATED = 1;
        private const byte UNLOCKED = 0;
        private const byte LOCKED = 1;
        /// <summary>
        /// Storing the <see cref="DtlUnlockViewModel"/>
        /// </summary>
        private readonly DtlUnlockViewModel _viewModel;

        /// <summary>
        /// Storing privileges instance
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Storing the zentevik control <see cref="ZentevikDtlUnlockControl"/>
        /// </summary>
        private ZentevikDtlUnlockControl _control;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtlUnlockView"/> class.
        /// </summary>
        /// <param name="viewModel">view model object</param>
        /// <param name="privileges">Privileges instance</param>
        public DtlUnlockView(DtlUnlockViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();

            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
        }

        /// <summary>
        /// Disposing the controls
        /// </summary>
        /// <returns>returns true after disposing controls</returns>
        protected override bool DisposeControls()
        {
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
                // IsUnLockStatusAvailable is static on the control type, so this value is shared
                // by every instance, and it is set before the visibility update below reads it.
                ZentevikDtlUnlockControl.IsUnLockStatusAvailable = _viewModel.IsUnlockStatusAvailable;
                _control.UnlockCommand = _viewModel.UnlockCommandValue.Value == ACTIVATED;
                _control.LockStatus = _viewModel.LockStatusValue.Value == LOCKED;
                // Visibility is updated only after both flags are set, then the lock status is
                // processed against that layout.
                _control.UpdateVisibilityOfControls();
                _control.ProcessLockStatus();
            }
        }

        /// <summary>
        /// Initializes the privileges on controls.
        /// </summary>
        private void InitializePrivileges()
        {
            if (_control != null)
            {
                _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.DtlLock, FeatureOperation.EnabledModify);

                if (_viewModel.FeatureEnabled)
                {
                    _control.LockStatus = _viewModel.LockStatusValue.Value == LOCKED;
                }
            }
        }

        /// <summary>
        /// Adds various controls to view, only when the controls are not present in controls collection
        /// They will be added
        /// </summary>
        private void AddControls()
        {
            if (!Controls.Contains(_control))
            {
                // Set before the control is constructed, as the static flag may already be read
                // while the control builds itself.
                ZentevikDtlUnlockControl.IsUnLockStatusAvailable = _viewModel.IsUnlockStatusAvailable;

                _control = new ZentevikDtlUnlockControl
                {
                    Dock = DockStyle.Fill,
                };

                Controls.Add(_control);

                // The edit right comes from the DtlLock feature entry; the lock status is seeded
                // here only when the feature is enabled, and again unconditionally below.
                InitializePrivileges();

                _control.FeatureEnabledChanged += EnabledChangedEvent;
                // Handlers are attached before LockStatus and UnlockCommand are seeded, so seeding
                // may already raise FeatureLockStatusChanged and fill ExchangeTags.
                _control.FeatureLockStatusChanged += OnFeatureLockStatusChanged;
                _control.LockStatus = _viewModel.LockStatusValue.Value == LOCKED;
                _control.UnlockCommand = _viewModel.UnlockCommandValue.Value == ACTIVATED;
            }
        }

        /// <summary>
        /// Sets the feature lock status in ExchangeTags to inform fd bar
        /// </summary>
        private void OnFeatureLockStatusChanged(object sender, bool e)
        {
            // Adds the key on first use and overwrites it afterwards, so ExchangeTags never holds
            // a duplicate and always holds the latest lock state.
            if (!FeatureViewModel.ExchangeTags.ContainsKey(DtlUnlock.LockStatus))
            {
                FeatureViewModel.ExchangeTags.Add(DtlUnlock.LockStatus, e);
            }
            else
            {
                FeatureViewModel.ExchangeTags[DtlUnlock.LockStatus] = e;
            }
        }

        /// <summary>
        /// Event handler for <see cref="ZentevikDtlUnlockControl.FeatureEnabledChanged"/>
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="eventArgs">event arguments</param>
        private void EnabledChangedEvent(object sender, EventArgs eventArgs)
        {
            // Only the unlock command goes back to the view model; the lock status is reported
            // through ExchangeTags instead.
            _viewModel.UnlockCommandValue.Value = _control.UnlockCommand ? ACTIVATED : DEACTIVATED;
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
            // DtlUnlockView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DtlUnlockView";
            this.Size = new System.Drawing.Size(624, 356);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
