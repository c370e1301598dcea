namespace DatabaseHandler.EcoFactoryLink
{
    /// <summary>
    /// The device part of a fixture driver combination uploaded to Component Cloud.
    /// </summary>
    public class DevicePayload
    {
    }
}
