/// <summary>
/// Memory bank access of DALI devices (DaliCommunicator): reads and writes a run of locations of
/// one bank, remembering the data transfer registers it last set.
/// </summary>
internal interface DaliModule
{
    DaliCommunicationModule.CommunicationData ReadMemoryLocation(byte shortAddress, ushort memoryBank, byte address, byte nrOfBytes);
    DaliCommunicationModule.CommunicationData WriteMemoryLocation(byte shortAddress, ushort memoryBank, byte address, byte[] data);
    void ResetTransferRegisters();
}
