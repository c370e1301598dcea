/*
 * Reads and writes which auxiliary interfaces, and a DynaDimmer control feature, are enabled on a
 * network node. A read fetches two single bytes from the capabilities memory bank; the callback
 * collects the enabled entries in a shared list and turns them into one summary row. A write is
 * checked against the node's available interfaces first. It then queues one command-bank write for
 * each available entry, and each write carries an enable flag and an id.
 */
using CommLayer;
using CommLayerInterface;
using FeatureControlsInterfaceSelection;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using Utility;

internal class InterfaceSelectionFeature2 : InterfaceSelectionFeatureBase
{
    private const ushort CONTROLS_CAPABILITIES_MB = 0x6401;
    private const byte ENABLED_CONTROL_FEATURES = 0x05;
    private const byte ENABLED_INTERFACES_1 = 0x07;
    private const ushort CONTROLS_CMD_ENTRY_MB = 0x6402;
    private const byte SET_CONTROL_FEATURE_CMD = 0x01;
    private const byte SET_INTERFACE_CMD = 0x02;
    private const byte DYNADIMMER_FEATURE_ID = 0x03;
    /// <summary>
    /// An interface's position in this array is both its bit in the enabled-interfaces byte and the
    /// id sent in write commands.
    /// </summary>
    private readonly Interfaces[] _interfaces = { Interfaces.AuxDI0, Interfaces.AuxDI1, Interfaces.AuxDI2};
    private List<Interfaces> _selectedInterfaces;

    internal InterfaceSelectionFeature2(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    internal void RefreshInterfaceSelection(NetworkNode node)
    {
        FeatureData[FeatureSet.ControlsInterfaceSelection.SelectedInterface].Clear();
        QueueAction(() => ReadSelectedInterfaceAction(node), 
            FeatureSet.ControlsInterfaceSelection.SelectedInterface, ReadWriteStatus.Read, node);
    }

    internal void SetSelectedInterface(Interfaces selectedInterface, List<Interfaces> availableInterfaces, NetworkNode node)
    {
        // Only entries the caller reports as available can be selected, and only those entries get
        // write commands later.
        if (availableInterfaces.Count == 0)
            throw new ArgumentException(Strings.AvailableInterfacesIsEmpty);
        if (!availableInterfaces.Contains(selectedInterface))
            throw new ArgumentException(Strings.ValueIsNotInAvailableInterfaces);
        FeatureData[FeatureSet.ControlsInterfaceSelection.SelectedInterface].Clear();
        QueueAction(() => QueueInterfaceUpdates(selectedInterface, availableInterfaces, node), 
            FeatureSet.ControlsInterfaceSelection.SelectedInterface, ReadWriteStatus.Write, node);
    }

    protected virtual void ReadSelectedInterfaceAction(NetworkNode node)
    {
        _selectedInterfaces = new List<Interfaces>();
        // The feature byte is requested first. Only the interface reply produces the row, so a
        // Disabled entry from the feature reply counts only if that reply was handled before it.
        ReadMemoryBank(CONTROLS_CAPABILITIES_MB, ENABLED_CONTROL_FEATURES, 1, SetAvailableInterfaces, node);
        ReadMemoryBank(CONTROLS_CAPABILITIES_MB, ENABLED_INTERFACES_1, 1, SetAvailableInterfaces, node);
    }

    protected virtual void QueueInterfaceUpdates(Interfaces selectedInterface, List<Interfaces> availableInterfaces, 
        NetworkNode node)
    {
        List<Action> listActions = new();
        listActions.AddRange(SetDynaDimmerFeatureState(selectedInterface, availableInterfaces, node));
        QueueActionsToExistingSubQueue(listActions, FeatureSet.ControlsInterfaceSelection.SelectedInterface, ReadWriteStatus.Write, node);
    }

    private void SetAvailableInterfaces(CommunicationMessage message)
    {
        if (message.Addr == ENABLED_CONTROL_FEATURES)
        {
            BitArray myBA = new(message.Data);
            // Index 3 is bit 3 (mask 0x08) of the first data byte, because BitArray numbers bits
            // from the low bit of each byte.
            if (myBA[DYNADIMMER_FEATURE_ID])
            {
                _selectedInterfaces.Add(Interfaces.Disabled);
            }
            return;
        }
        if (message.Addr == ENABLED_INTERFACES_1)
        {
            // Only the first data byte is used. For example, 0x05 sets bits 0 and 2, which gives
            // AuxDI0 and AuxDI2; bits above 2 are never read.
            BitArray localControlsLevelsBa = new(new byte[]{message.Data[0]});
            int startIndex = 0;
            while (startIndex < _interfaces.Length)
            {
                if (localControlsLevelsBa[startIndex])
                    _selectedInterfaces.Add(_interfaces[startIndex]);
                startIndex++;
            }
            var interfaceState = FindSelectedInterfaceState(_selectedInterfaces);
            AddSelectedInterfaceRow(interfaceState);
        }
    }

    private Interfaces FindSelectedInterfaceState(List<Interfaces> enabledInterfaces)
    {
        // Examples: [Disabled, AuxDI1] gives Multiple, [AuxDI2] gives AuxDI2, and an empty list
        // gives the enum's zero value.
        if (enabledInterfaces.Count > 1)
        {
            return Interfaces.Multiple;
        }
        return enabledInterfaces.Count > 0 ? enabledInterfaces[0] : 0;
    }

    private IEnumerable<Action> SetDynaDimmerFeatureState(Interfaces selectedInterface, List<Interfaces> availableInterfaces, 
        NetworkNode node)
    {
        List<Action> listActions = new();

        if (availableInterfaces.Contains(Interfaces.Disabled))
        {
            listActions.Add(() => WriteIsSelectedInterfaceEnabled(DYNADIMMER_FEATURE_ID,
                selectedInterface == Interfaces.Disabled || selectedInterface == Interfaces.Multiple, node));
        }
        // Example: with available {Disabled, AuxDI0, AuxDI1} and AuxDI1 selected, this queues
        // feature 3 off, interface 0 off and interface 1 on, and AuxDI2 gets no write. Selecting
        // Multiple would turn every available entry on.
        byte interfaceId = 0x00;
        while (interfaceId < _interfaces.Length)
        {
            // Copies the counter so that each lambda keeps its own id. Capturing interfaceId
            // directly would make every queued action see 3 when it runs, which indexes past the
            // array.
            byte localInterfaceId = interfaceId;
            // check if interface is available on current node, before enabling or disabling
            if (availableInterfaces.Contains(_interfaces[interfaceId]))
            {
                listActions.Add(() => WriteSelectedInterface(localInterfaceId,
                    selectedInterface == _interfaces[localInterfaceId] || selectedInterface == Interfaces.Multiple, node));
            }

            interfaceId++;
        }

        return listActions;
    }

    private void WriteIsSelectedInterfaceEnabled(byte featureId, bool enabled, NetworkNode node)
    {
        // The payload is the enable flag followed by the feature id, so {0x01, 0x03} turns
        // DynaDimmer on.
        WriteCommandEntry(
            CONTROLS_CMD_ENTRY_MB,
            SET_CONTROL_FEATURE_CMD,
            new[] { (byte)(enabled ? 0x1 : 0x0), featureId },
            node,
            true);
    }

    private void WriteSelectedInterface(byte interfaceId, bool enabled, NetworkNode node)
    {
        // Uses the same payload layout under the interface command code, so {0x00, 0x02} turns
        // AuxDI2 off.
        WriteCommandEntry(
            CONTROLS_CMD_ENTRY_MB,
            SET_INTERFACE_CMD,
            new[] { (byte)(enabled ? 0x1 : 0x0), interfaceId },
            node,
            true);
    }
}
