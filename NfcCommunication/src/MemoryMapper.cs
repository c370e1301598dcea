/*
 * Base class for the mappers: keeps banks keyed by a ushort id, next to four flag bytes and a data
 * buffer. Banks are added once, then fetched by id, found by Group, or listed.
 */
using System.Collections.Generic;
using System.Linq;

internal abstract class MemoryMapper
{
    private readonly Dictionary<ushort, MemoryBank> _memoryBanks = new Dictionary<ushort, MemoryBank>();
    internal byte Flag0 { get; set; }
    internal byte Flag1 { get; set; }
    internal byte Flag2 { get; set; }
    internal byte Flag3 { get; set; }
    internal byte[] Data { get; set; }

    internal void AddBank(ushort id, MemoryBank memoryBank)
    {
        // A duplicate id is ignored, so the first bank added under an id is the one kept.
        if(!this._memoryBanks.ContainsKey(id))
            this._memoryBanks.Add(id, memoryBank);
    }

    internal bool TryGetBank(ushort id, out MemoryBank memoryBank)
    {
        return this._memoryBanks.TryGetValue(id, out memoryBank);
    }

    internal bool FindBankId(int index, out ushort memorybankId)
    {
        // Takes the first bank whose Group equals index, in dictionary enumeration order; with no
        // match the default pair has a null Value, and the id comes back as 0.
        KeyValuePair<ushort, MemoryBank> kvp = this._memoryBanks.FirstOrDefault(x => x.Value.Group == index);
        if(kvp.Value == null)
        {
            memorybankId = 0;
            return false;
        }
        memorybankId = kvp.Key;
        return true;
    }

    internal List<ushort> GetBankIds()
    {
        return _memoryBanks.Select(x => x.Key).ToList();
    }
}
