using System;
using System.Collections.Generic;
using CommLayerInterface;

namespace CommLayer
{
    /// <summary>
    /// The communication with one protocol: it queues messages to its handler, passes the replies
    /// on and reports progress and connection changes.
    /// </summary>
    public interface ICommunicationLayer
    {
        event EventHandler<MessageReceivedEventArgs> MessageReceived;

        event EventHandler<ProgressStatusEventArgs> ProgressReceiver;

        event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;

        CommType ProtocolType { get; }

        DataCollector Collector { get; }

        void SetCommunicationSettings(CommunicationSetting settings);

        void Stop();

        void AbortCommunication();

        void SendMessage(CommunicationMessage message);

        void SendControlCommand(byte cmd, byte[] data);

        Commands GetCommands();

        List<string> DeviceAddresses();

        string GetVersion();

        void TrackStart(int amountOfFeatures);

        void TrackStart();

        void TrackStopCounting();

        void TrackStop();

        InterfaceConnectionStatus Connect();

        bool Disconnect();

        ConnectionStatus GetConnectionStatus();

        ICommHandler GetCommunicationHandler();
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public CommunicationMessage Message { get; set; }
    }

    /// <summary>
    /// Progress of the tracked messages in percent, 0 to 100.
    /// </summary>
    public class ProgressStatusEventArgs : EventArgs
    {
        public double Progress { get; set; }
    }
}
