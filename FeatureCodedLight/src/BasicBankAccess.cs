/*
 * Reads a node's manual status as one byte from bank 0x1E00, sets its enabled state through a
 * command entry, and reports results through OnManualStatus.
 */
using System.Collections.Generic;

using CommLayer;
using NetworkLayout;

using Command = CommLayerInterface.CommunicationMessage;

class BasicBankAccess : BankAccessBase
{
	public BasicBankAccess( ICommunicationManager commManager ) : base( commManager ) {}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List< ushort >();
	}

	protected override void RequestManualStatus( NetworkNode node )
	{
		ReadMemoryBank( 0x1E00, 0x0, 0x1, ( result ) => OnManualStatus( result ), node );
	}

	protected override void ApplyEnabledState( bool enabled, NetworkNode node )
	{
		byte Param = (byte) ( enabled ? 0x1 : 0x0 );
		// The payload is the enabled flag, 1 or 0, followed by 0x02.
		WriteCommandEntry( 0x1, 0x1, new byte[] { Param, 0x02 }, node, true );
	}

	protected override void ProcessResponse( Command message )
	{
		OnManualStatus( IsEnabledStatus( message ) );
	}
}
