/*
 * Builds memory-bank addresses, defines readers that fetch a bank's version and announce it
 * through an event, and lists the capability keys in use. AddressHelper.ComposeAddress packs a
 * bank and a sub-bank into one 16-bit address, and each MemoryBankAddresses getter uses it to
 * create a CapabilityKey, then narrows its protocol or device-type flags. GetCapabilitiesForMode
 * picks which of those keys apply to a mode. Readers derived from ReaderBase call RaiseVersionRead
 * once their version is known; DefaultReader does so immediately without communicating.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using CapabilitiesModule;

using CommLayer;

using NetworkLayout;

internal static class AddressHelper
{
	internal static int DefaultAccessCode
	{
		get { return ConstantTable.Get(2); }
	}

	internal static int ExtendedAccessCode
	{
		get { return ConstantTable.Get(14); }
	}

	internal static int BaseAccessCode
	{
		get { return ConstantTable.Get(5); }
	}

	/// <summary>
	/// Shifts the bank left by ConstantTable.Get(6) bits and adds the sub-bank, so a bank b and
	/// sub-bank c with shift s give b·2^s + c. The cast keeps only the low 16 bits, so larger
	/// results wrap, and a sub-bank wider than the shift spills into the bank bits.
	/// </summary>
	internal static ushort ComposeAddress(int memoryBank, int subMemoryBank)
	{
		return (ushort)((memoryBank << ConstantTable.Get(6)) + subMemoryBank);
	}
}

/// <summary>
/// Subclasses supply a bank address and version, read the version through ReadVersion, and signal
/// completion with RaiseVersionRead.
/// </summary>
internal abstract class ReaderBase
{
	/// <summary>
	/// Backing delegate for VersionReadEvent; it is null until the first handler subscribes.
	/// </summary>
	private EventHandler<EventArgs> VersionRead;

	internal abstract ushort Address { get; }

	internal abstract MemoryBankVersion Version { get; }

	internal abstract void ReadVersion(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken);

	internal event EventHandler<EventArgs> VersionReadEvent
	{
		add
		{
			EventHandler<EventArgs> combinedHandler;
			EventHandler<EventArgs> eventHandler = VersionRead;

			// Lock-free subscribe loop: it builds the combined delegate from the value it last saw
			// and stores it only if no other thread has changed the field meanwhile; otherwise it
			// retries with the newer value.
			do
			{
				combinedHandler = eventHandler;
				EventHandler<EventArgs> handlerToAdd = (EventHandler<EventArgs>)System.Delegate.Combine(combinedHandler, value);
				// CompareExchange returns the field's prior value, so equality with
				// combinedHandler means this write won.
				eventHandler = System.Threading.Interlocked.CompareExchange(ref VersionRead, handlerToAdd, combinedHandler);

				if (eventHandler == combinedHandler)
				{
					break;
				}
			}
			while (true);
		}

		remove
		{
			EventHandler<EventArgs> combinedHandler;
			EventHandler<EventArgs> eventHandler = VersionRead;

			do
			{
				combinedHandler = eventHandler;
				// Removing a handler that was never added leaves the delegate unchanged, and
				// removing the last one sets it to null.
				EventHandler<EventArgs> handlerToRemove = (EventHandler<EventArgs>)System.Delegate.Remove(combinedHandler, value);
				eventHandler = System.Threading.Interlocked.CompareExchange(ref VersionRead, handlerToRemove, combinedHandler);

				if (eventHandler == combinedHandler)
				{
					break;
				}
			}
			while (true);
		}
	}

	protected void RaiseVersionRead()
	{
		// Copying to a local first keeps a concurrent unsubscribe from nulling the field between
		// the check and the call.
		EventHandler<EventArgs> handler = VersionRead;

		if (handler != null)
		{
			// Handlers run synchronously on the raising thread, with the reader as sender and
			// empty arguments.
			handler(this, new EventArgs());
		}
	}
}

/// <summary>
/// A reader for a bank that needs no reading: ReadVersion ignores the node, the communication
/// manager and the token, and raises the event before it returns.
/// </summary>
internal class DefaultReader : ReaderBase
{
	internal override ushort Address
	{
		get
		{
			// The same table entry as AddressHelper.DefaultAccessCode.
			return (ushort)ConstantTable.Get(2);
		}
	}

	internal override MemoryBankVersion Version
	{
		get
		{
			return new MemoryBankVersion(ConstantTable.Get(2), ConstantTable.Get(2));
		}
	}

	internal override void ReadVersion(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
	{
		RaiseVersionRead();
	}
}

/// <summary>
/// Every getter creates a new CapabilityKey on each call, so two reads of the same property are
/// different dictionary keys even though their contents are equal. Keys in one bank share the first
/// ComposeAddress argument and differ in the sub-bank; flags not set in an initializer keep the
/// constructor default.
/// </summary>
internal static class MemoryBankAddresses
{
	internal static CapabilityKey StandardCapability
	{
		get
		{
			// StandardCapability, ExtendedCapability, ConfigCapability, ProtocolCapability and
			// FirmwareCapability all sit on bank Get(19) and differ only in sub-bank.
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(19), ConstantTable.Get(5)))
			{
				Protocol = (ProtocolSupport)ConstantTable.Get(47)
			};
		}
	}

	internal static CapabilityKey ExtendedCapability
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(19), ConstantTable.Get(56)))
			{
				Protocol = (ProtocolSupport)ConstantTable.Get(4)
			};
		}
	}

	internal static CapabilityKey ConfigCapability
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(19), ConstantTable.Get(64)))
			{
				Protocol = (ProtocolSupport)ConstantTable.Get(47)
			};
		}
	}

	internal static CapabilityKey ProtocolCapability
	{
		get
		{
			// The flags are assigned after construction instead of in an initializer; the
			// resulting key is the same either way.
			CapabilityKey capability = new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(19), ConstantTable.Get(20)));
			capability.Protocol = (ProtocolSupport)ConstantTable.Get(4);
			capability.DeviceType = (LuminaireKind)ConstantTable.Get(6);
			return capability;
		}
	}

	/// <summary>
	/// This key is not in the GetCapabilitiesForMode list; GetBanksFor adds it to CapabilityMap
	/// directly.
	/// </summary>
	internal static CapabilityKey FirmwareCapability
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(19), ConstantTable.Get(62)))
			{
				Protocol = (ProtocolSupport)ConstantTable.Get(4)
			};
		}
	}

	internal static CapabilityKey

		ModeCapability
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(130), ConstantTable.Get(5)))
			{
				Protocol = (ProtocolSupport)ConstantTable.Get(47)
			};
		}
	}

	internal static CapabilityKey ModeProtocolCapability
	{
		get
		{
			CapabilityKey capability = new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(131), ConstantTable.Get(5)));
			capability.Protocol = (ProtocolSupport)ConstantTable.Get(4);
			capability.DeviceType = (LuminaireKind)ConstantTable.Get(10);
			return capability;
		}
	}

	internal static CapabilityKey DeviceModeA
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(132), ConstantTable.Get(5)))
			{
				// Only DeviceType is narrowed here, so Protocol stays at the constructor default
				// and any protocol flag that shares a bit with it still matches.
				DeviceType = (LuminaireKind)ConstantTable.Get(43)
			};
		}
	}

	internal static CapabilityKey DeviceModeB
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(132), ConstantTable.Get(56)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(5)
			};
		}
	}

	internal static CapabilityKey BusDevice
	{
		get
		{
			// The device keys from here on use sub-bank Get(2) and differ only in bank.
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(99), ConstantTable.Get(2)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(6)
			};
		}
	}

	internal static CapabilityKey

		NodeDevice
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(79), ConstantTable.Get(2)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(6)
			};
		}
	}

	internal static CapabilityKey ChannelDevice
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(133), ConstantTable.Get(2)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(47)
			};
		}
	}

	internal static CapabilityKey PortDevice
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(134), ConstantTable.Get(2)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(6)
			};
		}
	}

	internal static CapabilityKey

		GatewayDevice
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(135), ConstantTable.Get(2)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(6)
			};
		}
	}

	internal static CapabilityKey SensorA
	{
		get
		{
			// SensorA and SensorB share bank Get(136) with different sub-banks; the actuator,
			// controller and meter pairs follow the same pattern.
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(136), ConstantTable.Get(5)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(47)
			};
		}
	}

	internal static CapabilityKey SensorB
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(136), ConstantTable.Get(0)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(47)
			};
		}
	}

	internal static CapabilityKey SensorC
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(137), ConstantTable.Get(5)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(47)
			};
		}
	}

	internal static CapabilityKey ActuatorA
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(138), ConstantTable.Get(5)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(6)
			};
		}
	}

	internal static CapabilityKey ActuatorB
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(139), ConstantTable.Get(5)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(47)
			};
		}
	}

	internal static CapabilityKey ActuatorC
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(139), ConstantTable.Get(0)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(47)
			};
		}
	}

	internal static CapabilityKey ControllerA
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(140), ConstantTable.Get(5)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(47)
			};
		}
	}

	internal static CapabilityKey ControllerB
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(140), ConstantTable.Get(0)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(47)
			};
		}
	}

	internal static CapabilityKey MeterA
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(141), ConstantTable.Get(5)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(47)
			};
		}
	}

	internal static CapabilityKey

		MeterB
	{
		get
		{
			return new CapabilityKey(AddressHelper.ComposeAddress(ConstantTable.Get(141), ConstantTable.Get(14)))
			{
				DeviceType = (LuminaireKind)ConstantTable.Get(47)
			};
		}
	}

	/// <summary>
	/// The mode that equals ConstantTable.Get(5) gets only ModeCapability; every other mode gets
	/// the full list of 22 keys, all newly built on each call.
	/// </summary>
	internal static List<CapabilityKey> GetCapabilitiesForMode(CapabilitiesMode mode)
	{
		if ((int)mode == ConstantTable.Get(5))
		{
			return new List<CapabilityKey>()
			{
				MemoryBankAddresses.ModeCapability
			};
		}
		else
		{
			return new List<CapabilityKey>()
			{
				MemoryBankAddresses.StandardCapability,
				MemoryBankAddresses.ExtendedCapability,
				MemoryBankAddresses.ConfigCapability,
				MemoryBankAddresses.ProtocolCapability,
				MemoryBankAddresses.ModeCapability,
				MemoryBankAddresses.ModeProtocolCapability,
				MemoryBankAddresses.DeviceModeA,
				MemoryBankAddresses.DeviceModeB,
				MemoryBankAddresses.BusDevice,
				MemoryBankAddresses.NodeDevice,
				MemoryBankAddresses.ChannelDevice,
				MemoryBankAddresses.PortDevice,
				MemoryBankAddresses.SensorA,
				MemoryBankAddresses.SensorB,
				MemoryBankAddresses.SensorC,
				MemoryBankAddresses.ActuatorA,
				MemoryBankAddresses.ActuatorB,
				MemoryBankAddresses.ActuatorC,
				MemoryBankAddresses.ControllerA,
				MemoryBankAddresses.ControllerB,
				MemoryBankAddresses.MeterA,
				MemoryBankAddresses.MeterB
			};
		}
	}
}
