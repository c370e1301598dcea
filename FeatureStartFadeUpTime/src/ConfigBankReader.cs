using System;
using System.Collections.Generic;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;

internal class ConfigBankReader : MemoryBankAccessor
{
    #region Public Methods

    public ConfigBankReader( ICommunicationManager commManager )
        : base( commManager )
    {

    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>( ) { (UInt16)BankIdTable.kz( 9 ) };

    }

    #endregion

    #region Protected Methods

    protected override void AttemptDeviceReadValue( NetworkNode node )
    {
        ReadMemoryBank( (UInt16)BankIdTable.kz( 9 ),
            (Byte)BankIdTable.kz( 6 ),
            (Byte)BankIdTable.kz( 5 ),
            SendDeviceValue, node );
    }

    protected override void WriteNodeValue( Int32 value, NetworkNode node )
    {
        Byte[] value_byteArray = BitConverter.GetBytes( Convert.ToUInt16( value ) );

        Array.Reverse( value_byteArray );

        Byte[] commandCodeToSave = new Byte[ BankIdTable.kz( 10 ) ];
        commandCodeToSave[ BankIdTable.kz( 0 ) ] = value_byteArray[ BankIdTable.kz( 0 ) ];
        commandCodeToSave[ BankIdTable.kz( 2 ) ] = value_byteArray[ BankIdTable.kz( 2 ) ];

        WriteCommandEntry( (UInt16)BankIdTable.kz( 11 ), (Byte)BankIdTable.kz( 12 ),
            commandCodeToSave, node, BankIdTable.kz( 2 ) != 0 );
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
