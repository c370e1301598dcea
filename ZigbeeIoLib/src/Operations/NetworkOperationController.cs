using System;
using System.Collections.Generic;
using System.Threading;

namespace ZigbeeIoLib.Operations
{
    internal enum OperationEventType
    {
        OperationStarted,
        OperationCompleted,
        CleanupCompleted,
        OperationTimeout,
        OperationFailed
    }

    internal interface IOperationFactory
    {
        IOperation MakeGetVersionNumberOperation(EventHandler<StringEventArgs> callback);
        IOperation MakeScanOperation(EventHandler<ZigbeeNodeListEventArgs> callback);
        IOperation MakeStartNetworkOperation(EventHandler<NetworkStartedEventArgs> callback);
        IOperation MakeLinkDeviceOperation(ulong extendedPanId, ulong deviceIeeeAddress, ControlAreaProfile controlAreaProfile, EventHandler<ResultEventArgs> callback);
        IOperation MakeClassicJoinOperation(EventHandler<AddToNetworkEventArgs> callback);
        IOperation MakeButtonLinkOperation(bool startButtonLink, ulong extPanId, uint linkPeriod, ControlAreaProfile controlAreaProfile, EventHandler<DeviceButtonLinkedEventArgs> callback);
        IOperation MakeUnlinkDeviceOperation(ulong ieeeAddress, EventHandler<ResultEventArgs> callback);
        IOperation MakeQueryNetworkOperation(ulong extendedPanId, EventHandler<ZigbeeNodeListEventArgs> callback);
        IOperation MakeQueryControlAreaOperation(ulong extendedPanId, ControlAreaProfile controlAreaProfile, uint capabilities, EventHandler<ControlAreaQueriedEventArgs> callback);
        IOperation MakeInterpanIdentifyOperation(ZigBeeNode target, ushort? identifyTimeout, EventHandler<ResultEventArgs> callback);
        IOperation MakeZclIdentifyOperation(ulong extPanId, ushort? groupId, IEnumerable<ControlAreaNode> unicastDispatchList, ushort? identifyTimeout, EventHandler<ResultEventArgs> callback);
        IOperation MakeCreateGroupIdOperation(ulong extendedPanId, int groupcount, EventHandler<GroupIdCreatedEventArgs> callback);
        IOperation MakeObtainControlAreaProfileOperation(ZigBeeNode zigBeeNode, EventHandler<ControlAreaProfileEventArgs> callback);
        IOperation MakeObtainControlZoneIdOperation(ControlAreaNode controlAreaNode, ControlZoneKind controlZoneKind, EventHandler<ControlZoneIdEventArgs> callback);
        IOperation MakeAddToControlZoneOperation(ZigBeeNode zigBeeNode, ControlZoneKind controlZoneKind, ushort controlZoneId, EventHandler<ResultEventArgs> callback);
        IOperation MakeAddToControlAreaOperation(ZigBeeNode zigBeeNode, ControlAreaProfile controlAreaProfile, EventHandler<ResultEventArgs> callback);
        IOperation MakeGetSoftwareVersionOperation(ZigBeeNode zigBeeNode, EventHandler<StringEventArgs> callback);
        IOperation MakeGetDeviceInfoOperation(ZigBeeNode zigBeeNode, EventHandler<DeviceInfoEventArgs> callback);
        IOperation MakeResetToFactoryNewOperation(EventHandler<StringEventArgs> callback);
        IOperation MakeMemoryReadOperation(ZigBeeNode zigBeeNode, ushort bank, ushort subbank, ushort address, byte length, EventHandler<ReadMemoryBankDoneEventArgs> callback);
        IOperation MakeMemoryWriteOperation(ZigBeeNode zigBeeNode, ushort bank, ushort subbank, ushort address, byte[] data, EventHandler<WriteMemoryBankDoneEventArgs> callback);
    }

    internal interface IBuildingOperations
    {
        Error StartScanOperation(EventHandler<ZigbeeNodeListEventArgs> callback);
        Error StartStartNetworkOperation(EventHandler<NetworkStartedEventArgs> callback);
        Error StartButtonLinkOperation(bool startButtonLink, ulong extendedPanId, uint linkPeriod, ControlAreaProfile controlAreaProfile, EventHandler<DeviceButtonLinkedEventArgs> callback);
        Error StartLinkDeviceOperation(ulong extendedPanId, ulong deviceIeeeAddress, ControlAreaProfile controlAreaProfile, EventHandler<ResultEventArgs> callback);
        Error StartUnlinkDeviceOperation(ulong ieeeAddress, EventHandler<ResultEventArgs> callback);
        Error StartClassicJoinOperation(EventHandler<AddToNetworkEventArgs> callback);
    }

    internal interface IDiscoverOperations
    {
        Error StartQueryNetworkOperation(ulong extendedPanId, EventHandler<ZigbeeNodeListEventArgs> callback);
        Error StartQueryControlAreaOperation(ulong extendedPanId, ControlAreaProfile controlAreaProfile, uint capabilities, EventHandler<ControlAreaQueriedEventArgs> callback);
        Error StartInterpanIdentifyOperation(ZigBeeNode target, ushort? identifyTimeout, EventHandler<ResultEventArgs> callback);
        Error StartZclIdentifyOperation(ulong extPanId, ushort? groupId, IEnumerable<ControlAreaNode> unicastDispatchList, ushort? identifyTimeout, EventHandler<ResultEventArgs> callback);
    }

    internal interface IGroupingOperations
    {
        Error StartCreateGroupIdOperation(ulong extendedPanId, int groupCount, EventHandler<GroupIdCreatedEventArgs> callback);
        Error StartObtainControlZoneIdOperation(ControlAreaNode controlAreaNode, ControlZoneKind controlZoneKind, EventHandler<ControlZoneIdEventArgs> callback);
        Error StartObtainControlAreaProfileOperation(ZigBeeNode zigBeeNode, EventHandler<ControlAreaProfileEventArgs> callback);
        Error StartAddToControlZoneOperation(ControlAreaNode controlAreaNode, ControlZoneKind controlZoneKind, ushort controlZoneId, EventHandler<ResultEventArgs> callback);
        Error StartAddToControlAreaOperation(ZigBeeNode zigBeeNode, ControlAreaProfile controlAreaProfile, EventHandler<ResultEventArgs> callback);
    }

    internal interface IDevicePropertiesOperations
    {
        Error StartGetVersionNumberOperation(EventHandler<StringEventArgs> callback);
        Error StartResetToFactoryNewOperation(EventHandler<StringEventArgs> callback);
    }

    internal interface IDeviceInfoOperations
    {
        Error StartGetSoftwareVersionOperation(ZigBeeNode node, EventHandler<StringEventArgs> callback);
        Error StartGetDeviceInfoOperation(ZigBeeNode node, EventHandler<DeviceInfoEventArgs> callback);
    }

    internal interface IZigbeeMemoryBankOperations
    {
        Error ReadMemoryBank(ZigBeeNode node, byte bank, byte subbank, ushort address, byte length, EventHandler<ReadMemoryBankDoneEventArgs> callback);
        Error WriteMemoryBank(ZigBeeNode node, byte bank, byte subbank, ushort address, byte[] data, EventHandler<WriteMemoryBankDoneEventArgs> callback);
    }

    /// <summary>
    /// Runs the operations one at a time, in the order they were started, since they share the
    /// one dongle. An operation that ends (completed, failed or timed out) is cleaned up once;
    /// when its cleanup has completed the next one starts.
    /// </summary>
    internal class NetworkOperationController : IBuildingOperations, IDiscoverOperations, IGroupingOperations,
                                                IDevicePropertiesOperations, IDeviceInfoOperations, IZigbeeMemoryBankOperations
    {
        private readonly IOperationFactory operationFactory;
        private readonly Queue<IOperation> operations = new Queue<IOperation>();
        private readonly object sync = new object();
        private bool cleaningUp;

        public NetworkOperationController(IOperationFactory operationFactory)
        {
            this.operationFactory = operationFactory;
        }

        /// <summary>
        /// Blocks until every started operation has been cleaned up.
        /// </summary>
        public void WaitForOperationsEmpty()
        {
            lock (sync)
            {
                while (operations.Count > 0)
                {
                    Monitor.Wait(sync);
                }
            }
        }

        public Error StartGetVersionNumberOperation(EventHandler<StringEventArgs> callback)
        {
            return Run(operationFactory.MakeGetVersionNumberOperation(callback));
        }

        public Error StartResetToFactoryNewOperation(EventHandler<StringEventArgs> callback)
        {
            return Run(operationFactory.MakeResetToFactoryNewOperation(callback));
        }

        public Error StartScanOperation(EventHandler<ZigbeeNodeListEventArgs> callback)
        {
            return Run(operationFactory.MakeScanOperation(callback));
        }

        public Error StartStartNetworkOperation(EventHandler<NetworkStartedEventArgs> callback)
        {
            return Run(operationFactory.MakeStartNetworkOperation(callback));
        }

        public Error StartButtonLinkOperation(bool startButtonLink, ulong extendedPanId, uint linkPeriod, ControlAreaProfile controlAreaProfile, EventHandler<DeviceButtonLinkedEventArgs> callback)
        {
            return Run(operationFactory.MakeButtonLinkOperation(startButtonLink, extendedPanId, linkPeriod, controlAreaProfile, callback));
        }

        public Error StartLinkDeviceOperation(ulong extendedPanId, ulong deviceIeeeAddress, ControlAreaProfile controlAreaProfile, EventHandler<ResultEventArgs> callback)
        {
            return Run(operationFactory.MakeLinkDeviceOperation(extendedPanId, deviceIeeeAddress, controlAreaProfile, callback));
        }

        public Error StartUnlinkDeviceOperation(ulong ieeeAddress, EventHandler<ResultEventArgs> callback)
        {
            return Run(operationFactory.MakeUnlinkDeviceOperation(ieeeAddress, callback));
        }

        public Error StartClassicJoinOperation(EventHandler<AddToNetworkEventArgs> callback)
        {
            return Run(operationFactory.MakeClassicJoinOperation(callback));
        }

        public Error StartQueryNetworkOperation(ulong extendedPanId, EventHandler<ZigbeeNodeListEventArgs> callback)
        {
            return Run(operationFactory.MakeQueryNetworkOperation(extendedPanId, callback));
        }

        public Error StartQueryControlAreaOperation(ulong extendedPanId, ControlAreaProfile controlAreaProfile, uint capabilities, EventHandler<ControlAreaQueriedEventArgs> callback)
        {
            return Run(operationFactory.MakeQueryControlAreaOperation(extendedPanId, controlAreaProfile, capabilities, callback));
        }

        public Error StartInterpanIdentifyOperation(ZigBeeNode target, ushort? identifyTimeout, EventHandler<ResultEventArgs> callback)
        {
            return Run(operationFactory.MakeInterpanIdentifyOperation(target, identifyTimeout, callback));
        }

        public Error StartZclIdentifyOperation(ulong extPanId, ushort? groupId, IEnumerable<ControlAreaNode> unicastDispatchList, ushort? identifyTimeout, EventHandler<ResultEventArgs> callback)
        {
            return Run(operationFactory.MakeZclIdentifyOperation(extPanId, groupId, unicastDispatchList, identifyTimeout, callback));
        }

        public Error StartCreateGroupIdOperation(ulong extendedPanId, int groupCount, EventHandler<GroupIdCreatedEventArgs> callback)
        {
            return Run(operationFactory.MakeCreateGroupIdOperation(extendedPanId, groupCount, callback));
        }

        public Error StartObtainControlZoneIdOperation(ControlAreaNode controlAreaNode, ControlZoneKind controlZoneKind, EventHandler<ControlZoneIdEventArgs> callback)
        {
            return Run(operationFactory.MakeObtainControlZoneIdOperation(controlAreaNode, controlZoneKind, callback));
        }

        public Error StartObtainControlAreaProfileOperation(ZigBeeNode zigBeeNode, EventHandler<ControlAreaProfileEventArgs> callback)
        {
            return Run(operationFactory.MakeObtainControlAreaProfileOperation(zigBeeNode, callback));
        }

        public Error StartAddToControlZoneOperation(ControlAreaNode controlAreaNode, ControlZoneKind controlZoneKind, ushort controlZoneId, EventHandler<ResultEventArgs> callback)
        {
            return Run(operationFactory.MakeAddToControlZoneOperation(controlAreaNode.ZigBeeNode, controlZoneKind, controlZoneId, callback));
        }

        public Error StartAddToControlAreaOperation(ZigBeeNode zigBeeNode, ControlAreaProfile controlAreaProfile, EventHandler<ResultEventArgs> callback)
        {
            return Run(operationFactory.MakeAddToControlAreaOperation(zigBeeNode, controlAreaProfile, callback));
        }

        public Error StartGetSoftwareVersionOperation(ZigBeeNode node, EventHandler<StringEventArgs> callback)
        {
            return Run(operationFactory.MakeGetSoftwareVersionOperation(node, callback));
        }

        public Error StartGetDeviceInfoOperation(ZigBeeNode node, EventHandler<DeviceInfoEventArgs> callback)
        {
            return Run(operationFactory.MakeGetDeviceInfoOperation(node, callback));
        }

        public Error ReadMemoryBank(ZigBeeNode node, byte bank, byte subbank, ushort address, byte length, EventHandler<ReadMemoryBankDoneEventArgs> callback)
        {
            return Run(operationFactory.MakeMemoryReadOperation(node, bank, subbank, address, length, callback));
        }

        public Error WriteMemoryBank(ZigBeeNode node, byte bank, byte subbank, ushort address, byte[] data, EventHandler<WriteMemoryBankDoneEventArgs> callback)
        {
            return Run(operationFactory.MakeMemoryWriteOperation(node, bank, subbank, address, data, callback));
        }

        private Error Run(IOperation operation)
        {
            operation.OperationEvent += HandleOperationEvent;
            lock (sync)
            {
                operations.Enqueue(operation);
                if (operations.Count == 1)
                {
                    operation.Start();
                }
            }
            return Error.ERR_OK;
        }

        private void HandleOperationEvent(object sender, OperationEventArgs e)
        {
            IOperation operation = (IOperation)sender;
            lock (sync)
            {
                switch (e.type)
                {
                    case OperationEventType.OperationCompleted:
                    case OperationEventType.OperationFailed:
                    case OperationEventType.OperationTimeout:
                        if (!cleaningUp)
                        {
                            cleaningUp = true;
                            operation.Cleanup();
                        }
                        break;

                    case OperationEventType.CleanupCompleted:
                        operation.OperationEvent -= HandleOperationEvent;
                        cleaningUp = false;
                        operations.Dequeue();
                        if (operations.Count > 0)
                        {
                            operations.Peek().Start();
                        }
                        Monitor.PulseAll(sync);
                        break;
                }
            }
        }
    }
}
