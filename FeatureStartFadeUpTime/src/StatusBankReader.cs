using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using Utility;

internal class StatusBankReader : MemoryBankAccessor
{
    #region Public Methods

    public StatusBankReader( ICommunicationManager commManager )
        : base( commManager )
    {

    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>( ) { (UInt16)BankIdTable.kz( 7 ) };

    }

    #endregion

    #region Protected Methods

    protected override void AttemptDeviceReadValue( NetworkNode node )
    {
        ReadMemoryBank( (UInt16)BankIdTable.kz( 7 ),
            (Byte)BankIdTable.kz( 8 ),
            (Byte)BankIdTable.kz( 5 ),
            SendDeviceValue, node );
    }

    protected override void WriteNodeValue( Int32 value, NetworkNode node )
    {
        Byte[] valueByteArray = BitConverter.GetBytes( Convert.ToUInt16( value ) );

        Array.Reverse( valueByteArray );
        UnlockMemoryBank( (UInt16)BankIdTable.kz( 7 ), node );
        WriteMemoryBank( (UInt16)BankIdTable.kz( 7 ),
            (Byte)BankIdTable.kz( 8 ), valueByteArray, node );
        LockMemoryBank( (UInt16)BankIdTable.kz( 7 ), node );
    }

    protected override void HandleMessage( CommunicationMessage message )
    {
        Byte[] messageData = message.Data;

        Array.Reverse( messageData );
        Int32 valueReceived = BitConverter.ToUInt16( messageData, BankIdTable.kz( 0 ) );
        ReceiveDeviceValue( valueReceived );
    }

    #endregion

}
