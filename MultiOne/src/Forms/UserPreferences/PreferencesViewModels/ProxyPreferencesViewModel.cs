/*
 * Edits and tests the proxy settings on the preferences dialog. The address, port and enabled flag
 * are copied from Preferences at construction, changed by the view through the properties, and
 * written back by SaveValueToPreferences, which also records whether the proxy really changed.
 * CheckConnection asks the view for a waiting form and passes Checkservices as its action.
 * Checkservices probes the update server, the licence server, the component cloud and the Cpp link
 * in parallel, then reports through ShowMessage and CheckConnectionCompleted. The view reports
 * port validity through ProxyPortValueBecomeValid and ProxyPortValueBecomeInvalid, and
 * ProxyTabValid relies on that flag.
 */
using System;
using System.Threading.Tasks;
using Cpp;
using ComponentCloud;
using Utility;
using Utility.EventArgs;
using Logging;

namespace MultiOne.Forms.UserPreferences.PreferencesViewModels
{
    internal class ProxyPreferencesViewModel
    {
        /// <summary>
        /// The four link constants are only written into the log text when the Cpp or component
        /// cloud check fails. The other three addresses are the targets the connectivity checks
        /// probe.
        /// </summary>
        private const string ECO_FACTORY_LINK1 = "https://portal.vendor-cloud.example/DevicePortalICPRequestHandler/RequestHandler.ashx:443";
        private const string ECO_FACTORY_LINK2 = "https://portal.vendor-cloud.example/NotificationService/RequestHandler.ashx:443";
        private const string ECO_FACTORY_LINK3 = "https://dcp.vendor-cloud.example/DcpRequestHandler/Index.ashx:443";
        private const string ECO_FACTORY_LINK4 = "https://nfc.vendor-cloud.example/LightingNfc.rDcp/index.ashx:443";
        private const string WEB_ADDRESS = "http://www.vendor.example/";
        private const string ADDRESS_ACTIVATION = "http://wyday.com/limelm/api/rest/";
        private const string ADDRESS_UPDATE_SERVER = "http://updates.vendor.example:81/MultiOne/EngineeringOfficialRelease/wyserver.wys";

        private readonly Preferences _preferences;
        private readonly Cpp.Cpp _cpp;
        private readonly WaitPulse _waitPulse;
        private readonly IComponentCloud _componentCloud;
        private readonly ILogging _logger;
        /// <summary>
        /// Result of the latest Cpp check. CppOnCheckConnectionDone writes it before pulsing
        /// _waitPulse, and the CheckCpp task reads it once its wait returns.
        /// </summary>
        private bool _cppServer;
        /// <summary>
        /// Set only by the view's validation callbacks and false at start, so ProxyTabValid rejects
        /// an enabled proxy until the view has reported a valid port.
        /// </summary>
        private bool _proxyPortHasValidValue;
        /// <summary>
        /// Raw port text as typed; an unset stored port becomes the empty string.
        /// </summary>
        private string _proxyPort;
        private bool _proxyEnabled;
        private string _proxyAddress;

        internal ProxyPreferencesViewModel(Preferences preferences, Cpp.Cpp cpp, IComponentCloud componentCloud, ILogging logger)
        {
            _waitPulse = new WaitPulse();
            _preferences = preferences;
            _cpp = cpp;
            _componentCloud = componentCloud;
            _logger = logger;
            _proxyEnabled = _preferences.ProxyEnabled;
            _proxyAddress = _preferences.ProxyAddress;
            _proxyPort = !_preferences.ProxyPort.HasValue ? string.Empty : _preferences.ProxyPort.ToString();
        }

        /// <summary>
        /// Variant without Cpp or component cloud, so both of those checks report success and only
        /// the update, licence and general internet probes can fail. It is the only constructor
        /// that sets HideProxyRestartWarning; the other leaves it false.
        /// </summary>
        internal ProxyPreferencesViewModel(Preferences preferences, ILogging logger, bool hideProxyRestartWarning) : 
            this (preferences, null, null, logger)
        {
            HideProxyRestartWarning = hideProxyRestartWarning;
        }

        internal event EventHandler ProxyInputChanged;

        internal event EventHandler ProxyInputShouldBeChecked;

        internal event EventHandler<ProxyEventArgs> ShowMessage;

        internal event EventHandler<ProxyEventArgs> ShowWaitingForm;

        internal event EventHandler CheckConnectionCompleted;

        internal bool ProxyControlVisited { get; set; }

        internal bool ProxyEnabled
        {
            get => _proxyEnabled;
            set
            {
                _proxyEnabled = value;
                // Only switching the proxy off raises ProxyInputChanged; switching it on does not,
                // whereas every address or port edit does.
                if (!_proxyEnabled)
                    InvokeProxyInputChanged();
            }
        }

        internal string ProxyAddress
        {
            get => _proxyAddress;
            set
            {
                _proxyAddress = value;
                InvokeProxyInputChanged();
            }
        }

        internal string ProxyPort
        {
            get => _proxyPort;
            set
            {
                _proxyPort = value;
                InvokeProxyInputChanged();
            }
        }

        internal bool HideProxyRestartWarning { get; }

        /// <summary>
        /// Port used for the connectivity probes: "8080" gives 8080, while "", "abc" or "70000"
        /// (above ushort's 65535) give null.
        /// </summary>
        private ushort? ProxyPortNumber
        {
            get
            {
                if (ushort.TryParse(_proxyPort, out var port))
                    return port;
                return null;
            }
        }

        internal void ProxyPortValueBecomeValid()
        {
            _proxyPortHasValidValue = true;
        }

        internal void ProxyPortValueBecomeInvalid()
        {
            _proxyPortHasValidValue = false;
        }

        /// <summary>
        /// Writes the edits back and sets ProxyChanged when the enabled flag changed, or when the
        /// proxy is enabled and the port or address differs from the stored value.
        /// </summary>
        internal void SaveValueToPreferences()
        {
            var proxyChanged = false;
            if (_preferences.ProxyEnabled != _proxyEnabled)
            {
                _preferences.ProxyEnabled = _proxyEnabled;
                proxyChanged = true;
            }
            if (_proxyEnabled)
            {
                // ushort.Parse throws a FormatException or OverflowException unless the text is a
                // number from 0 to 65535, so this path depends on the port having been validated
                // first.
                var proxyPort = ushort.Parse(_proxyPort);
                if (_preferences.ProxyPort != proxyPort)
                {
                    _preferences.ProxyPort = proxyPort;
                    proxyChanged = true;
                }
                if (_preferences.ProxyAddress != _proxyAddress)
                {
                    _preferences.ProxyAddress = _proxyAddress;
                    proxyChanged = true;
                }
            }
            else
            {
                // With the proxy disabled, address and port are still stored so the constructor
                // restores them next time. These writes never set proxyChanged.
                _preferences.ProxyAddress = _proxyAddress;
                // An empty port clears the stored one; text that doesn't parse leaves the stored
                // port as it was.
                if (string.IsNullOrEmpty(_proxyPort))
                    _preferences.ProxyPort = null;
                else
                {
                    if (ushort.TryParse(_proxyPort, out var proxyPort))
                    {
                        _preferences.ProxyPort = proxyPort;
                    }
                }
            }
            _preferences.ProxyChanged = proxyChanged;
        }

        /// <summary>
        /// A disabled proxy always passes; an enabled one needs a non-empty address and a port the
        /// view has flagged valid. On failure it raises ProxyInputShouldBeChecked so the view
        /// re-runs its field validation.
        /// </summary>
        internal bool ProxyTabValid()
        {
            var result = false;
            if (!ProxyEnabled)
                result = true;
            else
            if (!string.IsNullOrEmpty(ProxyAddress) && _proxyPortHasValidValue)
                result = true;
            if (!result)
                ProxyInputShouldBeChecked?.Invoke(this, new EventArgs());
            return result;
        }

        /// <summary>
        /// Checkservices is not run here; it goes to the view as the waiting form's action.
        /// </summary>
        internal void CheckConnection()
        {
            ShowWaitingForm?.Invoke(this, new ProxyEventArgs(PreferencesFormStrings.ProxyCheckingConnectionHeader, PreferencesFormStrings.ProxyCheckingConnectionText, Checkservices));
        }

        /// <summary>
        /// Every path, including the early return for invalid settings, ends by raising
        /// CheckConnectionCompleted, which the view forwards to the control.
        /// </summary>
        private async void Checkservices()
        {
            if (ProxyEnabled && !ProxyTabValid())
            {
                ShowMessageBox(PreferencesFormStrings.ProxyErrors, PreferencesFormStrings.ProxyIncorrectSettings);
                CheckConnectionCompleted?.Invoke(this, new EventArgs());
                return;
            }
            // All four checks start before any is awaited, so they run concurrently. The awaits
            // only collect results, and their order doesn't lengthen the total wait.
            var cloudConnectionCheck = CheckComponentCloud();
            var updateServerCheck = CheckUpdateServer();
            var updateLicenceServerCheck = CheckLicenceServer();
            var cppServerCheck = CheckCpp();
            var updateServer = await updateServerCheck;
            var activationServer = await updateLicenceServerCheck;
            var componentCloudServer = await cloudConnectionCheck;
            var cppServer = await cppServerCheck;
            // If any check fails, a probe of the general web address tells apart "internet works
            // but some services don't", with ErrorString naming them, from "no internet at all".
            if (cppServer && updateServer && activationServer && componentCloudServer)
            {
                ShowMessageBox(PreferencesFormStrings.ProxyConnectionSucces, PreferencesFormStrings.ProxyConnectionStatus);
            }
            else
            {
                try
                {
                    if (Connectivity.CheckForActiveInternetConnection(WEB_ADDRESS, ProxyEnabled, ProxyAddress, ProxyPortNumber, 10))
                    {
                        ShowMessageBox(string.Format(PreferencesFormStrings.ProxyInternetNoServices,
                                ErrorString(cppServer, updateServer, activationServer, componentCloudServer)),
                            PreferencesFormStrings.ProxyConnectionStatus);
                    }
                    else
                    {
                        ShowMessageBox(PreferencesFormStrings.ProxyNoInternet,
                            PreferencesFormStrings.ProxyConnectionStatus);
                    }
                }
                catch (ArgumentException e)
                {
                    ShowMessageBox(PreferencesFormStrings.ProxyCheckingConnectionHeader, e.Message);
                }
            }
            CheckConnectionCompleted?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Builds the list of unreachable services, starting with a line break, and logs the
        /// addresses of each failing one. Cpp and component cloud failures share one line. Example:
        /// only the update server failing gives NewLine + CantConnectUpdateServiceUi + NewLine.
        /// </summary>
        private string ErrorString(bool cppServer, bool updateServer, bool activationServer, bool componentCloudServer)
        {
            var message = Environment.NewLine;
            if (!cppServer || !componentCloudServer)
            {
                _logger.Info(string.Format(PreferencesFormStrings.CantConnectEcoFactoryLinkCloudLog, Environment.NewLine + ECO_FACTORY_LINK1 + Environment.NewLine + ECO_FACTORY_LINK2 + Environment.NewLine + ECO_FACTORY_LINK3 + Environment.NewLine + ECO_FACTORY_LINK4));
                message += PreferencesFormStrings.CantConnectEcoFactoryLinkCloudUi + Environment.NewLine;
            }
            if (!updateServer)
            {
                _logger.Info(PreferencesFormStrings.CantConnectUpdateServiceLog + " " + ADDRESS_UPDATE_SERVER + ":81");
                message += PreferencesFormStrings.CantConnectUpdateServiceUi + Environment.NewLine;
            }
            if (!activationServer)
            {
                _logger.Info(PreferencesFormStrings.CantConnectLicenceServiceLog + " " + ADDRESS_ACTIVATION + ":80");
                message += PreferencesFormStrings.CantConnectLicenceServiceUi + Environment.NewLine;
            }
            return message;
        }

        /// <summary>
        /// Without a Cpp instance the check passes. Otherwise the task pushes the current proxy
        /// settings into Cpp and subscribes to CheckConnectionDone before starting the check, so
        /// the result can't arrive unheard. It then blocks on _waitPulse until the handler stores
        /// the result and pulses.
        /// </summary>
        private Task<bool> CheckCpp()
        {
            if (_cpp != null)
            {
                return Task.Run(() =>
                    {
                        _cpp.SetProxyPreference(ProxyEnabled, ProxyAddress, ProxyPortNumber);
                        _cpp.CheckConnectionDone += CppOnCheckConnectionDone;
                        _cpp.CheckConnection();
                        _waitPulse.Wait();
                        return _cppServer;
                    }
                );
            }
            return Task.Run(() => true);
        }

        private Task<bool> CheckUpdateServer()
        {
            return Task.Run(() => Connectivity.CheckForActiveInternetConnection(ADDRESS_UPDATE_SERVER, ProxyEnabled, ProxyAddress, ProxyPortNumber, 30));
        }

        /// <summary>
        /// As with CheckCpp, a missing component cloud counts as a pass.
        /// </summary>
        private Task<bool> CheckComponentCloud()
        {
            if (_componentCloud != null)
            {
                return Task.Run(async () => await _componentCloud.CheckConnection());
            }
            return Task.Run(() => true);
        }

        private Task<bool> CheckLicenceServer()
        {
            return Task.Run(() => Connectivity.CheckForActiveInternetConnection(ADDRESS_ACTIVATION, ProxyEnabled, ProxyAddress, ProxyPortNumber, 10));
        }

        /// <summary>
        /// Unsubscribes first because each CheckCpp call subscribes again. It stores the result
        /// before pulsing, since the waiting task reads _cppServer as soon as it wakes.
        /// </summary>
        private void CppOnCheckConnectionDone(object sender, ResultEventArgs resultEventArgs)
        {
            _cpp.CheckConnectionDone -= CppOnCheckConnectionDone;
            _cppServer = resultEventArgs.Result;
            _waitPulse.Pulse();
        }

        /// <summary>
        /// Takes the body first and the header second, then reorders them into ProxyEventArgs'
        /// header-then-text order.
        /// </summary>
        private void ShowMessageBox(string message, string header)
        {
            ShowMessage?.Invoke(this, new ProxyEventArgs(header, message));
        }

        private void InvokeProxyInputChanged()
        {
            ProxyInputChanged?.Invoke(this, new EventArgs());
        }
    }
}
