using System;
using Utility;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;

internal class ConfigBankWriter : ConfigBankReader
{
    internal ConfigBankWriter( ICommunicationManager commManager )
        : base( commManager )
    {

    }

    #region Protected Methods

    protected override void WriteNodeValue( Int32 value, NetworkNode node )
    {
        UnlockMemoryBank( (UInt16)BankIdTable.kz( 9 ), node );

        WriteMemoryBank( (UInt16)BankIdTable.kz( 9 ), (Byte)BankIdTable.kz( 6 ),
            Conversion.ToBigEndianByteArray( (UInt16)value ), node );

        LockMemoryBank( (UInt16)BankIdTable.kz( 9 ), node );
    }

    #endregion

}
