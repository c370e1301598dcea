using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using CommLayerInterface;
using NetworkLayout;
using DatabaseHandler;
using DaliCommunicationModule;

internal sealed partial class DaliCommLayer : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
    #region ICommHandler Members

    public event EventHandler<Utility.EventArgs.ResultEventArgs> AllAddressesReset
    {
        add
        {
            // Retry until the field is unchanged between the read and the swap, so a handler added
            // at the same time on another thread is never lost. Delegate.Combine with a null
            // original just returns the new handler.
            EventHandler<Utility.EventArgs.ResultEventArgs> current = allAddressesResetHandler;
            EventHandler<Utility.EventArgs.ResultEventArgs> original;

            do
            {
                original = current;
                var combined = (EventHandler<Utility.EventArgs.ResultEventArgs>)Delegate.Combine(original, value);
                current = Interlocked.CompareExchange(ref allAddressesResetHandler, combined, original);
            }
            while (current != original);
        }
        remove
        {
            // Same retry loop for removal. Delegate.Remove returns null when the last handler
            // goes, which leaves the event empty.
            EventHandler<Utility.EventArgs.ResultEventArgs> current = allAddressesResetHandler;
            EventHandler<Utility.EventArgs.ResultEventArgs> original;

            do
            {
                original = current;
                var reduced = (EventHandler<Utility.EventArgs.ResultEventArgs>)Delegate.Remove(original, value);
                current = Interlocked.CompareExchange(ref allAddressesResetHandler, reduced, original);
            }
            while (current != original);
        }
    }

    public event EventHandler<Utility.EventArgs.ResultEventArgs> AddressReset
    {
        add
        {
            // Same lock-free add pattern as AllAddressesReset.
            EventHandler<Utility.EventArgs.ResultEventArgs> current = addressResetHandler;
            EventHandler<Utility.EventArgs.ResultEventArgs> original;

            do
            {
                original = current;
                var combined = (EventHandler<Utility.EventArgs.ResultEventArgs>)Delegate.Combine(original, value);
                current = Interlocked.CompareExchange(ref addressResetHandler, combined, original);
            }
            while (current != original);
        }
        remove
        {
            // Same lock-free remove pattern as AllAddressesReset.
            EventHandler<Utility.EventArgs.ResultEventArgs> current = addressResetHandler;
            EventHandler<Utility.EventArgs.ResultEventArgs> original;

            do
            {
                original = current;
                var reduced = (EventHandler<Utility.EventArgs.ResultEventArgs>)Delegate.Remove(original, value);
                current = Interlocked.CompareExchange(ref addressResetHandler, reduced, original);
            }
            while (current != original);
        }
    }

    /// <summary>
    /// Get all the settings for the ComLayer, this is used by the system to create a GUI
    /// </summary>
    private CommunicationSetting GetSettings()
    {
        var commSetting = new CommunicationSetting();

        #region DALI Master Ports
        var daliItems = new List<ItemValue>();      //All Available Interfaces

        //Get all the Dali Master Interfaces available
        foreach (var daliMaster in _comm.GetAvailableInterfaces())
        {
            //Get all interfaces and add them as a node of the settings group
            var daliPortItem = new ItemValue
            {
                ItemType = SettingsType.SelectEditMultipleChoice,
                Name = daliMaster.Value,
                Value = daliMaster.Key,
                ChosenValue = null
            };

            // Each master gets exactly one ports sub-item, so ApplySettings appends at most one
            // port.
            var portsItem = new ItemValue { ItemType = SettingsType.SelectEditMultipleChoice, Name = DaliCommunicationModule.Localization.Settings.DALIPorts, Value = string.Empty };

            //Fetch all comport values for the interface
            Dictionary<string, string> comportValues = _comm.GetAvailablePorts(daliMaster.Key);

            //Initialize all com ports to be available
            portsItem.Items = new ItemValue[comportValues.Count];
            // Fills the array sized to the port count, one slot per dictionary entry.
            int iter = 0;

            foreach (var port in comportValues)
            {
                var commPort = new ItemValue()
                {
                    Name = port.Value,
                    Value = port.Key
                };

                var preferences = new ItemValue()
                {
                    Name = commPort.Name,
                    Value = commPort.Value
                };

                portsItem.Items[iter++] = preferences;
            }

            daliPortItem.Items = new[] { portsItem };

            daliItems.Add(daliPortItem);
        }

        //Fill Item with all masters
        ItemValue masterPortItems = new ItemValue
        {
            ItemType = SettingsType.SelectEditMultipleChoice,
            Name = DaliCommunicationModule.Localization.Settings.DALIMasters,
            Value = "Master Ports",
            ChosenValue = null,
            Items = daliItems.ToArray()
        };

        #endregion

        var settingsGroup = new SettingsGroup() { Name = "COM Groups" };
        settingsGroup.Values = new[] { masterPortItems };

        commSetting.Groups = new[] { settingsGroup };

        return commSetting;
    }

    /// <summary>
    /// This method should apply the settings, which is sent from the GUI
    /// </summary>
    /// <param name="settings"></param>
    private void ApplySettings(CommunicationSetting settings)
    {
        if (!settings.Groups.Any())
            return;

        // Assumes the first group holds the master list at index 0, as GetSettings builds it.
        var masterDevice = settings.Groups[0].Values[0];
        var item = masterDevice.ChosenValue;

        if (item == null)
        {
            // Choosing no master clears the current selection.
            _comm.SelectedInterface = null;
            return;
        }

        // A chosen master without sub-items leaves the previous selection in place.
        if (item.Items == null)
            return;

        // Builds "key&port", for example interface key "A" with chosen port "COM3" gives "A&COM3".
        // If no port is chosen, the string is just "A".
        var selectedInterface = new StringBuilder(item.Value);
        var items = item.Items;

        for (var iter = 0; iter < items.Length; iter++)
        {
            var settingsItem = items[iter];

            if (settingsItem.ItemType == SettingsType.SelectEditMultipleChoice)
            {
                //Sets the port value of each specific interface
                if (settingsItem.ChosenValue != null)
                    selectedInterface.Append("&" + settingsItem.ChosenValue.Value);
            }
            else
                selectedInterface.Append("&" + settingsItem.Value);
        }

        _comm.SelectedInterface = selectedInterface.ToString();
    }

    /// <summary>
    /// Dali discover step, adds all found devices below a new network node
    /// </summary>
    /// <param name="devices"></param>
    /// <param name="node"></param>
    private void InitializeDiscover(Dictionary<byte, bool> devices, NetworkNode node)
    {
        // clear found list
        node.ClearNodes();
        // Clear before rebuilding so that repeated discovery does not duplicate nodes or groups.
        node.ClearGroups();

        var networkNode = new NetworkNode(ProtocolType.Dali)
        {
            Name = StringLookup.ta(18152),
            Address = new DaliAddress((byte)ConstantTable.td(16))
        };

        node.AddNode(networkNode);

        // Dictionary keys are unique, so each address gets exactly one light. The value becomes
        // the commissioned flag.
        foreach (var device in devices)
        {
            var lightSource = new DeviceNode(ProtocolType.Dali)
            {
                Address = new DaliAddress(device.Key),
                Name = "Dali Light",
                NodeInfo = new DaliNodeInfo(),
                IsCommissioned = device.Value
            };

            networkNode.AddNode(lightSource);
        }
    }

    /// <summary>
    /// Initialized network, iterate through all found lights
    /// </summary>
    /// <param name="node">network node that contains all found lights</param>
    private void Initialize(NetworkNode node)
    {
        // Cancellation is checked before, between and after device reads. A fresh token is then
        // allocated once and the remaining lights stay unread.
        if (_cancellationToken.IsCancellationRequested)
        {
            CancellationTokenAllocation();
            return;
        }

        foreach (var actualNode in node.Nodes)
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                CancellationTokenAllocation();
                return;
            }

            // Nodes that are not DeviceNode are skipped without reading.
            if (!(actualNode is DeviceNode deviceNode))
                continue;

            DeviceInfoReader.ReadDeviceInfo(deviceNode, _comm, MemoryBanksDatabaseHandler.Instance);
        }

        // Catches a cancellation that arrived during the last read.
        if (_cancellationToken.IsCancellationRequested)
            CancellationTokenAllocation();
    }

    /// <summary>
    /// Helper function to fire the status reported event
    /// </summary>
    /// <param name="result"></param>
    private void SignalDiscoverResult(bool result)
    {
        // Copy to a local so an unsubscribe between the null check and the call cannot leave a
        // null handler.
        var handler = StatusReported;

        if (handler == null)
            return;

        handler(this, new CommLayerInterface.StatusEventArgs(result, false));
    }

    /// <summary>
    /// Helper function to fire the status completed event
    /// </summary>
    /// <param name="result"></param>
    private void SignalDiscoverFailed(bool result)
    {
        // Raises StatusCompleted rather than StatusReported, passing the given result through.
        var handler = StatusCompleted;

        if (handler == null)
            return;

        handler(this, new CommLayerInterface.StatusEventArgs(result, false));
    }

    /// <summary>
    /// Determines if the device is in LCP database
    /// The strings added in LcpDevices and these must match
    /// </summary>
    /// <param name="device"></param>
    /// <returns></returns>
    private bool IsLcpDevice(DeviceNode device)
    {
        // Exact, case-sensitive name match. Lights created by InitializeDiscover are all named
        // "Dali Light".
        return _lcpDevices.Contains(device.Name);
    }

    /// <summary>
    /// Helpfunction to evaluate that an interface is selected, that it is connected,
    /// and that it is the DaliBuster Interface
    /// </summary>
    /// <returns></returns>
    private bool CheckIfConnected()
    {
        if (_comm.SelectedInterface == null)
            return false;

        if (!_comm.IsConnected)
            return false;

        // This matches when the name is any "&"-separated segment of the string built in
        // ApplySettings.
        return _comm.SelectedInterface.Split('&').Contains("DaliBusterUsb2");
    }

    /// <summary>
    /// Helper Function that Disposes token and allocate a new token
    /// </summary>
    private void CancellationTokenAllocation()
    {
        //Clean up Cancellation source
        if (_cancellationSource != null)
            _cancellationSource.Dispose();

        // Code still holding the old token will not see cancellations from the new source.
        _cancellationSource = new CancellationTokenSource();
        _cancellationToken = _cancellationSource.Token;
    }
    #endregion
}
