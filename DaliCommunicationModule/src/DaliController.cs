/*
 * Connects the rest of the program to a DALI lighting bus through an IDali object and the
 * DaliBuster2 device stack. The chosen interface text lives in DaliSettings; InitializeBus turns
 * it into a started IDali, and ReleaseBus or the finalizer stops it again. DaliRead and DaliWrite
 * send single commands by short address, and DaliSearchForActuators runs a binary search over the
 * devices' 24-bit random addresses to hand out short addresses. Sniffing runs SniffingLoop on its
 * own thread, which polls the device's frame scope and raises SniffingDataEvent; _sniffing and the
 * static _startTime are shared with that thread. Logger output and commissioning progress are
 * passed on as LoggingEvent and CommissioningEvent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DaliCommunicationModule;
using IOLab;
using IOLab.Dali;
using IOLab.DaliBuster2Driver;
using IOLab.Generic;
using Utility.IO;

internal class DaliController : DaliIoHandler
{
	/// <summary>
	/// Labels written to SniffingEventArgs.IsAnswer: frames that report IsAnswer get ANSWER_WRITE,
	/// frames with a nonzero error code get ANSWER_ERROR, and all other frames get ANSWER_READ.
	/// </summary>
	const string ANSWER_WRITE = "Write";
	const string ANSWER_READ = "Read";
	const string ANSWER_ERROR = "Error";

	/// <summary>
	/// Splits a selection of the form "type:rest" in IsKnownInterface, where only the part before
	/// the first separator is compared with the map keys.
	/// </summary>
	private const char INTERFACE_SEPARATOR = ':';

	/// <summary>
	/// Timestamp of the previous sniffed frame, where zero means there was none yet. It is static,
	/// so every instance shares it, and StartSniffing and ResetSniffingState both set it back to
	/// zero.
	/// </summary>
	private static UInt64 _startTime = 0;

	/// <summary>
	/// Stays null until InitializeBus, SelectInterface or the second constructor sets it. While it
	/// is null, DaliRead and DaliWrite return Fail.
	/// </summary>
	private IDali _dali = null;

	/// <summary>
	/// Loop flag for SniffingLoop. Clearing it ends the loop once the current batch of frames and
	/// its 1 ms sleep are done.
	/// </summary>
	private bool _sniffing;

	private Thread _sniffingThread;

	private bool _isConnected;

	/// <summary>
	/// Path handed to the interface selection dialog in SelectInterface.
	/// </summary>
	private readonly string _settingsFile = 
		String.Format($@"{Path.GetDirectoryName(Application.ExecutablePath)}\Resources\DaliSettings.xml");

	private readonly DaliSettings _daliSettings = new DaliSettings();

	/// <summary>
	/// Adds LogMsg to the logger sinks and opens the bus from the stored selection straight away.
	/// </summary>
	public DaliController()
	{
		Logger.Instance.AddSink(LogMsg);
		InitializeBus();
	}

	/// <summary>
	/// Uses the given IDali as it is: it registers no logger sink and does not call InitializeBus.
	/// </summary>
	public DaliController(IDali dali)
	{
		_settingsFile = String.Format($@"{Path.GetDirectoryName(Application.ExecutablePath)}\Resources\DaliSettings.xml");
		_daliSettings = new DaliSettings();
		this._dali = dali;
	}

	/// <summary>
	/// Clears the loop flag and then joins the sniffer thread, so the thread is finished before the
	/// bus is stopped.
	/// </summary>
	~DaliController()
	{
		ResetSniffingState();
		if (_sniffingThread != null)
			_sniffingThread.Join();
		ReleaseBus();
	}

	/// <summary>
	///  Logging related
	/// </summary>
	public event EventHandler<LoggingEventArgs> LoggingEvent;
	/// <summary>
	///  Sniffing related
	/// </summary>
	public event EventHandler<SniffingEventArgs> SniffingDataEvent;
	public event EventHandler<CommLayerInterface.DiscoverStatusEventArgs> CommissioningEvent;

	/// <summary>
	/// The module's only interface handler, so it is always the active one.
	/// </summary>
	public bool IsActive => true;

	public bool IsConnected => _isConnected;

	/// <summary>
	/// Gives the same result as IsInterfaceFaulted, so it is true only for a DaliBuster2 selection
	/// whose last InitializeBus got a result other than BusResults.Fail.
	/// </summary>
	public bool SniffingAvailable => IsInterfaceFaulted;

	/// <summary>
	/// The DaliBuster2 has no bus power supply that can be switched.
	/// </summary>
	public bool PowerSwitchable => false;

	/// <summary>
	/// Dropped, as PowerSwitchable tells.
	/// </summary>
	public void SwitchPowerSupply(bool on)
	{
	}

	/// <summary>
	/// Backed by _isConnected, so it always equals IsConnected. InitializeBus sets it true when
	/// Start returned anything but BusResults.Fail; ReleaseBus and a null selection set it false.
	/// </summary>
	public bool BusFailed
	{
		get { return _isConnected; }
		private set { _isConnected = value; }
	}
	public string SelectedInterface
	{
		get { return _daliSettings.SelectedInterface; }
		set { _daliSettings.SelectedInterface = value; }
	}

	/// <summary>
	/// Returns BusFailed only when the selection text contains "IOLab-DaliBuster2"; any other
	/// selection, or null, gives false. StartSniffing will not start a thread without it.
	/// </summary>
	public bool IsInterfaceFaulted
	{
		get {return SelectedInterface  != null  && SelectedInterface.Contains("IOLab-DaliBuster2") ? BusFailed : false;}
	}

	/// <summary>
	/// True only when the selection contains "Daliserver". Null and empty both give false.
	/// </summary>
	public bool IsInterfaceSelected
	{
		get { return !String.IsNullOrEmpty(_daliSettings.SelectedInterface) ? _daliSettings.SelectedInterface.Contains("Daliserver") : false; }
	}

	/// <summary>
	/// An empty or whitespace selection counts as known. "DALI_BUSTER2:3" is cut to "DALI_BUSTER2"
	/// and matched against the keys, while a selection without the separator may match either a key
	/// or a value, for example "IOLab-DaliBuster2". All comparisons are ordinal and case-sensitive.
	/// </summary>
	public bool IsKnownInterface
	{
		get
		{
			if (String.IsNullOrWhiteSpace(SelectedInterface))
			{
				return true;
			}
			if (SelectedInterface.Contains(INTERFACE_SEPARATOR))
			{
				var selectedItfType = SelectedInterface.Split(INTERFACE_SEPARATOR)[0];
				return (CreateInterfaceMap().Any( x => x.Key.Equals(selectedItfType)));
			}
			return CreateInterfaceMap().Any(x => x.Value.Equals(SelectedInterface) || x.Key.Equals(SelectedInterface));
		}
	}

	/// <summary>
	/// Builds a table row for each name of the DaliCommands enum, then lets ConvertToCommands wrap
	/// the table and fill in the named command roles.
	/// </summary>
	public CommLayerInterface.Commands GetAllCommands()
	{
		string[] commandsList;
		var dT = new DataTable("AllCommands");
		dT.Columns.Add("CMD_ID", typeof(int));
		dT.Columns.Add("CMD_NAME", typeof(string));
		dT.Columns.Add("CMD_TYPE", typeof(string));
		dT.Columns.Add("CMD_DALI_ED", typeof(int));
		int i = 0;
		commandsList = Enum.GetNames(typeof(DaliCommands));
		while (i < commandsList.Length)
		{
			string name;
			IDaliObject daliCommand;
			string typeName;
			DaliCommandType type;

			name = commandsList[i];
			daliCommand = DaliUtils.Convert(name);
			if (daliCommand != null)
			{
				type = daliCommand.Type;
				typeName = type.ToString();
				// CMD_ID is the enum value. CMD_DALI_ED is 2 when ParameterTable has the command,
				// otherwise 1. Commands that DaliUtils.Convert cannot build are left out.
				dT.Rows.Add((int)Enum.Parse(typeof(DaliCommands), name), name, typeName, ParameterTable.Parameters.ContainsKey(name) ? 2 : 1);
			}
			i++;
		}
		return ConvertToCommands(dT);
	}

	/// <summary>
	/// Stops the current bus before the dialog opens, and the dialog may replace _dali through the
	/// ref. On cancel the old bus stays stopped and the selection is unchanged. On OK the
	/// ResourceDescription is stored, and InitializeBus then gets a fresh IDali from DaliFactory
	/// for that text.
	/// </summary>
	public void SelectInterface()
	{
		if (_dali != null)
			_dali.Stop();
		if (IOLab.UI_Elements.Dialogs.DaliSelectionDialog(_settingsFile, ref _dali) !=
		    DialogResult.OK)
		{
			return;
		}
		_daliSettings.SelectedInterface = _dali.ResourceDescription;
		InitializeBus();
	}

	/// <summary>
	/// For "DALI_BUSTER2" it lists HID devices, with the device id text as key and the serial
	/// number as value, taking only those whose description contains "Not". Any other argument
	/// lists serial port names as both key and value. A duplicate key shows a message box unless
	/// the process name contains "testing".
	/// </summary>
	public Dictionary<string, string> GetAvailableInterfaces(string selectedInterface)
	{
		var list = new Dictionary<string, string>();
		if (selectedInterface == "DALI_BUSTER2")
		{
			foreach (var dev in DaliBuster2CommStack.GetHidDevices())
			{
				if (!list.ContainsKey(dev.Key.ToString(CultureInfo.InvariantCulture)))
				{
					if (dev.Value.Contains("Not"))
					{
						var s = GetSerialNumber(dev.Key);
						list.Add(dev.Key.ToString(CultureInfo.InvariantCulture), s);
					}
				}
				else if (!Process.GetCurrentProcess().ProcessName.Trim().ToLower().Contains("testing"))
				{
					MessageBox.Show("Testing on-going");
				}
			}
		}
		else
		{
			foreach (var name in SerialPort.GetPortNames())
			{
				if (!list.ContainsKey(name))
					list.Add(name, name);
				else if (!Process.GetCurrentProcess().ProcessName.Trim().ToLower().Contains("testing"))
				{
					MessageBox.Show("Testing on-going");
				}
			}
		}

		return list;
	}

	/// <summary>
	/// Maps each interface type to the text that IsInterfaceFaulted and IsKnownInterface look for
	/// in a selection. Each call builds a new dictionary.
	/// </summary>
	public Dictionary<string, string> CreateInterfaceMap()
	{
		var list = new Dictionary<string, string>
		{
			{"DALI_BUSTER2", "IOLab-DaliBuster2" },
			{"Daliserver1", "Daliserver1" },
			{"Daliserver2", "Daliserver2" },
			{"Daliserver3", "Daliserver3" },
			{"Daliserver4", "Daliserver4" },
			{"Daliserver5", "Daliserver5" },
		};
		return list;
	}

	/// <summary>
	/// A null selection leaves _dali as it is and sets BusFailed false. A bus that is already
	/// online is stopped first, so Start always runs from a stopped state. When the factory returns
	/// null, the result stays BusResults.Fail.
	/// </summary>
	public void InitializeBus()
	{
		string resourceDescription = _daliSettings?.SelectedInterface;
		if (resourceDescription == null)
		{
			this.BusFailed = false;
			return;
		}
		BusResults connected = BusResults.Fail;
		_dali = DaliFactory.Instance.GetIDali(_daliSettings.SelectedInterface);
		if (_dali != null)
		{
			if (_dali.BusStatus == BusStatus.BUS_ONLINE)
				_dali.Stop();
			connected = _dali.Start();
		}
		this.BusFailed = connected != BusResults.Fail;
	}

	/// <summary>
	/// Afterwards DaliRead and DaliWrite return Fail until the bus is initialised again. The
	/// sniffer loop is told to stop as well, but this call does not wait for it.
	/// </summary>
	public void ReleaseBus()
	{
		if (_dali != null)
		{
			_dali.Stop();
			_dali = null;
		}
		this.BusFailed = false;
		ResetSniffingState();
	}

	/// <summary>
	/// data is used both ways: it goes in as the opcode and comes back as the reply value only when
	/// the result is OK; otherwise it keeps the value passed in. Timeouts and
	/// InvalidOperationException become Fail, and any other exception reaches the caller.
	/// </summary>
	public DaliResults DaliRead(byte shortAddress, IDaliObject cmd, ref byte data)
	{
		if (_dali == null)
			return DaliResults.Fail;

		cmd.Address = ToShortAddress(shortAddress);
		DaliResults result;
		try
		{
			cmd.Opcode = data;
			result = cmd.Read(_dali, true);
		}
		catch (TimeoutException e)
		{
			return DaliResults.Fail;
		}
		catch (InvalidOperationException)
		{
			return DaliResults.Fail;
		}
		if (result == DaliResults.OK)
			data = cmd.Value;
		return result;
	}

	public DaliResults DaliWrite(byte shortAddress, IDaliObject cmd, byte data)
	{
		var res = DaliResults.Fail;
		// Address and opcode are set on cmd before the null check, so cmd is changed even when
		// Fail is returned.
		cmd.Address = ToShortAddress(shortAddress);
		cmd.Opcode = data;
		if (_dali == null)
			return res;
		try
		{
			res = cmd.Write(_dali);
		}
		catch (TimeoutException e)
		{
			return DaliResults.Fail;
		}
		catch (InvalidOperationException)
		{
			return DaliResults.Fail;
		}
		return res;
	}

	/// <summary>
	/// Returns false without a started DaliBuster2 bus or when a loop is already running. _sniffing
	/// is set before the thread starts so that the loop does not exit on its first check.
	/// </summary>
	public bool StartSniffing()
	{
		if (!IsInterfaceFaulted)
			return false;

		if (_sniffing)
			return false;
		_startTime = 0;
		_sniffingThread = new Thread(SniffingLoop);
		_sniffing = true;
		_sniffingThread.Start();
		return true;
	}

	public void ResetSniffingState()
	{
		_sniffing = false;
		_startTime = 0;
	}

	/// <summary>
	/// Writes 1 or 0 to the LED byte of the device picked by GetSelectedItfDeviceId, which falls
	/// back to device 1.
	/// </summary>
	public void SetLeds(bool on) => DaliBuster2CommStack.Instance(this.GetSelectedItfDeviceId()).WriteByte(
		(byte)Commands.ByteAddress.LED, 
		(byte) Axis.AXIS_MAIN,
		0, 
		on ? (byte) 1 : (byte) 0);

	/// <summary>
	/// Writes true as 1 and false as 0 to the termination resistor value, kept in Sram.
	/// </summary>
	public void SetStatusWord(bool on) => DaliBuster2CommStack.Instance(this.GetSelectedItfDeviceId()).WriteUInt32(
		(byte)Commands.Uint32Address.DALI_TERMINATION_RESISTOR,
		(byte)Axis.AXIS_MAIN,
		(byte)SettingValueRetention.Sram,
		Convert.ToUInt32(on));

	/// <summary>
	/// A reply of "Down" is reported as "Bootloader", an empty or null reply comes back as null,
	/// and any other text is returned unchanged.
	/// </summary>
	public string ReadDeviceString()
	{
		string data;
		DaliBuster2CommStack.Instance(this.GetSelectedItfDeviceId()).ReadString((byte)Commands.StringAddress.DEVICE_STATE, (byte)Axis.AXIS_MAIN, 0,out data);
		if (data == "Down")
		{
			data = "Bootloader";
		}
		else
		{
			if (!string.IsNullOrEmpty(data))
				return data;
			data = null;
		}
		return data;
	}

	/// <summary>
	/// Without an id it reads the selected device. The reply is cut at the first NUL, so "AB12\0\0"
	/// becomes "AB12", and a NullReferenceException gives null.
	/// </summary>
	public string GetSerialNumber(int? id =null)
	{
		var deviceId = id == null ? GetSelectedItfDeviceId() : id.Value;
		try
		{
			var serialNumber = DaliBuster2CommStack.GetSerialNumber(deviceId).Split('\0')[0];
			return serialNumber;
		}
		catch (NullReferenceException)
		{
			return (null);
		}
	}

	/// <summary>
	/// Reads the same DEVICE_STATE address as ReadDeviceString, but at index 1, and returns the
	/// text without mapping it.
	/// </summary>
	public string ReadStringValue()
	{
		DaliBuster2CommStack.Instance(this.GetSelectedItfDeviceId()).ReadString((byte)Commands.StringAddress.DEVICE_STATE, (byte)Axis.AXIS_MAIN, 1, out var build);
		return (build);
	}

	/// <summary>
	/// A reading of 0 is reported as null, so the caller cannot tell a zero current from a missing
	/// reading.
	/// </summary>
	public byte? ReadOptionalByte()
	{
		byte currentData;
		DaliBuster2CommStack.Instance(this.GetSelectedItfDeviceId()).ReadByte((byte)Commands.ByteAddress.DALI_CURRENT, (byte)Axis.AXIS_MAIN, (byte)EDataId.DALI_SUPPLY_CURRENT, out currentData);
		if (currentData > 0)
		{
			return currentData;
		}
		return null;
	}

	/// <summary>
	/// Both flags are passed inverted, so keepShortAddress=false sends true as the first argument.
	/// Progress reaches CommissioningEvent through OnCommissioningLoop. Any exception gives an
	/// empty list, and found addresses are turned into plain 0-63 style bytes by
	/// DaliAddress2ByteAddress.
	/// </summary>
	public List<byte> StartCommissioning(bool keepShortAddress, bool automatic)
	{
		var addresses = new DaliAddress[0];
		var func = new DaliFunctional(_dali);
		func.CommissioningStatusEvent += OnCommissioningLoop;
		try
		{
			func.StartCommissioning(!keepShortAddress, !automatic, true, ref addresses);
		}
		catch (Exception e)
		{
			return new List<byte>();
		}

		return (addresses.Select(a => DaliAddress2ByteAddress(a)).ToList());
	}

	/// <summary>
	/// Runs the search with the extra check pass. Any exception gives an empty list, and an early
	/// false return also gives an empty list, because the out array is set empty before any bus
	/// traffic.
	/// </summary>
	public List<byte> GetShortAddresses()
	{
		DaliAddress[] addresses;

		try
		{
			DaliSearchForActuators(true, out addresses);
		}
		catch (Exception e)
		{
			return new List<byte>();
		}

		return (addresses.Select(a => DaliAddress2ByteAddress(a)).ToList());
	}

	/// <summary>
	/// Checks for a USB device with the two ids, passed in this order.
	/// </summary>
	public bool IsUsbDeviceConnected()
	{
		var idList = new ushort[2] {0xFFFF, 0x0003};
		var usbDetector = new UsbDetector(idList[0], idList[1]);
		return usbDetector.IsConnected();
	}

	/// <summary>
	/// The table is wrapped as it is; the fields below set each control role to its enum value so
	/// that callers can find commands by role.
	/// </summary>
	private static CommLayerInterface.DaliCommands ConvertToCommands(DataTable commands)
	{
		var daliCommands = new CommLayerInterface.DaliCommands(commands);

		// Light control
		daliCommands.LightControl.Up = (int)DaliCommands.DALI_UP;
		daliCommands.LightControl.Down = (int)DaliCommands.DALI_DOWN;
		daliCommands.LightControl.Max = (int)DaliCommands.DALI_RECALL_MAX_LEVEL;
		daliCommands.LightControl.Min = (int)DaliCommands.DALI_RECALL_MIN_LEVEL;
		daliCommands.LightControl.Off = (int)DaliCommands.DALI_OFF;
		daliCommands.LightControl.On = (int)DaliCommands.DALI_ON_AND_STEP_UP;
		daliCommands.LightControl.DirectArcPower = (int)DaliCommands.DALI_DIRECT_ARC_POWER;
		daliCommands.LightControl.QueryActualLevel = (int)DaliCommands.DALI_QUERY_ACTUAL_LEVEL;

		// Control device
		daliCommands.ControlDevice.StartDurationTest = (int)DaliCommands.START_DURATION_TEST;
		daliCommands.ControlDevice.StopTest = (int)DaliCommands.STOP_TEST;
		daliCommands.ControlDevice.ReLight = (int)DaliCommands.DALI_RE_LIGHT;
		daliCommands.ControlDevice.StartFunctionTest = (int)DaliCommands.START_FUNCTION_TEST;
		daliCommands.ControlDevice.Rest = (int)DaliCommands.DALI_REST;
		daliCommands.ControlDevice.Inhibit = (int)DaliCommands.INHIBIT;
		daliCommands.ActualLevelToDtr = (int)DaliCommands.DALI_ACTUAL_LEVEL_TO_DTR;
		daliCommands.Reset = (int)DaliCommands.RESET;

		// Configuration
		daliCommands.SetDtr = (int)DaliCommands.DALI_SET_DTR;
		daliCommands.SetDtr1 = (int)DaliCommands.DALI_SET_DTR1;
		daliCommands.SetDtr2 = (int)DaliCommands.DALI_SET_DTR2;
		daliCommands.GetDtr2 = (int)DaliCommands.DALI_GET_DTR2;
		daliCommands.GetDtr1 = (int)DaliCommands.DALI_GET_DTR1;
		daliCommands.GetDtr = (int)DaliCommands.DALI_GET_DTR;
		daliCommands.DtrToMaxLevel = (int)DaliCommands.DALI_DTR_2_MAX_LEVEL;
		daliCommands.DtrToMinLevel = (int)DaliCommands.DALI_DTR_2_MIN_LEVEL;
		daliCommands.DtrToFadeTime = (int)DaliCommands.DALI_DTR_TO_FADE_TIME;
		daliCommands.DtrToSystemFailLevel = (int)DaliCommands.DALI_DTR_TO_SYSTEM_FAIL_LEVEL;
		daliCommands.DtrToFadeRate = (int)DaliCommands.DALI_DTR_TO_FADE_RATE;
		daliCommands.DtrToPowerOnLevel = (int)DaliCommands.DALI_DTR_TO_POWER_ON_LEVEL;

		// function test interval
		daliCommands.StepUp = (int)DaliCommands.DALI_STEP_UP;
		daliCommands.StepDown = (int)DaliCommands.DALI_STEP_DOWN;
		daliCommands.ProlongTime = (int)DaliCommands.DALI_PROLONG_TIME;
		daliCommands.FunctionTestInterval = (int)DaliCommands.DALI_FUNCTION_TEST_INTERVAL;
		daliCommands.DurationTestInterval = (int)DaliCommands.DALI_DURATION_TEST_INTERVAL;
		daliCommands.TestDelayTimeHigh = (int)DaliCommands.DALI_TEST_DELAY_TIME_HIGH;
		daliCommands.TestDelayTimeLow = (int)DaliCommands.DALI_TEST_DELAY_TIME_LOW;
		daliCommands.TestExecTimeout = (int)DaliCommands.DALI_TEST_EXECUTION_TIMEOUT;

		return daliCommands;
	}

	/// <summary>
	/// Reverses ToShortAddress: masking with 0x7E drops the low bit and the top bit, and the shift
	/// then halves the value. For example, 11 (0x0B) gives 0x0A &gt;&gt; 1 = 5.
	/// </summary>
	private static byte DaliAddress2ByteAddress(DaliAddress address)
	{
		return (byte)(((byte)address & 0x7E) >> 1);
	}

	/// <summary>
	/// Doubles the address and adds one, so 5 becomes 11 (0x0B). Only the low 8 bits survive the
	/// cast, so 128 gives 257, which becomes 1.
	/// </summary>
	private static byte ToShortAddress(byte shortAddress)
	{
		return (byte)((shortAddress << 1) + 1);
	}

	/// <summary>
	/// Returns the DeviceId when _dali is a DaliBuster2Dali, otherwise 1.
	/// </summary>
	private int GetSelectedItfDeviceId()
	{
		if (_dali != null && _dali is DaliBuster2Dali db2)
		{
				return (db2.DeviceId);
		}
		return (1);
	}

	/// <summary>
	/// Returns a one-row table for the sniffer. An undecodable frame gives the row 0 / "Need
	/// parse", and an address that GetDaliAddress cannot find is shown as "NoAddress".
	/// </summary>
	private DataRow getCommandDetail(byte address, byte cmd)
	{
		var dt = new DataTable("Commands");
		dt.Columns.Add("DaliCommand", typeof(int));
		dt.Columns.Add("DaliCommandName", typeof(string));
		dt.Columns.Add("DaliCommandType", typeof(string));
		dt.Columns.Add("DaliCommandAddress", typeof(string));
		var command = DaliUtils.Convert(address, cmd);
		if (command == null)
		{
			dt.Rows.Add(0, "Need parse", "NoDalicmd", "NoDalicmd");
		}
		else
		{
			string commandType = command.Type.ToString();
			string commandAddress = "NoAddress";
			var daliAddress = default(DaliAddress);
			if (DaliUtils.GetDaliAddress(command, ref daliAddress))
			{
				commandAddress = daliAddress.ToString();
			}
			dt.Rows.Add((int)Enum.Parse(typeof(DaliCommands), command.Command.ToString()), command.Command.ToString(), commandType, commandAddress);
		}
		return dt.Rows[0];
	}

	/// <summary>
	/// Casts _dali to DaliBuster2Dali, so the bus must be of that type when the thread starts. It
	/// attaches to the frame scope, polls it until _sniffing is cleared, then detaches and stops.
	/// </summary>
	private void SniffingLoop()
	{
		var iolab = new IOLab.DaliBuster2.DaliBuster2(((DaliBuster2Dali)_dali).DeviceId);
		var sniffer = iolab.FrameScope;
		sniffer.Start();
		var sniffingId = sniffer.Attach();
		while (_sniffing)
		{
			var frames = sniffer.GetObjects(sniffingId);
			foreach (var frame in frames)
			{
				var se = new SniffingEventArgs();
				// Two hex digits per byte after "0x", so bytes 0xFE 0x80 give "0xFE80"; a frame
				// with no bytes gives "0xempty message".
				var dataBuilder = new System.Text.StringBuilder("0x");
				if (frame.NumberOfBytes == 0)
				{
					dataBuilder.Append("empty message");
				}
				else
				{
					for (var i = 0; i < frame.NumberOfBytes; i++)
						dataBuilder.Append(frame.Data[i].ToString("X2"));
				}
				se.Data = dataBuilder.ToString();
				se.TimeStamp = frame.Time.ToString("HH:mm:ss.fff");
				se.ErrorCode = frame.ErrorCode;
				// Enum.GetName returns null when no FrameErrors member has this value.
				se.ErrorMessage = Enum.GetName(typeof(FrameErrors), (FrameErrors)frame.ErrorCode);
				if (frame.ErrorCode != 0)
				{
					se.IsAnswer = ANSWER_ERROR;
					se.CommandName = "";
					se.CommandId = "";
					se.CommandType = "";
					se.CommandAddress = "";
				}
				else if (frame.IsAnswer())
				{
					se.IsAnswer = ANSWER_WRITE;
					se.CommandName = frame.Data0.ToString(CultureInfo.InvariantCulture);
					se.CommandId = "";
					se.CommandType = "";
					se.CommandAddress = "";
				}
				else
				{
					se.IsAnswer = ANSWER_READ;
					// Frames that are neither errors nor answers are decoded from their first two
					// bytes.
					DataRow c = getCommandDetail(frame.Data0, frame.Data1);
					se.CommandName = c.Field<string>("DaliCommandName");
					var commandValue = c.Field<int>("DaliCommand");
					// The second byte is added in decimal, so a level of 254 appends " 254".
					if (commandValue == -1 || commandValue == (int)DaliCommands.DALI_DIRECT_ARC_POWER)
					{
						se.CommandName += " " + frame.Data1.ToString(CultureInfo.InvariantCulture);
						se.CommandId = "-";
					}
					else if (commandValue >= 64)
					{
						se.CommandName = "LampControl" + (commandValue & 0xFF);
						se.CommandId = "0x32" + (commandValue & 0xFF);
					}
					else
					{
						se.CommandId = "0x32" + commandValue.ToString("X2");
					}
					se.CommandType = c.Field<string>("DaliCommandType");
					se.CommandAddress = c.Field<string>("DaliCommandAddress");
				}
				// The first frame after a reset reports "0"; later frames report the gap to the
				// previous frame, so a frame at 1250 after one at 1000 gives "250". _startTime is
				// updated only after the event is raised.
				var gap = frame.Timestamp - _startTime;
				se.FrameTimeStamp = (_startTime > 0)
					? gap.ToString(CultureInfo.InvariantCulture)
					: _startTime.ToString(CultureInfo.InvariantCulture);
				OnSniffingDataEvent(se);
				_startTime = frame.Timestamp;
			}

			Thread.Sleep(1);
		}

		sniffer.Detach(sniffingId);
		sniffer.Stop();
	}

	/// <summary>
	/// Temporarily sets DaliObjectBase.DefaultAddress to 127 and restores it after the final
	/// TERMINATE. The order TERMINATE, INITIALISE 0xFF, RANDOMISE and a 120 ms wait comes before
	/// any search. Found devices are numbered from firstAddress.
	/// </summary>
	private bool DaliSearchForActuators(bool extraSafe, out DaliAddress[] shortAddressList, int firstAddress = 0)
	{
		byte originalDefaultAddress = DaliObjectBase.DefaultAddress;
		DaliObjectBase.DefaultAddress = 127;
		bool anyFound = false;
		// A 24-bit search value can never equal 0xFFFFFFFF, so the first address found is never
		// taken for a repeat.
		uint lastAddress = 0xFFFFFFFF;
		bool found = true;
		bool done = false;
		var actuatorList = new List<DaliAddress>();
		shortAddressList = actuatorList.ToArray();

		// TERMINATE Devices
		new Dali_TERMINATE().Write(_dali);
		DaliUtils.SetOpcode(new Dali_INITIALISE(), 0xFF).Write(_dali);

		// RANDOMISE DALI device
		new Dali_RANDOMISE().Write(_dali);
		Thread.Sleep(120);
		DaliResults result;
		IDaliObject compareAddress;
		IDaliObject compare;
		while (!done && found)
		{
			// Starts with all 24 bits set and works from bit 23 down to bit 0: each bit is
			// cleared, the value is sent, and COMPARE is read. A NoDataAvail reply sets the bit
			// again, and Fail aborts the whole search with false. If only bits 2 and 0 get
			// NoDataAvail, the result is 0x000005.
			uint longDaliAddress = 0x00FFFFFF;
			for (int shiftLoop = 23; shiftLoop >= 0; shiftLoop--)
			{
				Application.DoEvents();
				longDaliAddress &= (UInt32)~(1 << shiftLoop);
				compareAddress = new Dali_SEARCH_ADDRESS_H();
				// The three bytes are sent high, middle, low; 0x12AB05 is sent as 0x12, 0xAB and
				// 0x05.
				compareAddress.Opcode = (byte)((longDaliAddress >> 16) & 0xFF);
				compareAddress.Write(_dali);
				compareAddress = new Dali_SEARCH_ADDRESS_M();
				compareAddress.Opcode = (byte)((longDaliAddress >> 8) & 0xFF);
				compareAddress.Write(_dali);
				compareAddress = new Dali_SEARCH_ADDRESS_L();
				compareAddress.Opcode = (byte)(longDaliAddress & 0xFF);
				compareAddress.Write(_dali);
				result = new Dali_COMPARE().Read(_dali, 0);
				if (result == DaliResults.Fail)
				{
					return (false);
				}
				if (result == DaliResults.NoDataAvail)
				{
					longDaliAddress |= (UInt32)(1 << shiftLoop);
				}
			}

			// Sends the final value once more. Only an OK reply of 0xFF counts as a device found;
			// anything else ends the outer loop.
			compareAddress = new Dali_SEARCH_ADDRESS_H();
			compareAddress.Opcode = (byte)((longDaliAddress >> 16) & 0xFF);
			compareAddress.Write(_dali);
			compareAddress = new Dali_SEARCH_ADDRESS_M();
			compareAddress.Opcode = (byte)((longDaliAddress >> 8) & 0xFF);
			compareAddress.Write(_dali);
			compareAddress = new Dali_SEARCH_ADDRESS_L();
			compareAddress.Opcode = (byte)(longDaliAddress & 0xFF);
			compareAddress.Write(_dali);
			compare = new Dali_COMPARE();
			result = compare.Read(_dali, 0);
			if (result != DaliResults.OK || compare.Value != 0xFF)
			{
				found = false;
			}
			else
			{
				// When the same value is found twice in a row, the search ends without programming
				// it again.
				if (longDaliAddress == lastAddress)
				{
					done = true;
				}
				else
				{
					lastAddress = longDaliAddress;
				}
				if (!done)
				{
					// With firstAddress 0 and two devices already recorded, the new device gets 2,
					// sent as opcode 5.
					byte newAddress = ToShortAddress((byte)(firstAddress + actuatorList.Count));
					DaliUtils.SetOpcode(new Dali_PROGRAM_SHORT_ADDRESS(), newAddress).Write(_dali);
					compare = new Dali_QUERY_SHORT_ADDRESS();
					// A reply other than OK records nothing, but the device is still withdrawn and
					// the search goes on.
					result = DaliUtils.SetOpcode(compare, 0x00).Read(_dali, 0);
					if (result == DaliResults.OK)
					{
						// A reply whose bits 0x7E differ from the programmed address ends the search.
						// Otherwise the device is recorded and a progress event is raised.
						if ((compare.Value & 0x7E) != (newAddress & 0x7E))
						{
							done = true;
						}
						else
						{
							actuatorList.Add((DaliAddress)newAddress);
							anyFound = true;
							var progressArgs = new CommissioningEventArgs();
							progressArgs.LastDaliAddressFound = (DaliAddress)newAddress;
							progressArgs.NumberOfFoundDevices = actuatorList.Count;
							OnCommissioningLoop(null, progressArgs);
						}
					}
					if (!done)
					{
						// Takes the device out of the search, and the break restarts the 24-bit
						// search from 0x00FFFFFF for the next device.
						new Dali_WITHDRAW().Write(_dali);
						break;
					}
				}
			}
		}
		new Dali_TERMINATE().Write(_dali);
		DaliObjectBase.DefaultAddress = originalDefaultAddress;

		// Each recorded device is asked for its random address bytes H, M and L in turn. Any reply
		// that is neither OK nor Fail marks it, and a Fail returns false straight away. Recorded
		// addresses come from ToShortAddress, so their low bit, used as the INITIALISE opcode, is
		// 1.
		if (extraSafe)
		{
			var newlyFoundDevices = new List<DaliAddress>();
			foreach (var shortAddress in actuatorList)
			{
				DaliUtils.SetOpcode(new Dali_INITIALISE(), (byte) ((byte) shortAddress & 0x01)).Write(_dali);
				new Dali_RANDOMISE().Write(_dali);

				result = DaliUtils.SetAddress(new Dali_QUERY_RANDOM_ADDRESS_H(), (byte) shortAddress).Read(_dali, 0);
				if (result == DaliResults.Fail)
				{
					return (false);
				}
				bool invalid = result != DaliResults.OK;
				if (!invalid)
				{
					result = DaliUtils.SetAddress(new Dali_QUERY_RANDOM_ADDRESS_M(), (byte) shortAddress).Read(_dali, 0);
					if (result == DaliResults.Fail)
					{
						return (false);
					}
					invalid = result != DaliResults.OK;
				}
				if (!invalid)
				{
					result = DaliUtils.SetAddress(new Dali_QUERY_RANDOM_ADDRESS_L(), (byte) shortAddress).Read(_dali, 0);
					if (result == DaliResults.Fail)
					{
						return (false);
					}
					invalid = result != DaliResults.OK;
				}
				if (invalid)
				{
					newlyFoundDevices.Add(shortAddress);
				}
				new Dali_TERMINATE().Write(_dali);
			}

			// Each marked device gets DTR 0xFF stored as its short address and is removed from the
			// list before the search runs again.
			if (newlyFoundDevices.Count > 0)
			{
				foreach (var shortAddress in newlyFoundDevices)
				{
					DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), 0xFF).Write(_dali);
					DaliUtils.SetAddress(new Dali_STORE_DTR_AS_SHORT_ADDRESS(), (byte) shortAddress).Write(_dali);
					actuatorList.Remove(shortAddress);
				}

				// If every device was marked, anyFound turns false and only the second search can
				// set it back. With 4 found and 1 marked, 3 remain and the second search starts
				// numbering at 3 + 1 = 4.
				if (actuatorList.Count == 0)
				{
					anyFound = false;
				}

				// The search runs once more without the check pass, so recursion stops after one
				// level. It numbers after the addresses this pass gave out.
				if (DaliSearchForActuators(false, out var additionalShortAddress, actuatorList.Count + newlyFoundDevices.Count))
				{
					actuatorList.AddRange(additionalShortAddress);
					anyFound = true;
				}
			}
		}

		// The out array is only filled here; an early return keeps the empty array set at the
		// start.
		shortAddressList = actuatorList.ToArray();
		return (anyFound);
	}

	private void OnLoggingEvent(LoggingEventArgs e)
	{
		// The event is copied to a local first, so the null check and the call use the same
		// handler list.
		var loggingEvent = LoggingEvent;
		if (loggingEvent != null) loggingEvent(this, e);
	}

	void OnSniffingDataEvent(SniffingEventArgs e)
	{
		EventHandler<SniffingEventArgs> sniffingEvent = SniffingDataEvent;
		if (sniffingEvent != null) sniffingEvent(this, e);
	}

	/// <summary>
	/// Forwards the found-device count from DaliFunctional and from the search as a "Progress"
	/// CommissioningEvent.
	/// </summary>
	void OnCommissioningLoop(object sender, CommissioningEventArgs e)
	{
		OnCommissioningLoop(e.NumberOfFoundDevices);
	}

	void OnCommissioningLoop(int numberOfDevices)
	{
		var commissioningEvent = CommissioningEvent;
		commissioningEvent?.Invoke(this, new CommLayerInterface.DiscoverStatusEventArgs("Progress", numberOfDevices));
	}

	/// <summary>
	/// Stamps the message with the local time and joins the parts as "severity - origin - msg",
	/// using the severity's text form.
	/// </summary>
	void LogMsg(Severity severity, string origin, string msg)
	{
		var logEventArgs = new LoggingEventArgs();
		logEventArgs.TimeStamp = DateTime.Now;
		logEventArgs.Message = string.Concat(new object[]
		{
			severity,
			" - ",
			origin,
			" - ",
			msg
		});
		OnLoggingEvent(logEventArgs);
	}
}
