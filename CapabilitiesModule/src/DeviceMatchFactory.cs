/*
 * Turns network-layout device and protocol types into the bit flags that CapabilityKey matches
 * against; unlisted values fall back to the Get(47) entry, the default a new key starts with.
 */
using NetworkLayout;

internal static class DeviceMatchFactory
{
	internal static LuminaireKind ToDeviceFlag(this DeviceType type)
	{
		// Cases are offsets from ConstantTable.Get(5), not raw enum values.
		switch ((int)type - ConstantTable.Get(5))
		{
			case 2:
				return (LuminaireKind)ConstantTable.Get(5);
			case 0:
				return (LuminaireKind)ConstantTable.Get(10);
			case 1:
				return (LuminaireKind)ConstantTable.Get(0);
			case 3:
			// Three different device types share the Get(6) flag.
			case 9:
			case 10:
				return (LuminaireKind)ConstantTable.Get(6);
			default:
				return (LuminaireKind)ConstantTable.Get(47);
		}
	}

	internal static ProtocolSupport ToProtocolFlag(this ProtocolType type)
	{
		switch ((int)type - ConstantTable.Get(5))
		{
			case 0:
				return (ProtocolSupport)ConstantTable.Get(5);
			case 3:
				return (ProtocolSupport)ConstantTable.Get(0);
			case 6:
				return (ProtocolSupport)ConstantTable.Get(6);
			case 2:
			// Two protocol types share the Get(10) flag.
			case 5:
				return (ProtocolSupport)ConstantTable.Get(10);
			default:
				return (ProtocolSupport)ConstantTable.Get(47);
		}
	}
}
