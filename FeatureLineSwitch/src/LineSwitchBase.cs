/*
 * Keeps a node's fade-on time, switch-off delay and fade-off time in a three-column table in
 * FeatureData. Reads and writes go through QueueAction, tagged READ or WRITE under the same
 * FadeValues key, so the actual work runs later. A read makes three memory bank reads whose
 * replies all land in one handler, which buffers them in fields and appends a row when the last
 * one arrives. A write checks ranges, then sends all three values in one five-byte command.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CommLayer;

using CommLayerInterface;

using FeatureGenerics;

using Utility;
using NetworkLayout;

class LineSwitchBase : LineSwitchFeature
{
	public LineSwitchBase(ICommunicationManager commManager)
		: base(commManager)
	{
		DataTable featureTable;

		// Column order must match the argument order of Rows.Add in SetFadeValues, since rows are
		// added by position.
		featureTable = new DataTable(Utility.FeatureSet.LineSwitch.FadeValues);
		featureTable.Columns.Add(Utility.FeatureSet.LineSwitch.FadeOnTime, typeof(int));
		featureTable.Columns.Add(Utility.FeatureSet.LineSwitch.SwitchOffDelayTime, typeof(int));
		featureTable.Columns.Add(Utility.FeatureSet.LineSwitch.FadeOffTime, typeof(int));
		FeatureData.Add(Utility.FeatureSet.LineSwitch.FadeValues, featureTable);
	}

	public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { Constants.LINESWITCH_FADEVALUEBANK_16BIT };
	}

	internal void RefreshFadeValues(NetworkNode node)
	{
		// Cleared before queuing so that, once the last reply arrives, the table holds only the
		// row from this read.
		FeatureData[Utility.FeatureSet.LineSwitch.FadeValues].Clear();
		QueueAction(delegate()
		{
			GetFadeValuesReply(node);
		}
		, Utility.FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.READ, node);
	}

	internal void WriteFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
	{
		// Range checks throw before anything is queued, so an out-of-range value never reaches the
		// node.
		if (fadeOnTime < 0 || fadeOnTime > IntConstants.oi(19))
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.of(10556), StringLookup.of(10507)));
		if (switchOffDelayTime < 0 || switchOffDelayTime > IntConstants.oi(20))
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.of(10496), StringLookup.of(10518)));
		if (fadeOffTime < 0 || fadeOffTime > IntConstants.oi(19))
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.of(10721), StringLookup.of(10507)));

		QueueAction(delegate()
		{
			SendFadeCommand(fadeOnTime, switchOffDelayTime, fadeOffTime, node);
		}
		, Utility.FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.WRITE, node);
	}

	protected virtual void SendFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
	{
		// The delay is split into two 7-bit parts: for 300, buff[1] gets 300 >> 7 = 2 and buff[2]
		// gets 300 & 0x7F = 44; fade times keep only their low 8 bits.
		byte[] buff = new byte[5];

		//set switch-OFF delay time
		buff[1] = (byte)((switchOffDelayTime >> 7) & 0x7F);
		buff[4] = 1;
		//fade off time and switch-OFF delay time:
		buff[0] = (byte)fadeOffTime;
		buff[2] = (byte)(switchOffDelayTime & 0x7F);

		//fade ON time:
		buff[3] = (byte)fadeOnTime;
		WriteCommandEntry(Constants.LINESWITCH_MODULE, Constants.LINESWITCH_COMMAND_SET, buff, node, true);
	}
	private void GetFadeValuesReply(NetworkNode node)
	{
		// The three replies are told apart only by address, and the row is built when the third is
		// handled, so it depends on the first two having been handled before it.
		ReadMemoryBank(Constants.LINESWITCH_FADEVALUEBANK_16BIT, (byte)Constants.LINESWITCH_FADE_TIME16_BIT_OFFSET0, 1, getFadeValuesMessageReply, node);
		ReadMemoryBank(Constants.LINESWITCH_FADEVALUEBANK_16BIT, (byte)Constants.LINESWITCH_RSTRD16_BIT_OFFSET0, 2, getFadeValuesMessageReply, node);
		ReadMemoryBank(Constants.LINESWITCH_FADEVALUEBANK_16BIT, (byte)Constants.LINESWITCH_FADE_TIME16_BIT_OFFSET1, 1, getFadeValuesMessageReply, node);
	}
	private void getFadeValuesMessageReply(CommunicationMessage message)
	{
		switch (message.Addr)
		{
			case Constants.LINESWITCH_FADE_TIME16_BIT_OFFSET0:
				_fadeOnTime = message.Data[0];
				break;
			// Reverses the 7-bit split used when sending: bytes 2 and 44 give (2 << 7) + 44 = 300.
			case Constants.LINESWITCH_RSTRD16_BIT_OFFSET0:
				//fade off time and switch-OFF delay time:
				_switchOffDelayTime = (message.Data[0] << 7) + message.Data[1];
				break;
			case Constants.LINESWITCH_FADE_TIME16_BIT_OFFSET1:
				_fadeOffTime = message.Data[0];
				SetFadeValues(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
				break;

		}
	}
	private void SetFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
	{
		FeatureData[Utility.FeatureSet.LineSwitch.FadeValues].Rows.Add(fadeOnTime, switchOffDelayTime, fadeOffTime);
	}

}
