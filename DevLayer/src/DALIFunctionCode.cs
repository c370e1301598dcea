/// <summary>
/// The DALI commands DeviceAddressSetter sends, by the command numbers of the DALI module
/// (DaliCommands): a special command is 256 plus its place after TERMINATE (0xA1), so TERMINATE
/// is 256, DTR0 (0xA3) 257 and PROGRAM SHORT ADDRESS (0xB7) 267.
/// </summary>
internal static class DALIFunctionCode
{
    internal const int TerminalCommand = 256;
    internal const int PrepareDTRAndSelection = 257;
    internal const int SetAddress = 267;
}
