using System;
using System.Collections.Generic;
using System.Linq;

static class EnergyCounterConverter
{
	#region Constants
	private const int BYTE_LENGTH = 8;
	#endregion

	#region ScaleFactor Conversion
	/// <summary>
	/// Accepts factors from -2 to 10, and the multiplier repeats every three steps: 4 gives 10, 6
	/// gives 1000. Any other factor throws NotSupportedException.
	/// </summary>
	public static float GetMultiplier(SByte factor)
	{
		switch(factor)
		{
			case -2:
			case 1:
			case 4:
			case 7:
			case 10:
				return 10.0f;

			case -1:
			case 2:
			case 5:
			case 8:
				return 100.0f;

			case 0:
			case 3:
			case 6:
			case 9:
				return 1000.0f;

			default:
				throw new NotSupportedException(string.Format("scale factor {0} is not supported", factor));
		}

	}

	public static string GetUnitSymbol(SByte factor)
	{
		switch(factor)
		{
			case -2:
				return "MW/h";

			case -1:
			case 0:
			case 1:
				return "W/h";

			case 2:
			case 3:
			case 4:
				return String.Empty;

			case 5:
			case 6:
			case 7:
				return "W";

			case 8:
			case 9:
			case 10:
				return "MW";

			default:
				throw new NotSupportedException(string.Format("scale factor {0} is not supported", factor));
		}
	} 
	#endregion

	#region Extracting Information From Message
	/// <summary>
	/// address is absolute, so subtracting startAddress gives the index into message. For example,
	/// address 0x12 with startAddress 0x10 starts at index 2.
	/// </summary>
	public static byte[] ExtractBytes(byte[] message, int address, int length, byte startAddress)
	{
		return message.ToList().GetRange(address - startAddress, length).ToArray();
	}

	/// <summary>
	/// Reads up to 8 big-endian bytes, so {0x01, 0x02} gives 258. Empty input gives 0, and more
	/// than 8 bytes makes the filler size negative, which throws.
	/// </summary>
	public static ulong DecodeEnergyCounter(byte[] energyCounters)
	{
			List<byte> energyBytes;

			//zero fill the array
			byte[] fillerBytes = new byte[BYTE_LENGTH - energyCounters.Length];

			//we first add the bytes to the end of array
			energyBytes = energyCounters.ToList();

			//then zero fill the array
			energyBytes.InsertRange(0, fillerBytes);

			// After padding the bytes are big-endian, so they are reversed for BitConverter on
			// little-endian hosts.
			if (BitConverter.IsLittleEndian)
			{
				//if little endian
				//we reverse it
				energyBytes.Reverse();
			}

			//convert it extracted bytes back to an array
			energyCounters = energyBytes.ToArray();

			//convert it to uint64
			ulong value = BitConverter.ToUInt64(energyCounters, 0);

			return value;


	} 
	#endregion
}
