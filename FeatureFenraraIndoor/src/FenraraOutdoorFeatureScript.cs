/*
 * Keeps an outdoor feature's enabled flag, selected resistance and value triple in three
 * single-purpose DataTables and turns each change or read request into a deferred action on a
 * network node. Each Schedule method captures its arguments in a small context object, clears the
 * table it touches, checks any ranges, and queues the context's method with the base class under a
 * feature key and a Read or Write status. When the queued action runs, it calls an abstract Apply
 * method that the derived class implements. The Add*Row helpers let derived classes refill the
 * tables afterwards.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

internal abstract class FenraraOutdoorFeatureScript : FeatureScript
{
	internal FenraraOutdoorFeatureScript(ICommunicationManager commManager)
		: base(commManager)
	{
		// Each table is named with the same key that it is later stored under in FeatureData, so
		// the Schedule and Add*Row methods can find it by that key alone.
		DataTable dataTable = new DataTable(Utility.FeatureSet.FenraraOutdoor.Enabled);
		dataTable.Columns.Add(Utility.FeatureSet.FenraraOutdoor.Enabled, typeof(bool));
		DataTable dataTable2 = new DataTable(Utility.FeatureSet.FenraraOutdoor.SelectedResistance);
		dataTable2.Columns.Add(Utility.FeatureSet.FenraraOutdoor.SelectedResistance, typeof(int));
		DataTable dataTable3 = new DataTable(Utility.FeatureSet.FenraraOutdoor.Values);
		// AddValueRow fills these three columns by position, so their order here must match the
		// order of its parameters.
		dataTable3.Columns.Add(ResourceLookup.sy(26395), typeof(int));
		dataTable3.Columns.Add(ResourceLookup.sy(26386), typeof(int));
		dataTable3.Columns.Add(ResourceLookup.sy(26378), typeof(int));
		base.FeatureData.Add(Utility.FeatureSet.FenraraOutdoor.Enabled, dataTable);
		base.FeatureData.Add(Utility.FeatureSet.FenraraOutdoor.SelectedResistance, dataTable2);
		base.FeatureData.Add(Utility.FeatureSet.FenraraOutdoor.Values, dataTable3);
	}

	/// <summary>
	/// Derived classes implement these abstract handlers for incoming messages; nothing in this
	/// class calls them.
	/// </summary>
	protected abstract void OnValuesReceived(CommunicationMessage message);

	protected abstract void OnEnabledReceived(CommunicationMessage message);

	protected abstract void OnResistanceReceived(CommunicationMessage message);

	/// <summary>
	/// The row is added by position as (highTempPerc, dimStart, dimStop) without a range check,
	/// unlike ScheduleHighTemp.
	/// </summary>
	protected void AddValueRow(int highTempPerc, int dimStart, int dimStop)
	{
		DataRowCollection rows = base.FeatureData[Utility.FeatureSet.FenraraOutdoor.Values].Rows;
		object[] values = new object[3];
		values[0] = highTempPerc;
		values[1] = dimStart;
		values[2] = dimStop;
		rows.Add(values);
	}

	protected abstract void ApplyValues(NetworkNode node);

	/// <summary>
	/// Queued as a Read of the Values key, so the table is emptied now and left for a later
	/// AddValueRow to fill.
	/// </summary>
	internal void ScheduleValues(NetworkNode node)
	{
		ValuesWriteContext context = new ValuesWriteContext();
		context.Script = this;
		context.node = node;
		base.FeatureData[Utility.FeatureSet.FenraraOutdoor.Values].Clear();
		base.QueueAction(new Action(context.WriteValues), Utility.FeatureSet.FenraraOutdoor.Values, ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Shares the Enabled table with ScheduleEnabled and ScheduleEnabledState, and both of those
	/// clear it.
	/// </summary>
	protected void AddEnabledRow(bool enabled)
	{
		DataRowCollection rows = base.FeatureData[Utility.FeatureSet.FenraraOutdoor.Enabled].Rows;
		object[] values = new object[1];
		values[0] = enabled;
		rows.Add(values);
	}

	protected abstract void ApplyEnabled(NetworkNode node);

	/// <summary>
	/// The Enabled key is queued here with Read status, while ScheduleEnabledState queues the same
	/// key with Write.
	/// </summary>
	internal void ScheduleEnabled(NetworkNode node)
	{
		EnabledWriteContext context = new EnabledWriteContext();
		context.Script = this;
		context.node = node;
		base.FeatureData[Utility.FeatureSet.FenraraOutdoor.Enabled].Clear();
		base.QueueAction(new Action(context.WriteEnabledNode), Utility.FeatureSet.FenraraOutdoor.Enabled, ReadWriteStatus.Read, context.node);
	}

	protected void AddResistanceRow(int selectedResistance)
	{
		DataRowCollection rows = base.FeatureData[Utility.FeatureSet.FenraraOutdoor.SelectedResistance].Rows;
		object[] values = new object[1];
		values[0] = selectedResistance;
		rows.Add(values);
	}

	protected abstract void ApplyResistance(int selectedResistance, bool hasFenraraExtend, NetworkNode node);

	/// <summary>
	/// The table is cleared before the range check, so an out-of-range value throws but still
	/// leaves the SelectedResistance table empty.
	/// </summary>
	internal void ScheduleResistance(int selectedResistance, bool hasFenraraExtend, NetworkNode node)
	{
		ResistanceWriteContext context = new ResistanceWriteContext();
		context.Script = this;
		context.selectedResistance = selectedResistance;
		context.hasFenraraExtend = hasFenraraExtend;
		context.node = node;
		base.FeatureData[Utility.FeatureSet.FenraraOutdoor.SelectedResistance].Clear();
		// Only 0, 1 and 2 pass this check: 2 is queued, while 3 or -1 throws and queues nothing.
		if (context.selectedResistance < 0 || context.selectedResistance > 2)
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.sy(25761), ResourceLookup.sy(25781)));
		}
		base.QueueAction(new Action(context.WriteResistanceSetting), Utility.FeatureSet.FenraraOutdoor.SelectedResistance, ReadWriteStatus.Write, context.node);
	}

	protected abstract void ApplyEnabledState(bool enabled, NetworkNode node);

	/// <summary>
	/// The enabled flag is captured now, so a later change to the caller's variable does not affect
	/// what ApplyEnabledState receives.
	/// </summary>
	internal void ScheduleEnabledState(bool enabled, NetworkNode node)
	{
		EnabledStateWriteContext context = new EnabledStateWriteContext();
		context.Script = this;
		context.enabled = enabled;
		context.node = node;
		base.FeatureData[Utility.FeatureSet.FenraraOutdoor.Enabled].Clear();
		base.QueueAction(new Action(context.WriteEnabledState), Utility.FeatureSet.FenraraOutdoor.Enabled, ReadWriteStatus.Write, context.node);
	}

	protected abstract void ApplyHighTempRange(int highTempPerc, int dimStart, int dimStop, NetworkNode node);

	/// <summary>
	/// The Values table is cleared first, so a value that fails any of the three checks below still
	/// leaves the table empty.
	/// </summary>
	internal void ScheduleHighTemp(int highTempPerc, int dimStart, int dimStop, NetworkNode node)
	{
		HighTempWriteContext context = new HighTempWriteContext();
		context.Script = this;
		context.dimStart = dimStart;
		context.dimStop = dimStop;
		context.node = node;
		base.FeatureData[Utility.FeatureSet.FenraraOutdoor.Values].Clear();
		// The bounds are checked against the raw percentage that the caller passed, before any
		// scaling, and the checks stop at the first value that fails.
		if (highTempPerc > StatusCodes.tb(12) || highTempPerc < StatusCodes.tb(20))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.sy(26468), ResourceLookup.sy(26487)));
		}
		if (context.dimStart > StatusCodes.tb(12) || context.dimStart < StatusCodes.tb(40))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.sy(26492), ResourceLookup.sy(26442)));
		}
		if (context.dimStop > StatusCodes.tb(37) || context.dimStop < StatusCodes.tb(43))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.sy(26451), ResourceLookup.sy(26456)));
		}
		// Only the percentage is scaled and stored in the context, while dimStart and dimStop are
		// passed on unchanged. Math.Round without a MidpointRounding argument rounds halves to
		// even, so a product of 2.5 becomes 2 and 3.5 becomes 4.
		context.highTempPercentage = (int)Math.Round(highTempPerc * StatusCodes.aae(3));
		base.QueueAction(new Action(context.WriteHighTempRange), Utility.FeatureSet.FenraraOutdoor.Values, ReadWriteStatus.Write, context.node);
	}

	protected abstract void ApplyExtend(bool hasFenraraExtend, NetworkNode node);

	/// <summary>
	/// Shares the SelectedResistance key with ScheduleResistance but queues it with Read status,
	/// and it passes only the extend flag.
	/// </summary>
	internal void ScheduleExtend(bool hasFenraraExtend, NetworkNode node)
	{
		ExtendWriteContext context = new ExtendWriteContext();
		context.Script = this;
		context.hasFenraraExtend = hasFenraraExtend;
		context.node = node;
		base.FeatureData[Utility.FeatureSet.FenraraOutdoor.SelectedResistance].Clear();
		base.QueueAction(new Action(context.WriteResistanceExtend), Utility.FeatureSet.FenraraOutdoor.SelectedResistance, ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Each context class holds the arguments as they were when the action was scheduled, because
	/// QueueAction takes a parameterless Action. It also holds the script, so that its protected
	/// Apply method can be reached later.
	/// </summary>
	private sealed class ValuesWriteContext
	{
		public FenraraOutdoorFeatureScript Script;
		public NetworkNode node;

		internal void WriteValues()
		{
			Script.ApplyValues(node);
		}
	}

	private sealed class EnabledWriteContext
	{
		public FenraraOutdoorFeatureScript Script;
		public NetworkNode node;

		internal void WriteEnabledNode()
		{
			Script.ApplyEnabled(node);
		}
	}

	private sealed class ExtendWriteContext
	{
		public FenraraOutdoorFeatureScript Script;
		public bool hasFenraraExtend;
		public NetworkNode node;

		internal void WriteResistanceExtend()
		{
			Script.ApplyExtend(hasFenraraExtend, node);
		}
	}

	private sealed class HighTempWriteContext
	{
		public FenraraOutdoorFeatureScript Script;
		public int highTempPercentage;
		public int dimStart;
		public int dimStop;
		public NetworkNode node;

		internal void WriteHighTempRange()
		{
			Script.ApplyHighTempRange(highTempPercentage, dimStart, dimStop, node);
		}
	}

	private sealed class EnabledStateWriteContext
	{
		public FenraraOutdoorFeatureScript Script;
		public bool enabled;
		public NetworkNode node;

		internal void WriteEnabledState()
		{
			Script.ApplyEnabledState(enabled, node);
		}
	}

	/// <summary>
	/// Carries both the resistance, already checked to be in the range 0 to 2, and the extend flag
	/// into one ApplyResistance call.
	/// </summary>
	private sealed class ResistanceWriteContext
	{
		public FenraraOutdoorFeatureScript Script;
		public int selectedResistance;
		public bool hasFenraraExtend;
		public NetworkNode node;

		internal void WriteResistanceSetting()
		{
			Script.ApplyResistance(selectedResistance, hasFenraraExtend, node);
		}
	}
}
