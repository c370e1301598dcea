using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// This method gets the CLI CRC usage.
    /// </summary>
    protected override void ReadUseCrc(NetworkNode node)
    {
        // Reads one byte; the callback in the matching partial file turns it into a boolean.
        ReadMemoryBank(UserMemoryBank, UseCrcAddress, 1, GetUseCrcCallback, node);
    }
}
