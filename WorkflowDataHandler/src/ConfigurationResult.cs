namespace DevLayer.Activity
{
    /// <summary>
    /// Outcome of configuring one device, as written to the data log.
    /// </summary>
    public enum ConfigurationResult
    {
        Failed,
        Success
    }
}
