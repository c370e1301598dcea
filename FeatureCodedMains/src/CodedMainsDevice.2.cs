/*
 * Reads and writes one device's settings, all held in the single memory bank given by
 * ConstantSource.nd(6), using the read, write, unlock and lock helpers of MemoryBankDeviceBase.
 * Each Request method starts a bank read and passes a callback. That callback turns bytes of the
 * reply into rows of the FeatureData table for each feature. Each Apply method and
 * __n5af0acca57065538ce20fc86 unlock the bank, write bytes to fixed addresses, then lock it again.
 * The private Write helpers share one shape: they pack a byte into an array and hand it to
 * WriteMemoryBank with the bank and an address.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

class CodedMainsDevice : MemoryBankDeviceBase
{
    public CodedMainsDevice(CommLayer.ICommunicationManager commManager)
      : base(commManager)
    {
    }

    /// <summary>
    /// Builds a new list on each call, holding only the bank that every read and write in this
    /// class uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() =>
      new List<ushort>() { (ushort) ConstantSource.nd(6) };

    protected override void RequestEnabledState(NetworkNode node)
    {
      // The two bytes and the callback go to ReadMemoryBank; OnEnabledStateRead later interprets
      // the first byte of the reply.
      byte by1 = (byte) ConstantSource.nd(5);
      byte by2 = (byte) ConstantSource.nd(1);
      Action<CommunicationMessage> p0 = new Action<CommunicationMessage>(this.OnEnabledStateRead);
      this.ReadMemoryBank((ushort) ConstantSource.nd(6), by1, by2, p0, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
      // The encoding matches OnEnabledStateRead: enabled writes nd(1) and disabled writes nd(0),
      // so a value written here reads back as the same bool.
      byte value = (byte) (enabled ? ConstantSource.nd(1) : ConstantSource.nd(0));
      // The write to address nd(5) sits between an unlock and a lock of the same bank, as in every
      // other Apply method here.
      this.UnlockMemoryBank((ushort) ConstantSource.nd(6), node);
      this.WriteLevel(value, (byte) ConstantSource.nd(5), node);
      this.LockMemoryBank((ushort) ConstantSource.nd(6), node);
    }

    protected override void RequestOverrideState(NetworkNode node)
    {
      byte by1 = (byte) ConstantSource.nd(7);
      byte by2 = (byte) ConstantSource.nd(1);
      Action<CommunicationMessage> p0 = new Action<CommunicationMessage>(this.OnOverrideStateRead);
      this.ReadMemoryBank((ushort) ConstantSource.nd(6), by1, by2, p0, node);
    }

    protected override void ApplyOverrideState(bool isOverridden, NetworkNode node)
    {
      // The mapping is inverted compared with the enabled flag: overridden writes nd(0), and
      // OnOverrideStateRead reports true only when it reads nd(0) back.
      byte value = (byte) (isOverridden ? ConstantSource.nd(0) : ConstantSource.nd(1));
      this.UnlockMemoryBank((ushort) ConstantSource.nd(6), node);
      this.WriteLevel(value, (byte) ConstantSource.nd(7), node);
      this.LockMemoryBank((ushort) ConstantSource.nd(6), node);
    }

    protected override void RequestFadeSettings(NetworkNode node)
    {
      // This one read covers the fade, fallback, power-on and scene values, and OnFadeSettingsRead
      // splits the reply.
      byte by1 = (byte) ConstantSource.nd(8);
      byte by2 = (byte) ConstantSource.nd(9);
      Action<CommunicationMessage> p0 = new Action<CommunicationMessage>(this.OnFadeSettingsRead);
      this.ReadMemoryBank((ushort) ConstantSource.nd(6), by1, by2, p0, node);
    }

    /// <summary>
    /// values must hold all seventeen keys used below. A missing key throws KeyNotFoundException
    /// partway through, after the unlock and any earlier writes, so the final LockMemoryBank is not
    /// reached.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(
      Dictionary<string, byte> values,
      NetworkNode node)
    {
      this.UnlockMemoryBank((ushort) ConstantSource.nd(6), node);
      this.WriteFadeTime(values[FeatureSet.CodedMains.FadeTime], node);
      this.WriteFastFadeTime(values[FeatureSet.CodedMains.FastFadeTime], node);
      this.WriteFallbackDetectionTime(values[FeatureSet.CodedMains.FallbackDetectionTime], node);
      this.WritePowerOnLevel(values[FeatureSet.CodedMains.PowerOnLevel], node);
      this.WriteLevel(values[FeatureSet.CodedMains.Scene0], (byte) ConstantSource.nd(10), node);
      this.WriteLevel(values[FeatureSet.CodedMains.Scene1], (byte) ConstantSource.nd(11), node);
      this.WriteLevel(values[FeatureSet.CodedMains.Scene2], (byte) ConstantSource.nd(12), node);
      this.WriteLevel(values[FeatureSet.CodedMains.Scene3], (byte) ConstantSource.nd(13), node);
      this.WriteLevel(values[FeatureSet.CodedMains.Scene4], (byte) ConstantSource.nd(14), node);
      this.WriteLevel(values[FeatureSet.CodedMains.Scene5], (byte) ConstantSource.nd(15), node);
      this.WriteLevel(values[FeatureSet.CodedMains.Scene6], (byte) ConstantSource.nd(16), node);
      // Scene7 uses address nd(9) instead of nd(17), and Scene8 onward continue from nd(17).
      this.WriteLevel(values[FeatureSet.CodedMains.Scene7], (byte) ConstantSource.nd(9), node);
      this.WriteLevel(values[FeatureSet.CodedMains.Scene8], (byte) ConstantSource.nd(17), node);
      this.WriteLevel(values[FeatureSet.CodedMains.Scene9], (byte) ConstantSource.nd(18), node);
      this.WriteLevel(values[FeatureSet.CodedMains.Scene10], (byte) ConstantSource.nd(19), node);
      this.WriteLevel(values[FeatureSet.CodedMains.Scene11], (byte) ConstantSource.nd(20), node);
      this.WriteLevel(values[FeatureSet.CodedMains.Scene12], (byte) ConstantSource.nd(21), node);
      this.LockMemoryBank((ushort) ConstantSource.nd(6), node);
    }

    /// <summary>
    /// Writes fadeTime to address nd(8) of the bank. The byte-to-int-to-byte round trip leaves the
    /// value unchanged, so 200 stays 200.
    /// </summary>
    private void WriteFadeTime(byte fadeTime, NetworkNode node)
    {
      ushort by1 = (ushort) ConstantSource.nd(6);
      byte by2 = (byte) ConstantSource.nd(8);
      byte[] numArray = new byte[ConstantSource.nd(1)];
      int index = ConstantSource.nd(0);
      int num = (int) fadeTime;
      numArray[index] = (byte) num;
      this.WriteMemoryBank(by1, by2, numArray, node);
    }

    /// <summary>
    /// Same pattern as WriteFadeTime, at address nd(22).
    /// </summary>
    private void WriteFastFadeTime(byte fastFadeTime, NetworkNode node)
    {
      ushort by1 = (ushort) ConstantSource.nd(6);
      byte by2 = (byte) ConstantSource.nd(22);
      byte[] numArray = new byte[ConstantSource.nd(1)];
      int index = ConstantSource.nd(0);
      int num = (int) fastFadeTime;
      numArray[index] = (byte) num;
      this.WriteMemoryBank(by1, by2, numArray, node);
    }

    /// <summary>
    /// Same pattern again, at address nd(23).
    /// </summary>
    private void WriteFallbackDetectionTime(byte fallbackDetectionTime, NetworkNode node)
    {
      ushort by1 = (ushort) ConstantSource.nd(6);
      byte by2 = (byte) ConstantSource.nd(23);
      byte[] numArray = new byte[ConstantSource.nd(1)];
      int index = ConstantSource.nd(0);
      int num = (int) fallbackDetectionTime;
      numArray[index] = (byte) num;
      this.WriteMemoryBank(by1, by2, numArray, node);
    }

    /// <summary>
    /// No range check is made, so any byte value, 0 to 255, is written as given to address nd(24).
    /// </summary>
    private void WritePowerOnLevel(byte dimPercentage, NetworkNode node)
    {
      ushort by1 = (ushort) ConstantSource.nd(6);
      byte by2 = (byte) ConstantSource.nd(24);
      byte[] numArray = new byte[ConstantSource.nd(1)];
      int index = ConstantSource.nd(0);
      int num = (int) dimPercentage;
      numArray[index] = (byte) num;
      this.WriteMemoryBank(by1, by2, numArray, node);
    }

    /// <summary>
    /// General form of the helpers above: the caller supplies the address. The enabled, override
    /// and scene writes use it.
    /// </summary>
    private void WriteLevel(byte dimPercentage, byte address, NetworkNode node)
    {
      ushort by1 = (ushort) ConstantSource.nd(6);
      byte by2 = address;
      byte[] numArray = new byte[ConstantSource.nd(1)];
      int index = ConstantSource.nd(0);
      int num = (int) dimPercentage;
      numArray[index] = (byte) num;
      this.WriteMemoryBank(by1, by2, numArray, node);
    }

    /// <summary>
    /// Appends a row rather than replacing one, so each read adds another row to that feature's
    /// table. FeatureData must already hold an entry for feature.
    /// </summary>
    private void AddFeatureRow(string feature, object value)
    {
      object[] row = new object[ConstantSource.nd(1)];
      row[ConstantSource.nd(0)] = value;
      this.FeatureData[feature].Rows.Add(row);
    }

    /// <summary>
    /// True only when the first reply byte equals nd(1); any other value, not just nd(0), counts as
    /// disabled.
    /// </summary>
    private void OnEnabledStateRead(CommunicationMessage message) => this.AddFeatureRow(FeatureSet.CodedMains.Enabled, (object) ((int) message.Data[ConstantSource.nd(0)] == ConstantSource.nd(1)));

    /// <summary>
    /// True only when the byte equals nd(0); any other value counts as not overridden.
    /// </summary>
    private void OnOverrideStateRead(CommunicationMessage message) => this.AddFeatureRow(FeatureSet.CodedMains.Override, (object) ((int) message.Data[ConstantSource.nd(0)] == ConstantSource.nd(0)));

    /// <summary>
    /// The indices are positions in the reply to the RequestFadeSettings read, not the addresses
    /// used by the Write helpers. For example, FadeTime is written at address nd(8) but read from
    /// index nd(0), and Scene0 is written at nd(10) but read from nd(5). The reply must be long
    /// enough for every index used.
    /// </summary>
    private void OnFadeSettingsRead(CommunicationMessage message)
    {
      this.AddFeatureRow(FeatureSet.CodedMains.FadeTime, (object) message.Data[ConstantSource.nd(0)]);
      this.AddFeatureRow(FeatureSet.CodedMains.FastFadeTime, (object) message.Data[ConstantSource.nd(1)]);
      this.AddFeatureRow(FeatureSet.CodedMains.FallbackDetectionTime, (object) message.Data[ConstantSource.nd(4)]);
      this.AddFeatureRow(FeatureSet.CodedMains.PowerOnLevel, (object) message.Data[ConstantSource.nd(25)]);
      this.AddFeatureRow(FeatureSet.CodedMains.Scene0, (object) message.Data[ConstantSource.nd(5)]);
      this.AddFeatureRow(FeatureSet.CodedMains.Scene1, (object) message.Data[ConstantSource.nd(7)]);
      this.AddFeatureRow(FeatureSet.CodedMains.Scene2, (object) message.Data[ConstantSource.nd(8)]);
      this.AddFeatureRow(FeatureSet.CodedMains.Scene3, (object) message.Data[ConstantSource.nd(22)]);
      this.AddFeatureRow(FeatureSet.CodedMains.Scene4, (object) message.Data[ConstantSource.nd(23)]);
      this.AddFeatureRow(FeatureSet.CodedMains.Scene5, (object) message.Data[ConstantSource.nd(24)]);
      this.AddFeatureRow(FeatureSet.CodedMains.Scene6, (object) message.Data[ConstantSource.nd(10)]);
      this.AddFeatureRow(FeatureSet.CodedMains.Scene7, (object) message.Data[ConstantSource.nd(11)]);
      this.AddFeatureRow(FeatureSet.CodedMains.Scene8, (object) message.Data[ConstantSource.nd(12)]);
      this.AddFeatureRow(FeatureSet.CodedMains.Scene9, (object) message.Data[ConstantSource.nd(13)]);
      this.AddFeatureRow(FeatureSet.CodedMains.Scene10, (object) message.Data[ConstantSource.nd(14)]);
      this.AddFeatureRow(FeatureSet.CodedMains.Scene11, (object) message.Data[ConstantSource.nd(15)]);
      this.AddFeatureRow(FeatureSet.CodedMains.Scene12, (object) message.Data[ConstantSource.nd(16)]);
    }
}
