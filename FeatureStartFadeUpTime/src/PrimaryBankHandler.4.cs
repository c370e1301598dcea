using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galnozo.Communication.CommInterfaces;
using Utility;
using CommLayer.UDP;
using CommLayer;

/// <summary>
///Class Inherited from BankAccessBase
///Implements the abstract members which are called by base class
/// </summary>
internal class PrimaryBankHandler : BankAccessBase
{
    /// <summary>
    /// Read and write use the FadeUpTimeCycleData bank only.
    /// </summary>
    public PrimaryBankHandler(ICommunicationManager commManager)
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
                    new List<ushort>()
                            {
                                Convert.ToUInt16(MemoryBank.FadeUpTimeCycleData)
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
        ReadMemoryBank(
                    Convert.ToUInt16(MemoryBank.FadeUpTimeCycleData),
                    Convert.ToByte(PacketLengthGeneral.TwoWords),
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
        // Convert.ToUInt16 throws OverflowException for a value below 0 or above 65535, so the
        // node only receives 0..65535 hundredths of a second.
        byte[] byteArray = BitConverter.GetBytes(Convert.ToUInt16(value));
        // BitConverter gives little-endian bytes on the platforms this runs on; reversing them
        // sends the high byte first, e.g. 150 (1.5 s) goes out as 0x00 0x96.
        Array.Reverse(byteArray);

        // The bank is locked before the write and unlocked after it, the reverse of the order used
        // in BigEndianBankHandler.
        LockMemoryBank(Convert.ToUInt16(MemoryBank.FadeUpTimeCycleData), node); // [TICS: -4 #148 #VioD.SummaryConstructsShouldUseCorrectTabCharacter]
        WriteMemoryBank(Convert.ToUInt16(MemoryBank.FadeUpTimeCycleData),
                        Convert.ToByte(PacketLengthGeneral.TwoWords),
                        byteArray, node);
        UnlockMemoryBank(Convert.ToUInt16(MemoryBank.FadeUpTimeCycleData), node);
    }

    /// <summary>
    /// Parse the response of a read message. Internal method only.
    /// </summary>
    /// <param name="message"></param>
    /// <remarks>
    /// 1. The response data is reversed and the first two bytes give the
    /// real value. Remember fade up time is not float (2 decimal point),
    /// device will send whole value 1 sec is sent as 100
    /// </remarks>
    protected override void HandleMessage(CommunicationMessage message)
    {
        // The device sends whole hundredths, so 100 means 1 second; the value is passed on
        // unscaled.
        UInt16 FadeTime;
        byte[] fadeTimeByteArray = message.Data;
        // This reverses message.Data in place, so the message's own buffer is left reversed
        // afterwards.
        Array.Reverse(fadeTimeByteArray);
        // After the reverse, the first two bytes hold the value; with a four-byte response this
        // reads the last two bytes received. Fewer than two bytes makes ToUInt16 throw.
        FadeTime = BitConverter.ToUInt16(fadeTimeByteArray, 0);
        NotifySubscriber(FadeTime);
    }
}
