namespace FeatureSelfContainedEmergency
{
    /// <summary>
    /// Regions, stored in the view model as a byte. No file gives the codes; they count from 0.
    /// </summary>
    public enum RegionSelection
    {
        Australia,
        UnitedStates
    }
}
