/*
 * Starts the Windows Forms application. It fixes the profile to Professional, sends unhandled
 * exceptions from the UI thread and from the app domain to one handler, builds the privileges
 * controller and main form from that profile, and runs the message loop. When the main form raises
 * RestartRequired, the form is closed and the application restarts. On any unhandled exception,
 * version, system and license diagnostics are logged as fatal to a crash log, an error dialog
 * points to that log's path, and the application always exits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Logging;
using MultiOne.Forms;
using MultiOne.Properties;
using MultiOne.Privileges;
using Utility;
using Resources = MultiOne.Properties.Resources;

namespace MultiOne
{
    internal static class Program
    {
        /// <summary>
        /// General log, written as a rolling file under the application data path that carries an
        /// application-specific hash.
        /// </summary>
        private static readonly ILogging _logger = LoggerFactory.CreateLogger(
            "MultiOne Log",
            new List<Tuple<LogType, string>>
            {
                // Limit the size of files
                new Tuple<LogType, string>(
                    LogType.RollingFile, 
                    System.IO.Path.Combine(AssemblyInfo.GetApplicationDataPathWithApplicationSpecificHash(),
                        Resources.rollingLogFile)
                    )
            },
            false);


        /// <summary>
        /// Crash log, written as a single file under the unhashed application data path.
        /// ShowErrorDialog writes here, and the error dialog shows this same path.
        /// </summary>
        private static readonly ILogging _crashLogger = LoggerFactory.CreateLogger(
            "MultiOne Debug Log",
            new List<Tuple<LogType, string>>
            {
                new Tuple<LogType, string>(
                    LogType.File, 
                    System.IO.Path.Combine(AssemblyInfo.GetApplicationDataPath(), Resources.crashDumpFile)
                    )
            },
            false);

        /// <summary>
        /// Shared by the restart handler and the error handler.
        /// </summary>
        private static MainForm _mainForm;
        private static ApplicationProfile _applicationProfile;

        private static PrivilegesController PrivilegesController { get; set; }

        [STAThread]
        private static void Main()
        {
            // Must run first, because PrivilegesController and MainForm both receive
            // _applicationProfile, which is assigned only here.
            SetApplicationType();
            // Must be set before any window is created. CatchException routes UI-thread exceptions
            // to ThreadException instead of ending the process.
            Application.SetUnhandledExceptionMode(GetExceptionMode());
            Application.ThreadException += ApplicationOnThreadException;
            // Exceptions raised on other threads arrive here.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            PrivilegesController = new PrivilegesController(_applicationProfile);
            _mainForm = new MainForm(_crashLogger, _logger, PrivilegesController, _applicationProfile)
            {
                ShowInTaskbar = false
            };
            _mainForm.RestartRequired += MainFormRestartRequired;
        
            Application.Run(_mainForm);
        }

        private static UnhandledExceptionMode GetExceptionMode()
        {
            return UnhandledExceptionMode.CatchException;
        }

        private static void SetApplicationType()
        {
            _applicationProfile = ApplicationProfile.Professional;
        }

        private static void MainFormRestartRequired(object sender, EventArgs e)
        {
            // Unsubscribes before closing, so a second raise during shutdown cannot call Close and
            // Restart again.
            _mainForm.RestartRequired -= MainFormRestartRequired;
            _mainForm.Close();
            Application.Restart();
        }

        private static void ApplicationOnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            ShowErrorDialog(e.Exception);
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The event carries the exception as an object, so it is cast before being passed on.
            ShowErrorDialog((Exception)e.ExceptionObject);
        }

        private static void ShowErrorDialog(Exception e)
        {
            try
            {
                // The application name comes from the entry assembly's title attribute. The
                // fallback text is used when there is no such attribute or more than one.
                var titleAttributes = Assembly.GetEntryAssembly()
                    .GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                var applicationName = titleAttributes.Length == 1
                    ? ((AssemblyTitleAttribute)titleAttributes[0]).Title
                    : "MultiOne (unknown application name)";

                var systemDiagnostics = new List<string>
                {
                    $"Version {AssemblyInfo.GetApplicationVersionFull()}",
                    SystemInfo.FullSystemInfo
                };

                // Each diagnostic step has its own try, so a failure adds a marker line instead of
                // stopping the report before it is logged.
                try
                {
                    _mainForm.CleanUpForError();
                }
                catch (Exception)
                {
                    systemDiagnostics.Add(@"Error CleanupOnError");
                }

                try
                {
                    // License details are added as "Key: Value" lines, followed by the two
                    // displayable code strings.
                    systemDiagnostics.AddRange(PrivilegesController.Privileges.GetDisplayableLicenseDetails()
                        .Select(pair => $"{pair.Key}: {pair.Value}").ToList());

                    systemDiagnostics.Add(PrivilegesController.Privileges.GetDisplayableBackdoorCode());

                    systemDiagnostics.Add(PrivilegesController.Privileges.GetDisplayablePluginBackdoorCode());
                }
                catch (Exception)
                {
                    systemDiagnostics.Add(@"Error license crashed");
                }

                systemDiagnostics.Add(string.Empty);

                _crashLogger.Fatal(string.Format(Strings.ExceptionOccurred, Environment.NewLine, applicationName), e, systemDiagnostics);

                var errorLogLocation = System.IO.Path.Combine(AssemblyInfo.GetApplicationDataPath(), Resources.crashDumpFile);

                // The dialog goes through Threading.ExecuteAction with the main form, because this
                // handler can also run on a non-UI thread.
                Threading.ExecuteAction(() => ErrorDialog.Show(_mainForm, errorLogLocation), _mainForm);
            }
            finally
            {
                // The application exits even when logging or the dialog throws.
                Application.Exit();
            }
        }
    }
}
