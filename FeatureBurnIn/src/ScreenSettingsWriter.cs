/*
 * Reads and writes burn-in settings for a network node: an enabled flag, a level, a time and two
 * default options. Each of the three value resets asks the base class to read a span of the memory
 * bank reported by UsedMemoryBanks. The reply comes back through a callback that decodes the bytes
 * and adds a row. The two default resets add their rows directly, without any device read. Every
 * apply method builds a small byte payload and sends it through WriteCommandEntry, with the same
 * first two arguments and node flag each time.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Device-specific layout for the burn-in script; the base class supplies the reading, writing and
/// row-adding members called here.
/// </summary>
internal class ScreenSettingsWriter : BurnInScriptBase
{
    // The device data that names this script is not in this source tree; the feature's id
    // (FeatureSet.BurnIn.FeatureId) stands as the script id.
    internal static string ScriptId => FeatureSet.BurnIn.FeatureId;

    public ScreenSettingsWriter(ICommunicationManager commManager)
            : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // Only one bank is reported, and it is the same bank expression that all three reset reads
        // use.
        return new List<ushort>() { (ushort)ConstantValues.mo(9) };
    }

    protected override void ApplyResetBurnInEnabled(NetworkNode node)
    {
        // The reply is handled asynchronously by OnBurnInEnabledRead, so the row appears only
        // after the device answers.
        ReadMemoryBank((ushort)ConstantValues.mo(9),
                    (byte)ConstantValues.mo(5),
                    (byte)ConstantValues.mo(1),
                    OnBurnInEnabledRead,
                    node);
    }

    protected override void ApplyResetBurnInLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantValues.mo(9),
                    (byte)ConstantValues.mo(2),
                    (byte)ConstantValues.mo(1),
                    OnBurnInLevelRead,
                    node);
    }

    protected override void ApplyResetBurnInTime(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantValues.mo(9),
                    (byte)ConstantValues.mo(10),
                    (byte)ConstantValues.mo(3),
                    OnBurnInTimeRead,
                    node);
    }

    protected override void ApplyResetDefaultBurnInTime(NetworkNode node)
    {
        // No device read happens here; the default row is added from a constant at once.
        ShowDefaultBurnInTime();
    }

    protected override void ApplyResetDefaultBurnInLevel(NetworkNode node)
    {
        ShowDefaultBurnInLevel();
    }

    protected override void ApplyBurnInLevel(int burnInLevel, NetworkNode node)
    {
        // The level and a fixed byte go into constant slots of the payload. Convert.ToByte throws
        // OverflowException when burnInLevel is outside 0 to 255.
        byte[] data = new byte[ConstantValues.mo(3)];
        data[ConstantValues.mo(1)] = (byte)ConstantValues.mo(5);
        data[ConstantValues.mo(0)] = Convert.ToByte(burnInLevel);
        WriteCommandEntry((ushort)ConstantValues.mo(11),
                            (byte)ConstantValues.mo(12),
                            data,
                            node,
                            ConstantValues.mo(1) != 0);
    }

    protected override void ApplyBurnInTime(int burnInTime, NetworkNode node)
    {
        byte[] data = new byte[ConstantValues.mo(4)];
        data[ConstantValues.mo(3)] = (byte)ConstantValues.mo(0);
        // The time is split by a single divisor D into a remainder byte and a quotient byte. For t
        // = 3D + 2, the quotient slot holds 3 and the remainder slot holds 2. OnBurnInTimeRead
        // rebuilds D * 3 + 2 = t. A negative time, or a quotient above 255, makes Convert.ToByte
        // throw.
        data[ConstantValues.mo(1)] = Convert.ToByte(burnInTime % ConstantValues.mo(13));
        data[ConstantValues.mo(0)] = Convert.ToByte(burnInTime / ConstantValues.mo(13));
        WriteCommandEntry((ushort)ConstantValues.mo(11),
                            (byte)ConstantValues.mo(12),
                            data,
                            node,
                            ConstantValues.mo(1) != 0);
    }

    protected override void ApplyBurnInEnabled(bool featureEnabled, NetworkNode node)
    {
        byte[] value = new byte[ConstantValues.mo(1)];
        // The enabled and disabled states are sent as two different constant byte values.
        value[ConstantValues.mo(0)] = (byte)(featureEnabled ? ConstantValues.mo(3) : ConstantValues.mo(4));

        WriteCommandEntry((ushort)ConstantValues.mo(11),
                            (byte)ConstantValues.mo(12),
                            value,
                            node,
                            ConstantValues.mo(1) != 0);
    }

    protected override void ApplyDefaultBurnInLevel(bool value, NetworkNode node)
    {
        byte[] data = new byte[ConstantValues.mo(1)];
        data[ConstantValues.mo(0)] = (byte)ConstantValues.mo(2);
        WriteCommandEntry((ushort)ConstantValues.mo(11),
                            (byte)ConstantValues.mo(12),
                            data,
                            node,
                            ConstantValues.mo(1) != 0);
    }

    protected override void ApplyDefaultBurnInTime(bool value, NetworkNode node)
    {
        byte[] data = new byte[ConstantValues.mo(1)];
        data[ConstantValues.mo(0)] = (byte)ConstantValues.mo(1);
        WriteCommandEntry((ushort)ConstantValues.mo(11),
                            (byte)ConstantValues.mo(12),
                            data,
                            node,
                            ConstantValues.mo(1) != 0);
    }

    private void OnBurnInEnabledRead(CommunicationMessage message)
    {
        byte FeatureEnabled = message.Data[ConstantValues.mo(0)];
        // Only a byte equal to that one constant counts as enabled; any other value is shown as
        // disabled.
        AddBurnInEnabledRow(FeatureEnabled == ConstantValues.mo(1));
    }

    private void OnBurnInLevelRead(CommunicationMessage message)
    {
        byte burnInLevel = message.Data[ConstantValues.mo(0)];
        AddBurnInLevelRow(burnInLevel);
    }

    private void OnBurnInTimeRead(CommunicationMessage message)
    {
        // This reverses the split in ApplyBurnInTime: the first byte is multiplied by the same
        // divisor, and the second byte is added.
        int burnInTime = ConstantValues.mo(13) * message.Data[ConstantValues.mo(0)] + message.Data[ConstantValues.mo(1)];
        AddBurnInTimeRow(burnInTime);
    }

    private void ShowDefaultBurnInTime()
    {
        // The flag comes from comparing a constant, not from device data.
        AddDefaultBurnInTimeRow(ConstantValues.mo(0) != 0);
    }

    private void ShowDefaultBurnInLevel()
    {
        AddDefaultBurnInLevelRow(ConstantValues.mo(0) != 0);
    }
}
