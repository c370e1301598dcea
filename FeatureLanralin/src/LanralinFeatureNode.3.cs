/*
 * Reads and writes a node's Lanralin settings through memory banks addressed by ConstantSource.ol
 * constants. Bank ol(7) holds a one-byte enabled flag and a big-endian word. Bank ol(6) holds a
 * PWM block: a little-endian period, a little-endian pulse width, and an enable bit packed into
 * the width's upper byte. The base-class hooks issue ReadMemoryBank calls whose replies reach the
 * Handle methods, which decode the bytes and append one row to the matching FeatureData table. The
 * Briretec methods clear a table, queue a one-byte read from bank ol(13) or ol(14), and store the
 * reply.
 */
using CommLayer;
using CommLayerInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Utility;
using NetworkLayout;

class LanralinFeatureNode : CommFeatureNode
{
	#region Constructor

	public LanralinFeatureNode(ICommunicationManager commManager) : base(commManager)
	{
	}

	#endregion

	#region Overrides

	#region WriteableFeature	


	/// <summary>
	/// Lists the two banks that the write methods below unlock, write and lock: ol(6) for the PWM
	/// block and ol(7) for the flag and the word.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { 	(ushort)ConstantSource.ol(6),
                                        (ushort)ConstantSource.ol(7)	};
	}

	#endregion

	#endregion

	#region Method

	#region FeatureGenerics

	protected override void ReadInitialBanks(NetworkNode node)
	{
		// Order matters here: both replies go to HandleEnabledMessage, which combines the word
		// reply with the _enabledValue set by the flag reply, so the flag must be handled first.
		ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), 1, HandleEnabledMessage, node);
		ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), HandleEnabledMessage, node);
	}

	protected override void OnDynamicReadFeature(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), HandleValueMessage, node);
	}

	/// <summary>
	/// Reads the PWM block at the same offset ol(5) and length ol(5) that WritePwmSettings writes
	/// to.
	/// </summary>
	protected override void OnStaticWriteFeature(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantSource.ol(6), (byte)ConstantSource.ol(5), (byte)ConstantSource.ol(5), HandlePwmMessage, node);
	}

	protected override void OnSetFeatureData(bool enabled, NetworkNode node)
	{
		// HandleEnabledMessage treats only a byte exactly equal to ol(3) as enabled, so the two
		// values written here read back consistently.
		var fieldValue = enabled ? ((byte) ConstantSource.ol(3)) : ((byte) 0x0);
        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), new byte[] { fieldValue }, node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
	}

	protected override void WriteWordValue(int value, NetworkNode node)
	{
		// Convert.ToUInt16 throws OverflowException for values below 0 or above 65535, before any
		// bank is unlocked. Example: 0x1234 gives [0x34,0x12] on a little-endian host, which is
		// reversed to [0x12,0x34].
		byte[] valueByteArray = BitConverter.GetBytes(Convert.ToUInt16(value));

		//BitConverter does not respect LSB
		//If in an LSB machine
		if (BitConverter.IsLittleEndian)
		{
			//Reverse the array so that the byte at index 
			//0 is the most significant
			Array.Reverse(valueByteArray);
		}

		// Only indices 0 and 1 are filled; any further bytes in this ol(3)-sized array stay zero.
		byte[] wordByteArray = new byte[ConstantSource.ol(3)];
		wordByteArray[0] = valueByteArray[0];
		wordByteArray[1] = valueByteArray[1];

        // Each write is bracketed by UnlockMemoryBank and LockMemoryBank on the same bank, so the
        // bank is left locked afterwards.
        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), wordByteArray, node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
	}

	protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
	{
		// The period always comes from constant ol(4), not from the caller. Unlike WriteWordValue,
		// bytes here stay low byte first: a width of 300 (0x012C) becomes [0x2C,0x01].
		byte[] pwmPeriodByteArray = BitConverter.GetBytes(Convert.ToUInt16(ConstantSource.ol(4)));
		if (!BitConverter.IsLittleEndian)
		{
			Array.Reverse(pwmPeriodByteArray);
		}

		byte[] pwmPulseWidthByteArray = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
		if (!BitConverter.IsLittleEndian)
		{
			Array.Reverse(pwmPulseWidthByteArray);
		}

		byte[] pwmRegisterByteArray = new byte[ConstantSource.ol(5)];

		//Period value in array starts at index 0
		pwmRegisterByteArray[0] = pwmPeriodByteArray[0];
		pwmRegisterByteArray[1] = pwmPeriodByteArray[1];

		pwmRegisterByteArray[ConstantSource.ol(3)] = pwmPulseWidthByteArray[0];
		// The enable flag shares the upper pulse-width byte: it is set with ol(12) or cleared with
		// ol(11). HandlePwmMessage reads it from that same position and strips it with ol(11).
		pwmRegisterByteArray[ConstantSource.ol(10)] = featureEnabled
			? (byte)(pwmPulseWidthByteArray[1] | ConstantSource.ol(12))
			: (byte)(pwmPulseWidthByteArray[1] & ConstantSource.ol(11));

        UnlockMemoryBank((ushort)ConstantSource.ol(6), node);
        WriteMemoryBank((ushort)ConstantSource.ol(6), (byte)ConstantSource.ol(5), pwmRegisterByteArray, node);
        LockMemoryBank((ushort)ConstantSource.ol(6), node);
	}

	#endregion

	#region Internal delegates

	protected override void HandleEnabledMessage(CommunicationMessage message)
	{
		// A reply from any other bank or address adds no row.
		if (message.DC == ConstantSource.ol(7))
		{
			if (message.Addr == ConstantSource.ol(8))
			{
				_enabledValue = message.Data[0] == ConstantSource.ol(3);
				return;
			}
		}
		if (message.DC == ConstantSource.ol(7))
		{
			if (message.Addr == ConstantSource.ol(9))
			{
				// This read is high byte first, like HandleValueMessage, which reads the same
				// word.
				ushort pulseWidthValue = (ushort)((message.Data[0] << 8) | message.Data[1]);

				// Enabled only when the flag reply matched ol(3) and the word is not equal to
				// ol(2).
				bool isEnabled = (_enabledValue && pulseWidthValue != ConstantSource.ol(2)) ? true : false;

				FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(isEnabled);
			}
		}
	}

	protected override void HandleValueMessage(CommunicationMessage message)
	{
		var receivedValue = message.Data;

		// This reverses message.Data itself in place. Example: [0x01,0x02] becomes [0x02,0x01],
		// which ToUInt16 reads as 0x0102 = 258.
		if (BitConverter.IsLittleEndian)
		{
			//BitConverter does not respect LSB
			//If in an LSB machine
			//Reverse the array so that the byte at index 
			//0 is the most significant
			Array.Reverse(receivedValue);
		}

		int value = BitConverter.ToUInt16(receivedValue, 0);

		FeatureData[FeatureSet.Lanralin.Value].Rows.Add(value);
	}

	protected override void HandlePwmMessage(CommunicationMessage message)
	{
		var receivedValues = message.Data;

		byte[] pwmPeriodByteArray = new byte[ConstantSource.ol(3)];
		byte[] pwmPulseWidthByteArray = new byte[ConstantSource.ol(3)];
		bool isEnabled;

		//Period value in array starts at index 0
		pwmPeriodByteArray[0] = receivedValues[0];
		pwmPeriodByteArray[1] = receivedValues[1];

		// The pulse width sits at offsets ol(3) and ol(10), after the two period bytes.
		pwmPulseWidthByteArray[0] = receivedValues[ConstantSource.ol(3)];
		pwmPulseWidthByteArray[1] = receivedValues[ConstantSource.ol(10)];

		if (!BitConverter.IsLittleEndian)
		{
			Array.Reverse(pwmPeriodByteArray);
			Array.Reverse(pwmPulseWidthByteArray);
		}

		// BitArray numbers element 0 as bits 0–7 and element 1 as bits 8–15, so the last index is
		// the top bit of element 1.
		BitArray b = new BitArray(pwmPulseWidthByteArray);

		isEnabled = b[b.Length - 1];

		// The flag is read before this mask, so the stored width excludes it.
		pwmPulseWidthByteArray[1] = (byte)(pwmPulseWidthByteArray[1] & ConstantSource.ol(11));

        // ToInt16 is signed: bytes [0xE8,0x03] give 1000, but any value with bit 15 set comes out
        // negative.
        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(pwmPeriodByteArray, 0));
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pwmPulseWidthByteArray, 0));
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(isEnabled);
	}

	#endregion

	#endregion

	#region Private Methods

	/// <summary>
	/// Each table is cleared before its read is queued, so it holds only the row from the new
	/// reply.
	/// </summary>
	internal void RefreshBriretecState(NetworkNode node)
	{
		FeatureData[FeatureSet.Lanralin.BriretecEnabled].Clear();
		QueueAction(() => ReadBriretecEnabled(node), FeatureSet.Lanralin.BriretecEnabled, (ReadWriteStatus)ConstantSource.ol(3), node);
		FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
		QueueAction(() => ReadBriretecValue(node), FeatureSet.Lanralin.BriretecValue, (ReadWriteStatus)ConstantSource.ol(3), node);
	}

	internal void ReadBriretecEnabled(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantSource.ol(13), (byte)ConstantSource.ol(5), 1, StoreBriretecEnabled, node);
	}

	internal void StoreBriretecEnabled(CommunicationMessage message)
	{
		var fieldValue = message.Data[0];
		// Only a byte of exactly 1 is stored as true; for example, 2 is stored as false.
		FeatureData[FeatureSet.Lanralin.BriretecEnabled].Rows.Add(fieldValue == 0x1);
	}

	internal void RefreshBriretecValue(NetworkNode node)
	{
		FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
		// Unlike RefreshBriretecState, this refreshes only the value table.
		QueueAction(() => ReadBriretecValue(node), FeatureSet.Lanralin.BriretecValue, (ReadWriteStatus)ConstantSource.ol(3), node);
	}

	internal void ReadBriretecValue(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantSource.ol(13), (byte)ConstantSource.ol(8), 1, StoreBriretecValue, node);
	}

	internal void StoreBriretecValue(CommunicationMessage message)
	{
		var fieldValue = message.Data[0];
		//Added a row to feature data
		FeatureData[FeatureSet.Lanralin.BriretecValue].Rows.Add(fieldValue);
	}

    internal void RefreshBriretecPwmEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Clear();
        QueueAction(() => ReadBriretecPwmEnabled(node), FeatureSet.Lanralin.BriretecPwmEnabled, (ReadWriteStatus)ConstantSource.ol(3), node);
    }

    internal void ReadBriretecPwmEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(14), (byte)ConstantSource.ol(15), 1, StoreBriretecPwmEnabled, node);
    }

    /// <summary>
    /// The stored row is true only for a byte equal to ol(3), while the refresh below runs for any
    /// nonzero byte.
    /// </summary>
    internal void StoreBriretecPwmEnabled(CommunicationMessage message)
    {
        var fieldValue = message.Data[0];
        
        //Added a row to feature data
        FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Rows.Add(message.Data[0] == ConstantSource.ol(3));

        // A nonzero flag also refreshes the BRIRETEC enabled and value tables for the node that sent
        // the reply.
        if (fieldValue != 0x0)
        {
            RefreshBriretecState(message.Node);
        }
    }
	#endregion
}
