/*
 * Reads a node's mode list and then each mode's availability flag through the communication
 * manager. The modes whose flag is set are published in AvailableModes, and the ModesRead event is
 * raised. QueueModeReads starts a chain in which each read is sent only from the previous read's
 * completion callback, so the steps run strictly in order. The first phase reads mode values at
 * the layout's mode ids. The second phase reads availability at the matching positions in
 * ModeAddresses. Both phases share _keysToRead, and the collected lists are rebuilt on each run.
 */
using CommLayer;
using CommLayerInterface;
using DataChangedHandler = CommLayer.DataCollector.DataChangedHandler;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Utility;

internal class ActiLumeModeReader
{
    private readonly NetworkNode _node;
    private readonly ICommunicationManager _commManager;
    private readonly List<int> _modes;
    /// <summary>
    /// Mode values gathered in the first phase, in read order; their positions pair with
    /// ModeAddresses and with _modesAvailability.
    /// </summary>
    private readonly List<int> _temporaryModes;
    /// <summary>
    /// One flag per successful availability reply, appended in reply order.
    /// </summary>
    private readonly List<bool> _modesAvailability;
    private readonly ModeLayout _layout;
    /// <summary>
    /// Pending reads for whichever phase is running; QueueAvailabilityReads clears it, dropping any
    /// mode reads not yet sent.
    /// </summary>
    private readonly Queue<CommunicationMessage> _keysToRead;
    private EventHandler<EventArgs> ActiLumeModesRead;
    /// <summary>
    /// Add and remove swap the delegate in a compare-exchange loop, retrying when another thread
    /// changed the field between the read and the swap, so concurrent subscriptions are not lost.
    /// </summary>
    internal event EventHandler<EventArgs> ModesRead
    {
        add
        {
            EventHandler<EventArgs> temp, original;
            do
            {
                original = ActiLumeModesRead;
                temp = (EventHandler<EventArgs>)Delegate.Combine(original, value);
            }
            while (original != Interlocked.CompareExchange(ref ActiLumeModesRead, temp, original));
        }
        remove
        {
            EventHandler<EventArgs> temp, original;
            do
            {
                original = ActiLumeModesRead;
                temp = (EventHandler<EventArgs>)Delegate.Remove(original, value);
            }
            while (original != Interlocked.CompareExchange(ref ActiLumeModesRead, temp, original));
        }
    }
    /// <summary>
    /// Filled only at the end of a run, just before ModesRead fires; QueueModeReads empties it, so
    /// it stays empty while a run is in progress.
    /// </summary>
    internal List<int> AvailableModes { get; private set; }


    internal ActiLumeModeReader(NetworkNode node, ICommunicationManager commManager)
    {
        _node = node;
        _commManager = commManager;
        _modes = new List<int>();
        _keysToRead = new Queue<CommunicationMessage>();
        AvailableModes = new List<int>();
        _temporaryModes = new List<int>();
        _modesAvailability = new List<bool>();
        // Built once, so every run reads the same container and addresses.
        _layout = AddLayout();
    }

    /// <summary>
    /// Starts a run by clearing the results of the previous one and queuing one read per layout
    /// mode id, with the id used as the byte address.
    /// </summary>
    internal void QueueModeReads()
    {
        _modes.Clear();
        AvailableModes.Clear();
        _temporaryModes.Clear();
        _keysToRead.Clear();

        foreach (int modeId in _layout.ModeIds)
        {
            _keysToRead.Enqueue(new CommunicationMessage
            {
                Node = _node,
                DC = _layout.DataContainer,
                Addr = (byte)modeId
            });
        }
        // Only the first read is sent here; the rest follow from callbacks.
        ReadNextMode();
    }

    private void ReadNextMode()
    {
        CommunicationMessage message;

        // Once the queue holds no more than ConstantTable.aar(2) entries, the mode phase ends and
        // the availability phase begins.
        if (_keysToRead.Count > ConstantTable.aar(2))
        {
            message = _keysToRead.Dequeue();
            _commManager.DataContainerRead(message.Node, message.DC,
                message.Addr, (byte)ConstantTable.aar(5), new DataChangedHandler(OnModeRead), null);
            return;
        }
        QueueAvailabilityReads();
    }

    private void OnModeRead(CommunicationMessage message)
    {
        Result result = message.Result;

        // A failed reply ends the mode phase early, but modes already collected still get
        // availability reads.
        if ((int)result != ConstantTable.aar(5))
        {
            QueueAvailabilityReads();
            return;
        }

        // A value that is not above ConstantTable.aar(2) also ends the phase and is not kept.
        int mode = message.Data[ConstantTable.aar(2)];
        if (mode > ConstantTable.aar(2))
        {
            _temporaryModes.Add(mode);
            ReadNextMode();
            return;
        }
        QueueAvailabilityReads();
    }

    private void QueueAvailabilityReads()
    {
        int index;

        _modesAvailability.Clear();
        _keysToRead.Clear();
        // A collected mode's position selects its address in ModeAddresses, so the nth mode read
        // is paired with the nth availability address.
        for (index = ConstantTable.aar(2); index < _temporaryModes.Count; index += ConstantTable.aar(5))
        {
            _keysToRead.Enqueue(new CommunicationMessage
            {
                Node = _node,
                DC = _layout.DataContainer,
                Addr = (byte)_layout.ModeAddresses[index]
            });
        }
        ReadNextAvailability();
    }

    private void ReadNextAvailability()
    {
        CommunicationMessage message;

        if (_keysToRead.Count > ConstantTable.aar(2))
        {
            message = _keysToRead.Dequeue();
            _commManager.DataContainerRead(message.Node, message.DC,
                message.Addr, (byte)ConstantTable.aar(5), new DataChangedHandler(OnAvailabilityRead), null);
            return;
        }
        CollectAvailableModes();
    }

    private void OnAvailabilityRead(CommunicationMessage message)
    {
        Result result = message.Result;

        if ((int)result == ConstantTable.aar(5))
        {
            // The flag is true when the bits picked by ConstantTable.aar(5) in the reply byte are
            // all set; failed replies add no flag, so the flag list can come up short.
            _modesAvailability.Add((message.Data[ConstantTable.aar(2)] & ConstantTable.aar(5)) == ConstantTable.aar(5));
        }
        ReadNextAvailability();
    }

    private void CollectAvailableModes()
    {
        int index;

        // Modes and flags are paired by position only when the counts agree. Otherwise nothing is
        // published, yet the event is still raised so subscribers learn the run has ended.
        if (_temporaryModes.Count == _modesAvailability.Count)
        {
            for (index = ConstantTable.aar(2); index < _temporaryModes.Count; index += ConstantTable.aar(5))
            {
                if (_modesAvailability[index])
                    AvailableModes.Add(_temporaryModes[index]);
            }
        }
        RaiseModesRead();
    }

    private void RaiseModesRead()
    {
        if (ActiLumeModesRead != null)
            ActiLumeModesRead(this, new EventArgs());
    }

    /// <summary>
    /// Builds inclusive ranges of mode ids and addresses from ConstantTable bounds, stepping by
    /// ConstantTable.aar(5), and composes the container address from two ConstantTable parts.
    /// </summary>
    private ModeLayout AddLayout()
    {
        List<int> modeIds;
        List<int> modeAddresses;
        ModeLayout layout;
        int value;

        modeIds = new List<int>();
        for (value = ConstantTable.aar(15); value <= ConstantTable.aar(16); value += ConstantTable.aar(5))
            modeIds.Add(value);

        modeAddresses = new List<int>();
        for (value = ConstantTable.aar(17); value <= ConstantTable.aar(18); value += ConstantTable.aar(5))
            modeAddresses.Add(value);

        layout = new ModeLayout();
        layout.DataContainer = AddressHelper.ComposeAddress(ConstantTable.aar(19), ConstantTable.aar(20));
        layout.ModeIds = modeIds;
        layout.ModeAddresses = modeAddresses;
        return layout;
    }

    /// <summary>
    /// Holds the container address and the two lists that are matched by position.
    /// </summary>
    private class ModeLayout
    {
        private ushort _dataContainer;
        private List<int> _modeIds;
        private List<int> _modeAddresses;
        internal ushort DataContainer
        {
            get
            {
                return _dataContainer;
            }
            set
            {
                _dataContainer = value;
            }
        }
        internal List<int> ModeIds
        {
            get
            {
                return _modeIds;
            }
            set
            {
                _modeIds = value;
            }
        }
        internal List<int> ModeAddresses
        {
            get
            {
                return _modeAddresses;
            }
            set
            {
                _modeAddresses = value;
            }
        }
    }
}
