/*
 * Reads and writes settings held in two memory banks of a network node, using the base class's
 * bank read, write, unlock and lock calls. Each read passes a handler that decodes the reply and
 * appends one row to a FeatureData table. Writes always run unlock, write and lock on the same
 * bank, in that order. HandleLanralinEnabledMessage keeps state across replies: the one-byte reply
 * at address nc(10) sets _LANRALIN_ENABLED_VALUE, and a later reply at nc(11) uses it. So the flag
 * reply must be handled before the value reply.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using System.Data;
using Utility;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using CommLayer;
internal partial class BriretecMemoryReader : NetworkFeatureBase
{
    /// <summary>
    /// Passes the communication manager to the base class and adds nothing else.
    /// </summary>
    public BriretecMemoryReader(ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks()
    {
        // The two bank ids that WritePwmSettings, WriteEnabledValue and the Pwm, Value and Enabled
        // reads address.
        List<ushort> tempList = new List<ushort> { (ushort)NumericConstants.nc(7), (ushort)NumericConstants.nc(8) };
        return tempList;
    }
    protected override void ReadStatusBanks(NetworkNode node)
    {
        // Two reads on the same bank: one byte at nc(10), then nc(4) bytes at nc(11). Both replies
        // go to HandleStatusResponse.
        base.ReadMemoryBank((ushort)NumericConstants.nc(9), (byte)NumericConstants.nc(10), 1, HandleStatusResponse, node);
        base.ReadMemoryBank((ushort)NumericConstants.nc(9), (byte)NumericConstants.nc(11), (byte)NumericConstants.nc(4), HandleStatusResponse, node);
    }
    protected override void HandleLanralinEnabledMessage(CommLayerInterface.CommunicationMessage message)
    {
        // Replies for any other bank or address fall through and add no row.
        if ((message.DC == NumericConstants.nc(9)))
        {
            if ((message.Addr == NumericConstants.nc(10)))
            {
                // Only stores the flag; a row is added when the nc(11) reply arrives.
                _LANRALIN_ENABLED_VALUE = message.Data[0] == NumericConstants.nc(4);
                return;
            }
            if ((message.Addr == NumericConstants.nc(11)))
            {
                // Takes the first two bytes in host byte order, so Data needs at least two bytes.
                int tempValue = BitConverter.ToUInt16(message.Data, 0);
                // When the stored flag is false, the row is false whatever the value.
                bool tempLanralinEnabled = (_LANRALIN_ENABLED_VALUE ? tempValue != NumericConstants.nc(12) : false);
                this.FeatureData[Utility.FeatureSet.Briretec.LanralinEnabled].Rows.Add(tempLanralinEnabled);
            }
        }
    }
    protected override void ReadLanralinValueBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)NumericConstants.nc(9), (byte)NumericConstants.nc(11), (byte)NumericConstants.nc(4), HandleLanralinValueResponse, node);
    }
    protected override void HandleLanralinValueMessage(CommLayerInterface.CommunicationMessage message)
    {
        byte[] tempData = new byte[] { message.Data[0], message.Data[1] };
        // This value, in the first two bytes, is treated as big-endian, unlike the status value
        // above, which is read in host order; a copy is reversed, not message.Data.
        if ((BitConverter.IsLittleEndian))
        {
            Array.Reverse(tempData);
        }
        // After the swap the bytes read as big-endian on any host, so 0x01, 0x02 give 258.
        int tempValue = BitConverter.ToUInt16(tempData, 0);
        this.FeatureData[Utility.FeatureSet.Briretec.LanralinValue].Rows.Add(tempValue);
    }
    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // Both halves are put in little-endian order. Convert.ToUInt16 throws OverflowException if
        // pwmWidthValue is negative or above 65535.
        byte[] crcWrite = BitConverter.GetBytes(Convert.ToUInt16(NumericConstants.nc(3)));
        if ((!BitConverter.IsLittleEndian))
        {
            Array.Reverse(crcWrite);
        }
        byte[] crcSet = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if ((!BitConverter.IsLittleEndian))
        {
            Array.Reverse(crcSet);
        }
        byte[] dataArray = new byte[NumericConstants.nc(6)];
        dataArray[0] = crcWrite[0];
        dataArray[1] = crcWrite[1];
        dataArray[NumericConstants.nc(4)] = crcSet[0];
        // The enable flag shares the high byte of the width. It is set by OR with nc(14) or
        // cleared by AND with nc(13).
        dataArray[NumericConstants.nc(2)] = (featureEnabled ? (byte)(crcSet[1] | NumericConstants.nc(14)) : (byte)(crcSet[1] & NumericConstants.nc(13)));
        this.UnlockMemoryBank((ushort)NumericConstants.nc(7), node);
        this.WriteMemoryBank((ushort)NumericConstants.nc(7), (byte)NumericConstants.nc(6), dataArray, node);
        this.LockMemoryBank((ushort)NumericConstants.nc(7), node);
    }
    protected override void HandlePwmBankMessage(CommLayerInterface.CommunicationMessage message)
    {
        byte[] tempToStoreCRCAddress = new byte[NumericConstants.nc(4)];
        byte[] tempToStoreCRCSet = new byte[NumericConstants.nc(4)];
        bool tempPwmEnable;
        byte[] tempToStoreCRCWrite = message.Data;
        tempToStoreCRCAddress[0] = tempToStoreCRCWrite[0];
        tempToStoreCRCAddress[1] = tempToStoreCRCWrite[1];
        tempToStoreCRCSet[0] = tempToStoreCRCWrite[NumericConstants.nc(4)];
        tempToStoreCRCSet[1] = tempToStoreCRCWrite[NumericConstants.nc(2)];
        if ((!BitConverter.IsLittleEndian))
        {
            Array.Reverse(tempToStoreCRCAddress);
            Array.Reverse(tempToStoreCRCSet);
        }
        // The last bit of the BitArray is the top bit of the final byte, where WritePwmSettings
        // places the enable flag.
        BitArray tempBitArray = new BitArray(tempToStoreCRCSet);
        tempPwmEnable = tempBitArray[(tempBitArray.Length - 1)];
        // Clears the flag bits before conversion, so the enable bit does not show up in the pulse
        // width.
        tempToStoreCRCSet[1] = (byte)(tempToStoreCRCSet[1] & NumericConstants.nc(13));
        // Period and width both come from ToInt16, which is signed.
        this.FeatureData[Utility.FeatureSet.Briretec.PwmPeriod].Rows.Add(BitConverter.ToInt16(tempToStoreCRCAddress, 0));
        this.FeatureData[Utility.FeatureSet.Briretec.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(tempToStoreCRCSet, 0));
        this.FeatureData[Utility.FeatureSet.Briretec.PwmEnabled].Rows.Add(tempPwmEnable);
    }
    protected override void WriteEnabledValue(bool enabled, int value, NetworkNode node)
    {
        byte[] dataArray = new byte[NumericConstants.nc(4)];
        // Convert.ToByte gives 1 or 0. The cast keeps only the low 8 bits of value, so 300 becomes
        // 44.
        dataArray[0] = Convert.ToByte(enabled);
        dataArray[1] = (byte)value;
        this.UnlockMemoryBank((ushort)NumericConstants.nc(8), node);
        this.WriteMemoryBank((ushort)NumericConstants.nc(8), (byte)NumericConstants.nc(6), dataArray, node);
        this.LockMemoryBank((ushort)NumericConstants.nc(8), node);
    }
    protected override void ReadPwmBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)NumericConstants.nc(7), (byte)NumericConstants.nc(6), (byte)NumericConstants.nc(6), HandlePwmBankMessage, node);
    }
    protected override void ReadValueBank(NetworkNode node)
    {
        // The value is one byte at nc(10) of this bank, and the enabled flag is one byte at nc(6).
        base.ReadMemoryBank((ushort)NumericConstants.nc(8), (byte)NumericConstants.nc(10), 1, HandleValueMessage, node);
    }
    protected override void HandleValueMessage(CommLayerInterface.CommunicationMessage message)
    {
        byte tempData = message.Data[0];
        this.FeatureData[Utility.FeatureSet.Briretec.Value].Rows.Add(tempData);
    }
    protected override void ReadEnabledBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)NumericConstants.nc(8), (byte)NumericConstants.nc(6), 1, HandleEnabledMessage, node);
    }
    protected override void HandleEnabledMessage(CommLayerInterface.CommunicationMessage message)
    {
        byte tempData = message.Data[0];
        // Only a byte of exactly 1 counts as enabled; 2 or 255 give false.
        this.FeatureData[Utility.FeatureSet.Briretec.Enabled].Rows.Add(tempData == 1);
    }
}
