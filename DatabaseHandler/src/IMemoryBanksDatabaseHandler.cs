namespace DatabaseHandler
{
    /// <summary>
    /// The memory bank layouts (Database/MemoryBanks.db): where each named parameter sits in a
    /// memory bank, for each layout version (major, minor) of that bank.
    /// Both look-ups throw DatabaseException when the database cannot be opened or read.
    /// </summary>
    public interface IMemoryBanksDatabaseHandler
    {
        /// <summary>
        /// Whether the database knows this layout version of the memory bank.
        /// </summary>
        bool CheckIfMemoryBankIsSupported(int memoryBank, int majorVersion, int minorVersion);

        /// <summary>
        /// Offset and length of the parameter in that layout, or null when the layout has no
        /// such parameter.
        /// </summary>
        MemoryBanksDatabaseHandler.ParameterValues GetParameterValues(int memoryBank, int majorVersion, int minorVersion, string parameterName);
    }
}
