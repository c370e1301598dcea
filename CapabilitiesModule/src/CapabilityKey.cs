/*
 * Identifies a capability memory bank by its 16-bit address plus protocol and device-type bit
 * flags that say which nodes it applies to.
 */
using System.Collections.Generic;

internal class CapabilityKey
{
	private ushort _id;

	private ProtocolSupport _protocol;

	private LuminaireKind _deviceType;

	internal CapabilityKey(ushort id)
	{
		Address = id;
		// Both flags start from the same table entry, ConstantTable.Get(47); the
		// MemoryBankAddresses initializers override one or both.
		Protocol = (ProtocolSupport)ConstantTable.Get(47);
		DeviceType = (LuminaireKind)ConstantTable.Get(47);
	}

	internal ushort Address
	{
		get
		{
			return _id;
		}

		private set
		{
			_id = value;
		}
	}

	internal ProtocolSupport Protocol
	{
		get
		{
			return _protocol;
		}

		set
		{
			this._protocol = value;
		}
	}

	internal LuminaireKind DeviceType
	{
		get
		{
			return _deviceType;
		}

		set
		{
			this._deviceType = value;
		}
	}

	/// <summary>
	/// True as soon as any listed type shares at least one bit with this key's DeviceType; an empty
	/// list gives false.
	/// </summary>
	internal bool MatchesDeviceTypes(List<LuminaireKind> memoryBankDeviceTypes)
	{
		foreach (var memoryBankDeviceType in memoryBankDeviceTypes)
		{
			if ((this.DeviceType & memoryBankDeviceType) != 0)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Same shared-bit test as MatchesDeviceTypes, applied to a single protocol flag.
	/// </summary>
	internal bool MatchesProtocol(ProtocolSupport protocol)
	{
		return (this.Protocol & protocol) != 0;
	}
}
