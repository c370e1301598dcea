namespace Utility
{
    /// <summary>
    /// The edition or mode the program and its workflows run as; it decides which screens,
    /// features and checks are offered.
    /// </summary>
    public enum ApplicationProfile
    {
        Basic,
        Pro,
        Professional,
        Expert,
        Engineering,
        LightWeight,
        DiCal,
        Free,
        Licensed,
        MultiOne,
        MultiOneLite,
        MultioneExpress,
        Workflow,
        ReferenceSetup,
        BleApp,
        FeatureHandler,
        FeatureLockReader,
        DEFAULT,
        DALI,
        EMEA,
        NA
    }
}
