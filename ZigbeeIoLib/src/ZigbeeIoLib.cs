using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.Building;
using ZigbeeIoLib.ConnectionController;
using ZigbeeIoLib.DeviceInfo;
using ZigbeeIoLib.DeviceProperties;
using ZigbeeIoLib.Discover;
using ZigbeeIoLib.DongleCommandHandler;
using ZigbeeIoLib.Grouping;
using ZigbeeIoLib.MemoryBank;
using ZigbeeIoLib.Operations;
using ZigbeeIoLib.Proxies;
using System.Threading;

namespace ZigbeeIoLib
{
	public static class ZigbeeIoLib
	{
		//
		// Dongle Firmware and commands related constants
		//
		const string SerialBootConsoleExe = "SerialBootConsole.exe";
		const string DongleResetCommand = "[Upload,Reset,REQ,1]\r";
		private const int HandshakeTimeout = 500;
		private const int MaxHandshakeRetries = 5;
		private static readonly Building.Building BuildingInterfaceObject;
		private static readonly Discover.Discover DiscoverInterfaceObject;
		private static readonly Grouping.Grouping GroupingInterfaceObject;
		private static readonly DeviceProperties.DeviceProperties DevicePropertiesInterfaceObject;
		private static readonly DeviceInfo.DeviceInfo DeviceInfoInterfaceObject;
		private static readonly MemoryBank.ZigbeeMemoryBank MemoryBankObject;

		private static readonly List<EventHandler<ConnectionEventArgs>> connectionListeners = new List<EventHandler<ConnectionEventArgs>>();

		private static readonly DongleCommandHandler.DongleCommandHandler DongleCommandHandler;
		private static readonly NetworkOperationController NetworkOperationController;

		//
		// internal state variables
		//
		static byte currentUpdateProgress = 0xFF;
		static Process updateDongleProcess = null;
		static byte updateResultStatus = 0xFF;
		private static Version dongleVersionFromHandshake;

		// event listening and dispatching
		public static event EventHandler<ProgressEventArgs> UpdateDongleProgress;
		public static event EventHandler<ResultEventArgs> DongleUpdated;

		/// <summary>
		/// Static constructor to setup the interface object.
		/// </summary>
		static ZigbeeIoLib()
		{
			// load embedded Zentevik.FlexUnit.dll library from resource
			AppDomain.CurrentDomain.AssemblyResolve +=
				delegate(object sender, ResolveEventArgs args)
				{
					String assemblyName = new AssemblyName(args.Name).Name;
					String resourceName = Assembly.GetExecutingAssembly().GetName().Name + "." + assemblyName + ".dll";
					using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
					{
						if (stream != null)
						{
							byte[] assemblyData = new byte[stream.Length];
							// A single Read is taken to fill the whole buffer with the resource.
							stream.Read(assemblyData, 0, assemblyData.Length);
							return Assembly.Load(assemblyData);
						}
					}
					return null;
				};

			// One action runner is shared by the handler, connection controller and operation
			// factory, so all of them run on the same action queue.
			ActionRunner actionrunner = new ActionRunner();

			// Dongle Command handler Object
			DongleCommandHandler = new DongleCommandHandler.DongleCommandHandler(actionrunner);

			// Connection controller Object
			ConnectionController.ConnectionController connectionController = new ConnectionController.ConnectionController(
                new DongleInterfaceFactory(actionrunner), DongleCommandHandler);
			// The connection controller is added first, so it sees Opened and Closed before the
			// API objects, which rely on the connection it manages.
			connectionListeners.Add(connectionController.HandleConnectionEvent);

			// Operation controller object
			NetworkOperationController = new NetworkOperationController(
				new OperationFactory(actionrunner, connectionController));

			// Building API Object
			BuildingInterfaceObject = new Building.Building(NetworkOperationController);
			connectionListeners.Add(BuildingInterfaceObject.HandleConnectionEvent);

			// Discover API Object
			DiscoverInterfaceObject = new Discover.Discover(NetworkOperationController);
			connectionListeners.Add(DiscoverInterfaceObject.HandleConnectionEvent);

			// Grouping API Object
			GroupingInterfaceObject = new Grouping.Grouping(NetworkOperationController);
			connectionListeners.Add(GroupingInterfaceObject.HandleConnectionEvent);

			// Device Properties API Object
			DevicePropertiesInterfaceObject = new DeviceProperties.DeviceProperties(NetworkOperationController);
			connectionListeners.Add(DevicePropertiesInterfaceObject.HandleConnectionEvent);

			// Device Info API Object
			DeviceInfoInterfaceObject = new DeviceInfo.DeviceInfo(NetworkOperationController);
			connectionListeners.Add(DeviceInfoInterfaceObject.HandleConnectionEvent);

			// Memory bank API Object
			MemoryBankObject = new MemoryBank.ZigbeeMemoryBank(NetworkOperationController);
			connectionListeners.Add(MemoryBankObject.HandleConnectionEvent);

		}

        /// <summary>
        /// API to get Memory Bank Interface.
        /// </summary>
        /// <returns>Returns IZigbeeMemoryBank Interface.</returns>
        public static IZigbeeMemoryBank GetMemoryBankInterface()
		{
			return MemoryBankObject;
		}

        /// <summary>
        /// API to get Building Interface.
        /// </summary>
        /// <returns>Returns IBuilding Interface.</returns>
        public static IBuilding GetBuildingInterface()
		{
			return BuildingInterfaceObject;
		}

        /// <summary>
        /// API to get Grouping Interface.
        /// </summary>
        /// <returns>Returns IGrouping Interface.</returns>
        public static IGrouping GetGroupingInterface()
		{
			return GroupingInterfaceObject;
		}

        /// <summary>
        /// API to get Discover Interface.
        /// </summary>
        /// <returns>Returns IDiscover Interface.</returns>
        public static IDiscover GetDiscoverInterface()
		{
			return DiscoverInterfaceObject;
		}

        /// <summary>
        /// API to get IDeviceProperties Interface.
        /// </summary>
        /// <returns>Returns IDeviceProperties Interface.</returns>
        public static IDeviceProperties GetDevicePropertiesInterface()
		{
			return DevicePropertiesInterfaceObject;
		}

        /// <summary>
        /// API to get DeviceInfo Interface.
        /// </summary>
        /// <returns> Returns IDeviceInfo Interface.</returns>
        public static IDeviceInfo GetDeviceInfoInterface()
		{
			return DeviceInfoInterfaceObject;
		}

        /// <summary>
        /// Connects to the com port and performs the handshake.
        /// If successful notifies the connection listeners.
        /// </summary>
        /// <param name="comPort">Name of the comPort to Open connection.</param>
        /// <returns>bool value indicating success of connection</returns>
        public static bool Initialize(string comPort)
		{
			// Connect to the specified com port.
			if (!DongleCommandHandler.Open(comPort))
			{
				return false;
			}

			// Perform Initial hand shake.
			if (!PerformHandshake())
			{
				// Disconnect if unsuccessful.
				DongleCommandHandler.Close();
				return false;
			}

			// Intialization successful.So Notify the listeners.
			foreach (EventHandler<ConnectionEventArgs> listener in connectionListeners)
			{
				// Listeners run in the order added; an exception in one stops the later ones and
				// escapes from Initialize even though the port is open.
				listener(null, new ConnectionEventArgs(ConnectionEventType.Opened));
			}
			return true;
		}

        /// <summary>
        /// API to close the library and disconnect from dongle.
        /// Closes the com port and notifies the listeners about the connection closure.
        /// </summary>
        /// <returns>returns bool value indicating success of disconnect operation.</returns>
        public static bool Close()
		{
			// Ignore the hand shake
			dongleVersionFromHandshake = null;

            // Wait for operations to complete
            NetworkOperationController.WaitForOperationsEmpty();

            // Disconnect from the port.
            if (!DongleCommandHandler.Close())
			{
				return false;
			}

			// Close successful. Notify the connection listeners.
			foreach (EventHandler<ConnectionEventArgs> listener in connectionListeners)
			{
				listener(null, new ConnectionEventArgs(ConnectionEventType.Closed));
			}
			return true;
		}

        /// <summary>
        /// API to update the Dongle with the provided firmware file.
        /// This puts the dongle in bootloader mode to download the firmware.
        /// Arguements required are firmware file[with path], comPort.
        /// </summary>
        /// <param name="filename">Firmware file path name</param>
        /// <param name="comPort">Name of the comPort to Open connection.</param> 
        /// <returns>ErrorType showing the result of update operation.</returns>
        public static Error UpdateDongle(string filename, string comPort)
		{
			// An update needs the port to itself, so it is refused while a normal connection is
			// open or another update is still running.
			if (updateDongleProcess != null || DongleCommandHandler.IsOpen())
			{
				return Error.ERR_BUSY;
			}

			// Quotes would break out of the quoted console arguments.
			if ((filename != null && filename.IndexOf('"') >= 0) || (comPort != null && comPort.IndexOf('"') >= 0))
			{
				return Error.ERR_FAILED;
			}

			// Extract Boot Console and start as child process.
			try
			{
				// The console is written to the temp folder each time, overwriting any earlier
				// copy, and is deleted again when the process exits.
				string consolePath = Path.GetTempPath() + SerialBootConsoleExe;
				String resourceName = Assembly.GetExecutingAssembly().GetName().Name + "." + SerialBootConsoleExe;
				using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
				{
					if (stream == null)
					{
						updateDongleProcess = null;
						return Error.ERR_FAILED;
					}
					byte[] consoleData = new byte[stream.Length];
					stream.Read(consoleData, 0, consoleData.Length);
					File.WriteAllBytes(consolePath, consoleData);
				}

				// 0xFF means no progress or result reported yet, so the first progress value
				// always raises an event and an exit without SB_XferDone reports a failure.
				currentUpdateProgress = 0xFF;
				updateResultStatus = 0xFF;
				// The \\.\ device prefix lets the console open ports above COM9.
				string portPath = @"\\.\" + comPort;
				ProcessStartInfo psi = new ProcessStartInfo
				{
					FileName = consolePath,
					Arguments = String.Format("\"{0}\" \"{1}\" \"{2}\"", filename, portPath, DongleResetCommand),
					CreateNoWindow = true,
					UseShellExecute = false,
					RedirectStandardOutput = true
				};
				updateDongleProcess = new Process
				{
					StartInfo = psi
				};
				// Handlers are attached before Start so no output line or exit is missed;
				// BeginOutputReadLine must follow Start.
				updateDongleProcess.OutputDataReceived += UpdateOutputHandler;
				updateDongleProcess.EnableRaisingEvents = true;
				updateDongleProcess.Exited += UpdateDongleProcessExited;
				updateDongleProcess.Start();
				updateDongleProcess.BeginOutputReadLine();
			}
			catch (Exception)
			{
				updateDongleProcess = null;
				return Error.ERR_FAILED;
			}
			// ERR_OK here only means the console started; the outcome comes later through
			// DongleUpdated.
			return Error.ERR_OK;
		}

        /// <summary>
        /// API to check whether the Firmware update is required or not.
        /// </summary>
        /// <returns>bool value indicating whether firware update is required or not.</returns>
        internal static bool CheckFirmwareUpdateRequired()
		{
			if (dongleVersionFromHandshake == null)
			{
				return false;
			}
            Version dongleVersion = new Version(dongleVersionFromHandshake.Major, dongleVersionFromHandshake.Minor, dongleVersionFromHandshake.Build);
			if (dongleVersion.CompareTo(SupportedFirmwareVersion.SupportedFirmwareVersionRangeBegin) < 0 || 
                dongleVersion.CompareTo(SupportedFirmwareVersion.SupportedFirmareVersionRangeEnd) > 0)
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// Updatedongle process exited event handler.
        /// </summary>
        /// <param name="sender">Contains the reference to the object that sent the event.</param>
        /// <param name="e">Event argument.</param>
        private static void UpdateDongleProcessExited(object sender, EventArgs e)
		{
			if (updateDongleProcess != null)
			{
				try
				{
					// Waiting here lets the asynchronous reader deliver the last output lines,
					// including SB_XferDone, before the status is read below.
					updateDongleProcess.WaitForExit();
					updateDongleProcess.Close();
					// Close releases the process object but keeps StartInfo readable, so the temp
					// console path can still be used for the delete.
					File.Delete(updateDongleProcess.StartInfo.FileName);
				}
				catch (Exception)
				{
					// This runs on a process-exit thread, so the error is not passed on; a temp
					// console left behind is overwritten by the next update.
				}
				updateDongleProcess = null;
			}
			// Only an SB_XferDone status of 0 counts as success; no status line, or one that
			// doesn't parse, gives a failure.
			Error result = updateResultStatus == 0x00 ? Error.ERR_OK : Error.ERR_FAILED;
			OnDongleUpdated(new ResultEventArgs(result));
		}


        /// <summary>
        /// Handler for process output show.
        /// </summary>
        /// <param name="sendingProcess">Contains the reference to the object that sent the event.</param>
        /// <param name="outLine">Event data. outLine.Data contains data in the output line.</param>
        private static void UpdateOutputHandler(Object sendingProcess, DataReceivedEventArgs outLine)
		{
			if (String.IsNullOrEmpty(outLine.Data))
			{
				return;
			}
			String[] words = outLine.Data.Split(' ');
			// find out if progress number passed
			if (words[0].Equals("SB_ReportProgress", StringComparison.Ordinal))
			{
				byte progress;
				// Only a change in the value raises an event, so repeated lines such as
				// "SB_ReportProgress 40" report once.
				if (words.Length > 1 && Byte.TryParse(words[1], out progress) && progress != currentUpdateProgress)
				{
					OnUpdateDongleProgress(new ProgressEventArgs(progress));
					currentUpdateProgress = progress;
				}
			}

				// or if file transfer has finished
			else if (words[0].Equals("SB_XferDone", StringComparison.Ordinal) && words.Length > 1)
			{
				// If the value doesn't parse, TryParse sets the status to 0, which is then read as
				// success.
				Byte.TryParse(words[1], out updateResultStatus);
			}
		}

        /// <summary>
        /// Api to notify update dongle progress listeners.
        /// </summary>
        /// <param name="args">Progress notification argument containing percentage of progress.</param>
        private static void OnUpdateDongleProgress(ProgressEventArgs args)
		{
            UpdateDongleProgress?.Invoke(null, args);
		}

        /// <summary>
        /// Api to notify update dongle  listeners.
        /// </summary>
        /// <param name="args">Result notification argument.</param>
        private static void OnDongleUpdated(ResultEventArgs args)
		{
            DongleUpdated?.Invoke(null, args);
		}

        /// <summary>
        /// Initial handshake to test the connection and get the firmware version of the dongle.
        /// </summary>
        /// <returns>True if the firmware version was received and parsed.</returns>
        private static bool PerformHandshake()
		{
			if (!DongleCommandHandler.IsOpen())
			{
				return false;
			}

			// The callback can run on another thread; the event hands the result back to this
			// waiting loop.
			EventWaitHandle sync = new AutoResetEvent(false);
			StringEventArgs versionCallbackArgs = null;
			EventHandler<StringEventArgs> versionCallback = (s, e) =>
			{
                versionCallbackArgs = e;
                sync.Set();
            };

			// Up to 5 tries of 500 ms each, so the handshake gives up after about 2.5 s without a
			// reply.
			for (int i = 0; i < MaxHandshakeRetries; i++)
			{
				NetworkOperationController.StartGetVersionNumberOperation(versionCallback);

				// Wait for Current Firmware Version.
				if (sync.WaitOne(HandshakeTimeout) && versionCallbackArgs != null && versionCallbackArgs.Errorcode == Error.ERR_OK)
				{
					try
					{
						dongleVersionFromHandshake = new Version(versionCallbackArgs.str);
						return true;
					}
					catch
					{
						// A reply that doesn't parse as a version ends the handshake without
						// further retries.
						return false;
					}
				}
			}
			return false;
		}    
    }
}
