/*
 * Uses the same dirty-bit scheme as the V2 writer, but over a RamMapper's RamData, with each
 * bank's Group value as its bit index. GetDirtyIndices fails the whole call when a found bank has
 * no Group. WriteMemoryBanks then returns that failure before any bit is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NfcCommunication;

internal class DirtyByteWriterV4 : NfcWriteOperationBase
{
    private const int NUMBER_OF_DIRTY_BYTES = 4;

    private readonly RamMapper _nfcDataStructureV4;

    internal DirtyByteWriterV4(CommAdapter adapter, RamMapper nfcDataStructureV4) : base(adapter, nfcDataStructureV4)
    {
        _nfcDataStructureV4 = nfcDataStructureV4;
    }

    internal override CommunicationResult WriteMemoryBanks(List<ushort> memoryBankIds)
    {
        if (memoryBankIds == null)
        {
            throw new ArgumentNullException(nameof(memoryBankIds));
        }
        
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

        // Unknown ids are skipped during lookup, so a shorter list means some id was not found.
        if (indices.Count < memoryBankIds.Count)
        {
            return CommunicationResult.CommunicationFailed();
        }

        foreach (var index in indices)
        {
            // Groups 0 to 7 map to RamData[3] and groups 8 to 15 map to RamData[2]. For example,
            // group 17 gives byte 4-1-2=1 and bit 17%8=1. Groups of 32 or more throw.
            int m = NUMBER_OF_DIRTY_BYTES - 1 - index / 8;

            if (m < 0)
            {
                throw new InvalidOperationException(string.Format(NfcCommunication.Strings.UnexpectedValue, index));
            }

            _nfcDataStructureV4.RamData[m] |= (byte)(0x01 << (index % 8));
        }

        // If this fails, the bits already ORed into RamData stay set for the next call.
        var setDirtyBytesResult = SetDirtyBytes(_nfcDataStructureV4.RamData);

        if (setDirtyBytesResult.Result != ResultValue.success)
        {
            return setDirtyBytesResult;
        }

        // New dirty indexes are set and written to the tag
        _nfcDataStructureV4.RamData = new byte[NUMBER_OF_DIRTY_BYTES];

        return setDirtyBytesResult;
    }

    internal override CommunicationResult GetDirtyIndices(IEnumerable<ushort> memoryBankIds, out List<int> indices)
    {
        indices = new List<int>();

        foreach (var memoryBankId in memoryBankIds)
        {
            ushort memoryBank = memoryBankId;
            MemoryBank foundIndex;

            if (!_nfcDataStructureV4.TryGetBank(memoryBank, out foundIndex))
            {
                continue;
            }

            // A bank without a Group cannot be placed in the bitmap, so the lookup stops here with
            // a failure.
            if (!foundIndex.Group.HasValue)
            {
                return CommunicationResult.CommunicationFailed();
            }

            indices.Add(foundIndex.Group.Value);
        }

        return CommunicationResult.Success();
    }
}
