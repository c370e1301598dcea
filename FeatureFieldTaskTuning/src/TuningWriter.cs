using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

/// <summary>
/// The Generics Task to Read Or Write Field Task Tunning Value.
/// </summary>
internal class TuningWriter : MemoryBankTask
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="TuningWriter" /> class.
    /// </summary>
    /// <param name="commManager">The CommManager.</param>
    public TuningWriter(ICommunicationManager commManager)
            : base(commManager)
    {
    }

    #endregion

    #region IGenericsTask Members

    /// <summary>
    /// Gets the used memory banks.
    /// </summary>
    /// <returns>The list of the memory banks</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
                   {
                           NodeMemoryBank.FieldTaskTuning
                   };
    }

    /// <summary>
    /// Reads the field task tuning value from the node.
    /// </summary>
    /// <param name="node">The target node</param>
    protected override void OnReadValue(NetworkNode node)
    {
        this.ReadMemoryBank(NodeMemoryBank.FieldTaskTuning, NodeMemoryBankParameter.FieldTaskTuningValue, 1, OnReadValue, node);
    }

    protected override void WriteTuningValue(int fieldTaskTuningValue, NetworkNode node)
    {
        this.UnlockMemoryBank(NodeMemoryBank.FieldTaskTuning, node);

        this.WriteMemoryBank(
                NodeMemoryBank.FieldTaskTuning,
                NodeMemoryBankParameter.FieldTaskTuningValue,
                new[] {(byte)fieldTaskTuningValue},
                node);

        this.LockMemoryBank(NodeMemoryBank.FieldTaskTuning, node);
    }

    /// <summary>
    /// Called when [read].
    /// </summary>
    /// <param name="message">The message.</param>
    protected override void OnMessageReceived(CommunicationMessage message)
    {
        OnReadValue(message.Data[0]);
    }

    #endregion
}
