namespace PluginInterface
{
    /// <summary>
    /// A part of the program that a plug-in can ask for.
    /// </summary>
    public enum PluginDependency
    {
        DeviceLayer
    }
}
