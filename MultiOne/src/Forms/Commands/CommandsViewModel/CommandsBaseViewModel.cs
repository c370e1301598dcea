/*
 * Base view model for the command panels. It sends one-byte commands through the communication
 * manager, either to the selected node or to each device of a user-defined group, and routes their
 * responses into DataChanged. DataChanged packs the response bytes into an integer and runs the
 * subclass hook DataChangedFromBase with IsUpdating set. It then raises
 * ViewModelDataChangedCompleted and reports success or failure to the parent form. SendCommand
 * registers an empty callback, so its responses never reach DataChanged.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using static MultiOne.Forms.ParentUserForm;
using System;

namespace MultiOne.Forms.Commands.CommandsViewModel
{
    public abstract class CommandsBaseViewModel
    {
        internal event EventHandler<ParentFormCommunicationStatusEventArgs> ParentFormCommunicationStatus;

        protected CommandsBaseViewModel(IDeviceLayer deviceLayer, ICommunicationManager communicationManager, Preferences preferences)
        {
            CommunicationManager = communicationManager;
            DeviceLayer = deviceLayer;
            GetPreferences = preferences;
        }

        protected ICommunicationManager CommunicationManager { get; }

        protected IDeviceLayer DeviceLayer { get; private set; }

        protected Preferences GetPreferences { get; }

        public bool IsUpdating { get; private set; }

        public event EventHandler ViewModelDataChangedCompleted;

        internal void DataChanged(CommunicationMessage message)
        {
            // Bytes are combined least significant first: Data {0x10, 0x02} gives 0x10 + (0x02 <<
            // 8) = 528, and an empty Data leaves 0.
            var data = 0;
            for (var cnt = 0; cnt < message.Data.Length; cnt++)
            {
                data += message.Data[cnt] << cnt * 8;
            }
            // IsUpdating is true only while the subclass hook runs; the completion event and the
            // status report fire after it has been cleared.
            SetUpdateState(true);
            DataChangedFromBase(message, data);
            SetUpdateState(false);
            ViewModelDataChangedCompleted?.Invoke(this, new EventArgs());
            // Only Ok counts as success; every other result is reported to the
            // parent form as a failure.
            var comResult = message.Result == Result.Ok ? ComResult.Succes : ComResult.Failed;
            InvokeParentFormCommunicationStatus(string.Empty, comResult);
        }

        internal void SendCommandWithSubscribe(int command, byte data)
        {
            // A group selection fans out to one write per member device, and each answer is
            // handled on its own, so a three-device group produces three DataChanged calls.
            var selectedNode = CommunicationManager.GetNetworkLayout(GetPreferences.SelectedProtocol).SelectedNode;
            if (selectedNode is Network.UserDefinedGroup userDefinedGroup)
            {
                foreach (var deviceNode in userDefinedGroup.Devices)
                {
                    CommunicationManager.CmdWrite(deviceNode, new[] { command }, new[] { data }, DataChanged, null);
                }
            }
            else
            {
                CommunicationManager.CmdWrite(selectedNode, new[] { command }, new[] { data }, DataChanged, null);
            }
        }

        /// <summary>
        /// Targets the given device directly and ignores the current selection in the network
        /// layout.
        /// </summary>
        internal void SendCommandWithSubscribe(NetworkLayout.DeviceNode selectedNode, int command, byte data)
        {
            CommunicationManager.CmdWrite(selectedNode, new[] { command }, new[] { data }, DataChanged, null);
        }

        internal void SendCommand(NetworkLayout.NetworkNode selectedNode, int command, byte data)
        {
            // The empty callback discards the response, so no value update or status report
            // follows this write.
            CommunicationManager.CmdWrite(selectedNode, new[] { command }, new[] { data }, communicationMessage => { }, null);
        }

        internal void InvokeParentFormCommunicationStatus(string message, ComResult result)
        {
            ParentFormCommunicationStatus?.Invoke(this, new ParentFormCommunicationStatusEventArgs(message, result));
        }

        private void SetUpdateState(bool updating)
        {
            // The flag is written under a lock on the instance.
            lock (this)
            {
                IsUpdating = updating;
            }
        }

        protected abstract void DataChangedFromBase(CommunicationMessage message, int value);
    }
}
