/// <summary>
/// RamMapper subclass with no members of its own, so it behaves exactly like RamMapper.
/// </summary>
internal class BasicRamMapper : RamMapper
{
}
