namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesLanralinMultiChannel {
        int? MultiChannelMinNumberOfChannels { get; set; }
        int? MultiChannelMaxNumberOfChannels { get; set; }
        int? MultiChannelLanralinEnableHide { get; set; }
        int? MultiChannelLanralinMinCurrentSum { get; set; }
        int? MultiChannelLanralinMaxCurrentSum { get; set; }
        int? MultiChannelLanralinDefaultCurrentChannel1 { get; set; }
        int? MultiChannelLanralinDefaultCurrentChannel2 { get; set; }
        int? MultiChannelLanralinMinCurrentChannel1 { get; set; }
        int? MultiChannelLanralinMaxCurrentChannel1 { get; set; }
        int? MultiChannelLanralinMinCurrentChannel2 { get; set; }
        int? MultiChannelLanralinMaxCurrentChannel2 { get; set; }
        int? MultiChannelLanralinMinCurrentChannel3 { get; set; }
        int? MultiChannelLanralinMaxCurrentChannel3 { get; set; }
        int? MultiChannelLanralinMinCurrentChannel4 { get; set; }
        int? MultiChannelLanralinMaxCurrentChannel4 { get; set; }
        int? MultiChannelLanralinMinCurrentChannel5 { get; set; }
        int? MultiChannelLanralinMaxCurrentChannel5 { get; set; }
        int? MultiChannelLanralinMinCurrentChannel6 { get; set; }
        int? MultiChannelLanralinMaxCurrentChannel6 { get; set; }
    }
}
