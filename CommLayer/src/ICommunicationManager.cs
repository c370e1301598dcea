using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

namespace CommLayer
{
    /// <summary>
    /// Receives the transaction id given to a request, which links it to its reply.
    /// </summary>
    public delegate void TransactionIdCallback(int transactionId);

    /// <summary>
    /// Keeps one communication layer, handler and network layout per protocol and routes reads and
    /// writes of memory banks and commands to the protocol of the addressed node.
    /// </summary>
    public interface ICommunicationManager
    {
        event EventHandler CommunicationTypeChanged;

        CommType CurrentCommType { get; }

        ICommunicationLayer GetCurrentCommunicationLayer { get; }

        List<CommType> GetConnectedInterfaces();

        ICommunicationLayer SwitchToProtocol(CommType protocolType);

        ICommHandler GetCommunicationHandler(CommType type);

        Tuple<CommType, string, string> GetConnectionSettings(Tuple<CommType, string, string> settingsFileInfo);

        void InitProtocol(CommType protocolType, ICommHandler handler, byte? customRootAddress = null);

        void StopServices();

        NetworkLayout.NetworkLayout GetNetworkLayout(CommType type);

        void DataContainerRead(NetworkNode node, ushort dc, byte addr, byte numberOffBytes, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null);

        void DataContainerWrite(NetworkNode node, ushort dc, byte addr, byte[] data, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null);

        void CmdRead(NetworkNode node, int[] cmdId, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null);

        void CmdWrite(NetworkNode node, int[] cmdId, byte[] data, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null);

        Commands GetCommands(CommType type);

        void AbortCommunication();
    }
}
