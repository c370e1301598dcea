namespace NumericalControllerFeature.Features
{
    /// <summary>
    /// Memory banks the numerical controller features use (the values PbuSettingsFeature names
    /// as FEATURE_MB and CONTROLS_COMMAND_ENTRY_MB).
    /// </summary>
    internal enum MemoryBanks : ushort
    {
        ControllerSettings = 25661,
        Lcu2070GroupValues = 25669
    }

    /// <summary>
    /// Offsets inside a phase-selector bank; the PBU settings start at Phase2 (PBU_SETTINGS_START).
    /// </summary>
    internal enum PhaseSelectorOffset : byte
    {
        Phase2 = 4
    }

    /// <summary>
    /// Command entries of the controller-settings bank; Entry1 stores the PBU settings (PBU_2070_SETTINGS_CMD).
    /// </summary>
    internal enum ControllerSettingsOffset : byte
    {
        Entry1 = 0x75
    }
}
