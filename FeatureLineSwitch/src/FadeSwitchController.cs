/*
 * Sets up a line switch's fade and level settings by writing fields straight into one memory bank
 * of a NetworkNode, and reads them back through callbacks. Each write method unlocks the bank,
 * writes its fields at fixed addresses and then locks it again, so the unlock must come first and
 * the lock last. Reads return at once: the reply later reaches OnStateRead or
 * OnLevelMessageReceived, which turn a reply byte into a table row through AddFeatureRow or
 * AddLevelRow.
 */
using Utility;
using CommLayerInterface;
using System;
using NetworkLayout;

internal class FadeSwitchController : FadeSwitchLayer
{
	/// <summary>
	/// Initializes a new instance of the FadeSwitchController class.
	/// </summary>
	internal FadeSwitchController(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}

	protected override void WriteLevelSettings(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
	{
		// unlock memory bank for writing
		UnlockMemoryBank((UInt16)IntConstants.oi(9), node);

		// Both levels are cast to UInt16 and sent as big-endian byte arrays, so with C#'s default
		// unchecked casts a value above 65535 loses its high bits.
		WriteMemoryBank((UInt16)IntConstants.oi(9), (byte)IntConstants.oi(1), Conversion.ToBigEndianByteArray((UInt16)activeLevel), node);
		WriteMemoryBank((UInt16)IntConstants.oi(9), (byte)IntConstants.oi(8), Conversion.ToBigEndianByteArray((UInt16)inactiveLevel), node);
		byte[] polarityData = new byte[IntConstants.oi(0)];
		// Polarity is cast to a byte, so only its low eight bits reach the device.
		polarityData[IntConstants.oi(2)] = (byte)polarity;
		WriteMemoryBank((UInt16)IntConstants.oi(9), (byte)IntConstants.oi(7), polarityData, node);
		LockMemoryBank((UInt16)IntConstants.oi(9), node);
	}

	/// <summary>
	/// Replaces the base class's single packed command write: here the three fade fields go to
	/// three separate bank addresses, the same ones ReadFadeValues in FadeSwitchLayer reads back.
	/// </summary>
	protected override void WriteFadeEntry(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
	{
		// Unlock memory bank for writing
		UnlockMemoryBank((UInt16)IntConstants.oi(9), node);

		byte[] fadeOnData = new byte[IntConstants.oi(0)];
		fadeOnData[IntConstants.oi(2)] = (byte)fadeOnTime;
		WriteMemoryBank((UInt16)IntConstants.oi(9), (byte)IntConstants.oi(22), fadeOnData, node);
		// The delay is the only field here sent as a two-byte big-endian array;
		// ReadFadeValuesCallback joins two reply bytes back into one number.
		WriteMemoryBank((UInt16)IntConstants.oi(9), (byte)IntConstants.oi(23), Conversion.ToBigEndianByteArray((UInt16)switchOffDelayTime), node);
		byte[] fadeOffData = new byte[IntConstants.oi(0)];
		fadeOffData[IntConstants.oi(2)] = (byte)fadeOffTime;
		WriteMemoryBank((UInt16)IntConstants.oi(9), (byte)IntConstants.oi(24), fadeOffData, node);
		LockMemoryBank((UInt16)IntConstants.oi(9), node);
	}

	protected override void WriteEnabledState(bool enabled, NetworkNode node)
	{
		// unlock memory bank for writing
		UnlockMemoryBank((UInt16)IntConstants.oi(9), node);

		byte[] enabledData = new byte[IntConstants.oi(0)];
		enabledData[IntConstants.oi(2)] = Conversion.ToByte(enabled);
		WriteMemoryBank((UInt16)IntConstants.oi(9), (byte)IntConstants.oi(25), enabledData, node);
		LockMemoryBank((UInt16)IntConstants.oi(9), node);
	}

	protected override void ReadEnabledState(NetworkNode node)
	{
		ReadMemoryBank((UInt16)IntConstants.oi(9), (byte)IntConstants.oi(25), (byte)IntConstants.oi(0), OnStateRead, node);
	}

	protected override void ReadLevelSettings(NetworkNode node)
	{
		ReadMemoryBank((UInt16)IntConstants.oi(26), (byte)IntConstants.oi(1), (byte)IntConstants.oi(0), OnLevelMessageReceived, node);
	}

	/// <summary>
	/// Handle data read from device.
	/// </summary>
	/// <param name="message">Data and address message response from device.</param>
	protected void OnLevelMessageReceived(CommunicationMessage message)
	{
		AddLevelRow(message.Data[IntConstants.oi(2)]);
	}

	/// <summary>
	/// Handle data read from device.
	/// </summary>
	/// <param name="message">Data and address message response from device.</param>
	protected override void OnStateRead(CommunicationMessage message)
	{
		// Convert.ToBoolean treats any nonzero byte as true, so a reply byte of 0 gives false and
		// 1 or 2 both give true.
		AddFeatureRow(Convert.ToBoolean(message.Data[IntConstants.oi(2)]));
	}
}
