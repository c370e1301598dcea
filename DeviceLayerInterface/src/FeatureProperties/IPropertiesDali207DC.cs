namespace DeviceLayerInterface.FeatureProperties {
    /// <summary>
    /// The device reports no properties of its own for this feature yet.
    /// </summary>
    public interface IPropertiesDali207DC {
    }
}
