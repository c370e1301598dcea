using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using Galnozo.CommandReadWrite;
using Galnozo.UserPin;
using Galnozo.Communication.CommInterfaces;


/// <summary>
/// Reads the fade-up time from the FadeUpTimeData bank but writes it through a command entry
/// instead of the bank.
/// </summary>
internal class SecondaryBankHandler : BankAccessBase
{
    public SecondaryBankHandler(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }
    /// <summary>
    /// Returns which memory banks are used for doing communication
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> returnValue =
                    new List<ushort>() {
                        Convert.ToUInt16(MemoryBank.FadeUpTimeData)
                    };
        return returnValue;
    }

    /// <summary>
    /// Internal method to implement reading from the node. This method is
    /// called by the base class to perform the actual read
    /// </summary>
    /// <param name="node">Node which is to be communicated</param>
    protected override void CommunicateRead(NetworkNode node)
    {
        // The UserPin offset value is passed as the read length argument here.
        ReadMemoryBank(Convert.ToUInt16(MemoryBank.FadeUpTimeData),
                            Convert.ToByte(MemorybankAddressOffset.UserPin),
                            Convert.ToByte(MemorybankCommOperationInterval.Min),
                            HandleMessage,
                            node);
    }

    /// <summary>
    /// Internal method to implement writing to the node. This method is
    /// called by the base class to perform the actual write
    /// </summary>
    /// <param name="value">Value to be written to the node</param>
    /// <param name="node">Node which is to be communicated</param>
    protected override void WriteBankValue(int value, NetworkNode node)
    {
        // Values outside 0..65535 make Convert.ToUInt16 throw before anything is sent.
        byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(value));
        // Reversal puts the high byte first, e.g. 300 (3 s) becomes 0x01 0x2C.
        Array.Reverse(valueBytes);
        // Copies the two big-endian bytes into a buffer sized to the two-byte command entry.
        byte[] commandData = new byte[2];
        commandData[0] = valueBytes[0];
        commandData[1] = valueBytes[1];
        WriteCommandEntry(Convert.ToUInt16(CommandEntry.FadeUpTime),
                          Convert.ToByte(CommandEntryLength.TwoBytes),
                          commandData, node, true);
    }

    /// <summary>
    /// This function will handle the fade up read response
    /// </summary>
    /// <param name="message"></param>
    /// <remarks>
    /// The response byte array is reversed and the corresponding integer value which is Fade up time
    /// is calculated and sent to the Subscriber
    /// </remarks>
    protected override void HandleMessage(CommunicationMessage message)
    {
        UInt16 fadeUpTimeValue;
        byte[] valueBytes = message.Data;
        // Reverses the message buffer in place; the value is read as big-endian hundredths of a
        // second, e.g. 0x00 0x64 gives 100 (1 s).
        Array.Reverse(valueBytes);
        fadeUpTimeValue = BitConverter.ToUInt16(valueBytes, 0);
        NotifySubscriber(fadeUpTimeValue);
    }
}
