/*
 * Declares settable lumen minimum, maximum and step size, each nullable and so optional.
 */
using System;

namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesLumenSelection {

        Nullable <int> MinLumen { get; set; }
        Nullable <int> MaxLumen { get; set; }
        Nullable <int> StepSize { get; set; }
    }
}
