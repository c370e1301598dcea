/*
 * Handles one memory bank for the reset-modules-values feature: it reports that bank as used,
 * probes a node by reading from it, and writes command bytes to it between an unlock and a lock.
 * Reply messages are decoded into rows of the feature's Values table.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using NetworkLayout;

using CommLayerInterface;
using CommLayer;

using Utility;

using DeviceLayerInterface;

internal partial class MemoryBankDriver : MemoryBankAccessBase
{
    public MemoryBankDriver( ICommunicationManager commManager ) :
        base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks() =>
        new List<ushort>
        {
            (ushort)ConstantValues.kw(12)
        };

    protected override void Device_ProbeAllClassesNode( NetworkLayout.NetworkNode node ) =>
        ReadMemoryBank((ushort)ConstantValues.kw(12), (byte)ConstantValues.kw(10), (byte)ConstantValues.kw(2), cl, node);

    protected override void ProcessBankCommand( byte[] values, NetworkLayout.NetworkNode node )
    {
        // The bank is unlocked just for this single write and locked again right after it.
        UnlockMemoryBank( (ushort)ConstantValues.kw(12), node );

        WriteMemoryBank( (ushort)ConstantValues.kw(12), (byte)ConstantValues.kw(10), values, node );

        LockMemoryBank( (ushort)ConstantValues.kw(12), node );
    }

    protected override void HandleResetModulesValues( CommunicationMessage message )
    {
        // Four data bytes are merged into one uint by shifting each and OR-ing them together; the
        // byte at index kw(10) goes in unshifted.
        var value1 = ( (uint)message.Data[ConstantValues.kw(3)] << ConstantValues.kw(4)
                     | (uint)message.Data[ConstantValues.kw(6)] << ConstantValues.kw(7)
                     | (uint)message.Data[ConstantValues.kw(8)] << ConstantValues.kw(9)
                     | message.Data[ConstantValues.kw(10)] );
        // Convert.ToBoolean on a byte gives true for any nonzero value.
        var isSupported = Convert.ToBoolean(message.Data[ConstantValues.kw(11)]);

        // Only two cells of this row are filled; the other cells stay null.
        var row = new object[ ConstantValues.kw(6) ];
        row[ ConstantValues.kw(0) ] = value1;
        row[ ConstantValues.kw(3) ] = isSupported;

        FeatureData[ Utility.FeatureSet.ResetModulesValuesCommand.Values ].Rows.Add( row );
    }
}
