/*
 * Reads and writes UART control settings kept in one device memory bank for the generic
 * memory-bank feature. Reading asks the base class to read a block of that bank and passes
 * ProcessUartResponse as the reply handler, which copies header bytes and a series of per-channel
 * records into FeatureData tables. Writing wraps the base write in an unlock and a lock of the
 * same bank. The bank number, start offset and length all come from ValueLookup.mg calls.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;
using DeviceLayerInterface;
using FeatureGenerics;

class UartMemoryBankHandler : MemoryBankFeature
{
    #region Constants

    private const ushort FEATURE_MB = 49421;

    private const byte FIRST_ADDRESS = 4;

    private const byte NUMBER_OF_BYTES = 28;
    private const int FIRST_BYTE_SHIFT = 8;

    private const byte NUMBER_MIN_CHANNELS = 1;
    private const byte NUMBER_MAX_CHANNELS = 6;

    #endregion

    #region Constructor

    /// <summary>
    /// Construct an instance of UartMemoryBankHandler
    /// </summary>
    /// <param name="commManager">Communication manager of the application</param>
    public UartMemoryBankHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    #endregion

    /// <summary>
    /// Reports the single bank number, taken from ValueLookup.mg(16), which is the same value used
    /// by the read, unlock, write and lock calls below.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ValueLookup.mg(16) };
    }

    /// <summary>
    /// See MemoryBankFeature for method description
    /// </summary>
    protected override void OnReadControlData(NetworkNode node)
    {
        // Reads mg(17) bytes from offset mg(5) of the bank and hands the reply message to
        // ProcessUartResponse.
        ReadMemoryBank((ushort)ValueLookup.mg(16), (byte)ValueLookup.mg(5), (byte)ValueLookup.mg(17), ProcessUartResponse, node);
    }

    /// <summary>
    /// See MemoryBankFeature for method description
    /// </summary>
    protected override void WriteNodeValues(byte[] values, NetworkNode node)
    {
        // The write is bracketed by an unlock and a lock of the same bank, so the lock always
        // follows the write in this sequence.
        UnlockMemoryBank((ushort)ValueLookup.mg(16), node);
        WriteMemoryBank((ushort)ValueLookup.mg(16), (byte)ValueLookup.mg(5), values, node);
        LockMemoryBank((ushort)ValueLookup.mg(16), node);
    }

    /// <summary>
    /// See MemoryBankFeature for method description
    /// </summary>
    protected void ProcessUartResponse(CommunicationMessage message)
    {
        // Each response appends new rows to the tables instead of replacing existing ones.
        FeatureData[FeatureSet.UART.NumberOfActiveChannels].Rows.Add(message.Data[ValueLookup.mg(0)]);

        FeatureData[FeatureSet.UART.ControlProtocol].Rows.Add(message.Data[ValueLookup.mg(1)]);
        FeatureData[FeatureSet.UART.FailureDetectionTimeout].Rows.Add(message.Data[ValueLookup.mg(3)]);
        FeatureData[FeatureSet.UART.SlaveAddress].Rows.Add(message.Data[ValueLookup.mg(4)]);

        // The loop steps dataIndex and x together by mg(5); dataIndex locates each record in the
        // reply, while x decides which channel table receives it, and the loop ends once x reaches
        // mg(21).
        for (int dataIndex = ValueLookup.mg(5), x = ValueLookup.mg(1); x < ValueLookup.mg(21); dataIndex += ValueLookup.mg(5), x += ValueLookup.mg(5))
        {
            byte dutyCycle = message.Data[dataIndex];
            byte frequency = message.Data[dataIndex + ValueLookup.mg(1)];
            // Built from the byte at offset mg(3) shifted left by mg(9), plus the byte at offset
            // mg(4).
            int activeControlLimit = (message.Data[dataIndex + ValueLookup.mg(3)] << ValueLookup.mg(9)) + message.Data[dataIndex + ValueLookup.mg(4)];

            // An x above mg(10) is matched against the channel four to six values, otherwise
            // against channels one to three; an x matching none of them adds no row.
            if (x > ValueLookup.mg(10))
            {
                if (x == ValueLookup.mg(18))
                {
                    FeatureData[FeatureSet.UART.ChannelFourSettings].Rows.Add(dutyCycle, frequency, activeControlLimit);
                }
                else if (x == ValueLookup.mg(19))
                {
                    FeatureData[FeatureSet.UART.ChannelFiveSettings].Rows.Add(dutyCycle, frequency, activeControlLimit);
                }
                else if (x == ValueLookup.mg(20))
                {
                    FeatureData[FeatureSet.UART.ChannelSixSettings].Rows.Add(dutyCycle, frequency, activeControlLimit);
                }
            }
            else if (x == ValueLookup.mg(1))
            {
                FeatureData[FeatureSet.UART.ChannelOneSettings].Rows.Add(dutyCycle, frequency, activeControlLimit);
            }
            else if (x == ValueLookup.mg(6))
            {
                FeatureData[FeatureSet.UART.ChannelTwoSettings].Rows.Add(dutyCycle, frequency, activeControlLimit);
            }
            else if (x == ValueLookup.mg(10))
            {
                FeatureData[FeatureSet.UART.ChannelThreeSettings].Rows.Add(dutyCycle, frequency, activeControlLimit);
            }
        }
    }
}
