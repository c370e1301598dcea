/*
 * Reads and sets which control interface a network node uses. A read queues three one-byte reads
 * of the capabilities bank, and HandleInterfaceData gathers the enabled entries from all three
 * replies into _selectedInterfaces. The last reply is combined with the byte kept from the middle
 * reply, so the middle reply must be handled first. A write is checked at once, then queues one
 * feature command plus one interface command per available supported interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class InterfaceSelectionFeature : InterfaceSelectionFeatureBase
{
 /// <summary>
 /// The bank numbers are ushort, and the byte constants are offsets or command ids inside those
 /// banks.
 /// </summary>
 private const ushort CONTROLS_CAPABILITIES_MB = 25601;
 private const byte ENABLED_CONTROL_FEATURES = 5;
 private const byte ENABLED_INTERFACES_1 = 7;
 private const byte ENABLED_INTERFACES_2 = 9;
 private const ushort CONTROLS_CMD_ENTRY_MB = 25602;
 private const byte SET_CONTROL_FEATURE_CMD = 1;
 private const byte SET_INTERFACE_CMD = 2;
 private const byte DYNADIMMER_FEATURE_ID = 3;

 /// <summary>
 /// Holds the offset-7 byte until the offset-9 reply arrives and the two are joined.
 /// </summary>
 private byte _firstInterfacesSetData;
 /// <summary>
 /// Replaced at the start of each read and filled across the three replies of that read.
 /// </summary>
 private List<FeatureControlsInterfaceSelection.Interfaces> _selectedInterfaces;

 /// <summary>
 /// An element's position is both its id in interface commands and its bit in the read mask. It
 /// must be set before any read or write, since both loop over its Length.
 /// </summary>
 protected FeatureControlsInterfaceSelection.Interfaces[] SupportedInterfaces { get; set; }

 internal InterfaceSelectionFeature(CommLayer.ICommunicationManager commManager)
  : base(commManager)
 {
 }


 public override List<ushort> UsedMemoryBanks()
 {
  return new List<ushort> { };
 }

 internal void ResetInterfaceSelection(NetworkLayout.NetworkNode node)
 {
  // The old row is cleared now, and the handler adds a new one when the read completes.
  base.FeatureData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].Clear();
  base.QueueAction(() => this.ReadInterfaceSelection(node), Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, (CommLayerInterface.ReadWriteStatus)ConstantIndex.pq(2), node);
 }

 internal void SetInterfaceSelection(FeatureControlsInterfaceSelection.Interfaces selectedInterface, List<FeatureControlsInterfaceSelection.Interfaces> availableInterfaces, NetworkLayout.NetworkNode node)
 {
  // Both checks run before anything is queued, so bad arguments throw in the caller.
  if (availableInterfaces.Count == 0)
  {
   throw new ArgumentException(FeatureControlsInterfaceSelection.Strings.te);
  }

  if (!availableInterfaces.Contains(selectedInterface))
  {
   throw new ArgumentException(FeatureControlsInterfaceSelection.Strings.td);
  }

  base.FeatureData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].Clear();
  base.QueueAction(() => this.ApplyInterfaceSelection(selectedInterface, availableInterfaces, node), Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, (CommLayerInterface.ReadWriteStatus)ConstantIndex.pq(4), node);
 }

 protected virtual void ReadInterfaceSelection(NetworkLayout.NetworkNode node)
 {
  _selectedInterfaces = new List<FeatureControlsInterfaceSelection.Interfaces>();

  this.ReadMemoryBank(CONTROLS_CAPABILITIES_MB, ENABLED_CONTROL_FEATURES, 1, HandleInterfaceData, node);
  this.ReadMemoryBank(CONTROLS_CAPABILITIES_MB, ENABLED_INTERFACES_1, 1, HandleInterfaceData, node);
  this.ReadMemoryBank(CONTROLS_CAPABILITIES_MB, ENABLED_INTERFACES_2, 1, HandleInterfaceData, node);
 }

 protected virtual void ApplyInterfaceSelection(FeatureControlsInterfaceSelection.Interfaces selectedInterface, List<FeatureControlsInterfaceSelection.Interfaces> availableInterfaces, NetworkLayout.NetworkNode node)
 {
  var actions = new List<System.Action>();

  actions.AddRange(this.BuildInterfaceCommands(selectedInterface, availableInterfaces, node));
  base.QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, (CommLayerInterface.ReadWriteStatus)ConstantIndex.pq(4), node);
 }

 protected virtual void SendFeatureCommand(byte featureId, bool enabled, NetworkLayout.NetworkNode node)
 {
  // Byte 0 is the on/off flag and byte 1 the id, so enabling feature 3 sends {1, 3}.
  byte[] data = new byte[2];
  data[1] = featureId;
  data[0] = (byte)(enabled ? 1 : 0);

  base.WriteCommandEntry(CONTROLS_CMD_ENTRY_MB, SET_CONTROL_FEATURE_CMD, data, node, true);
 }

 protected virtual void SendInterfaceCommand(byte interfaceId, bool enabled, NetworkLayout.NetworkNode node)
 {
  byte[] data = new byte[2];
  data[1] = interfaceId;
  data[0] = (byte)(enabled ? 1 : 0);

  base.WriteCommandEntry(CONTROLS_CMD_ENTRY_MB, SET_INTERFACE_CMD, data, node, true);
 }

 protected virtual IEnumerable<Action> BuildInterfaceCommands(FeatureControlsInterfaceSelection.Interfaces selectedInterface, List<FeatureControlsInterfaceSelection.Interfaces> availableInterfaces, NetworkLayout.NetworkNode node)
 {
  var actions = new List<Action>();

  // The feature command is only sent when Pmbus is available. It is on for a Pmbus or a
  // Dynadimmerpmbus selection.
  if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.Pmbus))
  {
   bool featureEnabled = selectedInterface == FeatureControlsInterfaceSelection.Interfaces.Pmbus
    || selectedInterface == FeatureControlsInterfaceSelection.Interfaces.Dynadimmerpmbus;
   actions.Add(delegate { this.SendFeatureCommand(DYNADIMMER_FEATURE_ID, featureEnabled, node); });
  }

  for (var index = 0; index < SupportedInterfaces.Length; index++)
  {
   // A per-iteration copy: a lambda capturing the for-loop variable would see its final value.
   byte interfaceId = (byte)index;
   if (availableInterfaces.Contains(this.SupportedInterfaces[interfaceId]))
   {
    // Dynadimmerpmbus turns every available interface on. With supported [A,B,C], available [A,C]
    // and selected C, this sends (id 0, off) and (id 2, on).
    bool enabled = (selectedInterface == this.SupportedInterfaces[interfaceId] || selectedInterface == FeatureControlsInterfaceSelection.Interfaces.Dynadimmerpmbus);
    actions.Add(delegate { this.SendInterfaceCommand(interfaceId, enabled, node); });
   }
  }

  return actions;
 }

 protected virtual void HandleInterfaceData(CommLayerInterface.CommunicationMessage message)
 {
  BitArray bitArray;
  int index = 0;

  switch (message.Addr)
  {
   case ENABLED_CONTROL_FEATURES:
   {
    BitArray features = new BitArray(message.Data);
    // BitArray numbers bits from the least significant bit of the first byte, so this checks bit 3
    // of the reply.
    if (features[DYNADIMMER_FEATURE_ID])
    {
     _selectedInterfaces.Add(FeatureControlsInterfaceSelection.Interfaces.Pmbus);
    }

    break;
   }
   case ENABLED_INTERFACES_1:
   {
    _firstInterfacesSetData = message.Data[0];

    break;
   }
   case ENABLED_INTERFACES_2:
   {
    // The offset-7 byte gives bits 0-7 and the offset-9 byte gives bits 8-15. For example, {0x04,
    // 0x01} sets bits 2 and 8.
    byte[] data = new byte[2];
    data[0] = this._firstInterfacesSetData;
    data[1] = message.Data[0];

    bitArray = new BitArray(data);

    while (index < SupportedInterfaces.Length)
    {
     if (bitArray[index])
     {
      _selectedInterfaces.Add(this.SupportedInterfaces[index]);
     }

     index += 1;
    }

    FeatureControlsInterfaceSelection.Interfaces selectedInterface = GetSelectedInterface(_selectedInterfaces);
    this.AddSelectedInterfaceRow(selectedInterface);

    break;
   }
  }
 }
 #region Private methods

 private static FeatureControlsInterfaceSelection.Interfaces GetSelectedInterface(List<FeatureControlsInterfaceSelection.Interfaces> enabledInterfaces)
 {
  // One entry is returned as is, several give Dynadimmerpmbus and none gives None. A set feature
  // bit plus one enabled interface makes two entries, so the result is Dynadimmerpmbus.
  if (enabledInterfaces.Count == 1)
  {
   return enabledInterfaces[0];
  }

  return enabledInterfaces.Count != 0 ? FeatureControlsInterfaceSelection.Interfaces.Dynadimmerpmbus : FeatureControlsInterfaceSelection.Interfaces.None;
 }

 #endregion
}
