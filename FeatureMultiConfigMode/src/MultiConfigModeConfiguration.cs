namespace FeatureMultiConfigMode
{
    /// <summary>
    /// Configuration modes, numbered as the bits MultiConfigModeScriptV1 reads them from
    /// (OneOf207 is bit 0 of the first byte, OneOf207PlusOneOf209TC bit 0 of the second); the
    /// view model limits the mode to 8.
    /// </summary>
    public enum MultiConfigModeConfiguration : byte
    {
        OneOf207,
        TwoOf207,
        ThreeOf207,
        FourOf207,
        OneOf209TC,
        TwoOf209TC,
        OneOf209RGBWAF,
        OneOf209RGBWAFPlusXY,
        OneOf207PlusOneOf209TC
    }
}
