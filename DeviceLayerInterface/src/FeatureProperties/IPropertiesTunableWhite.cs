namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesTunableWhite {
        int? TcPhysicalWarmest { get; set; }
        int? TcPhysicalCoolest { get; set; }
        ushort? PowerOnTc { get; set; }
        ushort? SystemFailureTc { get; set; }
        byte? LightOutputOverTc { get; set; }
        byte? CctLightOutputControlOptions { get; set; }
        ushort? CctMinimumLanralin { get; set; }
        ushort? CctMaximumLanralin { get; set; }
        ushort? WarmLanralin { get; set; }
        ushort? CoolLanralin { get; set; }
        int? WarmRatedCurrent { get; set; }
        int? CoolRatedCurrent { get; set; }
        int? WarmRatedLm { get; set; }
        int? CoolRatedLm { get; set; }
        ushort? WarmX { get; set; }
        ushort? WarmY { get; set; }
        ushort? CoolX { get; set; }
        ushort? CoolY { get; set; }
        int? FlexTuneProperties { get; set; }
        bool? TouchDimTWEnabled { get; set; }
    }
}
