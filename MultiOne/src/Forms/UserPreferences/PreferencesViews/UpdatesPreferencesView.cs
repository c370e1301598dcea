/*
 * Hosts the UpdatesPreferences control, fills it with the view model's update type and copies
 * every later change back to the view model. Dispose removes that single subscription.
 */
using System;
using System.Windows.Forms;
using MultiOne.Forms.UserPreferences.PreferencesControls;
using MultiOne.Forms.UserPreferences.PreferencesViewModels;

namespace MultiOne.Forms.UserPreferences.PreferencesViews
{
    internal partial class UpdatesPreferencesView : UserControl
    {
        private readonly UpdatesPreferencesViewModel _updatesPreferencesViewModel;
        private UpdatesPreferences _updatesPreferences;

        internal UpdatesPreferencesView(UpdatesPreferencesViewModel updatesPreferencesViewModel)
        {
            InitializeComponent();
            _updatesPreferencesViewModel = updatesPreferencesViewModel;
            AddControls();
        }

        protected override void Dispose(bool disposing)
        {
            // Only the control's event needs removing; this view subscribes to nothing on the view
            // model.
            if (_updatesPreferences != null) _updatesPreferences.UpdateTypeChanged -= OnUpdateTypeChanged;
            base.Dispose(disposing);
        }

        private void AddControls()
        {
            if (!Controls.Contains(_updatesPreferences))
            {
                _updatesPreferences = new UpdatesPreferences {Dock = DockStyle.Fill};
                Controls.Add(_updatesPreferences);
                InitializeControl();
                // Subscribed only after InitializeControl, so setting the initial update type is
                // not reported back as a user change.
                _updatesPreferences.UpdateTypeChanged += OnUpdateTypeChanged;
            }
        }

        private void InitializeControl()
        {
            _updatesPreferences.UpdateType = _updatesPreferencesViewModel.UpdateType;
        }

        private void OnUpdateTypeChanged(object sender, EventArgs e)
        {
            _updatesPreferencesViewModel.UpdateType = _updatesPreferences.UpdateType;
        }
    }
}
