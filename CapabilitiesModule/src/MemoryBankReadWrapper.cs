/*
 * Reads a memory bank's last addressable location and version byte from a network node, and can
 * merge several such reads into one list. MemoryBankReader queues two one-byte read keys and sends
 * them one at a time through the communication manager. Each reply stores its byte and sends the
 * next key, and an empty queue or a cancellation ends the chain with EmitReaderEvent.
 * CompositeReader starts every member reader at once and records each member's id and version as
 * its finished event arrives. It calls EmitReaderEvent once every member has reported.
 */
using System.Collections.Generic;
using System.Threading;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using System;
using CapabilitiesModule;

internal partial class MemoryBankReader : MemoryBankReadWrapper
{
  internal MemoryBankReader(int mb,int subMb)
  {
    // The 16-bit id is built from mb and subMb by CreateNonOtmMbId and cast down to UInt16.
    _memoryBankId = (UInt16)MemoryBankIds.CreateNonOtmMbId((UInt32)mb,(UInt32)subMb);
    _keysToRead = new Queue<CommunicationMessage>();
  }
  
  internal override ushort MemoryBankId
  {
    get
    {
      return _memoryBankId;
    }
  }
  
  internal override MemoryBankVersion CurrentVersion
  {
    get
    {
      return new MemoryBankVersion(_memoryBankLastAddressableLocation,_memoryBankContentVersion);
    }
  }
  
  protected int ContentVersion
  {
    get
    {
      return _memoryBankContentVersion;
    }
  }
  
  internal override void ReadAsync(NetworkNode node,ICommunicationManager commManager,CancellationToken cancellationToken)
  {
    _cancellationToken = cancellationToken;
    _node = node;
    _commManager = commManager;
    // Both values are reset so the reader can be reused; a read that fails later leaves its value
    // at 0.
    _memoryBankLastAddressableLocation = 0;
    _memoryBankContentVersion = 0;
    _keysToRead.Clear();
    // Even when already cancelled, the event is still emitted, so anyone waiting on this reader is
    // told it has ended.
    if(_cancellationToken.IsCancellationRequested)
    {
      EmitReaderEvent();
      return;
    }
    CommunicationMessage addrKey = new CommunicationMessage(){Node = _node,DC = _memoryBankId,Addr = (byte)Addresses.LastAddressableLocation};
    CommunicationMessage addrVerKey;
    // For id 0x88 the version is read from BankVersionNumberLocation instead of
    // ContentVersionLocation.
    if(_memoryBankId==Convert.ToUInt16(0x88)){
      addrVerKey = new CommunicationMessage(){Node = _node,DC = _memoryBankId,Addr = (byte)Addresses.BankVersionNumberLocation};
    }
    else {
      addrVerKey = new CommunicationMessage(){Node = _node,DC = _memoryBankId,Addr = (byte)Addresses.ContentVersionLocation};
    }
    _keysToRead.Enqueue(addrKey);
    _keysToRead.Enqueue(addrVerKey);
    ReadNext();
  }
  
  private void ReadNext()
  {
    if(CancellationNotify())
      return;
    if(_keysToRead.Count > 0)
    {
      var key = _keysToRead.Dequeue();
      // Each key is read as one byte with DataChangedHandler as the callback, so the next request
      // is only sent after the previous reply arrives.
      _commManager.DataContainerRead(key.Node,key.DC,key.Addr,1,DataChangedHandler,null);
    }
    else
      EmitReaderEvent();
  }
  
  private void DataChangedHandler(CommunicationMessage message)
  {
    if(CancellationNotify())
      return;
    // Any result other than 1 skips that key and keeps the chain going, so the matching field
    // stays at the 0 set in ReadAsync.
    if((int)message.Result != 1)
    {
      ReadNext();
      return;
    }
    switch(message.Addr)
    {
      case (int)Addresses.LastAddressableLocation:
        {
          _memoryBankLastAddressableLocation = (Byte)message.Data[0];
          break;
        }
      case (int)Addresses.BankVersionNumberLocation:
        {
          _memoryBankContentVersion = (Byte)message.Data[0];
          break;
        }
      case (int)Addresses.ContentVersionLocation:
        {
          _memoryBankContentVersion = (Byte)message.Data[0];
          break;
        }
      default:
        {
          break;
        }
    }
    ReadNext();
  }
  
  /// <summary>
  /// On cancellation the pending keys are dropped and the event is emitted; a true return tells the
  /// caller to stop.
  /// </summary>
  private bool CancellationNotify()
  {
    if(!_cancellationToken.IsCancellationRequested)
      return false;
    _keysToRead.Clear();
    EmitReaderEvent();
    return true;
  }
}

internal class FixedVersionReader : MemoryBankReader
{
  internal FixedVersionReader(int mb,int subMb) : base(mb,subMb)
  {
  }
  
  internal override MemoryBankVersion CurrentVersion
  {
    get
    {
      // The content version goes in the first slot and 0 in the second, and the last addressable
      // location is not reported.
      return new MemoryBankVersion(ContentVersion,0);
    }
  }
}

internal partial class CompositeReader : MemoryBankReadWrapper
{
  internal CompositeReader(params MemoryBankReadWrapper[] readers)
  {
    _readerList = new List<MemoryBankReadWrapper>();
    _memoryBanksRead = new List<Tuple<UInt16,MemoryBankVersion>>();
    _readerList.AddRange(readers);
    _readerList.ForEach(AttachToMemBankWrapperEvent);
  }
  
  internal override ushort MemoryBankId
  {
    get
    {
      // During the final finished event, _readersRead points at the entry that was just added,
      // because the index is incremented after the emit.
      return _memoryBanksRead[_readersRead].Item1;
    }
  }
  
  internal override MemoryBankVersion CurrentVersion
  {
    get
    {
      return _memoryBanksRead[_readersRead].Item2;
    }
  }
  
  internal List<Tuple<UInt16,MemoryBankVersion>> MemoryBanksRead
  {
    get
    {
      return _memoryBanksRead;
    }
  }
  
  internal override void ReadAsync(NetworkNode node,ICommunicationManager commManager,CancellationToken cancellationToken)
  {
    _readersRead = 0;
    _memoryBanksRead.Clear();
    // All members run at the same time, so entries appear in the order the members finish, not in
    // constructor order.
    _readerList.ForEach(r => r.ReadAsync(node,commManager,cancellationToken));
  }
  
  private void MemberReaderFinished(object sender,EventArgs eventArgs)
  {
    var finishedReader = (MemoryBankReadWrapper)sender;
    _memoryBanksRead.Add(new Tuple<UInt16,MemoryBankVersion>(finishedReader.MemoryBankId,finishedReader.CurrentVersion));
    if(_memoryBanksRead.Count.Equals(_readerList.Count))
      EmitReaderEvent();
    ++_readersRead;
  }
  
  private void AttachToMemBankWrapperEvent(MemoryBankReadWrapper reader)
  {
    // Subscribed once in the constructor, so repeated ReadAsync calls reuse the same handler.
    reader.ReaderFinishedEvent += MemberReaderFinished;
  }
}
