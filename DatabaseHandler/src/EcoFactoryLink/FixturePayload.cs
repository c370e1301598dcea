namespace DatabaseHandler.EcoFactoryLink
{
    /// <summary>
    /// The fixture part of a fixture driver combination uploaded to Component Cloud.
    /// </summary>
    public class FixturePayload
    {
    }
}
