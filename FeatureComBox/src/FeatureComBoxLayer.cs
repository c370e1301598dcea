/*
 * Sets up the ComBox layer over a communication manager, sizes its cache to one value per
 * ComBoxParameters name, and declares memory bank 11 as the only bank it uses.
 */
using System.Collections.Generic;
using System;
using CommLayer;
using CommLayerInterface;
using FeatureComBox;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using DeviceLayerInterface;

partial class FeatureComBoxLayer : NetworkLayerBase {

    public FeatureComBoxLayer(ICommunicationManager commManager) : base(commManager) {
        _values = new int[Enum.GetNames(typeof(ComBoxParameters)).Length];
    }

    public override List<ushort> UsedMemoryBanks() => new List<ushort>() { 11 };
}
