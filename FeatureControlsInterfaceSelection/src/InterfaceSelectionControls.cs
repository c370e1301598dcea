/*
 * Reads and writes which control interfaces of a network node are enabled; each interface is a
 * one-byte enable flag at a fixed address in its own memory bank. A read queues one-byte reads for
 * every available interface. Their responses come back through ProcessMessageResponse, which sorts
 * them by memory bank and collects the enabled interfaces in _enabledInterfaces, and
 * RestoreEnabledInterfaces then turns that list into SelectedInterface rows. A selection change
 * queues two actions in order: the enable flags are written first, then the override settings of
 * CodedMains and DynaDim. Every write is wrapped in an unlock and a lock of the same bank, and the
 * DynaDim override is a read-modify-write of a general byte kept in _dynaDimGeneralData between
 * the two steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using Utility;
using NetworkLayout;

/// <summary>
/// Adds the per-interface memory layout and the response handling for reading and changing the
/// enabled interface on top of the base feature's queueing and memory bank calls.
/// </summary>
internal class InterfaceSelectionControls : InterfaceSelectionFeature
{
    /// <summary>
    /// Each interface is reached by a memory bank (the _MB constants) and a byte address inside it;
    /// enable flags are always read and written as a single byte.
    /// </summary>
    private const ushort ZTV_MB = 0x6409;
    private const byte ZTV_ENABLED_ADDRESS = 6;
    private const ushort LINESWITCH_MB = 0x6405;
    private const byte LINESWITCH_ENABLED_ADDRESS = 13;
    private const ushort AMPDIM_MB = 0x6408;
    private const byte AMPDIM_ENABLED_ADDRESS = 12;
    private const ushort LUMISTEP_MB = 0x2200;
    private const byte LUMISTEP_ENABLED_ADDRESS = 4;
    private const ushort DYNADIM_MB = 0x6403;
    private const byte DYNADIM_ENABLED_ADDRESS = 4;
    /// <summary>
    /// The byte at this address carries the DynaDim override in the bit with mask 0x02, and its
    /// other bits are kept on write (see ModifyDynaDimOverride).
    /// </summary>
    private const byte DYNADIM_GENERAL_ADDRESS = 7;
    private const byte DYNADIM_OVERRIDE_BIT_ADDRESS = 1;
    private const ushort CODEDMAINS_MB = 0x2400;
    private const byte CODEDMAINS_ENABLED_ADDRESS = 4;
    /// <summary>
    /// The CodedMains override byte is written inverted: 0 when the override is on, 1 when it is
    /// off.
    /// </summary>
    private const byte CODEDMAINS_OVERRIDE_ADDRESS = 5;

    /// <summary>
    /// Holds the general byte from the last DynaDim general read, so ModifyDynaDimOverride can keep
    /// its other bits; it is only valid once that read has been answered.
    /// </summary>
    private byte _dynaDimGeneralData;
    /// <summary>
    /// Filled by the response handlers during one read pass and turned into rows by
    /// RestoreEnabledInterfaces; it is created anew by the read action in QueueInterfaceUpdate.
    /// </summary>
    private List<FeatureControlsInterfaceSelection.Interfaces> _enabledInterfaces;

    /// <summary>
    /// Only these two interfaces have an override setting that WriteInterfaceOverride can write;
    /// any other interface is skipped there.
    /// </summary>
    private static readonly List<FeatureControlsInterfaceSelection.Interfaces> _overrideableInterfaces =
        new List<FeatureControlsInterfaceSelection.Interfaces>
        {
            FeatureControlsInterfaceSelection.Interfaces.CodedMains,
            FeatureControlsInterfaceSelection.Interfaces.DynaDim,
        };

    internal InterfaceSelectionControls(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /*
      * for reading the values of a node
      * */
    internal List<ushort> GetInterfaceCodes(ICollection<FeatureControlsInterfaceSelection.Interfaces> availableInterfaces)
    {
        // The codes come out in a fixed order, whatever the input order; a repeated interface in
        // the input still gives one code, and an empty input gives an empty list.
        var result = new List<ushort>();

        //Coded Mains
        if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.CodedMains))
        {
            result.Add(CODEDMAINS_MB);
        }

        //ZTV
        if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.ZTV))
        {
            result.Add(ZTV_MB);
        }
        //Linear Switch
        if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.LinearSwitch))
        {
            result.Add(LINESWITCH_MB);
        }

        //Amplitude Dimming
        if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.AmplitudeDimming))
        {
            result.Add(AMPDIM_MB);
        }

        //Luminance Step
        if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.LuminanceStep))
        {
            result.Add(LUMISTEP_MB);
        }

        //DynaDim
        if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.DynaDim))
        {
            result.Add(DYNADIM_MB);
        }

        return result;
    }

    /*
  * for reading the information. what interfaces are enabled for a node
  * */
    internal void QueueInterfaceUpdate(List<FeatureControlsInterfaceSelection.Interfaces> availableInterfaces, NetworkLayout.NetworkNode node)
    {
        // Old rows are cleared right away, so they are gone before the queued read actions run.
        FeatureData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].Clear();

        Action readAction = () =>
        {
            // A new list for every read when it runs, so flags from an earlier read never carry
            // into this one.
            _enabledInterfaces = new List<FeatureControlsInterfaceSelection.Interfaces>();

            ProcessValueIdMessages(availableInterfaces, node);
        };

        // Without a DynaDim read no reply publishes the collected rows, so a second action in the
        // same sub-queue publishes them once the reads are answered.
        Action publishAction = () =>
        {
            // With an empty list ProcessValueIdMessages has already added the Undefined row, so
            // the Any check keeps a second Undefined row from being added.
            if (!availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.DynaDim) && availableInterfaces.Any())
                RestoreEnabledInterfaces();
        };

        // Both actions go into one sub-queue in this order, so the publish step runs after the
        // reads have been issued.
        QueueActions(new List<Action> { readAction, publishAction }, Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    internal void QueueSelectionChange(FeatureControlsInterfaceSelection.Interfaces selectedInterface, List<FeatureControlsInterfaceSelection.Interfaces> availableInterfaces, List<FeatureControlsInterfaceSelection.Interfaces> overrideInterfaces, NetworkLayout.NetworkNode node)
    {
        // Both checks run before anything is cleared or queued, so bad input leaves the feature
        // data and the node untouched.
        if (!availableInterfaces.Any())
            throw new ArgumentException(FeatureControlsInterfaceSelection.Strings.ControlsInterfaceSelectionEmptyListofInterfacesParameter);
        if (!availableInterfaces.Contains(selectedInterface))
            throw new ArgumentException(FeatureControlsInterfaceSelection.Strings.ControlsInterfaceSelectionSelectedInterfaceNotOnTheListOfAllowed);

        FeatureData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].Clear();

        var actionCollection = new List<Action>();
        // Enables are written first and overrides second; the override step reads and writes other
        // addresses of the same banks.
        actionCollection.Add(() =>
        {
            WriteInterfaceEnables(selectedInterface, availableInterfaces, overrideInterfaces, node);
        });

        actionCollection.Add(() =>
        {
            ApplyInterfaceOverrides(selectedInterface, availableInterfaces, overrideInterfaces, node);
        });

        QueueActions(actionCollection, Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    protected virtual void ProcessValueIdMessages(List<FeatureControlsInterfaceSelection.Interfaces> availableInterfaces, NetworkLayout.NetworkNode node)
    {
        // Cleared again when the read action runs, since rows may have been added between queueing
        // and running.
        FeatureData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].Clear();

        //Coded Mains
        if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.CodedMains))
        {
            // DynaDim is read last on purpose: when it is read, its response is the one that
            // publishes the collected rows (see OnReadValue_DYNADIM_ENABLED_ADDRESS).
            ReadMemoryBank(CODEDMAINS_MB, CODEDMAINS_ENABLED_ADDRESS, 1, ProcessMessageResponse, node);
        }

        //ZTV
        if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.ZTV))
        {
            ReadMemoryBank(ZTV_MB, ZTV_ENABLED_ADDRESS, 1, ProcessMessageResponse, node);
        }

        //Linear Switch
        if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.LinearSwitch))
        {
            ReadMemoryBank(LINESWITCH_MB, LINESWITCH_ENABLED_ADDRESS, 1, ProcessMessageResponse, node);
        }

        //Amplitude Dimming
        if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.AmplitudeDimming))
        {
            ReadMemoryBank(AMPDIM_MB, AMPDIM_ENABLED_ADDRESS, 1, ProcessMessageResponse, node);
        }

        //Luminance Step
        if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.LuminanceStep))
        {
            ReadMemoryBank(LUMISTEP_MB, LUMISTEP_ENABLED_ADDRESS, 1, ProcessMessageResponse, node);
        }

        //DynaDim
        if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.DynaDim))
        {
            ReadMemoryBank(DYNADIM_MB, DYNADIM_ENABLED_ADDRESS, 1, ProcessMessageResponse, node);
        }

        // No read is issued for an empty list, so no response will publish rows; the Undefined row
        // is added here instead.
        if (!availableInterfaces.Any())
        {
            AddSelectedInterfaceRow(FeatureControlsInterfaceSelection.Interfaces.Undefined);
        }
    }

    protected virtual void WriteInterfaceEnables(FeatureControlsInterfaceSelection.Interfaces selectedInterface, ICollection<FeatureControlsInterfaceSelection.Interfaces> availableInterfaces, ICollection<FeatureControlsInterfaceSelection.Interfaces> overrideInterfaces, NetworkLayout.NetworkNode node)
    {
        // Only the Values data is cleared here; the SelectedInterface rows were already cleared in
        // QueueSelectionChange.
        FeatureData[Utility.FeatureSet.ControlsInterfaceSelection.Values].Clear();
        foreach (var interfaceItem in availableInterfaces)
        {
            byte enabled;
            // An interface is enabled if it is the selected one or in the override list; e.g.
            // available {ZTV, DynaDim, CodedMains}, selected ZTV, overrides {DynaDim} writes ZTV
            // 1, DynaDim 1, CodedMains 0. Override entries that are not available are never
            // written.
            if ((selectedInterface == interfaceItem) || overrideInterfaces.Contains(interfaceItem))
            {
                enabled = 1;
            }
            else
            {
                enabled = 0;
            }

            WriteInterface(interfaceItem, enabled, node);
        }
    }

    protected virtual void ApplyInterfaceOverrides(FeatureControlsInterfaceSelection.Interfaces selectedInterface, ICollection<FeatureControlsInterfaceSelection.Interfaces> availableInterfaces, ICollection<FeatureControlsInterfaceSelection.Interfaces> overrideInterfaces, NetworkLayout.NetworkNode node)
    {
        // The selected interface's own override is written only when it is CodedMains or DynaDim.
        var hasOverride = _overrideableInterfaces.Contains(selectedInterface);

        if (hasOverride)
        {
            // Any entry in the override list turns the selected interface's override on; an empty
            // list turns it off.
            var enableOverride = overrideInterfaces.Any() ? (byte)1 : (byte)0;
            WriteInterfaceOverride(selectedInterface, enableOverride, node);
        }

        // E.g. selected DynaDim with overrides {ZTV} and available {DynaDim, CodedMains, ZTV}:
        // DynaDim's override is written 1, CodedMains' is written 0, and ZTV gets no override
        // write.
        foreach (var interfaceItem in availableInterfaces)
        {
            // if the item is overridable but is not the selected interface, it must be turned off for override
            if ((interfaceItem != selectedInterface) && _overrideableInterfaces.Contains(interfaceItem))
            {
                WriteInterfaceOverride(interfaceItem, 0, node);
            }
        }
    }

    protected virtual void ProcessMessageResponse(CommLayerInterface.CommunicationMessage message)
    {
        // All six enable reads share this callback, so the memory bank in DC picks the handler;
        // responses from any other bank are ignored.
        var memoryBank = message.DC;
        switch (memoryBank)
        {
            case ZTV_MB:
                OnReadValue_ZTV_ENABLED_ADDRESS(message);
                break;
            case LINESWITCH_MB:
                OnReadValue_LINESWITCH_ENABLED_ADDRESS(message);
                break;
            case DYNADIM_MB:
                OnReadValue_DYNADIM_ENABLED_ADDRESS(message);
                break;
            case AMPDIM_MB:
                OnReadValue_AMPDIM_ENABLED_ADDRESS(message);
                break;
            case LUMISTEP_MB:
                OnReadValue_LUMISTEP_ENABLED_ADDRESS(message);
                break;
            case CODEDMAINS_MB:
                OnReadValue_CODEDMAINS_ENABLED_ADDRESS(message);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Rows are added in the order the enable responses arrived, not in the order the reads were
    /// issued.
    /// </summary>
    protected void RestoreEnabledInterfaces()
    {
        foreach (var Interfaces in _enabledInterfaces)
        {
            AddSelectedInterfaceRow(Interfaces);
        }

        // A node with no enabled interface still gets exactly one row, marked Undefined.
        if ((_enabledInterfaces.Count == 0))
        {
            AddSelectedInterfaceRow(FeatureControlsInterfaceSelection.Interfaces.Undefined);
        }
    }

    private void OnReadValue_ZTV_ENABLED_ADDRESS(CommLayerInterface.CommunicationMessage message)
    {
        var addr = message.Addr;
        var mbenabled = ZTV_ENABLED_ADDRESS;
        // Only a data byte of exactly 1 counts as enabled; 0 or any other value leaves the
        // interface out.
        if (((addr == mbenabled)
                    && (message.Data[0] == 1)))
        {
            _enabledInterfaces.Add(FeatureControlsInterfaceSelection.Interfaces.ZTV);
        }
    }

    private void OnReadValue_LINESWITCH_ENABLED_ADDRESS(CommLayerInterface.CommunicationMessage message)
    {
        var addr = message.Addr;
        var enabled_address = LINESWITCH_ENABLED_ADDRESS;
        if (((addr == enabled_address)
                    && (message.Data[0] == 1)))
        {
            _enabledInterfaces.Add(FeatureControlsInterfaceSelection.Interfaces.LinearSwitch);
        }
    }

    private void OnReadValue_DYNADIM_ENABLED_ADDRESS(CommLayerInterface.CommunicationMessage message)
    {
        var addr = message.Addr;
        var enabled_address = DYNADIM_ENABLED_ADDRESS;
        // The publish step runs whenever the address matches, whether DynaDim itself is enabled or
        // not, because this is the last read issued in ProcessValueIdMessages.
        if (addr == enabled_address)
        {
            if (message.Data[0] == 1)
            {
                _enabledInterfaces.Add(FeatureControlsInterfaceSelection.Interfaces.DynaDim);
            }

            RestoreEnabledInterfaces();
        }
    }

    private void OnReadValue_AMPDIM_ENABLED_ADDRESS(CommLayerInterface.CommunicationMessage message)
    {
        var addr = message.Addr;
        var enabled_address = AMPDIM_ENABLED_ADDRESS;
        if (((addr == enabled_address)
                    && (message.Data[0] == 1)))
        {
            _enabledInterfaces.Add(FeatureControlsInterfaceSelection.Interfaces.AmplitudeDimming);
        }
    }

    private void OnReadValue_LUMISTEP_ENABLED_ADDRESS(CommLayerInterface.CommunicationMessage message)
    {
        var addr = message.Addr;
        var enabled_address = LUMISTEP_ENABLED_ADDRESS;
        if (((addr == enabled_address)
                    && (message.Data[0] == 1)))
        {
            _enabledInterfaces.Add(FeatureControlsInterfaceSelection.Interfaces.LuminanceStep);
        }
    }

    private void OnReadValue_CODEDMAINS_ENABLED_ADDRESS(CommLayerInterface.CommunicationMessage message)
    {
        var addr = message.Addr;
        var enabled_address = CODEDMAINS_ENABLED_ADDRESS;
        if (((addr == enabled_address)
                    && (message.Data[0] == 1)))
        {
            _enabledInterfaces.Add(FeatureControlsInterfaceSelection.Interfaces.CodedMains);
        }
    }

    private void WriteArbitraryCommandToTarget(ushort memorybank, byte addr, byte[] data, NetworkLayout.NetworkNode node)
    {
        // The write sits between an unlock and a lock of the same bank, and the three calls are
        // made in this order for every write in this class.
        UnlockMemoryBank(memorybank, node);
        WriteMemoryBank(memorybank, addr, data, node);
        LockMemoryBank(memorybank, node);
    }

    private void WriteInterface(FeatureControlsInterfaceSelection.Interfaces itf, byte enabled, NetworkLayout.NetworkNode node)
    {
        // Each case writes the one-byte flag to that interface's enabled address.
        switch (itf)
        {
            case FeatureControlsInterfaceSelection.Interfaces.ZTV:
                var mb = ZTV_MB;
                var enabledaddr = ZTV_ENABLED_ADDRESS;
                var lamp1_status = new byte[] {enabled};

                WriteArbitraryCommandToTarget(mb, enabledaddr, lamp1_status, node);
                break;
            case FeatureControlsInterfaceSelection.Interfaces.LinearSwitch:
                var mb1 = LINESWITCH_MB;
                var enabledaddr1 = LINESWITCH_ENABLED_ADDRESS;
                var lamp1_status1 = new byte[] {enabled};

                WriteArbitraryCommandToTarget(mb1, enabledaddr1, lamp1_status1, node);
                break;
            case FeatureControlsInterfaceSelection.Interfaces.AmplitudeDimming:
                var mb2 = AMPDIM_MB;
                var enabledaddr2 = AMPDIM_ENABLED_ADDRESS;
                var lamp1_status2 = new byte[] {enabled};

                WriteArbitraryCommandToTarget(mb2, enabledaddr2, lamp1_status2, node);
                break;
            case FeatureControlsInterfaceSelection.Interfaces.DynaDim:
                var mb3 = DYNADIM_MB;
                var enabledaddr3 = DYNADIM_ENABLED_ADDRESS;
                var lamp1_status3 = new byte[] {enabled};

                WriteArbitraryCommandToTarget(mb3, enabledaddr3, lamp1_status3, node);
                break;
            case FeatureControlsInterfaceSelection.Interfaces.LuminanceStep:
                var mb4 = LUMISTEP_MB;
                var enabledaddr4 = LUMISTEP_ENABLED_ADDRESS;
                var lamp1_status4 = new byte[] {enabled};

                WriteArbitraryCommandToTarget(mb4, enabledaddr4, lamp1_status4, node);
                break;
            case FeatureControlsInterfaceSelection.Interfaces.CodedMains:
                var mb5 = CODEDMAINS_MB;
                var enabledaddr5 = CODEDMAINS_ENABLED_ADDRESS;
                var lamp1_status5 = new byte[] {enabled};

                WriteArbitraryCommandToTarget(mb5, enabledaddr5, lamp1_status5, node);
                break;
            // Undefined or any other interface writes nothing.
            default:
                return; //do nothing.
        }
    }

    private void WriteInterfaceOverride(FeatureControlsInterfaceSelection.Interfaces itf, byte enabled, NetworkLayout.NetworkNode node)
    {
        switch (itf)
        {
            case FeatureControlsInterfaceSelection.Interfaces.DynaDim:
                var actions = new List<Action>();

                // The general byte is read before it is modified, so the bits other than the
                // override bit can be kept.
                actions.Add(() =>
                {
                    ReadMemoryBank(DYNADIM_MB, DYNADIM_GENERAL_ADDRESS, 1, ProcessDynaDimGeneralReadResponse, node);
                });

                actions.Add(() =>
                {
                    ModifyDynaDimOverride(node, enabled);
                });

                // Both steps join the sub-queue the write is already running in, so the modify
                // step runs after the read request instead of in a separate queue.
                QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, CommLayerInterface.ReadWriteStatus.Write, node);

                break;
            case FeatureControlsInterfaceSelection.Interfaces.CodedMains:
                var codedmainsoverridemb = CODEDMAINS_MB;
                var codedmainsoverride_enabled_addr = CODEDMAINS_OVERRIDE_ADDRESS;
                // Stored inverted: enabled 1 writes 0, while 0 or any other value writes 1.
                var lamp1_status = new byte[] {enabled == 1 ? (byte)0 : (byte)1};

                WriteArbitraryCommandToTarget(codedmainsoverridemb, codedmainsoverride_enabled_addr, lamp1_status, node);
                break;
            default:
                break;
        }
    }

    private void ProcessDynaDimGeneralReadResponse(CommLayerInterface.CommunicationMessage message)
    {
        // Only the first data byte is kept; ModifyDynaDimOverride reads it back.
        _dynaDimGeneralData = message.Data[0];
    }

    private void ModifyDynaDimOverride(NetworkLayout.NetworkNode node, byte enabled)
    {
        // Clears the 0x02 bit and sets it only when the override is off; e.g. a stored 0x07
        // becomes 0x05 with enabled 1 and stays 0x07 with enabled 0, while all other bits are
        // kept.
        var newvalue = (byte)((_dynaDimGeneralData & 0xfd) |
                              (enabled == 1 ? 0 : 0x02));
        var mb = DYNADIM_MB;
        var generatladdress = DYNADIM_GENERAL_ADDRESS;
        var lamp1_status = new byte[] {newvalue};

        WriteArbitraryCommandToTarget(mb, generatladdress, lamp1_status, node);
    }
}
