using NfcCommunication;
using NfcCommunication.NfcInterop;

/// <summary>
/// The NFC reader as the comm layer, the memory manager, the bank handlers and the discovery use
/// it: one selected reader, the tag on its antenna, and the tag memory in blocks of 4 bytes.
/// </summary>
internal interface CommAdapter
{
    void Connect(NfcReader reader);

    bool Disconnect();

    bool IsConnected();

    NfcResult ConfigureReaderMode();

    bool IsReaderReady();

    bool IsTagPresent();

    string GetApplication();

    string GetVersion();

    byte? GetHardwareVersion();

    string GetUniqueChipId();

    bool WriteRfSwitchOn();

    bool InventoryIso144443A();

    void Initialize();

    void PrepareMemoryRead();

    ResultValue EnableExtendedMemoryAccess();

    void SetOdmId(int odmId);

    ResultValue ReadBlock(int block, out byte[] nfcData);

    ResultValue WriteBlock(int block, byte[] value);
}
