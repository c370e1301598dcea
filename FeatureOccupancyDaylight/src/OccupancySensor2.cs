using System;
using System.Data;
using Utility;
using FeatureGenerics;
using DeviceLayerInterface;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using LokCmdSet;

/// <summary>
/// Exposes the occupancy mode and eco level, each one byte at its own address in the same combined
/// bootloader bank, through one-column tables in FeatureData.
/// </summary>
class OccupancySensor2 : OccupancySensor
{       
    #region "Constructor"

    /// <summary>
    /// The tables must be registered here because every getter and setter indexes FeatureData by
    /// these keys before queuing anything.
    /// </summary>
    internal OccupancySensor2(ICommunicationManager commManager)
        : base(commManager)
    {           
        //creae the output format for the generic buffer
        DataTable tempEco = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
        DataTable tempOccupancy = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
        // Typed as byte so each row holds exactly the single byte taken from a reply.
        tempOccupancy.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
        tempEco.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
        // Each table is stored under the same key as its own name and column, so callers read it
        // with one constant.
        FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, tempOccupancy);
        FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, tempEco);            
    }
 
    #endregion

    #region "Methods"

    #region "Getters"       

    /// <summary>
    /// This api will add the payloads to get the occupancy mode from the lamp
    /// </summary>
    /// <param name="node">node in the unit</param>
    internal void RefreshOccupancy(NetworkNode node)
    {
        // To handle any unforeseen issue, we need to clear the features data already stored. 
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        //Read the memory bank which holds the occupancy mode
        Action action = () => ReadBootLoaderBank7(node);
        // Queue the action which does all the operation of reading the specfic data for the specific node
        QueueAction(action, FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.GetOccupancyModeRequest, node);
    }

    /// <summary>
    /// This api will add the payloads to get the eco mode from the lamp
    /// </summary>
    /// <param name="node">node in the unit</param>
    internal void RefreshEcoLevel(NetworkNode node)
    {
        // To handle any unforeseen issue, we need to clear the features data already stored. 
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        //Read the memory bank which holds the eco level
        Action action = () => ReadBootLoaderBank8(node);
        // Queue the action which does all the operation of reading the specfic data for the specific node
        QueueAction(action, FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.GetOccupancyModeRequest, node);
    }

    #endregion

    #region "Setters"

    /// <summary>
    /// This will add all the required payloads for writing the occupancy mode of the lamp 
    /// </summary>
    /// <param name="occupancyMode">occupancy mode the lamp will be set to</param>
    /// <param name="node">Node for which the request will be sent to</param>
    internal void SetOccupancyMode(byte occupancyMode, NetworkNode node)
    {
        // To handle any unforeseen issue, we need to clear the features data already stored. 
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();

        //Unlock, write and lock the bank in one action for writing the occupancy mode
        Action action = () => WriteBootLoaderBank7(occupancyMode, node);

        //Queue the action which does all the operation of writing the specfic data for the specific node
        QueueAction(action, FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.SetOccupancyModeRequest, node);
    }

    /// <summary>
    /// This will add all the required payloads for writing the EcoMode of the lamp 
    /// </summary>
    /// <param name="ecoLevel">Eco mode the lamp will be set to</param>
    /// <param name="node">Node for which the request will be sent to</param>
    internal void SetEcoLevel(byte ecoLevel, NetworkNode node)
    {
        // To handle any unforeseen issue, we need to clear the features data already stored. 
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();

        //Unlock, write and lock the bank in one action for writing the eco level
        Action action = () => WriteBootLoaderBank8(ecoLevel, node);

        //Queue the action which does all the operation of writing the specfic data for the specific node
        QueueAction(action, FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.SetOccupancyModeRequest, node);
    }
  
    #endregion
    #region "Helpers"

    /// <summary>
    /// This function will read the bootloader memory bank and responsible for providing all
    /// the required status to the user
    /// </summary>
    /// <param name="node"></param>
    private void ReadBootLoaderBank7(NetworkNode node)
    {
        // Both reads share this bank and this callback, so only the address tells the replies
        // apart.
        ReadMemoryBank(OccupancyDaylight.DATA_BOOTLOADER_COMBINED_BANK, OccupancyDaylight.OCCUPANCY_BLE_MEMADDR, OccupancyDaylight.OCCUPANCY_BLE_DATALENGTH, ProcessDaylightOccupancyMode, node);
    }

    /// <summary>
    /// This function will read the bootloader memory bank and responsible for providing all
    /// the required status to the user
    /// </summary>
    /// <param name="node"></param>
    private void ReadBootLoaderBank8(NetworkNode node)
    {
        // Same bank and callback as the occupancy read; ECO_BLE_MEMADDR is what routes the reply
        // to the eco table.
        ReadMemoryBank(OccupancyDaylight.DATA_BOOTLOADER_COMBINED_BANK, OccupancyDaylight.ECO_BLE_MEMADDR, OccupancyDaylight.ECO_BLE_DATALENGTH, ProcessDaylightOccupancyMode, node);
    }

    /// <summary>
    /// This function will write the required occupancy mode to the lamp
    /// </summary>
    /// <param name="occupancyMode">Occupancy mode to be written</param>
    /// <param name="node">Lamp node address</param>
    private void WriteBootLoaderBank7(Byte occupancyMode, NetworkNode node)
    {
        //Unlock the bank
        UnlockMemoryBank(OccupancyDaylight.DATA_BOOTLOADER_COMBINED_BANK, node);

        //Write the appropriate bank and data length in one payload for writing the occupancy mode
        byte[] data = new byte[OccupancyDaylight.OCCUPANCY_BLE_DATALENGTH];
        // A new array is zero-filled, so every byte except the one at MEMBANK_BYTE_OFFSET is
        // written as zero. The offset must be below the data length or this throws
        // IndexOutOfRangeException.
        data[OccupancyDaylight.MEMBANK_BYTE_OFFSET] = occupancyMode;
        // This write goes out between the unlock and the lock of the same bank.
        WriteMemoryBank(OccupancyDaylight.DATA_BOOTLOADER_COMBINED_BANK, OccupancyDaylight.OCCUPANCY_BLE_MEMADDR,
            data, node);

        //Lock the bank
        LockMemoryBank(OccupancyDaylight.DATA_BOOTLOADER_COMBINED_BANK, node);

    }

    /// <summary>
    /// This function will write the required eco level to the lamp
    /// </summary>
    /// <param name="ecoLevel">Eco level to be written</param>
    /// <param name="node">Lamp node address</param>
    private void WriteBootLoaderBank8(Byte ecoLevel, NetworkNode node)
    {
        //Unlock the bank
        UnlockMemoryBank(OccupancyDaylight.DATA_BOOTLOADER_COMBINED_BANK, node);

        //Write the appropriate bank and data length in one payload for writing the eco level
        byte[] data = new byte[OccupancyDaylight.ECO_BLE_DATALENGTH];
        // Same layout as the occupancy write: zeros except the eco value at MEMBANK_BYTE_OFFSET.
        data[OccupancyDaylight.MEMBANK_BYTE_OFFSET] = ecoLevel;
        WriteMemoryBank(OccupancyDaylight.DATA_BOOTLOADER_COMBINED_BANK, OccupancyDaylight.ECO_BLE_MEMADDR,
            data, node);

        //Lock the bank
        LockMemoryBank(OccupancyDaylight.DATA_BOOTLOADER_COMBINED_BANK, node);

    }

    /// <summary>
    /// REsponsible for handling the response of Eco and Ocuupancy mode
    /// </summary>
    /// <param name="message">Incoming message</param>
    private void ProcessDaylightOccupancyMode(CommunicationMessage message)
    {
        // Get the memory address of the response
        byte nodeAddress = message.Addr;
        // The switch uses the address the reply came from, not the request that was queued, to
        // choose the table.
        switch (nodeAddress)
        {
            case OccupancyDaylight.OCCUPANCY_BLE_MEMADDR:
                // Each matching reply appends one row, and the Clear before each request leaves
                // only rows from later replies.
                FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Rows.Add(message.Data[OccupancyDaylight.MEMBANK_BYTE_OFFSET]);
                break;

            case OccupancyDaylight.ECO_BLE_MEMADDR:
                FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Rows.Add(message.Data[OccupancyDaylight.MEMBANK_BYTE_OFFSET]);
                break;

            // A reply from any other address adds nothing, so the matching table stays empty after
            // its Clear.
            default:
                return;
        }
    }


    #endregion
    #endregion
}
