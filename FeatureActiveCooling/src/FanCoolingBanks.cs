using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureActiveCooling;
using FeatureGenerics;
using NetworkLayout;

/// <summary>
/// Class the implements the protocol between the two instances.
/// It is responsible for sending commands, and notifying about
/// received ones.
/// </summary>
internal class FanCoolingBanks : FeatureProtocol
{
    /// Constructor of FanCoolingBanks
    internal FanCoolingBanks(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Returns the banks which can be used by the protocol.
    /// </summary>
    /// <returns>The memory banks</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only these two banks are touched by this class: settings, profile and alarm live in
        // BankVolatile1, board readings in BankVolatile2.
        return new List<ushort>
        {
            (ushort)MemoryBank.BankVolatile1,
            (ushort)MemoryBank.BankVolatile2
        };
    }

    /// <summary>
    /// Reads the temperature value.
    /// </summary>
    /// <param name="node">The node on which the reading has to be done.</param>
    protected override void PollFanTemperature(NetworkNode node)
    {
        // The board temperature is a two-byte word; OnFanTemperatureRead rebuilds it high byte
        // first.
        ReadMemoryBank((ushort)MemoryBank.BankVolatile2
            , (byte)AddressesInBankVolatile2.AddressFanTempReadingBoard
            , (byte)DataSize.Word
            , OnFanTemperatureRead
            , node);
    }

    /// <summary>
    /// Reads the fan speed.
    /// </summary>
    /// <param name="node">The node on which the reading has to be done.</param>
    protected override void PollFanSetting(NetworkNode node)
    {
        // The fan speed is read as a full word, not a byte, so OnFanSettingRead combines both data
        // bytes.
        ReadMemoryBank((ushort)MemoryBank.BankVolatile2
            , (byte)AddressesInBankVolatile2.AddressFanLevelReadingBoard
            , (byte)DataSize.Word
            , OnFanSettingRead
            , node);
    }

    /// <summary>
    /// It reads the current settings of the instances.
    /// </summary>
    /// <param name="node">The node on which the reading has to be done.</param>
    protected override void ReadFanSettings(NetworkNode node)
    {
        // The temperature is requested before the level because the parser keeps the temperature
        // and only notifies once the level arrives.
        ReadMemoryBank((ushort)MemoryBank.BankVolatile1
            , (byte)AddressesInBankVolatile1.AddressFanTempSetted
            , (byte)DataSize.Word
            , OnValuesReadReceived
            , node);

        ReadMemoryBank((ushort)MemoryBank.BankVolatile1
            , (byte)AddressesInBankVolatile1.AddressFanLevelSetted
            , (byte)DataSize.Byte
            , OnValuesReadReceived
            , node);
    }

    /// <summary>
    /// It reads the current profile of the instances.
    /// </summary>
    /// <param name="node">The node on which the reading has to be done.</param>
    protected override void ReadFanProfile(NetworkNode node)
    {
        // Order matters: ParseFanStatusMessage stores the temperature and notifies on the level,
        // so the temperature must be requested first or listeners get the previous temperature.
        ReadMemoryBank((ushort)MemoryBank.BankVolatile1
            , (byte)AddressesInBankVolatile1.AddressFanTempProfile
            , (byte)DataSize.Word
            , ParseFanStatusMessage
            , node);

        // The level is a single byte, unlike the two-byte temperature.
        ReadMemoryBank((ushort)MemoryBank.BankVolatile1
            , (byte)AddressesInBankVolatile1.AddressFanLevelProfile
            , (byte)DataSize.Byte
            , ParseFanStatusMessage
            , node);
    }

    /// <summary>
    /// Reads the alarm status of the fan.
    /// </summary>
    /// <param name="node">The node on which the reading has to be done.</param>
    protected override void ReadFanAlarmStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.BankVolatile1
            , (byte)AddressesInBankVolatile1.AddressFanAlarm
            , (byte)DataSize.Byte
            , ParseFanAlarmStatus
            , node);
    }

    /// <summary>
    /// Sends the settings to the instances.
    /// The memory bank is unlocked, the new values are written
    /// and the memory bank is locked again.
    /// </summary>
    /// <param name="fanTemp">Fan temperature</param>
    /// <param name="fanLevel">Fan level</param>
    /// <param name="node">Node on which to send the settings</param>
    protected override void WriteFanSettings(int fanTemp, int fanLevel, NetworkNode node)
    {
        /// Convert the value of the fan temperature field to
        /// an array of bytes, since they will be sent over the
        /// serial.
        var fanTempToSet = System.BitConverter.GetBytes(System.Convert.ToUInt16(fanTemp));

        /// Convert the value of the fan level field to
        /// a byte, since it will be sent over the serial.
        var fanLevelSent = System.Convert.ToByte(fanLevel);

        /// Reverse the array taken by the previous conversion, to
        /// send the temperature value with big endian byte order,
        /// which is the default network byte order.
        System.Array.Reverse(fanTempToSet);

        /// Unlock the memory bank of the volatile one before writing.
        UnlockMemoryBank((ushort)MemoryBank.BankVolatile1, node);

        /// Notify the instances that the fan temperature value has to be changed.
        WriteMemoryBank((ushort)MemoryBank.BankVolatile1
            , (byte)AddressesInBankVolatile1.AddressFanTempSetted
            , fanTempToSet
            , node);

        /// Notify the instances that the fan level value has to be changed.
        WriteMemoryBank((ushort)MemoryBank.BankVolatile1
            , (byte)AddressesInBankVolatile1.AddressFanLevelSetted
            , new[] { fanLevelSent }
            , node);

        /// Lock the memory bank of the volatile one again.
        LockMemoryBank((ushort)MemoryBank.BankVolatile1, node);
    }

    ///<summary>
    /// Sends the profile with new values for temperature and fan level.
    ///</summary>
    /// <param name="fanTemp">The temperature value</param>
    /// <param name="fanLevel">The fan level (0 - 100)</param>
    /// <param name="node">Node on which to send the settings</param>
    protected override void WriteFanProfile(int fanTemp, int fanLevel, NetworkNode node)
    {
        /// Convert the value of the fan temperature field to
        /// an array of bytes, since they will be sent over the
        /// serial.
        var fanTempToSet = System.BitConverter.GetBytes(System.Convert.ToUInt16(fanTemp));

        /// Convert the value of the fan level field to
        /// a byte, since it will be sent over the serial.
        var fanLevelSent = System.Convert.ToByte(fanLevel);

        /// The byte order is inverted to send the value
        /// in big endian order.
        System.Array.Reverse(fanTempToSet);

        /// Unlock the memory bank of the volatile one before writing.
        UnlockMemoryBank((ushort)MemoryBank.BankVolatile1, node);

        /// Notify the instances that the fan temperature value has to be changed.
        WriteMemoryBank((ushort)MemoryBank.BankVolatile1
            , (byte)AddressesInBankVolatile1.AddressFanTempProfile
            , fanTempToSet
            , node);

        /// Notify the instances that the fan level value has to be changed.
        WriteMemoryBank((ushort)MemoryBank.BankVolatile1
            , (byte)AddressesInBankVolatile1.AddressFanLevelProfile
            , new[] { fanLevelSent }
            , node);

        /// Lock the memory bank of the volatile one again.
        LockMemoryBank((ushort)MemoryBank.BankVolatile1, node);
    }

    /// <summary>
    /// Writes the alarm fan level to the instances.
    /// </summary>
    /// <param name="fanLevel">The fan level</param>
    /// <param name="node">Node on which to send the value</param>
    protected override void WriteFanAlarmLevel(int fanLevel, NetworkNode node)
    {
        // Convert.ToByte throws an OverflowException outside 0 to 255; doing it here means a bad
        // value fails before the bank is unlocked.
        var fanLevelSent = System.Convert.ToByte(fanLevel);

        // Writes to BankVolatile1 are bracketed by unlock and lock, as in the other write methods.
        UnlockMemoryBank((ushort)MemoryBank.BankVolatile1, node);

        WriteMemoryBank((ushort)MemoryBank.BankVolatile1
            , (byte)AddressesInBankVolatile1.AddressFanAlarm
            , new[] { fanLevelSent }
            , node);

        // The bank is relocked after the write so it is not left writable.
        LockMemoryBank((ushort)MemoryBank.BankVolatile1, node);
    }

    /// <summary>
    /// Callback for the settings reading command.
    /// It builds the values of temperature and fan level from the
    /// messages and it notifies to the listeners.
    /// </summary>
    /// <param name="message">The communication message</param>
    protected override void ParseFanTempAndLevel(CommunicationMessage message)
    {
        // The reply address tells which of the two reads this message answers.
        var address = message.Addr;
        switch (address)
        {
            case (byte)AddressesInBankVolatile1.AddressFanTempSetted:
                // The word arrives big endian, high byte first: bytes 0x01, 0x2C give 256 + 44 =
                // 300. This is the reverse of the byte swap done when writing.
                _fanTemp = (message.Data[0] << 8) + message.Data[1];
                break;

            // The notification is sent only here, pairing the new level with whatever temperature
            // was stored last.
            case (byte)AddressesInBankVolatile1.AddressFanLevelSetted:
                _fanLevel = message.Data[0];

                /// NOTIFY
                NotifyValuesRead(_fanTemp, _fanLevel);
                // Replies for any other address fall through the switch and are ignored without
                // notifying.
                break;
        }
    }

    /// <summary>
    /// Callback for the profile reading command.
    /// It builds the values of temperature and fan level from the
    /// messages and it notifies to the listeners.
    /// </summary>
    /// <param name="message">The communication message</param>
    protected override void ParseFanStatusMessage(CommunicationMessage message)
    {
        var address = message.Addr;
        switch (address)
        {
            case (byte)AddressesInBankVolatile1.AddressFanTempProfile:
                // Same big-endian decode as for the setting: 0x00, 0x50 gives 80.
                _fanTemp = (message.Data[0] << 8) + message.Data[1];
                break;

            // If this reply comes before the temperature one, the notification carries a stale or
            // default temperature.
            case (byte)AddressesInBankVolatile1.AddressFanLevelProfile:
                _fanLevel = message.Data[0];

                /// NOTIFY
                NotifySettingsRead(_fanTemp, _fanLevel);
                break;
        }
    }

    /// <summary>
    /// Callback for the alarm status reading command.
    /// It notifies the value to the listeners.
    /// </summary>
    /// <param name="message">The communication message</param>
    protected override void ParseFanAlarmStatus(CommunicationMessage message)
    {
        // The alarm level is one byte, so only the first data byte is read.
        NotifyValuesRead((int)message.Data[0]);
    }

    /// Private method called when the value we want is already available
    /// in the CommunicationMessage
    private void OnFanTemperatureRead(CommunicationMessage message)
    {
        // High byte first, as written: 0x01, 0x2C gives 300.
        var fanTemp = (message.Data[0] << 8) + message.Data[1];

        NotifySettingsRead(fanTemp);
    }

    /// Private method called when the value we want is already available
    /// in the CommunicationMessage
    private void OnFanSettingRead(CommunicationMessage message)
    {
        // Both bytes are combined although levels are written as one byte; a reply of 0x00, 0x64
        // gives 100.
        var fanLevel = (message.Data[0] << 8) + message.Data[1];

        NotifyStatusRead(fanLevel);
    }
}
