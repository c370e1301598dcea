namespace MultiOne
{
    /// <summary>
    /// Protocol the user works with, as stored in the preferences file; DALI is the zero value a
    /// new Preferences starts with.
    /// </summary>
    public enum CommunicationMode
    {
        DALI,
        NFC,
        ZigBee,
        ArtNet,
        USB,
        CommLayer
    }
}
