using System.Collections.Generic;
using CommLayer;
using NetworkLayout;

/// <summary>
/// Writes the line switch levels directly into memory bank 9.
/// </summary>
internal class LevelBankWriter : CommFeatureBase
{
    public LevelBankWriter(ICommunicationManager commManager) : base (commManager) { }

    /// <summary>
    /// Returns the list of used memory banks
    /// </summary>
    /// <returns>Used memory banks</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only bank 9 is reported, because the levels and polarity are written there.
        List<ushort> bankList = new List<ushort>();
        // Line switch levels and polarity
        bankList.Add(9);
        return bankList;
    }

    /// <summary>
    /// Writes the active level, inactive level and polarity into memory bank 9.
    /// </summary>
    /// <param name="activeLevel">Active level value</param>
    /// <param name="inactiveLevel">Inactive level value</param>
    /// <param name="polarity">Polarity value</param>
    /// <param name="node">Target node</param>
    protected override void WriteLevelBanks(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        // Each level is split into a high byte followed by a low byte, and polarity goes into the
        // slot at ConstantHelper.eq(1). Every byte value is masked, so bits above the mask are
        // dropped.
        byte[] data = new byte[ConstantHelper.eq(12)];
        // Active level
        data[0] = (byte)((activeLevel >> ConstantHelper.eq(7)) & ConstantHelper.eq(13));
        data[1] = (byte)(activeLevel & ConstantHelper.eq(13));
        // Inactive level
        data[2] = (byte)((inactiveLevel >> ConstantHelper.eq(7)) & ConstantHelper.eq(13));
        data[3] = (byte)(inactiveLevel & ConstantHelper.eq(13));
        // line switch polarity
        data[ConstantHelper.eq(1)] = (byte)polarity;

        // The write sits between unlock and lock, so bank 9 is locked again once the write has
        // been issued.
        UnlockMemoryBank(9, node);
        WriteMemoryBank(9, (byte)ConstantHelper.eq(1), data, node);
        LockMemoryBank(9, node);
    }
}
