using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Handles the reading, writing, code generation, and response analysis of the Start Fade Up Time feature.
/// </summary>
internal class CounterBankHandler : BankAccessBase {
    /// <summary>
    /// Initializes a new instance of the <see cref="CounterBankHandler"/> class.
    /// </summary>
    /// <param name="commManager">The communication manager that handles the sending and receiving of messages.</param>
    public CounterBankHandler(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Gets the <see cref="List{UInt16}"/> representing the memory banks that are used by this feature.
    /// </summary>
    /// <returns>A <see cref="List{UInt16}"/> representing the memory banks that are used by this feature.</returns>
    public override List<UInt16> UsedMemoryBanks()
    { return new List<UInt16> { (UInt16)ConstantTable.kz(7) }; }

    /// <summary>
    /// Reads the Start Fade Up Time from the specified network node.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    { ReadMemoryBank((ushort)ConstantTable.kz(7), (byte)ConstantTable.kz(8), (byte)ConstantTable.kz(5), ResponseCatcher, node); }

    /// <summary>
    /// Generates the code to set the Start Fade Up Time of the specified network node.
    /// </summary>
    /// <param name="value">The value to set.</param>
    /// <param name="node">The network node to receive the generated code.</param>
    protected override void WriteBankValue(int value, NetworkNode node)
    {
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(value));
        Array.Reverse(data);
        UnlockMemoryBank((ushort)ConstantTable.kz(7), node);
        WriteMemoryBank((ushort)ConstantTable.kz(7), (byte)ConstantTable.kz(8), data, node);
        LockMemoryBank((ushort)ConstantTable.kz(7), node);
    }

    /// <summary>
    /// Decodes the reply from the driver and reports the Start Fade Up Time it holds.
    /// </summary>
    protected override void HandleReply(CommunicationMessage message)
    {
        ushort startUpDelay = default(ushort);
        byte[] data = message.Data;

        Array.Reverse(data);
        startUpDelay = BitConverter.ToUInt16(data, ConstantTable.kz(0));
        ResponseCatcher(startUpDelay);
    }
}
