using System;
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;

/// <summary>
/// Feature Set: LineSwitch
/// </summary>
internal class LevelSettingsWriter : DeviceCommandBase
{
    public LevelSettingsWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            FL_MEM_BANK
        };
    }

    /// <summary>
    /// Write the line levels and polarity to the memory bank
    /// </summary>
    protected override void WriteLevelSettings(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] lineSwitchConfigData = new Byte[FL_MEM_BANK_BYTE_COUNT];

        lineSwitchConfigData[FL_MEM_BANK_ADDRESS_ACTIVE_8_0] = (byte)(activeLevel & DATA_LOW_MASK);
        lineSwitchConfigData[FL_MEM_BANK_ADDRESS_ACTIVE_15_8] = (byte)((activeLevel >> DATA_SHIFT_8) & DATA_LOW_MASK);

        lineSwitchConfigData[FL_MEM_BANK_ADDRESS_INACTIVE_8_0] = (byte)(inactiveLevel & DATA_LOW_MASK);
        lineSwitchConfigData[FL_MEM_BANK_ADDRESS_INACTIVE_15_8] = (byte)((inactiveLevel >> DATA_SHIFT_8) & DATA_LOW_MASK);

        lineSwitchConfigData[FL_MEM_BANK_ADDRESS_POLARITY] = (byte)polarity;

        LockMemoryBank(FL_MEM_BANK, node);
        WriteMemoryBank(FL_MEM_BANK, FL_MEM_BANK_ADDRESS, lineSwitchConfigData, node);
        UnlockMemoryBank(FL_MEM_BANK, node);
    }
    #region Defines

    #region Memory Bank

    /// <summary>
    /// FL Memory Bank
    /// </summary>
    private static readonly ushort FL_MEM_BANK = (ushort)ConstantTable.oi(9);
    /// <summary>
    /// FL Memory Bank Byte Count
    /// </summary>
    private static readonly int FL_MEM_BANK_BYTE_COUNT = ConstantTable.oi(12);
    /// <summary>
    /// FL Memory Bank Address
    /// </summary>
    private static readonly byte FL_MEM_BANK_ADDRESS = (byte)ConstantTable.oi(1);

    /// <summary>
    /// FL Memory Bank Address - Active Line Level (8:0)
    /// </summary>
    private static readonly int FL_MEM_BANK_ADDRESS_ACTIVE_8_0 = ConstantTable.oi(0);
    /// <summary>
    /// FL Memory Bank Address - Active Line Level (15:8)
    /// </summary>
    private static readonly int FL_MEM_BANK_ADDRESS_ACTIVE_15_8 = ConstantTable.oi(2);
    /// <summary>
    /// FL Memory Bank Address - Inactive Line Level (8:0)
    /// </summary>
    private static readonly int FL_MEM_BANK_ADDRESS_INACTIVE_8_0 = ConstantTable.oi(4);
    /// <summary>
    /// FL Memory Bank Address - Inactive Line Level (15:8)
    /// </summary>
    private static readonly int FL_MEM_BANK_ADDRESS_INACTIVE_15_8 = ConstantTable.oi(3);
    /// <summary>
    /// FL Memory Bank Address - Polarity
    /// </summary>
    private static readonly int FL_MEM_BANK_ADDRESS_POLARITY = ConstantTable.oi(1);

    #endregion

    #endregion
}
