/*
 * Legacy memory bank reader that only passes the communication manager through.
 */
using CommLayer;

class BackupEnergyCounterReader : LegacyMemoryBankReader
{
    public BackupEnergyCounterReader(ICommunicationManager commManager)
        : base(commManager)
    {
    }
}
