/*
 * Handles BankedMapper data without marking anything dirty. WriteMemoryBanks returns success and
 * does nothing, while GetDirtyIndices maps known bank ids to each bank's Size.
 */
using System.Collections.Generic;
using NfcCommunication;

internal sealed class MemoryBankReaderV1 : CommandHandler
{
    private readonly BankedMapper _nfcDataStructureV1;

    public MemoryBankReaderV1(CommAdapter adapter, BankedMapper nfcDataStructureV1) : base(adapter, nfcDataStructureV1)
    {
        _nfcDataStructureV1 = nfcDataStructureV1;
        MaxNumberOfBuckets = 3;
    }

    /// <summary>
    /// Succeeds for any input, null included, without touching the mapper.
    /// </summary>
    internal override CommunicationResult WriteMemoryBanks(List<ushort> memoryBankIds)
    {
        return CommunicationResult.Success();
    }

    internal override CommunicationResult GetDirtyIndices(IEnumerable<ushort> memoryBankIds, out List<int> indices)
    {
        indices = new List<int>();

        foreach (var memoryBankId in memoryBankIds)
        {
            ushort memoryBank = memoryBankId;
            MemoryBank index;

            // Unknown ids are skipped silently, and the call returns success even if none matched.
            if (!_nfcDataStructureV1.TryGetBank(memoryBank, out index))
            {
                continue;
            }

            indices.Add(index.Size);
        }

        return CommunicationResult.Success();
    }
}
