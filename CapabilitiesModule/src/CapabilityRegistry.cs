/*
 * Holds two settable lookup tables keyed by CapabilityKey: one maps to lists of Capability, the
 * other to a single FeatureId2. Both start empty.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using System.Collections.Generic;
using NetworkLayout;

internal class CapabilityRegistry
{

    internal Dictionary<CapabilityKey, List<Capability>> DependencyMap { get; set; } = new Dictionary<CapabilityKey, List<Capability>>();
    internal Dictionary<CapabilityKey, FeatureId2> CapabilityMap { get; set; } = new Dictionary<CapabilityKey, FeatureId2>();
}
