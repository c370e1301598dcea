/*
 * Reads and writes a device feature kept in memory banks on a network node, and turns the replies
 * into rows of the shared FeatureData tables. Each read goes through base.ReadMemoryBank with a
 * parse callback, so each Parse method appends a row per reply. Each write packs its bytes by hand
 * and places base.WriteMemoryBank between an unlock and a lock of the same bank. The Briretec
 * reads form a chain: a queued PWM-enabled read parses its byte and, when that byte is nonzero,
 * queues the enabled and value reads. Each queue method clears its target table before queueing.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Utility;

partial class LanralinFeatureHandler : FeatureDeviceBase {
public LanralinFeatureHandler(ICommunicationManager commManager) : base(commManager) { }
	/// <summary>
	/// The two banks this handler reads and writes; BRIRETEC reads use further banks not listed here.
	/// </summary>
	public override List<ushort> UsedMemoryBanks() { return new List<ushort> { (ushort)ConstantSource.ol(6), (ushort)ConstantSource.ol(7) }; }
	/// <summary>
	/// Issues two reads on the same bank at two addresses, both parsed by ParseEnabledMessage. A
	/// first-address reply sets _enabledValue, and a later second-address reply uses it when
	/// building its row.
	/// </summary>
	protected override void ReadFeatureBanks(NetworkNode node) { base.ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), (byte)ConstantSource.ol(0), ParseEnabledMessage, node); base.ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), ParseEnabledMessage, node); }
	
	protected override void ReadValueBank(NetworkNode node) { base.ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), ParseValueMessage, node); }
	
	protected override void ReadPwmBank(NetworkNode node) { base.ReadMemoryBank((ushort)ConstantSource.ol(6), (byte)ConstantSource.ol(5), (byte)ConstantSource.ol(5), ParsePwmMessage, node); }
	
	protected override void WriteEnabledBank(bool enabled, NetworkNode node)
	{
		// The flag becomes one of two constant bytes; ParseEnabledMessage treats a byte equal to
		// ol(3) at this address as enabled.
		byte data = (byte)(enabled ? ConstantSource.ol(3) : ConstantSource.ol(1));
		base.UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
		byte[] buffer = new byte[ConstantSource.ol(0)];
		buffer[ConstantSource.ol(1)] = data;
		base.WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), buffer, node);
		base.LockMemoryBank((ushort)ConstantSource.ol(7), node);
	}
	
	protected override void WriteValueBank(int value, NetworkNode node)
	{
		// Convert.ToUInt16 throws OverflowException for values below zero or above 65535.
		// Reversing on little-endian hosts puts the most significant byte first on every host.
		byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(value));
		if (BitConverter.IsLittleEndian) { Array.Reverse(valueBytes); }
		byte[] data = new byte[ConstantSource.ol(3)];
		data[ConstantSource.ol(1)] = valueBytes[ConstantSource.ol(1)];
		data[ConstantSource.ol(0)] = valueBytes[ConstantSource.ol(0)];
		base.UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
		base.WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), data, node);
		base.LockMemoryBank((ushort)ConstantSource.ol(7), node);
	}
	
	protected override void WritePwmBank(bool featureEnabled, int pwmWidthValue, NetworkNode node)
	{
		// Both words end up in little-endian order on any host, the opposite of WriteValueBank,
		// because GetBytes follows the host's byte order.
		byte[] periodBytes = BitConverter.GetBytes(Convert.ToUInt16(ConstantSource.ol(4)));
		if (!BitConverter.IsLittleEndian) { Array.Reverse(periodBytes); }
		byte[] widthBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
		if (!BitConverter.IsLittleEndian) { Array.Reverse(widthBytes); }
		byte[] data = new byte[ConstantSource.ol(5)];
		data[ConstantSource.ol(1)] = periodBytes[ConstantSource.ol(1)];
		data[ConstantSource.ol(0)] = periodBytes[ConstantSource.ol(0)];
		data[ConstantSource.ol(3)] = widthBytes[ConstantSource.ol(1)];
		// The width byte at ol(0) also carries the enabled flag: it is ORed with the ol(12) mask
		// when enabled and ANDed with the ol(11) mask otherwise. ParsePwmMessage applies the
		// ol(11) mask again to split the width from the flag.
		data[ConstantSource.ol(10)] = featureEnabled ? (byte)(widthBytes[ConstantSource.ol(0)] | ConstantSource.ol(12)) : (byte)(widthBytes[ConstantSource.ol(0)] & ConstantSource.ol(11));
		base.UnlockMemoryBank((ushort)ConstantSource.ol(6), node);
		base.WriteMemoryBank((ushort)ConstantSource.ol(6), (byte)ConstantSource.ol(5), data, node);
		base.LockMemoryBank((ushort)ConstantSource.ol(6), node);
	}
	
	protected override void ParseEnabledMessage(CommunicationMessage message)
{
    // A first-address reply only updates _enabledValue and adds no row. Replies from any other
    // bank or address are ignored.
    if (message.DC == ConstantSource.ol(7) && message.Addr == ConstantSource.ol(8))
    {
        _enabledValue = message.Data[ConstantSource.ol(1)] == ConstantSource.ol(3);
        return;
    }
    if (message.DC != ConstantSource.ol(7) || message.Addr != ConstantSource.ol(9))
    {
        return;
    }
    // Joins two reply bytes into a 16-bit word, with the byte at index ol(1) as the high byte; for
    // example, bytes 0x01 and 0x2C give 0x012C, which is 300.
    int rawValue = (message.Data[ConstantSource.ol(1)] << 8) | message.Data[ConstantSource.ol(0)];
    // The word affects the result only when _enabledValue was set by an earlier first-address
    // reply. In that case the row depends on whether the word equals ol(2).
    bool enabled = _enabledValue ? (rawValue == ConstantSource.ol(2) ? 1 : 0) == ConstantSource.ol(1) : ConstantSource.ol(1) != 0;
    object[] row = new object[ConstantSource.ol(0)];
    row[ConstantSource.ol(1)] = enabled;
    base.FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(row);
}

	
	protected override void ParseValueMessage(CommunicationMessage message)
{
    byte[] data = message.Data;
    if (BitConverter.IsLittleEndian)
    {
        // Array.Reverse works in place, so on little-endian hosts this reorders the message's own
        // Data array, and any later reader of the message sees the reversed bytes.
        Array.Reverse(data);
    }
    int featureValue = BitConverter.ToUInt16(data, ConstantSource.ol(1));
    object[] row = new object[ConstantSource.ol(0)];
    row[ConstantSource.ol(1)] = featureValue;
    base.FeatureData[FeatureSet.Lanralin.Value].Rows.Add(row);
}

	
	protected override void ParsePwmMessage(CommunicationMessage message)
{
    byte[] data = message.Data;
    // The reply bytes at ol(1) and ol(0) form the period and the bytes at ol(3) and ol(10) form
    // the width, the same layout that WritePwmBank writes.
    byte[] periodBytes = new byte[ConstantSource.ol(3)];
    periodBytes[ConstantSource.ol(1)] = data[ConstantSource.ol(1)];
    periodBytes[ConstantSource.ol(0)] = data[ConstantSource.ol(0)];
    byte[] widthBytes = new byte[ConstantSource.ol(3)];
    widthBytes[ConstantSource.ol(1)] = data[ConstantSource.ol(3)];
    widthBytes[ConstantSource.ol(0)] = data[ConstantSource.ol(10)];
    // The copies are treated as little-endian, so they are reversed only on big-endian hosts
    // before the BitConverter calls.
    if (!BitConverter.IsLittleEndian)
    {
        Array.Reverse(periodBytes);
        Array.Reverse(widthBytes);
    }
    // BitArray numbers bits from the lowest bit of the first byte upward, so indexes near Length
    // fall in the last byte's top bits. The flag bit read here is then cleared with the ol(11)
    // mask so it does not enter the width.
    BitArray widthBits = new BitArray(widthBytes);
    bool pwmEnabled = widthBits[widthBits.Length - ConstantSource.ol(0)];
    widthBytes[ConstantSource.ol(0)] = (byte)(widthBytes[ConstantSource.ol(0)] & ConstantSource.ol(11));

    object[] periodRow = new object[ConstantSource.ol(0)];
    // BitConverter.ToInt16 returns a signed value, so a word with its top bit set comes out
    // negative.
    periodRow[ConstantSource.ol(1)] = BitConverter.ToInt16(periodBytes, ConstantSource.ol(1));
    base.FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(periodRow);

    object[] widthRow = new object[ConstantSource.ol(0)];
    widthRow[ConstantSource.ol(1)] = BitConverter.ToInt16(widthBytes, ConstantSource.ol(1));
    base.FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(widthRow);

    object[] enabledRow = new object[ConstantSource.ol(0)];
    enabledRow[ConstantSource.ol(1)] = pwmEnabled;
    base.FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(enabledRow);
}

/// <summary>
/// Clears both target tables before queueing, so their rows come only from these reads. The enabled
/// read is queued before the value read.
/// </summary>
internal void QueueBriretecFeatureReads(NetworkNode node)
	{
		BriretecEnabledContext context = new BriretecEnabledContext();
		context.handler = this;
		context.node = node;
		base.FeatureData[FeatureSet.Lanralin.BriretecEnabled].Clear();
		base.QueueAction(context.ReadEnabledBankStep, FeatureSet.Lanralin.BriretecEnabled, CommLayerInterface.ReadWriteStatus.Success, context.node);
		base.FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
		base.QueueAction(context.ReadValueBankStep, FeatureSet.Lanralin.BriretecValue, CommLayerInterface.ReadWriteStatus.Success, context.node);
	}
	internal void ReadBriretecEnabledBank(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantSource.ol(13), (byte)ConstantSource.ol(5), (byte)ConstantSource.ol(0), ParseBriretecEnabled, node);
	}
	internal void ParseBriretecEnabled(CommunicationMessage message)
	{
		byte b = message.Data[ConstantSource.ol(1)];
		DataRowCollection rows = base.FeatureData[FeatureSet.Lanralin.BriretecEnabled].Rows;
		object[] array = new object[ConstantSource.ol(0)];
		// The row is true only when the byte equals the ol(0) constant.
		array[ConstantSource.ol(1)] = b == ConstantSource.ol(0);
		rows.Add(array);
	}

	/// <summary>
	/// Queues only the value read, and clears BriretecValue first in the same way
	/// QueueBriretecFeatureReads does.
	/// </summary>
	internal void QueueBriretecValueRead(NetworkNode node)
	{
		BriretecValueContext context = new BriretecValueContext();
		context.handler = this;
		context.node = node;
		base.FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
		base.QueueAction(context.RunValueRead, FeatureSet.Lanralin.BriretecValue, CommLayerInterface.ReadWriteStatus.Success, context.node);
	}
	internal void ReadBriretecValueBank(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantSource.ol(13), (byte)ConstantSource.ol(8), (byte)ConstantSource.ol(0), ParseBriretecValue, node);
	}
	internal void ParseBriretecValue(CommunicationMessage message)
	{
		byte b = message.Data[ConstantSource.ol(1)];
		object[] row = new object[ConstantSource.ol(0)];
		row[ConstantSource.ol(1)] = b;
		base.FeatureData[FeatureSet.Lanralin.BriretecValue].Rows.Add(row);
	}
	internal void QueuePwmEnabledRead(NetworkNode node)
	{
		BriretecPwmEnabledContext context = new BriretecPwmEnabledContext();
		context.handler = this;
		context.node = node;
		base.FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Clear();
		base.QueueAction(context.RunPwmEnabledRead, FeatureSet.Lanralin.BriretecPwmEnabled, CommLayerInterface.ReadWriteStatus.Success, context.node);
	}

	internal void ReadBriretecPwmEnabledBank(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantSource.ol(14), (byte)ConstantSource.ol(15), (byte)ConstantSource.ol(0), ParseBriretecPwmEnabled, node);
	}
	internal void ParseBriretecPwmEnabled(CommunicationMessage message)
	{
		byte b = message.Data[ConstantSource.ol(1)];
		// The row is true only when the byte equals ol(3), but the follow-up below runs for any
		// nonzero byte. So a reply can queue the further reads while recording false.
		bool pwmEnabled = message.Data[ConstantSource.ol(1)] == ConstantSource.ol(3);
		object[] row = new object[ConstantSource.ol(0)];
		row[ConstantSource.ol(1)] = pwmEnabled;
		base.FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Rows.Add(row);
		if (b != 0)
		{
			// Uses the node carried by the reply, not a stored one. The call clears the
			// BriretecEnabled and BriretecValue tables before queueing the new reads.
			QueueBriretecFeatureReads(message.Node);
		}
	}
	/// <summary>
	/// Carries the handler and node so parameterless steps can be passed to QueueAction. Each queue
	/// call creates its own context, so reads queued for different nodes do not share these fields.
	/// </summary>
	private sealed class BriretecEnabledContext
	{
		public LanralinFeatureHandler handler;
		public NetworkNode node;

		internal void ReadEnabledBankStep()
		{
			handler.ReadBriretecEnabledBank(node);
		}

		internal void ReadValueBankStep()
		{
			handler.ReadBriretecValueBank(node);
		}
	}
	private sealed class BriretecValueContext
	{
		public LanralinFeatureHandler handler;
		public NetworkNode node;

		internal void RunValueRead()
		{
			handler.ReadBriretecValueBank(node);
		}
	}
	private sealed class BriretecPwmEnabledContext
	{
		public LanralinFeatureHandler handler;
		public NetworkNode node;

		internal void RunPwmEnabledRead()
		{
			handler.ReadBriretecPwmEnabledBank(node);
		}
	}
}
