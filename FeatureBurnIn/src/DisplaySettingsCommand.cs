/*
 * Maps burn-in display settings onto one device memory bank and one command entry. The base class
 * calls the request methods, which read from the bank listed by UsedMemoryBanks and route each
 * reply to a private handler. Each handler decodes the reply bytes and passes the result to dd.
 * The send methods build small byte payloads and write them all through the same WriteCommandEntry
 * target and flag. Burn-in time travels as a quotient and remainder by mo(13), and the read
 * handler rebuilds it the same way.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

internal class DisplaySettingsCommand : DeviceCommandBase
{
    /// <summary>
    /// Initializer
    /// </summary>
    ///
    /// <param name="commManager">  Manager for comm. </param>
    public DisplaySettingsCommand(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Returns a list with all the memory banks that this feature reads from or writes to.
    /// </summary>
    ///
    /// <returns>
    /// List with all memory banks used by this feature.
    /// </returns>
    public override List<UInt16> UsedMemoryBanks()
    {
        // Lists the one bank that all three read requests below also pass to ReadMemoryBank, so a
        // change to one must be made in both places.
        return new List<UInt16> { (UInt16)ValueLookup.mo(9) };
    }

    #region Get methods
    protected override void RequestFlagState(NetworkNode node)
    {
        // The three reads share this bank and differ only in their two byte arguments and the
        // handler that receives the reply.
        this.ReadMemoryBank(
            (UInt16)ValueLookup.mo(9),
            (byte)ValueLookup.mo(5),
            (byte)ValueLookup.mo(1),
            new Action<CommunicationMessage>(this.FlagStateGetResponseHandler),
            node);
    }

    protected override void RequestValueState(NetworkNode node)
    {
        this.ReadMemoryBank(
            (UInt16)ValueLookup.mo(9),
            (byte)ValueLookup.mo(2),
            (byte)ValueLookup.mo(1),
            new Action<CommunicationMessage>(this.ValueStateGetResponseHandler),
            node);
    }

    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
        this.ReadMemoryBank(
            (UInt16)ValueLookup.mo(9),
            (byte)ValueLookup.mo(10),
            (byte)ValueLookup.mo(3),
            new Action<CommunicationMessage>(this.BurnInTimeGetResponseHandler),
            node);
    }
    #endregion

    #region Get response handler methods

    /// <summary>
    /// Neither completion method uses node; each passes a constant flag, mo(0) != 0, on to de or
    /// df.
    /// </summary>
    protected override void __n54f6c2c8befae0d0c8ac7725(NetworkNode node)
    {
        CompleteFlagState();
    }

    protected override void ApplyValueResponse(NetworkNode node)
    {
        CompleteValueState();
    }
    #endregion

    #region Set methods

    protected override void SendBurnInLevel(int burnInLevel, NetworkNode node)
    {
        // Slots not assigned below stay zero, since new C# arrays are zero-filled.
        byte[] data = new byte[ValueLookup.mo(3)];

        data[ValueLookup.mo(1)] = (byte)ValueLookup.mo(5);

        // Set burn-in level
        data[ValueLookup.mo(0)] = Convert.ToByte(burnInLevel);

        // Send burn-in level
        this.WriteCommandEntry((UInt16)ValueLookup.mo(11),
            (byte)ValueLookup.mo(12),
            data, node, ValueLookup.mo(1) != 0);
    }

    protected override void SendFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[ValueLookup.mo(1)];

        // set burn-in status to reflect desired setting
        data[ValueLookup.mo(0)] = (byte)(featureEnabled ? ValueLookup.mo(3)
                                                        : ValueLookup.mo(4));

        // send burn-in enable/disable command
        this.WriteCommandEntry((UInt16)ValueLookup.mo(11),
           (byte)ValueLookup.mo(12),
           data, node, ValueLookup.mo(1) != 0);
    }

    protected override void SendBurnInTime(int burnInTime, NetworkNode node)
    {
        // Only three slots are set below; any other slot is sent as zero.
        byte[] data = new byte[ValueLookup.mo(4)];

        // Set state byte of burn-in time to signify HOURS and MINUTES
        data[ValueLookup.mo(3)] = (byte)ValueLookup.mo(0);

        // set burn-in minutes
        data[ValueLookup.mo(1)] =
                    Convert.ToByte(burnInTime % ValueLookup.mo(13));

        // set burn-in hours
        data[ValueLookup.mo(0)] =
                    Convert.ToByte(burnInTime / ValueLookup.mo(13));

        // Send burn-in time
        this.WriteCommandEntry((UInt16)ValueLookup.mo(11),
            (byte)ValueLookup.mo(12), data, node, ValueLookup.mo(1) != 0);
    }

    protected override void SendBoolOption(bool value, NetworkNode node)
    {
        byte[] data = new byte[ValueLookup.mo(1)];

        // The payload is the single constant byte mo(2), sent to the same command entry as the
        // other setters.
        data[ValueLookup.mo(0)] = (byte)ValueLookup.mo(2);

        this.WriteCommandEntry((UInt16)ValueLookup.mo(11),
            (byte)ValueLookup.mo(12), data, node, ValueLookup.mo(1) != 0);
    }

    protected override void __nbc07fdc0d074166add6118ab(bool value, NetworkNode node)
    {
        byte[] data = new byte[ValueLookup.mo(1)];

        // Same shape as SendBoolOption, but the constant byte written is mo(1).
        data[ValueLookup.mo(0)] = (byte)ValueLookup.mo(1);

        this.WriteCommandEntry((UInt16)ValueLookup.mo(11),
            (byte)ValueLookup.mo(12), data, node, ValueLookup.mo(1) != 0);
    }
    #endregion

    #region Event handler methods

    private void FlagStateGetResponseHandler(CommunicationMessage message)
    {
        // A reply whose Data is too short to contain index mo(0) throws here.
        byte flagState = message.Data[ValueLookup.mo(0)];
        // Any byte other than mo(1) is reported as false.
        dd(flagState == ValueLookup.mo(1));
    }

    private void ValueStateGetResponseHandler(CommunicationMessage message)
    {
        byte config = message.Data[ValueLookup.mo(0)];
        dd(config);
    }

    private void BurnInTimeGetResponseHandler(CommunicationMessage message)
    {
        // Inverts the packing in SendBurnInTime: d * (t / d) + t % d equals t for any non-negative
        // t whose quotient fits in a byte.
        int totalMinutes = ValueLookup.mo(13) * message.Data[ValueLookup.mo(0)]
                        + message.Data[ValueLookup.mo(1)];
        dd(totalMinutes);
    }

    private void CompleteFlagState()
    {
        de(ValueLookup.mo(0) != 0);
    }

    private void CompleteValueState()
    {
        df(ValueLookup.mo(0) != 0);
    }
    #endregion
}
