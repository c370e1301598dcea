/*
 * Reads and writes the luminaire maintenance block of one memory bank on a network node, starting
 * at address 0x04 and laid out by the saver's MemoryOffset enum. A write unlocks the bank, writes
 * the block and locks the bank again. A read decodes the reply into three feature tables for the
 * data handler.
 */
using CommLayerInterface;
using FeatureDiagnostics.DiiA;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class LuminaireMemoryAccess : MaintenanceScript
{
    const ushort FEATURE_MB = 52992;
    const byte FIRST_ADDRESS = 0x04;
    const int NUMBER_OF_BYTES = 4;

    public LuminaireMemoryAccess(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// This one bank is the only bank reported as used.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { FEATURE_MB };
    }

    protected override void OnNodeRequested(NetworkNode node)
    {
        // The reply is handed to OnMessageReceived for decoding.
        ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES, OnMessageReceived, node);
    }

    protected override void OnWriteRequested(byte[] values, NetworkNode node)
    {
        // The write sits between unlock and lock, so the bank is locked again right after it.
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, FIRST_ADDRESS, values, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        FeatureData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire].Rows.Add(message.Data[(int)DiiADiagnosticsLuminaireMaintenanceSaver.MemoryOffset.RatedMedianUsefulLifeOfLuminaire]);
        // Starts are rebuilt high byte first, e.g. 0x03 and 0xE8 give 1000, matching the byte
        // order WriteConfiguration uses.
        FeatureData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts].Rows.Add((message.Data[(int)DiiADiagnosticsLuminaireMaintenanceSaver.MemoryOffset.RatedMedianUsefulLightSourceStartsHigher] << 8) | message.Data[(int)DiiADiagnosticsLuminaireMaintenanceSaver.MemoryOffset.RatedMedianUsefulLightSourceStartsLower]);
        // The raw byte is stored, and the handler removes the temperature offset afterwards.
        FeatureData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature].Rows.Add(message.Data[(int)DiiADiagnosticsLuminaireMaintenanceSaver.MemoryOffset.InternalControlGearReferenceTemperature]);
    }
}
