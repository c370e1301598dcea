/*
 * Picks the handler for a node: non-NFC nodes always get DefaultHandler, while NFC nodes get one
 * chosen by the store setting.
 */
using DeviceLayerInterface;
using NetworkLayout;

/// <summary>
/// Selects the handler that stores device data for a given node.
/// </summary>
internal static class HandlerFactory {

    internal static HandlerBase CreateHandler(NetworkNode node, StoreSubmbToNvram storeSubmbToNvram)
    {
        if (node.Type == ProtocolType.Nfc)
        {
            return CreateHandler(storeSubmbToNvram);
        }
        return new DefaultHandler();
    }

    private static HandlerBase CreateHandler(StoreSubmbToNvram storeSubmbToNvram)
    {
        if (storeSubmbToNvram == StoreSubmbToNvram.StoreToEeprom)
        {
            return new EepromStoreHandler();
        }
        if (storeSubmbToNvram == StoreSubmbToNvram.NvramCommand)
        {
            return new NvramCommandWriter();
        }
        // Any other setting on an NFC node falls back to DefaultHandler, which raises Done at
        // once.
        return new DefaultHandler();
    }
}
