/*
 * Reads and writes one memory bank on a network node to get and set a power-supply state.
 * ReadSettings requests that bank and routes the reply to _response, and HandleReadResponse turns
 * one data byte into a boolean. ApplyPowerState writes one state byte between an unlock and a lock
 * of the same bank. Every bank number, offset and byte value comes from ConfigValues.kp.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

internal class PowerSupplyBankDriver : MemoryBankDeviceBase
{
    #region Constructor
    public PowerSupplyBankDriver( CommLayer.ICommunicationManager commManager ) : base( commManager )
    {
        // The proxy wraps the same communication manager given to the base class.
        _commInterfaceProxy = new CommLayer.InterfaceProxy.CommunicationInterfaceProxy( commManager );
    }
    #endregion

    /// <summary>
    /// Keep this bank number in step with the bank read in ReadSettings and written in
    /// ApplyPowerState.
    /// </summary>
    public override List<ushort> UsedMemoryBanks( )
    {
        return new List<ushort>
        {
            ( ushort )ConfigValues.kp( 4 )
        };
    }

    protected override void ReadSettings( NetworkNode node )
    {
        ReadMemoryBank(
            ( ushort )ConfigValues.kp( 4 ),
            ( byte )ConfigValues.kp( 3 ),
            ( byte )ConfigValues.kp( 0 ),
            new Action<CommunicationMessage>( _response ),
            node );
    }

    protected override void HandleReadResponse( CommunicationMessage message )
    {
        var powerSupplyState = message.Data[ ConfigValues.kp( 1 ) ];
        // The result is true only when the byte at index kp(1) equals kp(0), so any other value
        // reads as false.
        _response( powerSupplyState == ConfigValues.kp( 0 ) );
    }

    protected override void ApplyPowerState( bool enabled, NetworkNode node )
    {
        var on = enabled;

        if ( !on )
            _commInterfaceProxy.EnablePowerSupply( node );

        // This is the inverse of the read check, so a state written here reads back as the same
        // boolean.
        var powerSupplyState = enabled ? ConfigValues.kp( 0 ) : ConfigValues.kp( 1 );
        // The write sits between an unlock and a lock of the same bank, in that order.
        UnlockMemoryBank( ( ushort )ConfigValues.kp( 4 ), node );
        var data = new byte[ ConfigValues.kp( 0 ) ];
        data[ ConfigValues.kp( 1 ) ] = ( byte )powerSupplyState;
        WriteMemoryBank( ( ushort )ConfigValues.kp( 4 ), ( byte )ConfigValues.kp( 3 ), data, node );
        LockMemoryBank( ( ushort )ConfigValues.kp( 4 ), node );
    }
}
