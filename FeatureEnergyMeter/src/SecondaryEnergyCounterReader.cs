using CommLayer;

/// <summary>
/// Adds nothing to MemoryBankReader; all bank reading comes from the base class.
/// </summary>
class SecondaryEnergyCounterReader : MemoryBankReader
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager">Reference to the CommManager</param>
    public SecondaryEnergyCounterReader(ICommunicationManager commManager)
        : base(commManager)
    {
    }
}
