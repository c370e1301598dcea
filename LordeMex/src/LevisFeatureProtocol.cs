namespace LordeMex
{
    /// <summary>
    /// The border status a feature control's widget shows for a setting the device does not have.
    /// No file names its value; Disabled is taken.
    /// </summary>
    public static class LevisFeatureProtocol
    {
        public const BorderStatus Not_Available = BorderStatus.Disabled;
    }
}
