/*
 * Runs the start-up checks while a borderless splash screen is shown: trial period, conversion
 * algorithm policy and database connections, in that order, stopping at the first one that fails.
 * A background worker that only waits for cancellation keeps the splash form open.
 * CloseSplashScreen requests that cancellation, the worker ends and its completion handler closes
 * the form. The licence helpers record in a field how many days remain for online validation and
 * show the matching messages and activation dialog.
 */
using MultiOne.Forms;
using MultiOne.Privileges;
using Utility;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using LordeMex;
using System.IO;
using System.Reflection;

namespace MultiOne
{
    public class InitializeMultiOne
    {
        private readonly PrivilegesController _privilegesController;
        private readonly Icon _applicationIcon;
        private readonly Preferences _preferences;
        private readonly Logging.ILogging _logger;
        private Form _splashScreen;
        private BackgroundWorker _backgroundWorkerSplashScreen;
        // this flag is used to keep track of showing the license remaining days pop up
        private int flagForValidation = 99999;
        internal InitializeMultiOne(PrivilegesController privilegesController, Icon applicationIcon, Preferences preferences, Logging.ILogging logger)
        {
            _privilegesController = privilegesController;
            _applicationIcon = applicationIcon;
            _preferences = preferences;
            _logger = logger;
        }

        /// <summary>
        /// Returns true only if all three checks pass. The splash screen stays open either way, so
        /// the caller closes it with CloseSplashScreen.
        /// </summary>
        public bool Initialize()
        {
            CreateSplashScreen();

            bool initialized = true;

            // Each later check runs only if all earlier ones passed; a failed trial check, for
            // example, skips the policy and database checks.
            initialized = ValidateActivation();

            if (initialized)
            {
                initialized = ValidateAlgorithmPolicy();
            }

            if (initialized)
            {
                initialized = ValidateDatabaseConnections();
            }

            return initialized;
        }

        internal void CloseSplashScreen()
        {
            // Only requests cancellation; the form closes when the worker's completion event runs.
            // Must follow Initialize, which creates the worker.
            _backgroundWorkerSplashScreen.CancelAsync();
        }

        private void CreateSplashScreen()
        {
            _backgroundWorkerSplashScreen = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };

            _backgroundWorkerSplashScreen.DoWork += BackgroundWorkerSplashScreenDoWork;
            _backgroundWorkerSplashScreen.RunWorkerCompleted += BackgroundWorkerSplashScreenRunWorkerCompleted;

            _splashScreen = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                BackgroundImage = new Bitmap(Properties.Resources.mode_selector_header_text),
                Size = new Bitmap(Properties.Resources.mode_selector_header_text).Size,
                StartPosition = FormStartPosition.CenterScreen,
                Name = "SplashScreen",
                Icon = _applicationIcon
            };

            _backgroundWorkerSplashScreen.RunWorkerAsync();
            // Show is non-modal, so Initialize goes on with the checks while the splash form stays
            // on screen.
            _splashScreen.Show();
        }

        private bool ValidateActivation()
        {
            bool result = false;

            // When GetTimeBomb is false, no trial check applies and the step passes.
            if (AssemblyInfo.GetTimeBomb())
            {
                if (AssemblyInfo.WithinTrialPeriod())
                {
                    // Within the trial period, a warning with the end date (formatted with the
                    // invariant culture) is shown and start-up continues. After the period, an
                    // error is shown and start-up stops.
                    ZentevikMessageBox.Show(string.Format(Strings.TimeBombWarning,
                        AssemblyInfo.EndOfTrialPeriod().ToString(System.Globalization.CultureInfo.InvariantCulture)));
                    result = true;
                }
                else
                {
                    ZentevikMessageBox.Show(string.Format(Strings.TimeBombError,
                        AssemblyInfo.EndOfTrialPeriod().ToString(System.Globalization.CultureInfo.InvariantCulture)));
                }
            }
            else
            {
                result = true;
            }

            return result;
        }

        private bool CheckActivation()
        {
            // Because of short-circuit evaluation, the genuineness check, with its messages and
            // flag update, runs only for an activated licence.
            if (_privilegesController.Privileges.IsActivated && GenuineCheckSucceeded())
            {
                // A flag of 0 means no validation days are left: the user must go through the
                // activation form, and the result is whether the licence is activated once the
                // form closes.
                if(flagForValidation == 0)
                {                    
                    ZentevikMessageBox.Show("Necessary days left for online validation are completed. Validate/Activate key to start MultiOne ");
                    ShowActivationForm();
                    return _privilegesController.Privileges.IsActivated;
                }
                else if(flagForValidation == 1 || flagForValidation == 2)
                 {
                    // A flag of 1 or 2 is shown as that many days; any other value, such as 100,
                    // passes without a message.
                    var days = flagForValidation == 1 ? 1 : 2;
                    ZentevikMessageBox.Show("Necessary days left for online validation are: " + days);
                    return true;
                }
                return true;
            }
            else
            {
                // Compares the profile enum's name, so only the Expert profile gets the activation
                // form here; other profiles go straight to the recheck.
                if (Profile.GetApplicationProfile().ToString() == "Expert")
                {
                    ShowActivationForm();
                }
                // Re-evaluates after the dialog. This queries genuineness again, which may show
                // its messages a second time.
                if (_privilegesController.Privileges.IsActivated && GenuineCheckSucceeded())
                {
                    return true;
                }
                return false;
            }
        }

        private bool ValidateAlgorithmPolicy()
        {
            if (!ConversionWrapper.ConversionWrapper.ValidateAlgorithmPolicy())
            {
                ZentevikMessageBox.Show(Strings.PolicyError, Strings.PolicyErrorTitle);
                return false;
            }

            return true;
        }

        private bool ValidateDatabaseConnections()
        {
            bool result = false;

            try
            {
                // Only FileNotFoundException is caught; any other exception from these checks
                // reaches the caller of Initialize.
                DatabaseHandler.SqliteDatabaseHandler.Instance.ValidateDatabaseConnection();
                DatabaseHandler.MemoryBanksDatabaseHandler.Instance.ValidateDatabaseConnection();

                result = true;
            }
            catch (FileNotFoundException fileNotFoundException)
            {
                object[] attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // Uses the entry assembly's title when exactly one title attribute exists, and a
                // fixed fallback name otherwise.
                string applicationName = attributes.Length == 1 ? ((AssemblyTitleAttribute)attributes[0]).Title : "MultiOne (unknown application name)";
                _logger.Fatal(string.Format(Strings.ExceptionOccurred, applicationName), fileNotFoundException);
                ZentevikMessageBox.Show(Strings.DatabaseException, Strings.DatabaseError);
            }

            return result;
        }
        
        private void BackgroundWorkerSplashScreenDoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker instance = sender as BackgroundWorker;

            if (instance != null)
            {
                // Polls every millisecond until CancelAsync is called; the worker does nothing
                // else.
                while (!instance.CancellationPending)
                {
                    Thread.Sleep(1);
                }

                e.Cancel = true;
            }
        }

         private bool GenuineCheckSucceeded()
        {
            switch (_privilegesController.Privileges.IsLicenseGenuine(false))
            {
                case PrivilegesWrapper.LicenseGenuineResult.Failed:
                    ZentevikMessageBox.Show(Strings.KeyInvalidError, Strings.KeyInvalidErrorTitle);
                    break;

                case PrivilegesWrapper.LicenseGenuineResult.Ok:
                // A successful check and both server-connection failures count as genuine and set
                // the flag to 100, which CheckActivation treats as nothing to report.
                case PrivilegesWrapper.LicenseGenuineResult.ConnectionToTheServerFailed:
                case PrivilegesWrapper.LicenseGenuineResult.ConnectionToTheServerFailedWaitFiveHours:
                    flagForValidation = 100;
                    return true;
                // The days-left results also count as genuine, and the flag keeps the day count
                // (0, 1 or 2) for CheckActivation to act on.
                case PrivilegesWrapper.LicenseGenuineResult.ValidationDays1Left:
                    flagForValidation = 1;
                    return true;
                case PrivilegesWrapper.LicenseGenuineResult.ValidationDays2Left:
                    flagForValidation = 2;
                    return true;
                case PrivilegesWrapper.LicenseGenuineResult.ValidationDays0Left:
                    flagForValidation = 0;
                    return true;
            }

            // Failed, after its error message, and any result not listed above return false
            // without changing the flag.
            return false;
        }

        private void BackgroundWorkerSplashScreenRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _splashScreen.Close();
        }

        private void ShowActivationForm()
        {
            using (ActivationForm activationForm = new ActivationForm(_privilegesController, true, _preferences, _logger))
            {
                activationForm.ShowDialog();
            }
        }
    }
}
