/*
 * Maps a device's settings onto one memory bank, whose number is ParameterTable entry 11. Each
 * Read method asks the base class for a byte range at a setting-specific offset and passes a
 * callback, and that callback decodes message.Data into an inherited field and raises the matching
 * event. Each Write method checks its argument where a check exists, packs it into a byte array as
 * long as that setting's read length, and writes it between UnlockMemoryBank and LockMemoryBank.
 * One-byte settings use length entry 0 and two-byte settings use length entry 2. Writes and
 * decodes use the same index and shift entries, so a decoded value matches the packed one.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;

/// <summary>
/// Every override here differs only in offset, length, packing and validation. Read methods return
/// nothing: values arrive later through the callback given to ReadMemoryBank, so the cached fields
/// hold whatever was decoded last.
/// </summary>
internal class FeatureZenmetixOnEventImpl : MemoryBankDevice
{
	public FeatureZenmetixOnEventImpl(ICommunicationManager commManager) : base(commManager)
	{
	}

	/// <summary>
	/// Reports the single bank that every read and write in this class addresses, so callers can
	/// prepare exactly that bank.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { (ushort)ParameterTable.Get(11) };
	}

	protected override void ReadEnabled(NetworkNode node)
	{
		// Reads entry-0 bytes starting at offset entry 5, and OnEnabledRead receives the reply.
		ReadMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(5), (byte)ParameterTable.Get(0), OnEnabledRead, node);
	}

	protected override void WriteEnabled(bool enabled, NetworkNode node)
	{
		var on = enabled;
		// True is stored as table entry 0 and false as entry 1.
		var value = on ? (byte)ParameterTable.Get(0) : (byte)ParameterTable.Get(1);

		// Every Write method here wraps its single WriteMemoryBank call in this unlock and lock
		// pair; a new setting should keep the same order.
		UnlockMemoryBank((ushort)ParameterTable.Get(11), node);
		var msg = new byte[ParameterTable.Get(0)];
		msg[ParameterTable.Get(1)] = value;
		WriteMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(5), msg, node);
		LockMemoryBank((ushort)ParameterTable.Get(11), node);
	}

	protected override void OnEnabledRead(CommunicationMessage message)
	{
		// Any byte greater than entry 1 counts as enabled, so values other than the two written
		// ones still decode to a flag.
		_enabled = message.Data[ParameterTable.Get(1)] > (uint)ParameterTable.Get(1);
		RaiseEnabled(_enabled);
	}

	protected override void ReadMode(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(6), (byte)ParameterTable.Get(0), OnModeRead, node);
	}

	protected override void WriteMode(int mode, NetworkNode node)
	{
		// Only an upper limit, entry 12, is checked, and the value is then narrowed to one byte by
		// the cast below. Validation throws before the bank is unlocked, so a rejected value
		// leaves the bank untouched.
		if (mode > ParameterTable.Get(12))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Get(28836), StringTable.Get(28859)));
		}

		var value = (byte)mode;

		UnlockMemoryBank((ushort)ParameterTable.Get(11), node);
		var msg = new byte[ParameterTable.Get(0)];
		msg[ParameterTable.Get(1)] = value;
		WriteMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(6), msg, node);
		LockMemoryBank((ushort)ParameterTable.Get(11), node);
	}

	protected override void OnModeRead(CommunicationMessage message)
	{
		// Stored as the raw byte at index entry 1, with no range check on the way in.
		_mode = message.Data[ParameterTable.Get(1)];
		RaiseMode(_mode);
	}

	protected override void ReadActiveDimLevel(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(7), (byte)ParameterTable.Get(2), OnActiveDimLevelRead, node);
	}

	protected override void WriteActiveDimLevel(int activeDimLevel, NetworkNode node)
	{
		// The upper limit is entry 13, while the lower limit is read through GetDouble(1), so the
		// int is compared against a double. The error text is formatted with entry 13 as the
		// stated maximum.
		if (activeDimLevel > ParameterTable.Get(13) || activeDimLevel < ParameterTable.GetDouble(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Get(28851), string.Format(StringTable.Get(28800), ParameterTable.Get(13))));
		}

		var msg = new byte[ParameterTable.Get(2)];
		// Splits the level into two bytes. Index entry 1 takes the value shifted right by entry 9,
		// index entry 0 takes the value itself, and both are masked with entry 12.
		msg[ParameterTable.Get(1)] = (byte)((activeDimLevel >> ParameterTable.Get(9)) & ParameterTable.Get(12));
		msg[ParameterTable.Get(0)] = (byte)(activeDimLevel & ParameterTable.Get(12));

		UnlockMemoryBank((ushort)ParameterTable.Get(11), node);
		WriteMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(7), msg, node);
		LockMemoryBank((ushort)ParameterTable.Get(11), node);
	}

	protected override void OnActiveDimLevelRead(CommunicationMessage message)
	{
		// Reverses the split in WriteActiveDimLevel: the byte at index entry 1 is shifted back by
		// entry 9 and the byte at index entry 0 is added.
		_activeDimLevel = (message.Data[ParameterTable.Get(1)] << ParameterTable.Get(9)) + message.Data[ParameterTable.Get(0)];
		RaiseActiveDimLevel(_activeDimLevel);
	}

	protected override void ReadInactiveDimLevel(NetworkNode node)
	{
		// Uses offset entry 9 with length entry 2, the same two-byte layout as the active level.
		ReadMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(9), (byte)ParameterTable.Get(2), OnInactiveDimLevelRead, node);
	}

	protected override void WriteInactiveDimLevel(int inactiveDimLevel, NetworkNode node)
	{
		// Same bounds as the active dim level, with its own error text.
		if (inactiveDimLevel > ParameterTable.Get(13) || inactiveDimLevel < ParameterTable.GetDouble(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Get(28824), string.Format(StringTable.Get(28907), ParameterTable.Get(13))));
		}

		var msg = new byte[ParameterTable.Get(2)];
		// Same split as WriteActiveDimLevel, written at offset entry 9 instead of entry 7.
		msg[ParameterTable.Get(1)] = (byte)((inactiveDimLevel >> ParameterTable.Get(9)) & ParameterTable.Get(12));
		msg[ParameterTable.Get(0)] = (byte)(inactiveDimLevel & ParameterTable.Get(12));

		UnlockMemoryBank((ushort)ParameterTable.Get(11), node);
		WriteMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(9), msg, node);
		LockMemoryBank((ushort)ParameterTable.Get(11), node);
	}

	protected override void OnInactiveDimLevelRead(CommunicationMessage message)
	{
		// Same reassembly as OnActiveDimLevelRead.
		_inactiveDimLevel = (message.Data[ParameterTable.Get(1)] << ParameterTable.Get(9)) + message.Data[ParameterTable.Get(0)];
		RaiseInactiveDimLevel(_inactiveDimLevel);
	}

	protected override void ReadPolarity(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(3), (byte)ParameterTable.Get(0), OnPolarityRead, node);
	}

	protected override void WritePolarity(int polarity, NetworkNode node)
	{
		// Polarity accepts exactly two values, 0 and entry 0, and anything else throws before the
		// bank is unlocked.
		if (polarity != 0 && polarity != ParameterTable.Get(0))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Get(28899), StringTable.Get(28922)));
		}

		var value = (byte)polarity;

		UnlockMemoryBank((ushort)ParameterTable.Get(11), node);
		var msg = new byte[ParameterTable.Get(0)];
		msg[ParameterTable.Get(1)] = value;
		WriteMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(3), msg, node);
		LockMemoryBank((ushort)ParameterTable.Get(11), node);
	}

	protected override void OnPolarityRead(CommunicationMessage message)
	{
		// Kept as the raw byte, so a device value outside the two writable ones is passed on
		// unchanged.
		_polarity = message.Data[ParameterTable.Get(1)];
		RaisePolarity(_polarity);
	}

	protected override void ReadFadeOnTime(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(14), (byte)ParameterTable.Get(0), OnFadeOnTimeRead, node);
	}

	protected override void WriteFadeOnTime(int fadeOnTime, NetworkNode node)
	{
		// Fade-on time must lie between entry 1 and entry 15 inclusive.
		if (fadeOnTime > ParameterTable.Get(15) || fadeOnTime < ParameterTable.Get(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Get(28912), string.Format(StringTable.Get(28877), ParameterTable.Get(15))));
		}

		// After that check the value is stored as one byte at offset entry 14.
		var value = (byte)fadeOnTime;

		UnlockMemoryBank((ushort)ParameterTable.Get(11), node);
		var msg = new byte[ParameterTable.Get(0)];
		msg[ParameterTable.Get(1)] = value;
		WriteMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(14), msg, node);
		LockMemoryBank((ushort)ParameterTable.Get(11), node);
	}

	protected override void OnFadeOnTimeRead(CommunicationMessage message)
	{
		_fadeOnTime = message.Data[ParameterTable.Get(1)];
		RaiseFadeOnTime(_fadeOnTime);
	}

	protected override void ReadHoldOffDelay(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(16), (byte)ParameterTable.Get(2), OnHoldOffDelayRead, node);
	}

	protected override void WriteHoldOffDelay(int holdOffDelay, NetworkNode node)
	{
		// Allows values from entry 1 up to entry 17.
		if (holdOffDelay > ParameterTable.Get(17) || holdOffDelay < ParameterTable.Get(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Get(28869), string.Format(StringTable.Get(28880), ParameterTable.Get(17))));
		}

		// Same two-byte split as the dim levels, written at offset entry 16.
		var msg = new byte[ParameterTable.Get(2)];
		msg[ParameterTable.Get(1)] = (byte)((holdOffDelay >> ParameterTable.Get(9)) & ParameterTable.Get(12));
		msg[ParameterTable.Get(0)] = (byte)(holdOffDelay & ParameterTable.Get(12));

		UnlockMemoryBank((ushort)ParameterTable.Get(11), node);
		WriteMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(16), msg, node);
		LockMemoryBank((ushort)ParameterTable.Get(11), node);
	}

	protected override void OnHoldOffDelayRead(CommunicationMessage message)
	{
		// Same reassembly as the dim levels, at the offset read by ReadHoldOffDelay.
		_holdOffDelay = (message.Data[ParameterTable.Get(1)] << ParameterTable.Get(9)) + message.Data[ParameterTable.Get(0)];
		RaiseHoldOffDelay(_holdOffDelay);
	}

	protected override void ReadFadeOffTime(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(18), (byte)ParameterTable.Get(0), OnFadeOffTimeRead, node);
	}

	protected override void WriteFadeOffTime(int fadeOffTime, NetworkNode node)
	{
		// Shares the fade-on limits, entries 1 and 15, but writes offset entry 18.
		if (fadeOffTime > ParameterTable.Get(15) || fadeOffTime < ParameterTable.Get(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Get(28968), string.Format(StringTable.Get(28964), ParameterTable.Get(15))));
		}

		var value = (byte)fadeOffTime;

		UnlockMemoryBank((ushort)ParameterTable.Get(11), node);
		var msg = new byte[ParameterTable.Get(0)];
		msg[ParameterTable.Get(1)] = value;
		WriteMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(18), msg, node);
		LockMemoryBank((ushort)ParameterTable.Get(11), node);
	}

	protected override void OnFadeOffTimeRead(CommunicationMessage message)
	{
		_fadeOffTime = message.Data[ParameterTable.Get(1)];
		RaiseFadeOffTime(_fadeOffTime);
	}

	protected override void ReadSwitchOffDelay(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(19), (byte)ParameterTable.Get(2), OnSwitchOffDelayRead, node);
	}

	protected override void WriteSwitchOffDelay(int switchOffDelay, NetworkNode node)
	{
		// Shares the hold-off delay limits, entries 1 and 17, and its two-byte layout, but writes
		// offset entry 19.
		if (switchOffDelay > ParameterTable.Get(17) || switchOffDelay < ParameterTable.Get(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Get(28988), string.Format(StringTable.Get(28941), ParameterTable.Get(17))));
		}

		var msg = new byte[ParameterTable.Get(2)];
		msg[ParameterTable.Get(1)] = (byte)((switchOffDelay >> ParameterTable.Get(9)) & ParameterTable.Get(12));
		msg[ParameterTable.Get(0)] = (byte)(switchOffDelay & ParameterTable.Get(12));

		UnlockMemoryBank((ushort)ParameterTable.Get(11), node);
		WriteMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(19), msg, node);
		LockMemoryBank((ushort)ParameterTable.Get(11), node);
	}

	protected override void OnSwitchOffDelayRead(CommunicationMessage message)
	{
		// Same two-byte reassembly as OnHoldOffDelayRead.
		_switchOffDelay = (message.Data[ParameterTable.Get(1)] << ParameterTable.Get(9)) + message.Data[ParameterTable.Get(0)];
		RaiseSwitchOffDelay(_switchOffDelay);
	}

	protected override void ReadEnableOutputOff(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(20), (byte)ParameterTable.Get(0), OnEnableOutputOffRead, node);
	}

	protected override void WriteEnableOutputOff(bool enableOutputOff, NetworkNode node)
	{
		var on = enableOutputOff;
		// Encoded like WriteEnabled, at offset entry 20. There is no range check because a bool
		// has only two values.
		var value = on ? (byte)ParameterTable.Get(0) : (byte)ParameterTable.Get(1);

		UnlockMemoryBank((ushort)ParameterTable.Get(11), node);
		var msg = new byte[ParameterTable.Get(0)];
		msg[ParameterTable.Get(1)] = value;
		WriteMemoryBank((ushort)ParameterTable.Get(11), (byte)ParameterTable.Get(20), msg, node);
		LockMemoryBank((ushort)ParameterTable.Get(11), node);
	}

	protected override void OnEnableOutputOffRead(CommunicationMessage message)
	{
		// Same threshold test as OnEnabledRead.
		_enableOutputOff = message.Data[ParameterTable.Get(1)] > (uint)ParameterTable.Get(1);
		RaiseEnableOutputOff(_enableOutputOff);
	}
}
