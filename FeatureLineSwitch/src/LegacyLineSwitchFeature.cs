using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Line switch settings written directly into memory bank 9.
/// </summary>
internal class LegacyLineSwitchFeature : FadeValuesFeature
{
    /// <summary>
    /// Constructor intialization
    /// </summary>
    /// <param name="commManager"> Communication Manager</param> 
    internal LegacyLineSwitchFeature(ICommunicationManager commManager) : base (commManager) { }

    #region Line Switch Levels
    /// <summary>
    /// Writes the active level, inactive level and polarity into memory bank 9.
    /// </summary>
    /// <param name="activeLevel">Active level value</param>
    /// <param name="inactiveLevel">Inactive level value</param>
    /// <param name="polarity">Polarity value</param>
    /// <param name="node">Target node to which the set command is to be sent</param>
    protected override void WriteLevelBanks(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        // Each level is cast to ushort and written as two big-endian bytes, so only the low 16
        // bits are kept. The writes happen between unlock and lock.
        UnlockMemoryBank(9, node);
        WriteMemoryBank(9, (byte)ConstantHelper.eq(1), Utility.Conversion.ToBigEndianByteArray((ushort)activeLevel), node);
        WriteMemoryBank(9, (byte)ConstantHelper.eq(8), Utility.Conversion.ToBigEndianByteArray((ushort)inactiveLevel), node);
        WriteMemoryBank(9, (byte)ConstantHelper.eq(7), new byte[] { (byte)polarity }, node);
        LockMemoryBank(9, node);
    }

    /// <summary>
    /// Reads the line switch level state.
    /// </summary>
    /// <param name="node">Target node</param>
    protected override void ReadLevelState(NetworkNode node)
    {
        // One byte is read, and OnLevelRead passes it to cg.
        ReadMemoryBank((ushort)ConstantHelper.eq(26), (byte)ConstantHelper.eq(1), 1, new Action<CommunicationMessage>(OnLevelRead), node);
    }

    /// <summary>
    /// Processes the response of the line switch level state.
    /// </summary>
    /// <param name="message">Response Message</param>
    protected void OnLevelRead(CommunicationMessage message)
    {
        cg((int)message.Data[0]);
    }
    #endregion

    #region Line Switch FadeValues
    ///<summary>
    /// Setting the line switch fade values
    ///</summary>
    ///<param name = "fadeOnTime" > Fade on time </param>
    ///<param name = "switchOffDelayTime" > switch off delay time </param>
    ///<param name = "fadeOffTime" > Fade off time </param>
    /// <param name="node">Target node to which the values are to be sent</param>
    protected override void WriteFadeEntry(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // Decimal addresses 22, 23 and 24 are 0x16, 0x17 and 0x18, the same addresses
        // ReadFadeValues reads. That lets the inherited read path show values written here.
        UnlockMemoryBank((ushort)9, node);
        WriteMemoryBank((ushort)9, (byte)22, new byte[] { (byte)fadeOnTime } ,node);
        // The delay is stored as two big-endian bytes, which matches the high-byte-first decode in
        // OnFadeRead.
        WriteMemoryBank((ushort)9, (byte)23, Utility.Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime), node);
        WriteMemoryBank((ushort)9, (byte)24, new byte[] { (byte)fadeOffTime }, node);
        LockMemoryBank((ushort)9, node);
    }
    #endregion

    #region Change Line Switch Enable State
    /// <summary>
    /// Writes the Line Switch Enable State into memory bank 9.
    /// </summary>
    /// <param name="enabled">TRUE or FALSE, to enable or disable the line switch</param>
    /// <param name="node">Target node</param>
    protected override void WriteEnabledEntry(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)0x09, node);
        // The enable byte sits at 0x19, the address ReadEnabledEntry reads back.
        WriteMemoryBank((ushort)0x09, (byte)0x19, new byte[] { Utility.Conversion.ToByte(enabled) }, node);
        LockMemoryBank((ushort)0x009, node);
    }

    /// <summary>
    /// Reads the Line Switch Enable State from memory bank 9.
    /// </summary>
    /// <param name="node">Target node</param>
    protected override void ReadEnabledEntry(NetworkNode node)
    {
        ReadMemoryBank(9, (byte)0x19, 1, new Action<CommunicationMessage>(OnEnabledRead), node);
    }

    /// <summary>
    /// Processes the response of the Line Switch Enable State.
    /// </summary>
    /// <param name="message">Response Message</param>
    protected override void OnEnabledRead(CommunicationMessage message)
    {
        // Any nonzero byte counts as enabled. The base class instead tests only the masked bits.
        AddEnabledRow(Convert.ToBoolean(message.Data[0]));
    }
    #endregion
}
