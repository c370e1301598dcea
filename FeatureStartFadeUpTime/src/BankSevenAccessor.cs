using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utility;

class BankSevenAccessor : MemoryBankHandler
{
    #region Constructor
    public BankSevenAccessor(ICommunicationManager commManager)
        : base(commManager)
    {
    }
    #endregion

    #region Overrides of MemoryBankHandler
    /// <summary>
    ///     Requests the current value of the feature from the device.
    /// </summary>
    protected override void SetupDefaultValue(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(8), (byte)ConstantTable.Get(5), CmdReadResult, node);
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantTable.Get(7) };
    }
    #endregion

    #region Protected methods
    /// <summary>
    ///     Writes the feature value to the device.
    /// </summary>
    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(value));
        Array.Reverse(data);
        base.UnlockMemoryBank((ushort)ConstantTable.Get(7), node);
        base.WriteMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(8), data, node);
        base.LockMemoryBank((ushort)ConstantTable.Get(7), node);
    }

    /// <summary>
    ///     Handles the value read from the device.
    /// </summary>
    protected override void HandleResponse(CommunicationMessage message)
    {
        byte[] value = message.Data;
        Array.Reverse(value);
        UpdateSetting(BitConverter.ToUInt16(value, 0));
    }
    #endregion
}
