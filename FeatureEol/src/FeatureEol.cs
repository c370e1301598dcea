using System.Collections.Generic;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;

class BankSixSevenDevice : MemoryBankDevice {
    public BankSixSevenDevice(ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> { ((byte)MemoryBank.MemoryBank6TractorSetup),
                                  ((byte)MemoryBank.MemoryBank7ImplementSetup)};
    }
    protected override void ReadPrimaryStatus(NetworkNode node) {
        ReadMemoryBank((byte)MemoryBank.MemoryBank6TractorSetup, (byte)EndOfLine.Id45OdoCorrTriPosition, (byte)Eol.InitialEolValue, HandleFlagMessage, node);
    }
   
    protected override void ReadSecondaryStatus(NetworkNode node) {
        ReadMemoryBank((byte)MemoryBank.MemoryBank7ImplementSetup, (byte)EndOfLine.Id46ImplSetupXmlRa, (byte)Eol.InitialEolValue, ParseScaledValue, node);
    }

    protected override void WriteFlagValue(bool enabled, NetworkNode node) {
        var data = new byte[2];
        var value = enabled ? (byte)Eol.ValueTrue : (byte)Eol.ValueFalse;

        //execute
        data[(byte)Eol.Pos1] = value;
        UnlockMemoryBank((byte)MemoryBank.MemoryBank6TractorSetup, node);
        WriteMemoryBank((byte)MemoryBank.MemoryBank6TractorSetup, (byte)EndOfLine.Id45OdoCorrTriPosition, data, node);
        LockMemoryBank((byte)MemoryBank.MemoryBank6TractorSetup, node);
    }

    protected override void WriteScaledValue(int value, NetworkNode node) {
        var data = new byte[2];
        data[(byte) Eol.Pos1] = (byte)(value / ScaleFactor);

        //execute
        UnlockMemoryBank((byte)MemoryBank.MemoryBank7ImplementSetup, node);
        WriteMemoryBank((byte)MemoryBank.MemoryBank7ImplementSetup, (byte)EndOfLine.Id46ImplSetupXmlRa, data, node);
        LockMemoryBank((byte)MemoryBank.MemoryBank7ImplementSetup, node);
    }

    protected override void ParseFlagMessage(CommunicationMessage message) {
        var value = message.Data[(byte)Eol.Pos1] == (byte)Eol.ValueTrue;
        CurrentXMLRa(value);
    }


    protected override void ParseScaledValue(CommunicationMessage message) {
        var value = message.Data[(byte)Eol.Pos1] * ScaleFactor;
        TriPosition(value);
    }


}

class BankTenDevice : MemoryBankDevice
{
    public BankTenDevice(ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> { ((byte)MemoryBank.MemoryBankD)};
    }
    protected override void ReadPrimaryStatus(NetworkNode node) {
        ReadMemoryBank((byte)MemoryBank.MemoryBankC, (byte)EolImplementHitch.Id4145CurrentXmlRaBitMask, (byte)Eol.InitialEolValue, HandleFlagMessage, node);
    }

    protected override void ReadSecondaryStatus(NetworkNode node) {
        ReadMemoryBank((byte)MemoryBank.MemoryBankD, (byte)Eol.Id4145TriPosition, (byte)Eol.InitialEolValue, ParseScaledValue, node);
    }

    protected override void WriteFlagValue(bool enabled, NetworkNode node) {
        var data = new byte[3];
        var value = enabled ? (byte)Eol.ValueTrue : (byte)Eol.ValueFalse;

        data[(byte)Eol.Pos1] = value;
        data[(byte)Eol.Pos2] = (byte)Eol.CmdCurrentxmlraBitmask;

        //execute
        WriteCommandEntry((byte)Eol.Cmd65502, (byte)Eol.Pos2, data, node, true);
    }

    protected override void WriteScaledValue(int value, NetworkNode node) {
        var data = new byte[3];
        data[(byte)Eol.Pos1] = (byte)(value / ScaleFactor);

        //execute
        WriteCommandEntry((byte)Eol.Cmd65502, (byte)Eol.Pos0, data, node, true);
    }

    protected override void ParseFlagMessage(CommunicationMessage message) {
        var value = (message.Data[(byte)Eol.Pos1] & (byte)Eol.BitMask.Raising) == (byte)Eol.BitMask.Raising;
        CurrentXMLRa(value);
    }

    protected override void ParseScaledValue(CommunicationMessage message) {
        var value = message.Data[(byte)Eol.Pos1] * ScaleFactor;
        TriPosition(value);
    }
}

class BankTenVariantDevice : BankTenDevice
{
    public BankTenVariantDevice(ICommunicationManager commManager) : base(commManager) { }
    protected override void ReadPrimaryStatus(NetworkNode node) {
        ReadMemoryBank((byte)MemoryBank.MemoryBankD, (byte)Eol.Id4144CurrentXmlRaBitMask, (byte)Eol.InitialEolValue, HandleFlagMessage, node);
    }

    protected override void WriteFlagValue(bool enabled, NetworkNode node) {
        var data = new byte[2];
        var value = enabled ? (byte)Eol.ValueTrue : (byte)Eol.ValueFalse;

        //execute
        data[(byte)Eol.Pos1] = value;
        UnlockMemoryBank((byte)MemoryBank.MemoryBankD, node);
        WriteMemoryBank((byte)MemoryBank.MemoryBankD, (byte)Eol.Id4144CurrentXmlRaBitMask, data, node);
        LockMemoryBank((byte)MemoryBank.MemoryBankD, node);
    }

    protected override void WriteScaledValue(int value, NetworkNode node) {
        var data = new byte[2];
        data[(byte)Eol.Pos1] = (byte)(value / ScaleFactor);

        //execute
        UnlockMemoryBank((byte)MemoryBank.MemoryBankD, node);
        WriteMemoryBank((byte)MemoryBank.MemoryBankD, (byte)Eol.Id4145TriPosition, data, node);
        LockMemoryBank((byte)MemoryBank.MemoryBankD, node);
    }
}
