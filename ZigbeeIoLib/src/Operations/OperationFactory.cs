/*
 * Builds each kind of dongle operation, giving every one the action runner and connection
 * controller passed to the constructor, plus the call's own arguments and result callback. The
 * factory keeps no other state and never starts what it builds. The caller runs the returned
 * IOperation, which later reports through the supplied callback. Arguments are passed on
 * unchanged, so conversions such as timeout scaling happen inside each operation.
 */
namespace ZigbeeIoLib.Operations
{
    using System;
    using System.Collections.Generic;

    using global::ZigbeeIoLib.Actions;
    using global::ZigbeeIoLib.ConnectionController;

    internal class OperationFactory : IOperationFactory
    {
        /// <summary>
        /// Both dependencies are stored once and shared by every operation made here. With a
        /// ConnectionController, all of those operations therefore work on its single cached
        /// connection handle.
        /// </summary>
        public OperationFactory(IActionRunner actionRunner, IConnectionController connectionController)
        {
            this.actionRunner = actionRunner;
            this.connectionController = connectionController;
        }

        public IOperation MakeGetVersionNumberOperation(EventHandler<StringEventArgs> callback)
        {
            return new GetVersionNumberOperation(this.actionRunner, this.connectionController, callback);
        }

        public IOperation MakeScanOperation(EventHandler<ZigbeeNodeListEventArgs> callback)
        {
            return new ScanOperation(this.actionRunner, this.connectionController, callback);
        }

        public IOperation MakeStartNetworkOperation(EventHandler<NetworkStartedEventArgs> callback)
        {
            return new StartNetworkOperation(this.actionRunner, this.connectionController, callback);
        }

        /// <summary>
        /// The extended PAN id and the device's IEEE address are passed on separately; nothing here
        /// checks that the device belongs to that network.
        /// </summary>
        public IOperation MakeLinkDeviceOperation(ulong extendedPanId, ulong deviceIeeeAddress, ControlAreaProfile controlAreaProfile, EventHandler<ResultEventArgs> callback)
        {
            return new LinkDeviceOperation(this.actionRunner, this.connectionController, extendedPanId, deviceIeeeAddress, controlAreaProfile, callback);
        }

        public IOperation MakeClassicJoinOperation(EventHandler<AddToNetworkEventArgs> callback)
        {
            return new ClassicJoinOperation(this.actionRunner, this.connectionController, callback);
        }

        public IOperation MakeButtonLinkOperation(bool startButtonLink, ulong extPanId, uint linkPeriod, ControlAreaProfile controlAreaProfile, EventHandler<DeviceButtonLinkedEventArgs> callback)
        {
            return new ButtonLinkOperation(this.actionRunner, this.connectionController, startButtonLink, extPanId, linkPeriod, controlAreaProfile, callback);
        }

        public IOperation MakeUnlinkDeviceOperation(ulong ieeeAddress, EventHandler<ResultEventArgs> callback)
        {
            return new UnlinkDeviceOperation(this.actionRunner, this.connectionController, ieeeAddress, callback);
        }

        public IOperation MakeQueryNetworkOperation(ulong extendedPanId, EventHandler<ZigbeeNodeListEventArgs> callback)
        {
            return new QueryNetworkOperation(this.actionRunner, this.connectionController, extendedPanId, callback);
        }

        public IOperation MakeQueryControlAreaOperation(ulong extendedPanId, ControlAreaProfile controlAreaProfile, uint capabilities, EventHandler<ControlAreaQueriedEventArgs> callback)
        {
            return new QueryControlAreaOperation(this.actionRunner, this.connectionController, extendedPanId, controlAreaProfile, capabilities, callback);
        }

        /// <summary>
        /// The raw timeout goes to InterpanIdentifyOperation, which multiplies it by ten and clamps
        /// it at 65535, so 30 ends up as 300; null stays null.
        /// </summary>
        public IOperation MakeInterpanIdentifyOperation(ZigBeeNode target, ushort? identifyTimeout, EventHandler<ResultEventArgs> callback)
        {
            return new InterpanIdentifyOperation(this.actionRunner, this.connectionController, target, identifyTimeout, callback);
        }

        /// <summary>
        /// Unlike the inter-PAN variant, this timeout is not scaled, and null becomes 65535. A null
        /// group id sends a broadcast identify. A group address whose target is 0x0000 skips the
        /// group send and goes straight to unicasting each node of the dispatch list. Any other
        /// group id is addressed as that group.
        /// </summary>
        public IOperation MakeZclIdentifyOperation(ulong extPanId, ushort? groupId, IEnumerable<ControlAreaNode> unicastDispatchList, ushort? identifyTimeout, EventHandler<ResultEventArgs> callback)
        {
            return new ZclIdentifyOperation(this.actionRunner, this.connectionController, extPanId, groupId, unicastDispatchList, identifyTimeout, callback);
        }

        public IOperation MakeCreateGroupIdOperation(ulong extendedPanId, int groupcount, EventHandler<GroupIdCreatedEventArgs> callback)
        {
            return new CreateGroupIdOperation(this.actionRunner, this.connectionController, extendedPanId, groupcount, callback);
        }

        public IOperation MakeObtainControlAreaProfileOperation(ZigBeeNode zigBeeNode, EventHandler<ControlAreaProfileEventArgs> callback)
        {
            return new ObtainControlAreaProfileOperation(this.actionRunner, this.connectionController, zigBeeNode, callback);
        }

        public IOperation MakeObtainControlZoneIdOperation(ControlAreaNode controlAreaNode, ControlZoneKind controlZoneKind, EventHandler<ControlZoneIdEventArgs> callback)
        {
            return new ObtainControlZoneIdOperation(this.actionRunner, this.connectionController, controlAreaNode, controlZoneKind, callback);
        }

        public IOperation MakeAddToControlZoneOperation(ZigBeeNode zigBeeNode, ControlZoneKind controlZoneKind, ushort controlZoneId, EventHandler<ResultEventArgs> callback)
        {
            return new AddToControlZoneOperation(this.actionRunner, this.connectionController, zigBeeNode, controlZoneKind, controlZoneId, callback);
        }

        public IOperation MakeAddToControlAreaOperation(ZigBeeNode zigBeeNode, ControlAreaProfile controlAreaProfile, EventHandler<ResultEventArgs> callback)
        {
            return new AddToControlAreaOperation(this.actionRunner, this.connectionController, zigBeeNode, controlAreaProfile, callback);
        }

        /// <summary>
        /// The method name and the class it builds differ: it returns a GetSwVersionDeviceOperation
        /// for the given node.
        /// </summary>
        public IOperation MakeGetSoftwareVersionOperation(ZigBeeNode zigBeeNode, EventHandler<StringEventArgs> callback)
        {
            return new GetSwVersionDeviceOperation(this.actionRunner, this.connectionController, zigBeeNode, callback);
        }

        public IOperation MakeGetDeviceInfoOperation(ZigBeeNode zigBeeNode, EventHandler<DeviceInfoEventArgs> callback)
        {
            return new GetDeviceInfoOperation(this.actionRunner, this.connectionController, zigBeeNode, callback);
        }

        /// <summary>
        /// Takes no node or PAN id; only the result callback is passed on.
        /// </summary>
        public IOperation MakeResetToFactoryNewOperation(EventHandler<StringEventArgs> callback)
        {
            return new ResetToFactoryNewOperation(this.actionRunner, this.connectionController, callback);
        }

        /// <summary>
        /// The memory operations take the callback before the node, so their constructor argument
        /// order differs from the order of this factory method's parameters.
        /// </summary>
        public IOperation MakeMemoryReadOperation(ZigBeeNode zigBeeNode, ushort bank, ushort subbank, ushort address, byte length, EventHandler<ReadMemoryBankDoneEventArgs> callback)
        {
            return new ReadMemoryBankOperation(this.actionRunner, this.connectionController, callback, zigBeeNode, bank, subbank, address, length);
        }

        /// <summary>
        /// WriteMemoryBankOperation stores the data array by reference, so changing the array
        /// before the write is sent changes what is written. Bank, sub-bank and address are each
        /// sent as their low byte only.
        /// </summary>
        public IOperation MakeMemoryWriteOperation(ZigBeeNode zigBeeNode, ushort bank, ushort subbank, ushort address, byte[] data, EventHandler<WriteMemoryBankDoneEventArgs> callback)
        {
            return new WriteMemoryBankOperation(this.actionRunner, this.connectionController, callback, zigBeeNode, bank, subbank, address, data);
        }

        /// <summary>
        /// Set only in the constructor and read by every Make method.
        /// </summary>
        private readonly IActionRunner actionRunner;
        private readonly IConnectionController connectionController;
    }
}
