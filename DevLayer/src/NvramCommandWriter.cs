/*
 * Saves a node's data to non-volatile memory with three writes to one data container: unlock,
 * store command, then lock. Only the final lock write has a response handler. That handler reports
 * completion through RaiseDone after a fixed two-second pause.
 */
using DeviceLayerInterface;
using CommLayer;
using NetworkLayout;
using System.Threading;

internal class NvramCommandWriter : HandlerBase
{
    private const ushort COMMAND_STORE_TO_NVRAM = 0x5600;

    private const byte LOCK_ADDR = 2;

    private const byte UNLOCK_BYTE = 0x55;

    private const byte LOCK_BYTE = 0xFF;

    private const byte ACTIVATION_STATUCS_ADDR = 4;

    private const byte STORE_TO_EEPROM_COMMAND = 1;

    internal override void StoreData(NetworkNode node)
    {
        Store(node);
    }

    private void Store(NetworkNode node)
    {
        // Uses the shared singleton manager instead of an injected one.
        ICommunicationManager commManager = CommunicationManager.Instance;

        // Unlock
        commManager.DataContainerWrite(
            node,
            COMMAND_STORE_TO_NVRAM,
            LOCK_ADDR,
            new byte[] { UNLOCK_BYTE },
            null
            );

        // Store
        commManager.DataContainerWrite(
            node,
            COMMAND_STORE_TO_NVRAM,
            ACTIVATION_STATUCS_ADDR,
            new byte[] { STORE_TO_EEPROM_COMMAND },
            null
            );

        // Lock
        commManager.DataContainerWrite(
            node,
            COMMAND_STORE_TO_NVRAM,
            LOCK_ADDR,
            new byte[] { LOCK_BYTE },
            OnStoreNvramResponse
            );
    }

    private void OnStoreNvramResponse(CommLayerInterface.CommunicationMessage message)
    {
        while (message != null)
        {
            // Completion is raised only when the reply's byte at the function-code index equals
            // the lock value. Any other reply, or a null message, leaves without raising it.
            if (message.Data[CommonConsts.FunctionCode] == LOCK_BYTE)
            {
                // Blocks the responding thread for two seconds before reporting completion.
                Thread.Sleep(2000);
                RaiseDone();
            }

            break;
        }
    }
}
