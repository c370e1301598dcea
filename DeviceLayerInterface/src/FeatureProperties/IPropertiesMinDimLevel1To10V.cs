namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesMinDimLevel1To10V {
        int? MinDimLvl1To10VMin { get; set; }
        int? MinDimLvl1To10VMax { get; set; }
        bool? MinDimLvl1To10VHasEnabled { get; set; }
        bool? MinDimLvl1To10VCurveSelection { get; set; }
        bool? HasDimToOff { get; set; }
        bool? MinDimLvl1To10VCurvedSelectable { get; set; }
        bool? MinDimLvl1To8VLinearSelectable { get; set; }
        bool? MinDimLvl1To8VLogSelectable { get; set; }
        bool? MinDimLvl1To9VLinearSelectable { get; set; }
        bool? MinDimLvl1To9VReversedLinearSelectable { get; set; }
        bool? MinDimLvl0To5VReversedLinearSelectable { get; set; }
    }
}
