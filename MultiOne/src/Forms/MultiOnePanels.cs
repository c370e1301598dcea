namespace MultiOne.Forms
{
    /// <summary>
    /// The dockable panels of the main window; FormController builds one panel per value.
    /// </summary>
    internal enum MultiOnePanels
    {
        Network,
        Features,
        TestFeatures,
        Commands,
        DeviceProperties,
        Traceability,
        Logging,
        Query,
        Scheduler,
        EnergyMeter,
        Diagnostics,
        Installer,
        Datacontainer,
        DetailedLogging,
        Sniffer
    }
}
