/*
 * Writes settings to the device by direct memory-bank access rather than by one command entry.
 * Each write override unlocks the FADE bank, writes its fields at their start addresses, then
 * locks the bank again. Each read override asks for bytes with a completion handler, and the
 * handler turns the first returned byte into a row through base-class helpers. Fade values are
 * still read through the inherited path.
 */
using NetworkLayout;
using System;

using System.Xml.Serialization;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenericsInterface;
using DeviceLayerInterface;
using Utility;



internal class LevelSwitchController : FadeSwitchController
{
    internal LevelSwitchController(ICommunicationManager commManager)
        : base(commManager)
	{
	}

    protected override void WriteLevelSettings(Int32 activeLevel, Int32 inactiveLevel, Int32 polarity, NetworkNode node)
    {
        // Unlocking comes before the writes and locking after them, so all three writes fall
        // inside the unlocked span. Levels are cast to UInt16 and sent as two big-endian bytes,
        // and polarity is sent as one byte.
        UnlockMemoryBank(MemoryBankValues.FADE.ToUInt16(), node);

        WriteMemoryBank(MemoryBankValues.FADE.ToUInt16(), (byte)MemoryBankValues.LIGHTING_PARAMETERS.__ACTIVE_LEVEL.StartAddress, Utility.Conversion.ToBigEndianByteArray((UInt16)activeLevel), node);
        WriteMemoryBank(MemoryBankValues.FADE.ToUInt16(), (byte)MemoryBankValues.LIGHTING_PARAMETERS.__INACTIVE_LEVEL.StartAddress, Utility.Conversion.ToBigEndianByteArray((UInt16)inactiveLevel), node);
        WriteMemoryBank(MemoryBankValues.FADE.ToUInt16(), (byte)MemoryBankValues.LIGHTING_PARAMETERS.__POLARITY.StartAddress, new byte[1]{(byte)polarity}, node);

        LockMemoryBank(MemoryBankValues.FADE.ToUInt16(), node);
	}

    protected override void WriteFadeCommand(Int32 fadeOnTime, Int32 switchOffDelayTime, Int32 fadeOffTime, NetworkNode node)
	{
        UnlockMemoryBank(MemoryBankValues.FADE.ToUInt16(), node);
        WriteMemoryBank(MemoryBankValues.FADE.ToUInt16(), (byte)MemoryBankValues.FADE.__FADE_ON_TIME.StartAddress, new byte[1]{(byte)fadeOnTime},node);
        // The delay is sent as a full 16-bit big-endian value starting at the high-byte address,
        // so 400 becomes 0x01, 0x90. The fade times are cut to one byte each, which fits the 0 to
        // 255 check in WriteFadeValues.
        WriteMemoryBank(MemoryBankValues.FADE.ToUInt16(), (byte)MemoryBankValues.FADE.__SWITCH_OFF_DELAY_TIME_HIGH.StartAddress, Utility.Conversion.ToBigEndianByteArray((UInt16)switchOffDelayTime), node);
        WriteMemoryBank(MemoryBankValues.FADE.ToUInt16(), (byte)MemoryBankValues.FADE.__FADE_OFF_TIME.StartAddress, new byte[1]{(byte)fadeOffTime},node);
        LockMemoryBank(MemoryBankValues.FADE.ToUInt16(), node);
	}

    protected override void WriteEnabledCommand(Boolean enabled, NetworkNode node)
    {
        UnlockMemoryBank(MemoryBankValues.FADE.ToUInt16(), node);
        WriteMemoryBank(MemoryBankValues.FADE.ToUInt16(), (byte)MemoryBankValues.BASIC_FEATURES.__ASTRO_CLOCK.StartAddress, new byte[1]{Utility.Conversion.ToByte(enabled)}, node);
        LockMemoryBank(MemoryBankValues.FADE.ToUInt16(), node);
    }

    protected override void ReadEnabledState(NetworkNode node)
    {
        // One byte is read, and ApplyReadMessage turns it into a feature row.
        ReadMemoryBank(MemoryBankValues.FADE.ToUInt16(), (byte)MemoryBankValues.BASIC_FEATURES.__ASTRO_CLOCK.StartAddress, 1, ApplyReadMessage, node);
    }

    protected override void ReadLevelSettings(NetworkNode node)
    {
        // Only one byte is read, at the active level address.
        ReadMemoryBank(MemoryBankValues.LIGHTING_PARAMETERS.ToUInt16(), (byte)MemoryBankValues.LIGHTING_PARAMETERS.__ACTIVE_LEVEL.StartAddress, 1, HandleLevelRead, node);
    }

    protected override void ApplyReadMessage(CommunicationMessage message)
    {
        // Convert.ToBoolean gives true for any nonzero byte.
        AddFeatureRow(Convert.ToBoolean(message.Data[0]));
    }

    protected void HandleLevelRead(CommunicationMessage message)
    {
        // The single byte, 0 to 255, is widened to Int32 for the level row.
        AddLevelRow((Int32)message.Data[0]);
    }
}
