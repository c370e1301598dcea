namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesDynadimmerDualChannel {
        int? MinimumDimLevel { get; set; }
        bool? ClipToMinDimLevel { get; set; }
        int? MCDynadimNrOfScenes { get; set; }
        bool? ShowFadeTime { get; set; }
        DynadimExtendedFadeTime? ShowExtendedFadetime { get; set; }
        bool? ShowOverride { get; set; }
        DynadimTimeBased? ShowTimeBased { get; set; }
    }
}
