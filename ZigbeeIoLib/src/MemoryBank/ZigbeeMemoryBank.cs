using System;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.ConnectionController;
using ZigbeeIoLib.Operations;

namespace ZigbeeIoLib.MemoryBank
{
  /// <summary>
  /// Forwards memory bank reads and writes to the operations layer and re-raises their results as
  /// asynchronous events.
  /// </summary>
  internal class ZigbeeMemoryBank : InterfacePort, IZigbeeMemoryBank
  {
    #region ZigbeeMemoryBank construction

    /// <summary>
    /// Constructor.
    /// 
    /// Dynamically allocate an instance of ZIgbeeMemoryBank, to be called through the IZigbeeMemoryBank interface.
    /// </summary>
    public ZigbeeMemoryBank(IZigbeeMemoryBankOperations memoryBankOperations)
    {
      _memoryBankOperations = memoryBankOperations;
    }
    #endregion


    #region Public events

    /// <summary>
    /// This event will be triggered when a memory read is done.
    /// </summary>
    public event EventHandler<ReadMemoryBankDoneEventArgs> ReadMemoryBankDone;


    /// <summary>
    /// This event will be triggered when a memory write is done.
    /// </summary>
    public event EventHandler<WriteMemoryBankDoneEventArgs> WriteMemoryBankDone;
    #endregion


    #region Public methods

    /// <summary>
    /// Read data from the memory bank.
    /// </summary>
    /// <param name="zigbeeAddress">The device address to read.</param>
    /// <param name="memoryBank">The memory bank to read.</param>
    /// <param name="memoryBankAddress">The address to read in the memory bank.</param>
    /// <param name="length">The amount of bytes to read.</param>
    void IZigbeeMemoryBank.ReadMemoryBank(ZigBeeNode zigbeeAddress, ushort memoryBank, ushort memoryBankAddress, byte length)
    {
      // The 16-bit bank number is split into bytes: for example 0x0203 gives main bank 0x02 and
      // sub bank 0x03.
      byte subMemoryBank = (byte)(memoryBank & SUB_MEMORY_BANK_MASK); //LSB
      byte mainMemoryBank = (byte)(memoryBank >> 8);  //MSB

      CallSafeOperationStart<ReadMemoryBankDoneEventArgs>(
        () => _memoryBankOperations.ReadMemoryBank(zigbeeAddress, mainMemoryBank, subMemoryBank, memoryBankAddress, length, OnMemoryReadCallback),
        OnMemoryReadCallback);
    }


    /// <summary>
    /// Write data from to the memory bank.
    /// </summary>
    /// <param name="zigbeeAddress">The device address to write.</param>
    /// <param name="memoryBank">The memory bank to write.</param>
    /// <param name="memoryBankAddress">The address to write in the memory bank.</param>
    /// <param name="data">The data to write.</param>
    public void WriteMemoryBank(ZigBeeNode zigbeeAddress, ushort memoryBank, ushort memoryBankAddress, byte[] data)
    {
      if (data != null)
      {
        // The resulting string is discarded, so this call has no effect on the write.
        BitConverter.ToString(data);
      }
      byte subMemoryBank = (byte)(memoryBank & SUB_MEMORY_BANK_MASK); //LSB
      byte mainMemoryBank = (byte)(memoryBank >> 8);  //MSB

      // The write callback doubles as the failure path, so WriteMemoryBankDone is raised even if
      // the operation cannot start.
      CallSafeOperationStart<WriteMemoryBankDoneEventArgs>(
        () => _memoryBankOperations.WriteMemoryBank(zigbeeAddress, mainMemoryBank, subMemoryBank, memoryBankAddress, data, OnMemoryWriteCallback),
        OnMemoryWriteCallback);
    }
    #endregion


    #region Private Callbacks

    /// <summary>
    /// Raised for both completed reads and start failures; e.Data may be null.
    /// </summary>
    private void OnMemoryReadCallback(object sender, ReadMemoryBankDoneEventArgs e)
    {
      if (e.Data != null)
      {
        BitConverter.ToString(e.Data);
      }
      // Local copy of the delegate guards against an unsubscribe racing the null check.
      EventHandler<ReadMemoryBankDoneEventArgs> handler = ReadMemoryBankDone;
      if (handler != null)
      {
        BeginAsyncEventHandlerInvoke(handler, e);
      }
    }


    private void OnMemoryWriteCallback(object sender, WriteMemoryBankDoneEventArgs e)
    {
      if (e.Data != null)
      {
        BitConverter.ToString(e.Data);
      }
      EventHandler<WriteMemoryBankDoneEventArgs> handler = WriteMemoryBankDone;
      if (handler != null)
      {
        BeginAsyncEventHandlerInvoke(handler, e);
      }
    }
    #endregion


    #region Data

    private readonly IZigbeeMemoryBankOperations _memoryBankOperations;
    private const ushort SUB_MEMORY_BANK_MASK = 0x00ff;
    #endregion
  }
}
