/*
 * Reads two one-byte keys of a single memory bank through the communication manager: its last
 * addressable location and its content version. The content version comes from a mailbox address
 * when the bank id equals ProtocolConstants.GetValue(121). Read resets state and queues both
 * requests. Each reply is stored and then triggers the next request, so reads run one at a time in
 * queue order. Completion is raised when the queue empties or when cancellation is seen.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

#pragma warning disable 0067

class SingleBankReader : MemoryBankReader
{
	private UInt16 _memoryBankId;
	private Queue<CommunicationMessage> _keysToRead;
	private CancellationToken _cancellationToken;
	private ICommunicationManager _commManager;
	private NetworkNode _node;
	private Int32 _memoryBankLastAddressableLocation;
	private Int32 _memoryBankContentVersion;

	/// <summary>
	/// The bank id is resolved once from the bank and sub-bank numbers; the queue is reused across
	/// reads.
	/// </summary>
	internal SingleBankReader(Int32 mb, Int32 subMb)
	{
		_memoryBankId = MemoryBankIds.GetMemoryBankId(mb, subMb);
		_keysToRead = new Queue<CommunicationMessage>();
	}

	internal override UInt16 MemoryBankId { get { return _memoryBankId; } }

	/// <summary>
	/// Built fresh on each get from the stored values; both stay zero until their replies succeed.
	/// </summary>
	internal override MemoryBankVersion MemoryBankVersion { get { return new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion); } }

	protected Int32 ContentVersion { get { return _memoryBankContentVersion; } }

	internal override void Read(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
	{
		_cancellationToken = cancellationToken;
        _commManager = commManager;
		// Resetting to zero makes a failed or skipped key read back as zero rather than a value
		// left from an earlier read.
		_memoryBankLastAddressableLocation = 0;
        _memoryBankContentVersion = 0;
		_keysToRead.Clear();
        _node = node;

		if (!_cancellationToken.IsCancellationRequested)
		{
			CommunicationMessage mbKeyMessage = new CommunicationMessage{Node = _node, DC = _memoryBankId, Addr = (Byte)MemoryBankIds.LastAddressableLocationAddress};

			CommunicationMessage mbKeyMessageMbx2 = _memoryBankId == ProtocolConstants.GetValue(121) ? new CommunicationMessage{Node = _node, DC = _memoryBankId, Addr = (Byte)MemoryBankIds.MailboxContentVersionAddress} 
				                                                          : new CommunicationMessage { Node = _node, DC = _memoryBankId, Addr = (Byte)MemoryBankIds.ContentVersionAddress };

			_keysToRead.Enqueue(mbKeyMessage);
            _keysToRead.Enqueue(mbKeyMessageMbx2);
            ReadMemoryBankKeys();
		}
		else
		{
			OnReadProcessCompleted();
		}
	}

	private void ReadMemoryBankKeys()
	{
		if (!CancelCheck(_cancellationToken))
			return;

		if(_keysToRead.Count > 0)
		{
			CommunicationMessage cm = _keysToRead.Dequeue();
			// Requests one byte at the key's address; the reply goes to
			// HandleReadMemoryBankKeysCompleted, which continues the chain.
			_commManager.DataContainerRead(cm.Node, cm.DC, cm.Addr, (byte)1, HandleReadMemoryBankKeysCompleted, null);
		}
		else
		{
			OnReadProcessCompleted();
		}
	}

	private void HandleReadMemoryBankKeysCompleted(CommunicationMessage message)
	{
		if (!CancelCheck(_cancellationToken))
			return;

		// A result other than 1 stores nothing and moves to the next key, so that field stays
		// zero.
		if ((Int32)message.Result != 1)
		{
			ReadMemoryBankKeys();
			return;
		}

		// MB last addressable location
		if (message.Addr == MemoryBankIds.LastAddressableLocationAddress)
            _memoryBankLastAddressableLocation = message.Data[0];

        // MB content version
        if (message.Addr == MemoryBankIds.ContentVersionAddress)
            _memoryBankContentVersion = message.Data[0];

        if (message.Addr == MemoryBankIds.MailboxContentVersionAddress)
            _memoryBankContentVersion = message.Data[0];

        ReadMemoryBankKeys();
	}

	#region helpers

	/// <summary>
	/// Returns true to continue; when cancelled it empties the queue and raises completion, so the
	/// chain stops with no further requests.
	/// </summary>
	private Boolean CancelCheck(CancellationToken cancellationToken)
	{
		if (cancellationToken.IsCancellationRequested)
		{
			_keysToRead.Clear();
			OnReadProcessCompleted();    // we're still firing this event since the listeners may still depend upon it, even if it has no payload
			return false;
		}
		return true;
	}

	#endregion
}
