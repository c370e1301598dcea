/*
 * Clears the cached values, then requests ten reads from memory bank 11 of the node at addresses
 * 19 through 28, each naming OnMessageReceived as its callback.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using DeviceLayerInterface;

partial class FeatureComBoxLayer {
    protected override void ReadNodeBanks(NetworkNode node) {
        ResetValues();
        ReadMemoryBank(11, 19, 1, OnMessageReceived, node);
        ReadMemoryBank(11, 20, 1, OnMessageReceived, node);
        ReadMemoryBank(11, 21, 1, OnMessageReceived, node);
        ReadMemoryBank(11, 22, 1, OnMessageReceived, node);
        // Addresses 23 and 28 are read as 4 and 3 bytes; every other address is a single byte.
        ReadMemoryBank(11, 23, 4, OnMessageReceived, node);
        ReadMemoryBank(11, 24, 1, OnMessageReceived, node);
        ReadMemoryBank(11, 25, 1, OnMessageReceived, node);
        ReadMemoryBank(11, 26, 1, OnMessageReceived, node);
        ReadMemoryBank(11, 27, 1, OnMessageReceived, node);
        ReadMemoryBank(11, 28, 3, OnMessageReceived, node);
    }
}
