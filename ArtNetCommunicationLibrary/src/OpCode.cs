/// <summary>
/// Art-Net OpCodes, the values of the Art-Net specification; sent low byte first.
/// </summary>
internal enum OpCode : ushort
{
    ArtPoll = 0x2000,
    ArtPollReply = 0x2100,
    ArtDmx = 0x5000,
    ArtTodRequest = 0x8000,
    ArtTodData = 0x8100,
    ArtRdm = 0x8300
}
