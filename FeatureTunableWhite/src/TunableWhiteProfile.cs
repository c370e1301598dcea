/*
 * Reads and writes the tunable white feature of a networked device through its memory banks and
 * turns the raw bytes into rows of the FeatureData tables. Each read entry point first clears the
 * tables it will fill. It then queues an Action built from a small state object that holds the
 * profile and the node. That action calls a read method, which names a bank, a start offset, a
 * length and a callback that parses the reply. ParseFeatureMessage fills the primary tables from
 * one message, and StoreTcOffset fills the offset table. The status callback either chains a
 * second read into StoreFlexTuneValue or records a fallback row, while the writes unlock a bank,
 * write at a fixed offset and lock it again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// All data lives in the inherited FeatureData tables; the class declares no fields of its own,
/// only nested state holders for queued reads.
/// </summary>
internal class TunableWhiteProfile : DeviceBase
{
    public TunableWhiteProfile(ICommunicationManager commManager)
      : base(commManager)
    {
    }

    /// <summary>
    /// These are the two banks that the two write methods below unlock, write and lock again.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
    {
      (ushort) CommConstants.qu(110),
      (ushort) CommConstants.qu(111)
    };
    }

    /// <summary>
    /// Clears the nineteen tables that ParseFeatureMessage fills before queueing the primary bank
    /// read, so one parsed reply leaves each of them with one fresh row, and DutyCycles with
    /// twenty-one, instead of appending beside older rows. The action is queued under the Values
    /// key rather than under any single table it fills.
    /// </summary>
    internal override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
      // The state object carries the node, so the parameterless Action can still reach it when it
      // runs.
      FirstBankReadState state = new FirstBankReadState();
      state.owner = this;
      state.node = node;
      this.FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
      this.FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
      this.FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
      this.FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
      this.FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
      this.FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
      this.FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
      this.FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
      this.FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
      this.FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
      this.FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
      this.FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
      this.FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
      this.FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
      this.FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
      this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
      this.FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
      this.FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
      this.FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();
      // The read is handed to QueueAction as a delegate instead of being called here; the status
      // argument matches the one used by both flex tune entry points.
      this.QueueAction(new Action(state.RunPrimaryRead), FeatureSet.TunableWhite.Values, (ReadWriteStatus) CommConstants.qu(3), state.node);
    }

    /// <summary>
    /// Starts the flex tune read through the status check: the queued action runs ReadStatusBank,
    /// and its callback decides whether to read the value or store a fallback row.
    /// </summary>
    internal override void ResetFlexTuneProperties(NetworkNode node)
    {
      FlexTuneReadState state = new FlexTuneReadState();
      state.owner = this;
      state.node = node;
      this.FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
      this.QueueAction(new Action(state.RunFlexTuneRead), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus) CommConstants.qu(3), state.node);
    }

    /// <summary>
    /// Like ResetFlexTuneProperties, this clears the table first, so each call leaves one row in
    /// FlexTuneProperties.
    /// </summary>
    internal override void ReadFlexTuneProperties(NetworkNode node)
    {
      // Unlike the reset path, this skips the status check and goes straight to ReadFlexTuneBank,
      // so the row comes from the device reply rather than from the fallback constant.
      SecondBankReadState state = new SecondBankReadState();
      state.owner = this;
      state.node = node;
      this.FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
      this.QueueAction(new Action(state.RunSecondaryRead), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus) CommConstants.qu(3), state.node);
    }

    protected override void ReadStatusBank(NetworkNode node)
    {
      // The status reply goes to the status callback, which may issue a further read of this same
      // bank before any row is stored.
      this.ReadMemoryBank((ushort) CommConstants.qu(112), (byte) CommConstants.qu(0), (byte) CommConstants.qu(4), new Action<CommunicationMessage>(this.__nbc07fdc0d074166add6118ab), node);
    }

    protected override void ReadFlexTuneBank(NetworkNode node)
    {
      // Uses the same bank, start offset and length as the follow-up read issued by the status
      // callback, so both flex tune paths end in StoreFlexTuneValue with the same kind of reply.
      this.ReadMemoryBank((ushort) CommConstants.qu(112), (byte) CommConstants.qu(17), (byte) CommConstants.qu(4), new Action<CommunicationMessage>(this.StoreFlexTuneValue), node);
    }

    protected override void ReadPrimaryBank(NetworkNode node)
    {
      // Reads the primary bank from the same start offset the primary write uses.
      // ParseFeatureMessage indexes this reply directly, so the reply must cover every index it
      // reads, the largest being qu(104) from the last duty cycle pass.
      this.ReadMemoryBank((ushort) CommConstants.qu(110), (byte) CommConstants.qu(12), (byte) CommConstants.qu(10), new Action<CommunicationMessage>(this.ParseFeatureMessage), node);
    }

    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
      // Reads from the secondary bank at the offset WriteSecondaryBank writes to; StoreTcOffset
      // decodes only the first two bytes of the reply.
      this.ReadMemoryBank((ushort) CommConstants.qu(111), (byte) CommConstants.qu(12), (byte) CommConstants.qu(3), new Action<CommunicationMessage>(this.StoreTcOffset), node);
    }

    protected override void __n54f6c2c8befae0d0c8ac7725(byte[] values, NetworkNode node)
    {
      // The write is bracketed by an unlock and a lock of the same bank, and it targets the region
      // that ReadPrimaryBank reads from.
      this.UnlockMemoryBank((ushort) CommConstants.qu(110), node);
      this.WriteMemoryBank((ushort) CommConstants.qu(110), (byte) CommConstants.qu(12), values, node);
      this.LockMemoryBank((ushort) CommConstants.qu(110), node);
    }

    protected override void WriteSecondaryBank(byte[] values, NetworkNode node)
    {
      // Same unlock, write, lock sequence as the primary write, aimed at the region read by the Tc
      // offset read.
      this.UnlockMemoryBank((ushort) CommConstants.qu(111), node);
      this.WriteMemoryBank((ushort) CommConstants.qu(111), (byte) CommConstants.qu(12), values, node);
      this.LockMemoryBank((ushort) CommConstants.qu(111), node);
    }

    protected override void ParseFeatureMessage(CommunicationMessage message)
    {
      // The configuration method is stored as the raw byte; unlike most fields below, it is not
      // combined with a neighbouring byte.
      byte configurationMethod = message.Data[CommConstants.qu(0)];
      object[] configurationMethodRow = new object[CommConstants.qu(4)];
      configurationMethodRow[CommConstants.qu(0)] = (object) configurationMethod;
      this.FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(configurationMethodRow);

      // Each two-byte field follows this pattern: two reply bytes go into a small buffer at slots
      // qu(0) and qu(4), Conversion.ToUShort turns the buffer into one unsigned value, and that
      // value fills the first column of a new row in the field's table.
      byte[] coolXBytes = new byte[CommConstants.qu(3)];
      coolXBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(4)];
      coolXBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(3)];
      ushort coolX = Conversion.ToUShort(coolXBytes);
      object[] coolXRow = new object[CommConstants.qu(4)];
      coolXRow[CommConstants.qu(0)] = (object) coolX;
      this.FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(coolXRow);

      byte[] coolYBytes = new byte[CommConstants.qu(3)];
      coolYBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(11)];
      coolYBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(12)];
      ushort coolY = Conversion.ToUShort(coolYBytes);
      object[] coolYRow = new object[CommConstants.qu(4)];
      coolYRow[CommConstants.qu(0)] = (object) coolY;
      this.FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(coolYRow);

      byte[] tcPhysicalCoolestBytes = new byte[CommConstants.qu(3)];
      tcPhysicalCoolestBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(13)];
      tcPhysicalCoolestBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(14)];
      ushort tcPhysicalCoolest = Conversion.ToUShort(tcPhysicalCoolestBytes);
      object[] tcPhysicalCoolestRow = new object[CommConstants.qu(4)];
      tcPhysicalCoolestRow[CommConstants.qu(0)] = (object) tcPhysicalCoolest;
      this.FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(tcPhysicalCoolestRow);

      byte[] coolRatedLmBytes = new byte[CommConstants.qu(3)];
      coolRatedLmBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(15)];
      coolRatedLmBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(16)];
      ushort coolRatedLm = Conversion.ToUShort(coolRatedLmBytes);
      object[] coolRatedLmRow = new object[CommConstants.qu(4)];
      coolRatedLmRow[CommConstants.qu(0)] = (object) coolRatedLm;
      this.FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(coolRatedLmRow);

      byte[] coolRatedCurrentBytes = new byte[CommConstants.qu(3)];
      coolRatedCurrentBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(17)];
      coolRatedCurrentBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(18)];
      ushort coolRatedCurrent = Conversion.ToUShort(coolRatedCurrentBytes);
      object[] coolRatedCurrentRow = new object[CommConstants.qu(4)];
      coolRatedCurrentRow[CommConstants.qu(0)] = (object) coolRatedCurrent;
      this.FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(coolRatedCurrentRow);

      byte[] warmXBytes = new byte[CommConstants.qu(3)];
      warmXBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(19)];
      warmXBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(20)];
      ushort warmX = Conversion.ToUShort(warmXBytes);
      object[] warmXRow = new object[CommConstants.qu(4)];
      warmXRow[CommConstants.qu(0)] = (object) warmX;
      this.FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(warmXRow);

      byte[] warmYBytes = new byte[CommConstants.qu(3)];
      warmYBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(21)];
      warmYBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(22)];
      ushort warmY = Conversion.ToUShort(warmYBytes);
      object[] warmYRow = new object[CommConstants.qu(4)];
      warmYRow[CommConstants.qu(0)] = (object) warmY;
      this.FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(warmYRow);

      byte[] tcPhysicalWarmestBytes = new byte[CommConstants.qu(3)];
      tcPhysicalWarmestBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(23)];
      tcPhysicalWarmestBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(24)];
      ushort tcPhysicalWarmest = Conversion.ToUShort(tcPhysicalWarmestBytes);
      object[] tcPhysicalWarmestRow = new object[CommConstants.qu(4)];
      tcPhysicalWarmestRow[CommConstants.qu(0)] = (object) tcPhysicalWarmest;
      this.FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(tcPhysicalWarmestRow);

      byte[] warmRatedLmBytes = new byte[CommConstants.qu(3)];
      warmRatedLmBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(25)];
      warmRatedLmBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(26)];
      ushort warmRatedLm = Conversion.ToUShort(warmRatedLmBytes);
      object[] warmRatedLmRow = new object[CommConstants.qu(4)];
      warmRatedLmRow[CommConstants.qu(0)] = (object) warmRatedLm;
      this.FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(warmRatedLmRow);

      byte[] warmRatedCurrentBytes = new byte[CommConstants.qu(3)];
      warmRatedCurrentBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(27)];
      warmRatedCurrentBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(28)];
      ushort warmRatedCurrent = Conversion.ToUShort(warmRatedCurrentBytes);
      object[] warmRatedCurrentRow = new object[CommConstants.qu(4)];
      warmRatedCurrentRow[CommConstants.qu(0)] = (object) warmRatedCurrent;
      this.FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(warmRatedCurrentRow);

      // Light output over Tc is the only field after the configuration method that is kept as a
      // single raw byte rather than decoded.
      object[] lightOutputOverTcRow = new object[CommConstants.qu(4)];
      lightOutputOverTcRow[CommConstants.qu(0)] = (object) message.Data[CommConstants.qu(29)];
      this.FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(lightOutputOverTcRow);

      byte[] powerOnTcBytes = new byte[CommConstants.qu(3)];
      powerOnTcBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(30)];
      powerOnTcBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(31)];
      ushort powerOnTc = Conversion.ToUShort(powerOnTcBytes);
      object[] powerOnTcRow = new object[CommConstants.qu(4)];
      powerOnTcRow[CommConstants.qu(0)] = (object) powerOnTc;
      this.FeatureData[FeatureSet.TunableWhite.PowerOnTc].Rows.Add(powerOnTcRow);

      byte[] coolLanralinBytes = new byte[CommConstants.qu(3)];
      coolLanralinBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(38)];
      coolLanralinBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(39)];
      ushort coolLanralin = Conversion.ToUShort(coolLanralinBytes);
      object[] coolLanralinRow = new object[CommConstants.qu(4)];
      coolLanralinRow[CommConstants.qu(0)] = (object) coolLanralin;
      this.FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(coolLanralinRow);

      byte[] warmLanralinBytes = new byte[CommConstants.qu(3)];
      warmLanralinBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(40)];
      warmLanralinBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(41)];
      ushort warmLanralin = Conversion.ToUShort(warmLanralinBytes);
      object[] warmLanralinRow = new object[CommConstants.qu(4)];
      warmLanralinRow[CommConstants.qu(0)] = (object) warmLanralin;
      this.FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(warmLanralinRow);

      // Offsets 42, 45, ..., 102 give twenty-one passes ((102 - 42) / 3 + 1 = 21). Each pass
      // consumes a one-byte entry followed by a two-byte value, so DutyCycles gains twenty-one
      // rows per reply; the last pass reads up to the index derived from 104.
      for (int offset = 42; offset <= 102; offset += 3)
      {
        // Duty cycle rows are sized with qu(3) rather than qu(4) and fill two columns: the raw
        // byte, then the decoded unsigned value.
        object[] dutyCycleRow = new object[CommConstants.qu(3)];
        dutyCycleRow[CommConstants.qu(0)] = (object) message.Data[CommConstants.qu(offset)];
        byte[] dutyCycleBytes = new byte[CommConstants.qu(3)];
        dutyCycleBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(offset + 1)];
        dutyCycleBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(offset + 2)];
        dutyCycleRow[CommConstants.qu(4)] = (object) Conversion.ToUShort(dutyCycleBytes);
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(dutyCycleRow);
      }

      // These three Tc fields are parsed after the duty cycle loop, but their indices do not
      // depend on it; the order only decides when each table gains its row.
      byte[] tcCoolestBytes = new byte[CommConstants.qu(3)];
      tcCoolestBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(32)];
      tcCoolestBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(33)];
      ushort tcCoolest = Conversion.ToUShort(tcCoolestBytes);
      object[] tcCoolestRow = new object[CommConstants.qu(4)];
      tcCoolestRow[CommConstants.qu(0)] = (object) tcCoolest;
      this.FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows.Add(tcCoolestRow);

      byte[] tcWarmestBytes = new byte[CommConstants.qu(3)];
      tcWarmestBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(34)];
      tcWarmestBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(35)];
      ushort tcWarmest = Conversion.ToUShort(tcWarmestBytes);
      object[] tcWarmestRow = new object[CommConstants.qu(4)];
      tcWarmestRow[CommConstants.qu(0)] = (object) tcWarmest;
      this.FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows.Add(tcWarmestRow);

      byte[] systemFailureTcBytes = new byte[CommConstants.qu(3)];
      systemFailureTcBytes[CommConstants.qu(0)] = message.Data[CommConstants.qu(36)];
      systemFailureTcBytes[CommConstants.qu(4)] = message.Data[CommConstants.qu(37)];
      ushort systemFailureTc = Conversion.ToUShort(systemFailureTcBytes);
      object[] systemFailureTcRow = new object[CommConstants.qu(4)];
      systemFailureTcRow[CommConstants.qu(0)] = (object) systemFailureTc;
      this.FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows.Add(systemFailureTcRow);
    }

    protected override void StoreTcOffset(CommunicationMessage message)
    {
      // The same two-slot buffer is used, but it is decoded with Conversion.ToShort rather than
      // ToUShort, so the offset is stored as a signed value and can be negative.
      byte[] numArray = new byte[CommConstants.qu(3)];
      numArray[CommConstants.qu(0)] = message.Data[CommConstants.qu(0)];
      numArray[CommConstants.qu(4)] = message.Data[CommConstants.qu(4)];
      short num1 = Conversion.ToShort(numArray);
      // The row is appended without clearing the table first; the primary read entry point does
      // not clear TcOffset either.
      DataRowCollection rows = this.FeatureData[FeatureSet.TunableWhite.TcOffset].Rows;
      object[] objArray = new object[CommConstants.qu(4)];
      objArray[CommConstants.qu(0)] = (object) num1;
      rows.Add(objArray);
    }

    protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
    {
      byte status = message.Data[CommConstants.qu(0)];
      // When the status byte equals qu(17), a second read of the same bank fetches the flex tune
      // value and no fallback row is written. For any other status, a single row holding qu(0) is
      // added without further device traffic.
      if (status == CommConstants.qu(17))
      {
        // message.Node is used because the callback has no other way to reach the node the status
        // read was issued for.
        this.ReadMemoryBank((ushort) CommConstants.qu(112), (byte) CommConstants.qu(17), (byte) CommConstants.qu(4), new Action<CommunicationMessage>(this.StoreFlexTuneValue), message.Node);
        return;
      }
      DataRowCollection rows = this.FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows;
      object[] objArray = new object[CommConstants.qu(4)];
      // The fallback value is the constant qu(0) itself, not a byte taken from the reply.
      objArray[CommConstants.qu(0)] = (object) CommConstants.qu(0);
      rows.Add(objArray);
    }

    protected override void StoreFlexTuneValue(CommunicationMessage message)
    {
      DataRowCollection rows = this.FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows;
      object[] objArray = new object[CommConstants.qu(4)];
      // Only the first reply byte is stored, whatever length the read requested.
      objArray[CommConstants.qu(0)] = (object) message.Data[CommConstants.qu(0)];
      rows.Add(objArray);
    }

    /// <summary>
    /// Holds the profile and node captured when the primary read is queued, so the parameterless
    /// Action can pass the node to ReadPrimaryBank when it runs.
    /// </summary>
    private sealed class FirstBankReadState
    {
      internal TunableWhiteProfile owner;
      internal NetworkNode node;

      internal void RunPrimaryRead()
      {
        owner.ReadPrimaryBank(node);
      }
    }

    /// <summary>
    /// Same capture for the reset path; its action enters through ReadStatusBank, so the status
    /// check decides what gets stored.
    /// </summary>
    private sealed class FlexTuneReadState
    {
        internal TunableWhiteProfile owner;
        internal NetworkNode node;

        internal void RunFlexTuneRead()
        {
            owner.ReadStatusBank(node);
        }
    }

    /// <summary>
    /// Same capture for ReadFlexTuneProperties; its action goes straight to ReadFlexTuneBank with
    /// no status check.
    /// </summary>
    private sealed class SecondBankReadState
    {
        internal TunableWhiteProfile owner;
        internal NetworkNode node;

        internal void RunSecondaryRead()
        {
            owner.ReadFlexTuneBank(node);
        }
    }
  }
