namespace MultiOne
{
    /// <summary>
    /// When the connection settings window opens at start-up (Preferences.ShowConnectionSettingsWindow).
    /// </summary>
    public enum ShowConnectionSettings
    {
        WhenMissingInterfaces,
        OnlyWhenNoInterface,
        AlwaysOnStartUp,
        NeverOnStartUp
    }
}
