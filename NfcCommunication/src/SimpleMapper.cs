/// <summary>
/// ChrBankedMapper subclass with no members of its own; it inherits the payload, counter and bank
/// registry.
/// </summary>
internal class SimpleMapper : ChrBankedMapper
{
}
