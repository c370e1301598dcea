using System.Collections.Generic;

using CommLayer;
using NetworkLayout;

using Command = CommLayerInterface.CommunicationMessage;

class LockingBankAccess : BasicBankAccess
{
	public LockingBankAccess( ICommunicationManager commManager ) : base( commManager ) {}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List< ushort >() { 0x5A00 };
	}

	protected override void RequestManualStatus( NetworkNode node )
	{
		ReadMemoryBank( 0x5A00, 0x00, 0x1, ( result ) => OnManualStatus( result ), node );
	}

	protected override void ApplyEnabledState( bool enabled, NetworkNode node )
	{
		byte Param = (byte) ( enabled ? 0x1 : 0x0 );
		// Unlock first and lock last so the one-byte write at offset 0 happens while the bank is
		// open, and the bank is left locked.
		UnlockMemoryBank( 0x5A00, node );
		WriteMemoryBank( 0x5A00, 0x00, new byte[] { Param }, node );
		LockMemoryBank( 0x5A00, node );
	}

	protected override void ProcessResponse( Command message )
	{
		// Only a first data byte of exactly 0x01 reads as on; any other value reads as off.
		OnManualStatus( message.Data[0] == 0x01 );
	}
}
