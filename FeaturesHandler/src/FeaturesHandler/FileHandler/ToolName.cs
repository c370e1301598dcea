namespace FeaturesHandler.FileHandler
{
    /// <summary>
    /// The tool that wrote a configuration file.
    /// </summary>
    public enum ToolName
    {
        MultiOne
    }
}
