/// <summary>
/// Memory mapper that adds a settable integer counter to the inherited bank registry.
/// </summary>
internal class BankedMapper : MemoryMapper
{
    internal int Counter { get; set; }
}
