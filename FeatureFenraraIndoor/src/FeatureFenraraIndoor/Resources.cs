namespace FeatureFenraraIndoor
{
    /// <summary>
    /// The installation and sensor values FenraraIndoorBinder reads. No file gives them (see the
    /// README's "Values that no file gives"): this installation is none of the test installations,
    /// sensor type n is NTC n (as the names say), and the sensor values are the minimum, 0.
    /// </summary>
    internal static class Resources
    {
        internal static InstallationIds InstallationId => InstallationIds.None;

        internal static int SnsrType1 => (int)FENRARAIndoorViewModelData.NtcOptions.Ntc1;
        internal static int SnsrType2 => (int)FENRARAIndoorViewModelData.NtcOptions.Ntc2;
        internal static int SnsrType3 => (int)FENRARAIndoorViewModelData.NtcOptions.Ntc3;
        internal static int SnsrType4 => (int)FENRARAIndoorViewModelData.NtcOptions.Ntc4;

        internal static int BetaSns1 => 0;
        internal static int BetaSns2 => 0;
        internal static int BetaSns3 => 0;
        internal static int BetaSns4 => 0;
        internal static int ResSns1 => 0;
        internal static int ResSns2 => 0;
        internal static int ResSns3 => 0;
        internal static int ResSns4 => 0;
        internal static int TurnoffPoint => 0;
        internal static int TurnoffPointSns2 => 0;
    }

    /// <summary>Installations the binder tells apart; no file gives their numbers.</summary>
    internal enum InstallationIds
    {
        None,
        H350Fixtures,
        RadioHelsinki430
    }

    /// <summary>The test installations the binder compares with.</summary>
    internal static class GlobalEtapeTestIds
    {
        internal const int ETAPE_INSTALLATIONID_H350_FIXTURES = (int)InstallationIds.H350Fixtures;
        internal const int ETAPE_INSTALLATIONID_RADIOHELSINKI_430 = (int)InstallationIds.RadioHelsinki430;
    }
}
