using NfcCommunication;

/// <summary>
/// Bank handler of the header versions that keep the driver's dirty bytes in the tag header
/// (sector 1, bytes 4 to 7, that is block 33).
/// </summary>
internal abstract class NfcWriteOperationBase : CommandHandler
{
    private const int DIRTY_BYTES_BLOCK_ADDRESS = 33;

    private readonly CommAdapter _adapter;

    protected NfcWriteOperationBase(CommAdapter adapter, MemoryMapper nfcDataStructure) : base(adapter, nfcDataStructure)
    {
        _adapter = adapter;
    }

    /// <summary>
    /// Writes the 4 dirty bytes to the tag header.
    /// </summary>
    protected CommunicationResult SetDirtyBytes(byte[] dirtyBytes)
    {
        return NfcResultExtensions.WriteBlocks(DIRTY_BYTES_BLOCK_ADDRESS, 1, dirtyBytes, _adapter)
            ? CommunicationResult.Success()
            : CommunicationResult.CommunicationFailed();
    }
}
