using CommLayerInterface;
using DaliCommunicationModule;
using NetworkLayout;
using System;
using System.Threading;
using Utility.EventArgs;

/// <summary>
/// Class that handle the commissioning events.
/// </summary>
internal sealed partial class DaliCommLayer : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer,
    ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
    #region ICommissioning

    /// <summary>
    /// Set wanted address to a given node. 
    /// </summary>
    /// <param name="nodeToSet">Network node to set address.</param>
    /// <param name="addressToSet">Address to set.</param>
    public void SetAddress(NetworkNode nodeToSet, NetworkAddress addressToSet)
    {
        // Invalid input is reported through the AddressSet event instead of an exception, and
        // every path through this method raises that event exactly once.
        if (!IsDaliAddressedNode(nodeToSet))
        {
            RaiseAddressSet(ConstantTable.td(2) != 0);
            return;
        }

        // This is the node's own address object, not a copy made here. It is used as the
        // destination of the command and is overwritten further down, so the node ends up holding
        // the new value.
        DaliAddress newShortAddress = nodeToSet.Address as DaliAddress;
        DaliAddress setAddressValue = addressToSet as DaliAddress;

        // if the values not match - exiting
        if (newShortAddress is null || setAddressValue is null)
        {
            RaiseAddressSet(ConstantTable.td(2) != 0);
            return;
        }

        // check that the requested address is within range - otherwise return false
        else if (setAddressValue.Address > ConstantTable.td(17))
        {
            RaiseAddressSet(ConstantTable.td(2) != 0);
            return;
        }

        // if the new short address was set successfully, assign it to the node's current short address
        bool result = ProgramShortAddress(newShortAddress.Address, setAddressValue.Address);
        if (result)
        {
            // The node is updated only after the device accepts the change. On failure the node
            // keeps the address the device still answers to.
            newShortAddress.Address = setAddressValue.Address;
        }

        // Listeners get the programming result even when it is false. Callers must rely on this
        // event, because the method returns nothing.
        RaiseAddressSet(result);
    }


    /// <summary>
    /// Program the default short address into a device.
    /// </summary>
    /// <param name="shortAddress">Address of node to set.</param>
    /// <returns>true if programming the address was successful.</returns>
    private bool AssignDefaultShortAddress(byte shortAddress) => ProgramShortAddress(shortAddress, (byte)ConstantTable.td(16));

    /// <summary>
    /// Set the short address of the device at addressToSendTo.
    /// </summary>
    /// <param name="addressToSendTo">Address to send the message to.</param>
    /// <param name="newShortAddress">Short address to set.</param>
    /// <returns>True if the request was succesfully, false otherwise.</returns> 
    private bool ProgramShortAddress(byte addressToSendTo, byte newShortAddress)
    {
        // The address is shifted left and a constant is added to form the data byte the device
        // expects. Passing the raw address here would program a different value.
        byte newShortAddressDataByte = (byte)((newShortAddress << ConstantTable.td(1)) + ConstantTable.td(1)); // set byte format

        CommunicationData communicationData = _comm.CommandSend(addressToSendTo,
            ConstantTable.td(6), newShortAddressDataByte);

        // The second command is sent only when the first one reports a zero result. Otherwise the
        // first result is passed straight to the final check.
        if (communicationData.Result == 0)
        {
            communicationData = _comm.CommandSend(addressToSendTo,
            ConstantTable.td(7), (byte)ConstantTable.td(2));
        }
        // Success depends only on the result of the last command that was actually sent.
        return (int)communicationData.Result == ConstantTable.td(2);
    }
    /// <summary>
    /// Rise event on result.
    /// </summary>
    private void RaiseAddressSet(bool result) => addressSetHandler?.Invoke(this, new ResultEventArgs(result, null, null));

    /// <summary>
    /// Rise address-reset event on result.
    /// </summary>
    private void RaiseProgramResult(bool result) => addressResetHandler?.Invoke(this, new ResultEventArgs(result, null, null));

    /// <summary>
    /// Rise all-addresses-reset event on result.
    /// </summary>
    private void RaiseShortAddressResult(bool result) => allAddressesResetHandler?.Invoke(this, new ResultEventArgs(result, null, null));

    /// <summary>
    /// Occurs when the setting of a new address is done.
    /// </summary>
    public event EventHandler<ResultEventArgs> AddressSet
    {
        // Lock-free subscribe. Delegates are immutable, so Combine builds a new list, and
        // CompareExchange publishes it only if the field is still the list that was read. If
        // another thread changed it in between, the loop retries with the fresh value, so no
        // subscription is lost.
        add
        {
            EventHandler<ResultEventArgs> current = addressSetHandler;
            EventHandler<ResultEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ResultEventArgs> combined = (EventHandler<ResultEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref addressSetHandler, combined, previous);
            }
            while (current != previous);
        }
        // Same retry loop for unsubscribing. Removing a handler that was never added leaves the
        // list unchanged, and removing the last one sets the field to null, which the
        // null-conditional Invoke in the raise methods tolerates.
        remove
        {
            EventHandler<ResultEventArgs> current = addressSetHandler;
            EventHandler<ResultEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ResultEventArgs> reduced = (EventHandler<ResultEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref addressSetHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    #endregion ICommissioning

    #region IDaliDiscover

    /// <summary>
    /// Occurs when a Discover status changes.
    /// </summary>
    public event EventHandler<DiscoverStatusEventArgs> DiscoverStatusEvent
    {
        // Same compare-and-swap pattern as AddressSet, applied to the discovery status handler
        // field.
        add
        {
            EventHandler<DiscoverStatusEventArgs> current = discoverStatusHandler;
            EventHandler<DiscoverStatusEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<DiscoverStatusEventArgs> combined = (EventHandler<DiscoverStatusEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref discoverStatusHandler, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            EventHandler<DiscoverStatusEventArgs> current = discoverStatusHandler;
            EventHandler<DiscoverStatusEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<DiscoverStatusEventArgs> reduced = (EventHandler<DiscoverStatusEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref discoverStatusHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    /// <summary>
    /// Occurs when a scan by short address is finished.
    /// </summary>
    public event EventHandler<ScanByShortAddressEventArgs> ScanByShortAddressDone
    {
        // Same compare-and-swap pattern as AddressSet, applied to the short-address scan handler
        // field.
        add
        {
            EventHandler<ScanByShortAddressEventArgs> current = scanShortAddressHandler;
            EventHandler<ScanByShortAddressEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ScanByShortAddressEventArgs> combined = (EventHandler<ScanByShortAddressEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref scanShortAddressHandler, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            EventHandler<ScanByShortAddressEventArgs> current = scanShortAddressHandler;
            EventHandler<ScanByShortAddressEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ScanByShortAddressEventArgs> reduced = (EventHandler<ScanByShortAddressEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref scanShortAddressHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    /// <summary>
    /// Occurs when a ScanByRandomAddressAndCommission is finished once.
    /// </summary>
    public event EventHandler<ScanByRandomAddressAndCommissionEventArgs> ScanByRandomAddressAndCommissionDone
    {
        // Same compare-and-swap pattern as AddressSet, applied to the random-address scan handler
        // field.
        add
        {
            EventHandler<ScanByRandomAddressAndCommissionEventArgs> current = scanByRandomAddressDone;
            EventHandler<ScanByRandomAddressAndCommissionEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ScanByRandomAddressAndCommissionEventArgs> combined = (EventHandler<ScanByRandomAddressAndCommissionEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref scanByRandomAddressDone, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            EventHandler<ScanByRandomAddressAndCommissionEventArgs> current = scanByRandomAddressDone;
            EventHandler<ScanByRandomAddressAndCommissionEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ScanByRandomAddressAndCommissionEventArgs> reduced = (EventHandler<ScanByRandomAddressAndCommissionEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref scanByRandomAddressDone, reduced, previous);
            }
            while (current != previous);
        }
    }

    #endregion IDaliDiscover
}
