using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Handles the reading, writing, code generation, and response analysis of the Start Fade Up Time feature.
/// </summary>
internal class ConfigBankWriter : ConfigBankHandler {
    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigBankWriter"/> class.
    /// </summary>
    /// <param name="commManager">The communication manager that handles the sending and receiving of messages.</param>
    internal ConfigBankWriter(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Generates the code to set the Start Fade Up Time of the specified network node.
    /// </summary>
    /// <param name="value">The value to set.</param>
    /// <param name="node">The network node to receive the generated code.</param>
    protected override void WriteBankValue(int value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.kz(9), node);
        WriteMemoryBank((ushort)ConstantTable.kz(9), (byte)ConstantTable.kz(6), Conversion.ToBigEndianByteArray((ushort)value), node);
        LockMemoryBank((ushort)ConstantTable.kz(9), node);
    }
}
