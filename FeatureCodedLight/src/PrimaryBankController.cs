/*
 * Sets and reads a node's enabled state. Writes go out as a command entry, and status is read from
 * a separate memory bank. The base handler passes the read result to OnStatusRead, and
 * ProcessStatusMessage turns it into a boolean.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class PrimaryBankController : MemoryBankHandler
{
    public PrimaryBankController(ICommunicationManager commManager)
        : base(commManager)
    { }

    /// <summary>
    /// No banks are reported here, while the lockable subclass reports its bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    protected override void ReadStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.Value(4), (byte)Constants.Value(5), (byte)Constants.Value(0), OnStatusRead, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        byte[] data = null;

        byte setting = (byte)(enabled ? Constants.Value(0) : Constants.Value(1));

        data = new byte[Constants.Value(2)];
        // The setting goes at the index that ProcessStatusMessage reads.
        data[Constants.Value(1)] = setting;
        data[Constants.Value(0)] = (byte)Constants.Value(2);

        WriteCommandEntry((ushort)Constants.Value(6), (byte)Constants.Value(0), data, node, Constants.Value(0) != 0);
    }

    protected override void ProcessStatusMessage(CommunicationMessage message)
    {
        // The byte is masked first, then compared with the disabled-setting constant.
        OnStatusUpdated((message.Data[Constants.Value(1)] & Constants.Value(3)) > Constants.Value(1));
    }
}
