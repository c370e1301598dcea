/*
 * Writes a store command to a node through one data container entry, in five writes that must stay
 * in order: LOCK_ADDR gets UNLOCK_BYTE, then eight zero parameter bytes, the command byte, its
 * checksum, and finally LOCK_BYTE back at LOCK_ADDR. Only the last write registers a callback,
 * which raises Done after a short delay if the reply echoes LOCK_BYTE; a null reply or any other
 * byte leaves Done unraised.
 */
using System;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Stores the device data to EEPROM by writing the store command through the generic command entry.
/// </summary>
internal class EepromStoreHandler : HandlerBase {

    private const ushort GENERIC_COMMAND_ENTRY = 51202;
    private const byte LOCK_ADDR = 2;
    private const byte UNLOCK_BYTE = 85;
    private const byte LOCK_BYTE = 255;
    private const byte PARAM_ADDR = 4;
    private const byte COMMAND_ADDR = 12;
    private const byte CHECKSUM_ADDR = 13;
    private const byte STORE_TO_EEPROM_COMMAND = 12;
    private const int PARAM_LENGTH = 8;
    private const int STORE_DELAY_MS = 100;

    internal override void StoreData(NetworkNode node)
    {
        WriteStoreCommand(node);
    }

    private void WriteStoreCommand(NetworkNode node)
    {
        ICommunicationManager communicationManager = CommunicationManager.Instance;

        // The checksum is taken over the command byte alone, with an empty second array.
        byte checksum = Calculation.CalculateCheckSum(new byte[] { STORE_TO_EEPROM_COMMAND }, Array.Empty<byte>());

        communicationManager.DataContainerWrite(node, GENERIC_COMMAND_ENTRY, LOCK_ADDR, new byte[] { UNLOCK_BYTE }, null, null);
        communicationManager.DataContainerWrite(node, GENERIC_COMMAND_ENTRY, PARAM_ADDR, new byte[PARAM_LENGTH], null, null);
        communicationManager.DataContainerWrite(node, GENERIC_COMMAND_ENTRY, COMMAND_ADDR, new byte[] { STORE_TO_EEPROM_COMMAND }, null, null);
        communicationManager.DataContainerWrite(node, GENERIC_COMMAND_ENTRY, CHECKSUM_ADDR, new byte[] { checksum }, null, null);
        communicationManager.DataContainerWrite(node, GENERIC_COMMAND_ENTRY, LOCK_ADDR, new byte[] { LOCK_BYTE }, OnLockWritten, null);
    }

    private void OnLockWritten(CommunicationMessage message)
    {
        if (message == null)
        {
            return;
        }
        // Done is raised only when the reply's first byte equals LOCK_BYTE.
        if (message.Data[0] != LOCK_BYTE)
        {
            return;
        }
        Thread.Sleep(STORE_DELAY_MS);
        RaiseDone();
    }
}
