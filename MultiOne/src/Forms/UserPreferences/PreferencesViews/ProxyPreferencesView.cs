/*
 * Hosts the ProxyPreferences control and keeps it in step with a ProxyPreferencesViewModel.
 * Control change events copy the address, port and enabled flag into the view model and forward
 * port validity to it. View model events for messages, waiting forms, completion and validation
 * requests are relayed to the control. Both sets of subscriptions are made when the view is built
 * and removed in Dispose.
 */
using System;
using System.Windows.Forms;
using MultiOne.Forms.UserPreferences.PreferencesControls;
using MultiOne.Forms.UserPreferences.PreferencesViewModels;

namespace MultiOne.Forms.UserPreferences.PreferencesViews
{
    internal partial class ProxyPreferencesView : UserControl
    {
        private readonly ProxyPreferencesViewModel _proxyPreferencesViewModel;
        /// <summary>
        /// Created once in AddControls and null before that, which is why the view model event
        /// handlers check it.
        /// </summary>
        private ProxyPreferences _proxyPreferences;

        internal ProxyPreferencesView(ProxyPreferencesViewModel proxyPreferencesViewModel)
        {
            InitializeComponent();
            _proxyPreferencesViewModel = proxyPreferencesViewModel;
            _proxyPreferencesViewModel.ProxyInputShouldBeChecked += OnProxyInputCheckRequested;
            _proxyPreferencesViewModel.ShowMessage += ProxyPreferencesViewModelOnShowMessage;
            _proxyPreferencesViewModel.ShowWaitingForm += ProxyPreferencesViewModelOnShowWaitingForm;
            _proxyPreferencesViewModel.CheckConnectionCompleted += ProxyPreferencesViewModelOnCheckConnectionCompleted;
            AddControls();
            // Records that the proxy page has been opened; nothing in this class reads it.
            _proxyPreferencesViewModel.ProxyControlVisited = true;
        }

        /// <summary>
        /// Unhooks from the control and from the view model. The view model is passed in from
        /// outside, and its events would otherwise keep referencing this view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_proxyPreferences != null)
            {
                _proxyPreferences.ProxyEnabledChanged -= OnProxyEnabledChanged;
                _proxyPreferences.ProxyAddressChanged -= OnProxyAddressChanged;
                _proxyPreferences.ProxyPortChanged -= OnProxyPortChanged;
                _proxyPreferences.ProxyPortBecomeValid -= OnProxyPortValueBecomeValid;
                _proxyPreferences.CheckConnection -= ProxyPreferencesOnCheckConnection;
                _proxyPreferences.ProxyPortBecomeInvalid -= OnProxyPortValueBecomeInvalid;
            }

            _proxyPreferencesViewModel.ProxyInputShouldBeChecked -= OnProxyInputCheckRequested;
            _proxyPreferencesViewModel.ShowMessage -= ProxyPreferencesViewModelOnShowMessage;
            _proxyPreferencesViewModel.ShowWaitingForm -= ProxyPreferencesViewModelOnShowWaitingForm;
            _proxyPreferencesViewModel.CheckConnectionCompleted -= ProxyPreferencesViewModelOnCheckConnectionCompleted;
            base.Dispose(disposing);
        }

        private void AddControls()
        {
            // Stops a second control from being added; on the first call the field is still null
            // and not in the collection.
            if (!Controls.Contains(_proxyPreferences))
            {
                _proxyPreferences = new ProxyPreferences {Dock = DockStyle.Fill};
                Controls.Add(_proxyPreferences);
                // Port validity is hooked before InitializeControl so the initial
                // ValidateProxyPort can mark the port valid in the view model.
                _proxyPreferences.ProxyPortBecomeValid += OnProxyPortValueBecomeValid;
                InitializeControl();
                // The remaining handlers are hooked only now, so change events raised while the
                // initial values are copied in are not pushed back as edits. Missing an early
                // invalid report is harmless because the view model's flag starts false.
                _proxyPreferences.ProxyEnabledChanged += OnProxyEnabledChanged;
                _proxyPreferences.ProxyAddressChanged += OnProxyAddressChanged;
                _proxyPreferences.ProxyPortChanged += OnProxyPortChanged;
                _proxyPreferences.CheckConnection += ProxyPreferencesOnCheckConnection;
                _proxyPreferences.ProxyPortBecomeInvalid += OnProxyPortValueBecomeInvalid;
            }
        }

        /// <summary>
        /// Hands the control the view model's Checkservices callback along with the header and
        /// text.
        /// </summary>
        private void ProxyPreferencesViewModelOnShowWaitingForm(object sender, ProxyEventArgs proxyEventArgs)
        {
            if (_proxyPreferences != null)
            {
                _proxyPreferences.ShowWaitingForm(proxyEventArgs.Action, proxyEventArgs.Header, proxyEventArgs.Text);
            }
        }

        private void ProxyPreferencesViewModelOnShowMessage(object sender, ProxyEventArgs proxyEventArgs)
        {
            if (_proxyPreferences != null)
            {
                _proxyPreferences.ShowMessageBox(proxyEventArgs.Header, proxyEventArgs.Text);
            }
        }

        private void ProxyPreferencesViewModelOnCheckConnectionCompleted(object sender, EventArgs eventArgs)
        {
            if (_proxyPreferences != null) _proxyPreferences.CheckConnectionCompleted();
        }

        private void ProxyPreferencesOnCheckConnection(object sender, EventArgs eventArgs)
        {
            _proxyPreferencesViewModel.CheckConnection();
        }

        /// <summary>
        /// Copies the view model's values into the control. Fields are validated only when the
        /// proxy is enabled, so leftover values for a disabled proxy aren't checked.
        /// </summary>
        private void InitializeControl()
        {
            _proxyPreferences.ProxyEnabled = _proxyPreferencesViewModel.ProxyEnabled;
            _proxyPreferences.ProxyAddress = _proxyPreferencesViewModel.ProxyAddress;
            _proxyPreferences.ProxyPort = Convert.ToString(_proxyPreferencesViewModel.ProxyPort);
            if (_proxyPreferences.ProxyEnabled)
            {
                _proxyPreferences.ValidateProxyAddress();
                _proxyPreferences.ValidateProxyPort();
            }
            _proxyPreferences.HideProxyRestartWarning = _proxyPreferencesViewModel.HideProxyRestartWarning;
        }

        private void OnProxyPortChanged(object sender, EventArgs e)
        {
            _proxyPreferencesViewModel.ProxyPort = _proxyPreferences.ProxyPort;
        }

        private void OnProxyAddressChanged(object sender, EventArgs e)
        {
            _proxyPreferencesViewModel.ProxyAddress = _proxyPreferences.ProxyAddress;
        }

        private void OnProxyEnabledChanged(object sender, EventArgs e)
        {
            _proxyPreferencesViewModel.ProxyEnabled = _proxyPreferences.ProxyEnabled;
        }
        private void OnProxyPortValueBecomeValid(object sender, EventArgs e)
        {
            _proxyPreferencesViewModel.ProxyPortValueBecomeValid();
        }
        private void OnProxyPortValueBecomeInvalid(object sender, EventArgs e)
        {
            _proxyPreferencesViewModel.ProxyPortValueBecomeInvalid();
        }
        /// <summary>
        /// Raised by ProxyTabValid when the tab fails. Any validity events the control raises
        /// during these calls flow back to the view model through the port handlers above.
        /// </summary>
        private void OnProxyInputCheckRequested(object sender, EventArgs e)
        {
            if (_proxyPreferences != null)
            {
                _proxyPreferences.ValidateProxyAddress();
                _proxyPreferences.ValidateProxyPort();
            }
        }
    }
}
