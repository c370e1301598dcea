/*
 * Handles the same bank, regions and unlock, write, lock sequences as PrimaryDimmerDriver, but
 * uses the opposite byte order. Two-byte values are written big-endian, and ParseDimMessage swaps
 * which data index is shifted. Replies are stored by address in ParseDimMessage, which passes the
 * three dimming values on only when the last region arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;


// ReSharper disable PossibleNullReferenceException
internal class SecondaryDimmerDriver : MemoryBankDriver
{
	internal SecondaryDimmerDriver(ICommunicationManager commManager) : base(commManager)
	{
	}


	/// <summary>
	/// Lists the single bank that every read and write in this class addresses.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)MemoryMap.tb(30) };
	}

	protected override void ReadDimmingBank(NetworkNode node)
	{
		// Requests three regions of equal length from the same bank. ParseDimMessage tells the
		// replies apart only by their address.
		ReadMemoryBank((ushort)MemoryMap.tb(30), (byte)MemoryMap.tb(7), (byte)MemoryMap.tb(3), gi, node);
		ReadMemoryBank((ushort)MemoryMap.tb(30), (byte)MemoryMap.tb(31), (byte)MemoryMap.tb(3), gi, node);
		ReadMemoryBank((ushort)MemoryMap.tb(30), (byte)MemoryMap.tb(21), (byte)MemoryMap.tb(3), gi, node);
	}

	protected override void ReadSwitchBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)MemoryMap.tb(30), (byte)MemoryMap.tb(6), (byte)MemoryMap.tb(0), HandleSwitchMessage, node);
	}

	/// <summary>
	/// Convert.ToUInt16 throws OverflowException for any value outside 0..65535. The bytes are
	/// reversed on little-endian hosts, so they go out big-endian: 300 (0x012C) becomes {0x01,
	/// 0x2C}.
	/// </summary>
	protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, int switchOff, NetworkNode node)
	{
		var dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
		var dimEndBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
		var switchOffBytes = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

		if (BitConverter.IsLittleEndian)
		{
			Array.Reverse(dimStartBytes);
			Array.Reverse(dimEndBytes);
			Array.Reverse(switchOffBytes);
		}

		// Sequence Start
		UnlockMemoryBank((ushort)MemoryMap.tb(30), node);
		// All writes sit between the unlock and lock of the same bank, so any further write
		// belongs inside this pair.
		WriteMemoryBank((ushort)MemoryMap.tb(30), (byte)MemoryMap.tb(7), dimStartBytes, node);
		WriteMemoryBank((ushort)MemoryMap.tb(30), (byte)MemoryMap.tb(31), dimEndBytes, node);
		WriteMemoryBank((ushort)MemoryMap.tb(30), (byte)MemoryMap.tb(21), switchOffBytes, node);
		LockMemoryBank((ushort)MemoryMap.tb(30), node);
		// Sequence Done!
	}

	/// <summary>
	/// Runs the same sequence as the three-value overload but leaves the switch-off region
	/// unwritten.
	/// </summary>
	protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, NetworkNode node)
	{
		var dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
		var dimEndBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));


		if (BitConverter.IsLittleEndian)
		{
			Array.Reverse(dimStartBytes);
			Array.Reverse(dimEndBytes);
		}

		// Sequence Start
		UnlockMemoryBank((ushort)MemoryMap.tb(30), node);
		WriteMemoryBank((ushort)MemoryMap.tb(30), (byte)MemoryMap.tb(7), dimStartBytes, node);
		WriteMemoryBank((ushort)MemoryMap.tb(30), (byte)MemoryMap.tb(31), dimEndBytes, node);
		LockMemoryBank((ushort)MemoryMap.tb(30), node);
		// Sequence Done!
	}

	/// <summary>
	/// Convert.ToByte throws OverflowException outside 0..255. The level fills one slot of an
	/// otherwise zeroed buffer, written to the region ReadSwitchBank reads.
	/// </summary>
	protected override void WriteDimLevel(int dimLevel, NetworkNode node)
	{
		var bytes = Convert.ToByte(dimLevel);
		var data = new byte[MemoryMap.tb(0)];
		data[MemoryMap.tb(2)] = bytes;
		// Sequence Start
		UnlockMemoryBank((ushort)MemoryMap.tb(30), node);
		WriteMemoryBank((ushort)MemoryMap.tb(30), (byte)MemoryMap.tb(6), data, node);
		LockMemoryBank((ushort)MemoryMap.tb(30), node);
		// Sequence Done!
	}

	/// <summary>
	/// Uses the same shift-and-add rebuild as PrimaryDimmerDriver but with the two data indices
	/// swapped, matching the big-endian writes. Replies with any other address are ignored.
	/// </summary>
	protected override void ParseDimMessage(CommunicationMessage message)
	{
		var x = message.Addr;
		if (x == MemoryMap.tb(7)) _dimStart = (message.Data[MemoryMap.tb(2)] << MemoryMap.tb(31)) + message.Data[MemoryMap.tb(0)];
		else if (x == MemoryMap.tb(31)) _dimStop = (message.Data[MemoryMap.tb(2)] << MemoryMap.tb(31)) + message.Data[MemoryMap.tb(0)];
		else if (x == MemoryMap.tb(21))
		{
			// Only this third reply passes values on, together with whatever the first two replies
			// last stored.
			_switchOff = (message.Data[MemoryMap.tb(2)] << MemoryMap.tb(31)) + message.Data[MemoryMap.tb(0)];
			gi(_dimStart, _dimStop, _switchOff);
		}
	}

	protected override void HandleSwitchMessage(CommunicationMessage message)
	{
		// Passes the single byte at this index on as an int in 0..255.
		gi((int)message.Data[MemoryMap.tb(2)]);
	}
}
