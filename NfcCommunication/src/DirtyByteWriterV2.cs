/*
 * Marks memory banks dirty by setting one bit per bank in a four-byte bitmap held in the mapper's
 * Payload, then passes that bitmap to SetDirtyBytes. GetDirtyIndices turns bank ids into bit
 * indices using each bank's Size. After a successful write, WriteMemoryBanks replaces Payload with
 * a zeroed array, so each call starts with no bits set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NfcCommunication;

internal class DirtyByteWriterV2 : NfcWriteOperationBase
{
    private const int NUMBER_OF_DIRTY_BYTES = 4;

    private readonly ChrBankedMapper _nfcDataStructureV2;

    internal DirtyByteWriterV2(CommAdapter adapter, ChrBankedMapper nfcDataStructureV2) : base(adapter, nfcDataStructureV2)
    {
        _nfcDataStructureV2 = nfcDataStructureV2;
    }

    internal override CommunicationResult WriteMemoryBanks(List<ushort> memoryBankIds)
    {
        if (memoryBankIds == null)
        {
            throw new ArgumentNullException(nameof(memoryBankIds));
        }

        // An empty list returns success without touching Payload or calling SetDirtyBytes.
        if (!memoryBankIds.Any())
        {
            return CommunicationResult.Success();
        }

        List<int> indices;
        var indexesResult = GetDirtyIndices(memoryBankIds, out indices);

        if (indexesResult.Result != ResultValue.success)
        {
            return indexesResult;
        }

        // GetDirtyIndices skips ids with no matching bank, so fewer indices than ids means at
        // least one id was unknown; no bit has been set yet at this point.
        if (indices.Count < memoryBankIds.Count)
        {
            return CommunicationResult.CommunicationFailed();
        }

        foreach (var index in indices)
        {
            // Bits are numbered from the last byte: index 10 gives byte 4-1-1=2 and bit 10%8=2,
            // mask 0x04. Indices of 32 and above give a negative byte and throw.
            int m = NUMBER_OF_DIRTY_BYTES - 1 - index / 8;

            if (m < 0)
            {
                throw new InvalidOperationException(string.Format(NfcCommunication.Strings.UnexpectedValue, index));
            }

            _nfcDataStructureV2.Payload[m] |= (byte)(0x01 << (index % 8));
        }

        var setDirtyBytesResult = SetDirtyBytes(_nfcDataStructureV2.Payload);

        if (setDirtyBytesResult.Result != ResultValue.success)
        {
            return setDirtyBytesResult;
        }

        // New dirty indexes are set and written to the tag
        _nfcDataStructureV2.Payload = new byte[NUMBER_OF_DIRTY_BYTES];

        return setDirtyBytesResult;
    }

    internal override CommunicationResult GetDirtyIndices(IEnumerable<ushort> memoryBankIds, out List<int> indices)
    {
        indices = new List<int>();

        foreach (var memoryBankId in memoryBankIds)
        {
            ushort memoryBank = memoryBankId;
            MemoryBank index;

            if (!_nfcDataStructureV2.TryGetBank(memoryBank, out index))
            {
                continue;
            }

            indices.Add(index.Size);
        }

        return CommunicationResult.Success();
    }
}
