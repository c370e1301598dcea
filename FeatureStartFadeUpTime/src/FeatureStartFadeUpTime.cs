using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using Device;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class PrimaryBankAccessor : MemoryBankCommandBase
{

	/// <summary>
	/// Initializes a new instance of the <see cref="PrimaryBankAccessor" /> class.
	/// </summary>
	/// <param name="commManager">The comm manager.</param>
	public PrimaryBankAccessor(ICommunicationManager commManager) : base(commManager)
	{
	}

	#region "Device-Specific Feature Information"
	/// <summary>
	/// Useds the memory banks.
	/// </summary>
	/// <returns>System.Collections.Generic.List{System.UInt16}.</returns>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>(new ushort[] {(ushort)4});
	}
	#endregion

	#region "Read from Node"
	/// <summary>
	/// Reads the memory bank.
	/// </summary>
	/// <param name="node">The node.</param>
	protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)4, (byte)126, (byte)0, cl, node);
	}
	#endregion

	#region "Write to Node"
	protected override void WriteValue(int value, NetworkLayout.NetworkNode node)
	{
		//convert this value to a byte array
		var dataBytes = BitConverter.GetBytes(Convert.ToUInt16(value));

		switch (CurrentState)
		{
			case EditAndValidateStates.state_StartingEditOperation:
				this.UnlockMemoryBank((ushort)4, node);
			break;

			case EditAndValidateStates.state_WritingEdits:

				//write the memory bank that contains the field
				WriteMemoryBank((ushort)4, (byte)126, dataBytes, node);
				break;

			case EditAndValidateStates.state_WritingValidates:

				//ensure the data is in Big endian format
				Array.Reverse(dataBytes);

				//write the data to the device
				WriteMemoryBank((ushort)4, (byte)126, dataBytes, node);
				break;

			case EditAndValidateStates.state_edit_and_validate_complete:
				this.LockMemoryBank((ushort)4, node);
				break;

			default:
				break;
		}

	}
	#endregion

	#region "Handle Response from Node"
	protected override void HandleResponse(CommLayerInterface.CommunicationMessage message)
	{
		int val = default(int);
		var dataBytes = message.Data;

		switch (CurrentState)
		{
			case EditAndValidateStates.state_ReadingValues:

				//handle the response
				val = BitConverter.ToUInt16(dataBytes, 0);
				break;

			case EditAndValidateStates.state_validate_verify:
				//ensure the data is in Big endian format
				Array.Reverse(dataBytes);

				val = BitConverter.ToUInt16(dataBytes, 0);
				break;

			default:
				break;
		}

		cl(val);
	}

	#endregion

}

internal class SecondaryBankHandler : MemoryBankCommandBase
{

	/// <summary>
	/// Initializes a new instance of the <see cref="SecondaryBankHandler" /> class.
	/// </summary>
	/// <param name="commManager">The comm manager.</param>
	public SecondaryBankHandler(ICommunicationManager commManager) : base(commManager)
	{
	}

	#region "Device-Specific Feature Information"
	/// <summary>
	/// Useds the memory banks.
	/// </summary>
	/// <returns>System.Collections.Generic.List{System.UInt16}.</returns>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>(new ushort[] {(ushort)ConstantProvider.kz(9)});
	}
	#endregion

	#region "Read from Node"
	/// <summary>
	/// Reads the memory bank.
	/// </summary>
	/// <param name="node">The node.</param>
	protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantProvider.kz(9), (byte)ConstantProvider.kz(6), (byte)ConstantProvider.kz(5), cl, node);
	}
	#endregion

}

internal class SecondaryBankWriter : SecondaryBankHandler
{

	/// <summary>
	/// Initializes a new instance of the <see cref="SecondaryBankWriter" /> class.
	/// </summary>
	/// <param name="commManager">The comm manager.</param>
	internal SecondaryBankWriter(ICommunicationManager commManager) : base(commManager)
	{
	}

}
