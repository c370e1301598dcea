/*
 * Decodes read replies into _values and passes the array on once the last block arrives.
 * ResetValues marks every entry -1 before a read. HandleReceivedMessage picks the entry from the
 * reply's address, using the same address-to-index map that WriteNodeBanks writes from.
 */
using System;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using DeviceLayerInterface;

partial class FeatureComBoxLayer {
    private void ResetValues() {
        for (int i = 0; i < _values.Length; i++) {
            _values[i] = -1;
        }
    }

    protected override void HandleReceivedMessage(CommunicationMessage message) {
        switch (message.Addr) {
            case 24:
                _values[0] = Convert.ToInt32(message.Data[0]);
                break;
            case 25:
                _values[6] = Convert.ToInt32(message.Data[0]);
                break;
            case 26:
                _values[7] = Convert.ToInt32(message.Data[0]);
                break;
            case 27:
                _values[4] = Convert.ToInt32(message.Data[0]);
                break;
            case 20:
                _values[10] = Convert.ToInt32(message.Data[0]);
                break;
            case 21:
                _values[9] = Convert.ToInt32(message.Data[0]);
                break;
            case 22:
                _values[8] = Convert.ToInt32(message.Data[0]);
                break;
            case 23:
                // Byte 2 is ignored; bytes 1, 33, ?, 7 give 65536 + 8448 + 7 = 73991.
                _values[3] = Convert.ToInt32(message.Data[0] << 16 | message.Data[1] << 8 | message.Data[3]);
                break;
            case 19:
                _values[1] = Convert.ToInt32(message.Data[0]);
                break;
            case 28:
                // The first two bytes form a big-endian value, so bytes 4 and 5 give 1029; the
                // third byte is ignored.
                _values[5] = Convert.ToInt32(message.Data[0] << 8 | message.Data[1]);
                // Only address 28 triggers ValuesReceived, so any entry whose reply has not been
                // handled by then is still -1.
                ValuesReceived(_values);
                break;
            // Replies from any other address leave _values unchanged.
            default:
                break;
        }
    }
}
