namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesDynadimmer {
        int? MinimumDimLevel { get; set; }
        bool? ClipToMinDimLevel { get; set; }
        int? DynadimMaxNumberOfScenes { get; set; }
        bool? ShowFadeTime { get; set; }
        DynadimExtendedFadeTime? ShowExtendedFadetime { get; set; }
        bool? ShowOverride { get; set; }
        DynadimTimeBased? ShowTimeBased { get; set; }
        DynadimTwBased? ShowTwBased { get; set; }
    }
}
