using System;
using CommLayer;
using DeviceLayerInterface;
using Common;
using Utility;

internal class VoltageConfigurator : TagCommandBase
{
    internal VoltageConfigurator(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    protected override void WriteVoltageLevels(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkLayout.NetworkNode node)
    {
        ushort Delay = 0x00;

        ushort Stopdim = (ushort)(startlevel * Common.Constants.OneSecondInmS);

        Delay = (ushort)(stopLevel * Common.Constants.OneSecondInmS);

        base.UnlockMemoryBank((ushort)Common.Constants.AmpDimMemoryBank, node);
        base.WriteMemoryBank((ushort)Common.Constants.AmpDimMemoryBank, (byte)Common.Constants.AmpDimStartVoltageAddress, Utility.Conversion.ToBigEndianByteArray((ushort)startVoltage), node);
        base.WriteMemoryBank((ushort)Common.Constants.AmpDimMemoryBank, (byte)Common.Constants.AmpDimStopVoltageAddress, Utility.Conversion.ToBigEndianByteArray((ushort)stopVoltage), node);
        base.WriteMemoryBank((ushort)Common.Constants.AmpDimMemoryBank, (byte)Common.Constants.AmpDimStopRampTimeAddress, Utility.Conversion.ToBigEndianByteArray(Stopdim), node);
        base.WriteMemoryBank((ushort)Common.Constants.AmpDimMemoryBank, (byte)Common.Constants.AmpDimStartRampTimeAddress, Utility.Conversion.ToBigEndianByteArray(Delay), node);
        base.LockMemoryBank((ushort)Common.Constants.AmpDimMemoryBank, node);
    }

    protected override void WriteEnabledFlag(bool enabled, NetworkLayout.NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)Common.Constants.AmpDimMemoryBank, node);

        byte[] enabledData = new byte[Common.Constants.AmpDimEnabledLength];
        enabledData[GenericPacketReadMemoryBankResponse.DataIndex.BANK_DATA] = Utility.Conversion.ToByte(enabled);
        base.WriteMemoryBank((ushort)Common.Constants.AmpDimMemoryBank, (byte)Common.Constants.AmpDimEnabledAddress, enabledData, node);

        base.LockMemoryBank((ushort)Common.Constants.AmpDimMemoryBank, node);
    }

    protected override void ReadStatusBank(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)Common.Constants.AmpDimMemoryBank, (byte)Common.Constants.AmpDimEnabledAddress, (byte)Common.Constants.AmpDimEnabledLength, new Action<CommLayerInterface.CommunicationMessage>(HandleReadResponse), node);
    }

    protected override void HandleReadResponse(CommLayerInterface.CommunicationMessage message)
    {
        var adImplimented = Convert.ToBoolean(message.Data[GenericPacketReadMemoryBankResponse.DataIndex.BANK_DATA]);
        this.IsAmpDimImplemented(adImplimented);
    }
}
