using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

/// <summary>
/// Retrieves all property request bytes for a device.
/// </summary>
class LayoutBuilder
{
    /// <summary>
    /// Filled once by the constructor and never changed afterwards. Unfiltered results share these
    /// same entry lists, so editing a returned list changes later results too.
    /// </summary>
    private readonly Dictionary<CapabilityKey, List<PropertyEntry>> _memoryBanksWithProperties =
        new Dictionary<CapabilityKey, List<PropertyEntry>>();

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="propertyMemoryBankVersions">Key Value Pair that uses Property Memory Bank as key and its valid version as its value.</param> 
    internal LayoutBuilder(Dictionary<CapabilityKey, int> propertyMemoryBankVersions)
    {
        // Add Property Memory banks to the dictionary
        foreach (var keyVal in propertyMemoryBankVersions)
        {
            // The source keys are unique, so Add cannot hit a duplicate. A bank for which the
            // factory returns null is left out and never matches any device.
            var memoryBank = BankEntryFactory.CreateAltEntries(keyVal.Key, keyVal.Value);

            if (memoryBank != null)
                _memoryBanksWithProperties.Add(keyVal.Key, memoryBank);
        }
    }

    /// <summary>
    /// Gets the properties that will be read for a given device type and its protocol.
    /// </summary>
    /// <param name="node">Device Node</param>
    /// <param name="propertiesToFilter">List of Properties to filter</param>
    /// <returns>All properties that need to be read based on the device type and its protocol.</returns>
    [SuppressMessage("ReSharper", "LoopCanBeConvertedToQuery", Justification = "Optimized for performance.")]
    internal MemoryLayout FilterMemoryBanks(NetworkLayout.NetworkNode node, List<ConfigParameter> propertiesToFilter = null)
    {
        // A node that is not a DeviceNode is matched as Battery only.
        var deviceTypes = new List<LuminaireKind> {LuminaireKind.Battery};
        var protocol = DeviceMatchFactory.ToProtocolFlag(node.Type);
        var deviceNode = node as NetworkLayout.DeviceNode;

        if (deviceNode != null)
        {
            // A device node replaces the Battery default with its own kinds. If it has no kinds,
            // the list stays empty.
            deviceTypes.Clear();
            foreach (var deviceType in deviceNode.DeviceType)
            {
                deviceTypes.Add(DeviceMatchFactory.ToDeviceFlag(deviceType));
            }
        }

        var capabilityRequestBytes = new MemoryLayout();

        // A bank is kept only when it matches both the device kinds and the protocol.
        var all =
            _memoryBanksWithProperties.Where(
                x => x.Key.MatchesDeviceTypes(deviceTypes) && x.Key.MatchesProtocol(protocol));

        var filteredMemoryBanksWithProperties = all.ToDictionary(x => x.Key, x => x.Value);

        // Null means no filtering, so every matching bank comes back with all its entries. An
        // empty list instead drops every bank.
        if (propertiesToFilter != null)
        {
            Dictionary<CapabilityKey, List<PropertyEntry>> tempMemoryBanksWithProperties =
                                new Dictionary<CapabilityKey, List<PropertyEntry>>();

            // Filter properties based on the properties that need to be
            // requested.

            foreach (var memoryBankKeyValue in filteredMemoryBanksWithProperties)
            {
                bool anyActionPerformed = false;

                var propertyMemoryBankEntry = new List<PropertyEntry>();

                foreach (var memoryBankRanges in memoryBankKeyValue.Value)
                {
                    // Wanted indexes are copied into a new entry at the same address. The stored
                    // entry is left unchanged.
                    var properMemoryBankRanges = memoryBankRanges as ExtendedPropertyEntry;

                    if (properMemoryBankRanges != null)
                    {
                        bool anyAddedPropertiesInRange = false;

                        // Filter properties in a given memory bank.
                        var filteredProperties = new ExtendedPropertyEntry(properMemoryBankRanges.Address);

                        foreach (var property in properMemoryBankRanges.IndexMap)
                        {
                            // List.Contains scans the whole filter list, so the cost grows with
                            // entries times filter size.
                            if (propertiesToFilter.Contains(property.Value))
                            {
                                // If a memory bank has a property which
                                // needs to be read, add it to the list.
                                filteredProperties.IndexMap.Add(property.Key, property.Value);
                                anyActionPerformed = true;
                                anyAddedPropertiesInRange = true;
                            }
                        }

                        // Only add the entry in case something is to be
                        // performed.
                        if (anyAddedPropertiesInRange)
                            propertyMemoryBankEntry.Add(filteredProperties);

                        continue;
                    }

                    // Entries of any other PropertyEntry type are dropped whenever a filter is
                    // given.
                    var properties = memoryBankRanges as NamedProperty;
                    if (properties == null)
                        continue;

                    if (!propertiesToFilter.Contains(properties.Property))
                        continue;

                    // Only retain the entry which has the properties we need.
                    var filteredEntry = new NamedProperty(properties.Property, properties.Address, properties.Length);

                    anyActionPerformed = true;

                    // Add the entry to the list
                    propertyMemoryBankEntry.Add(filteredEntry);
                }

                // A bank with no wanted property is left out entirely rather than kept with an
                // empty list.
                if (anyActionPerformed)
                    tempMemoryBanksWithProperties.Add(memoryBankKeyValue.Key, propertyMemoryBankEntry);
            }

            filteredMemoryBanksWithProperties = tempMemoryBanksWithProperties;
        }

        capabilityRequestBytes.FilteredBanks = filteredMemoryBanksWithProperties;
        return capabilityRequestBytes;
    }
}
