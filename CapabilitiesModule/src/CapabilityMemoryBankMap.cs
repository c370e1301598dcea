/*
 * Builds the feature lists found on each capability memory bank, then answers for each network
 * node which of those banks apply to it. The constructor asks BankEntryFactory once per key and
 * version; GetBanksFor matches the keys against the node's protocol and device-type flags, can
 * trim each bank to a requested feature set, and returns the result in a CapabilityRegistry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NetworkLayout;

internal class CapabilityMemoryBankMap
{
	/// <summary>
	/// Keys are CapabilityKey instances, and CapabilityKey does not override Equals, so entries are
	/// found by reference; a freshly built key from MemoryBankAddresses never matches an existing
	/// entry.
	/// </summary>
	private readonly Dictionary<CapabilityKey, List<Capability>> _memoryBanksWithCapabilityBytes = new Dictionary<CapabilityKey, List<Capability>>();

	internal CapabilityMemoryBankMap(Dictionary<CapabilityKey, int> capabilityMemoryBankVersions)
	{
		foreach (var capabilityMemoryBankVersion in capabilityMemoryBankVersions)
		{
			// A null result drops the key from the map; passing the same key instance twice makes
			// Add throw.
			var capabilitiesOnMemoryBanks = BankEntryFactory.CreateEntries(capabilityMemoryBankVersion.Key, capabilityMemoryBankVersion.Value);

			if (capabilitiesOnMemoryBanks != null)
			{
				_memoryBanksWithCapabilityBytes.Add(capabilityMemoryBankVersion.Key, capabilitiesOnMemoryBanks);
			}
		}
	}

	internal CapabilityRegistry GetBanksFor(NetworkNode node, List<FeatureId2> capabilitiesToFilter = null)
	{
		// A node that is not a DeviceNode is matched with this single default flag.
		var deviceTypes = new List<LuminaireKind>() { (LuminaireKind)ConstantTable.Get(47) };
		var protocol = node.Type.ToProtocolFlag();
		var deviceNode = node as DeviceNode;

		if (deviceNode != null)
		{
			// A device node's own types replace the default; if it has none, the list is empty and
			// no key matches.
			deviceTypes.Clear();
			foreach (var deviceType in deviceNode.DeviceType)
			{
				deviceTypes.Add(deviceType.ToDeviceFlag());
			}
		}

		var capabilityOnMemoryBanks = new CapabilityRegistry();
		var selectedMemoryBanks = _memoryBanksWithCapabilityBytes.Where(
			x => x.Key.MatchesDeviceTypes(deviceTypes) &&
				 x.Key.MatchesProtocol(protocol))
												 .ToDictionary(
													 x => x.Key,
													 x => x.Value);

		if (capabilitiesToFilter != null)
		{
			var selectedTemporaryMemoryBanks = new Dictionary<CapabilityKey, List<Capability>>();
			foreach (var selectedMemoryBank in selectedMemoryBanks)
			{
				var anyCapabilityMatched = false;
				var temporaryCapabilityList = new List<Capability>();
				foreach (var memoryBank in selectedMemoryBank.Value)
				{
					var memoryBankMatched = false;
					var newCapabilityMemoryBankList = new List<FeatureId2>();
					foreach (var capabilityOnMemoryBank in memoryBank.Capabilities)
					{
						// Non-requested features are replaced by the ConstantTable.Get(2)
						// placeholder rather than removed, so each trimmed list keeps the bank's
						// length and order.
						if (capabilitiesToFilter.Contains(capabilityOnMemoryBank))
						{
							newCapabilityMemoryBankList.Add(capabilityOnMemoryBank);
							anyCapabilityMatched = true;
							memoryBankMatched = true;
						}
						else
						{
							newCapabilityMemoryBankList.Add((FeatureId2)ConstantTable.Get(2));
						}
					}

					// Banks that contain none of the requested features are left out, and a key
					// whose banks all fail to match is dropped entirely.
					if (memoryBankMatched)
					{
						var temporaryMemoryBank = new Capability(memoryBank.Address)
						{ Capabilities = newCapabilityMemoryBankList };
						temporaryCapabilityList.Add(temporaryMemoryBank);
					}
				}

				if (anyCapabilityMatched)
				{
					selectedTemporaryMemoryBanks.Add(selectedMemoryBank.Key, temporaryCapabilityList);
				}
			}

			capabilityOnMemoryBanks.DependencyMap = selectedTemporaryMemoryBanks;
			// The filtered path returns here, so CapabilityMap is never set when a filter is
			// given.
			return capabilityOnMemoryBanks;
		}
		else
		{
			capabilityOnMemoryBanks.DependencyMap = selectedMemoryBanks;
		}

		foreach (var deviceType in deviceTypes)
		{
			// Qualifies when the protocol has the Get(0) bit, or has the Get(5) bit while this
			// device type has the Get(6) bit; each match writes the same one-entry map holding the
			// firmware key.
			if ((((int)protocol & ConstantTable.Get(0)) != 0) || ((((int)protocol & ConstantTable.Get(5)) != 0) && (((int)deviceType & ConstantTable.Get(6)) != 0)))
			{
				var capabilityMemoryBanks = new Dictionary<CapabilityKey, FeatureId2>()
				{
					[MemoryBankAddresses.FirmwareCapability] = (FeatureId2)ConstantTable.Get(41)
				};

				capabilityOnMemoryBanks.CapabilityMap = capabilityMemoryBanks;
			}
		}

		return capabilityOnMemoryBanks;
	}
}
