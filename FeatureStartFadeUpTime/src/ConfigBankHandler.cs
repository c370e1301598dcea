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
internal class ConfigBankHandler : BankAccessBase {
    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigBankHandler"/> class.
    /// </summary>
    /// <param name="commManager">The communication manager that handles the sending and receiving of messages.</param>
    public ConfigBankHandler(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Gets the <see cref="List{UInt16}"/> representing the memory banks that are used by this feature.
    /// </summary>
    /// <returns>A <see cref="List{UInt16}"/> representing the memory banks that are used by this feature.</returns>
    public override List<UInt16> UsedMemoryBanks() { return new List<UInt16> { (UInt16)ConstantTable.kz(9) }; }

    /// <summary>
    /// Reads the Start Fade Up Time from the specified network node.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    { ReadMemoryBank((ushort)ConstantTable.kz(9), (byte)ConstantTable.kz(6), (byte)ConstantTable.kz(5), ResponseCatcher, node); }

    /// <summary>
    /// Generates the code to set the Start Fade Up Time of the specified network node.
    /// </summary>
    /// <param name="value">The value to set.</param>
    /// <param name="node">The network node to receive the generated code.</param>
    protected override void WriteBankValue(int value, NetworkNode node)
    {
        byte[] data = default(byte[]);
        byte[] startFadeUpTime = BitConverter.GetBytes(Convert.ToUInt16(value));

        Array.Reverse(startFadeUpTime);
        data = new byte[ConstantTable.kz(10)];
        data[ConstantTable.kz(0)] = startFadeUpTime[ConstantTable.kz(0)];
        data[ConstantTable.kz(2)] = startFadeUpTime[ConstantTable.kz(2)];
        WriteCommandEntry((ushort)ConstantTable.kz(11), (byte)ConstantTable.kz(12), data, node, ConstantTable.kz(2) != 0);
    }

    /// <summary>
    /// Decodes the reply from the driver and reports the Start Fade Up Time it holds.
    /// </summary>
    protected override void HandleReply(CommunicationMessage message)
    {
        ushort startFadeUpTime = default(ushort);
        byte[] data = message.Data;

        Array.Reverse(data);
        startFadeUpTime = BitConverter.ToUInt16(data, ConstantTable.kz(0));
        ResponseCatcher(startFadeUpTime);
    }
}
