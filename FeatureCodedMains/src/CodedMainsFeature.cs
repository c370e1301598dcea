/*
 * Defines the shared base for coded-mains feature scripts. It keeps one single-column DataTable
 * per setting in the inherited FeatureData and turns each public request into a deferred call
 * queued through QueueAction. Reset methods first empty the cached tables for their settings, then
 * queue a read; Set methods queue a write without touching the cache. Subclasses supply the actual
 * node reads and writes through the six abstract methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

#pragma warning disable 108
internal abstract class CodedMainsFeature : FeatureScript
{
	/// <summary>
	/// Cached once per type from FeatureSet.CodedMains; its string members act as both the
	/// FeatureData keys and the table and column names.
	/// </summary>
	private static readonly CodedMainsFeatures FeatureSetCodedMains = FeatureSet.CodedMains;

	/// <summary>
	/// Registers 19 tables in FeatureData. Each one is named after its key and has one column of
	/// the same name. Enabled and Override hold Boolean values, and the other 17 hold Byte values
	/// in the range 0 to 255.
	/// </summary>
	protected CodedMainsFeature ( ICommunicationManager commManager ) : base(commManager)
	{
		var enabledTable = new DataTable(FeatureSetCodedMains.Enabled);
		enabledTable.Columns.Add(FeatureSetCodedMains.Enabled, typeof(Boolean));

		base.FeatureData.Add(FeatureSetCodedMains.Enabled, enabledTable);

		var overrideTable = new DataTable(FeatureSetCodedMains.Override);
		overrideTable.Columns.Add(FeatureSetCodedMains.Override, typeof(Boolean));

		base.FeatureData.Add(FeatureSetCodedMains.Override, overrideTable);

		var fadeTimeTable = new DataTable(FeatureSetCodedMains.FadeTime);
		fadeTimeTable.Columns.Add(FeatureSetCodedMains.FadeTime, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.FadeTime, fadeTimeTable);

		var fastFadeTimeTable = new DataTable(FeatureSetCodedMains.FastFadeTime);
		fastFadeTimeTable.Columns.Add(FeatureSetCodedMains.FastFadeTime, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.FastFadeTime, fastFadeTimeTable);

		var fallbackDetectionTimeTable = new DataTable(FeatureSetCodedMains.FallbackDetectionTime);
		fallbackDetectionTimeTable.Columns.Add(FeatureSetCodedMains.FallbackDetectionTime, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.FallbackDetectionTime, fallbackDetectionTimeTable);

		var powerOnLevelTable = new DataTable(FeatureSetCodedMains.PowerOnLevel);
		powerOnLevelTable.Columns.Add(FeatureSetCodedMains.PowerOnLevel, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.PowerOnLevel, powerOnLevelTable);

		var scene0Table = new DataTable(FeatureSetCodedMains.Scene0);
		scene0Table.Columns.Add(FeatureSetCodedMains.Scene0, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.Scene0, scene0Table);

		var scene1Table = new DataTable(FeatureSetCodedMains.Scene1);
		scene1Table.Columns.Add(FeatureSetCodedMains.Scene1, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.Scene1, scene1Table);

		var scene2Table = new DataTable(FeatureSetCodedMains.Scene2);
		scene2Table.Columns.Add(FeatureSetCodedMains.Scene2, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.Scene2, scene2Table);

		var scene3Table = new DataTable(FeatureSetCodedMains.Scene3);
		scene3Table.Columns.Add(FeatureSetCodedMains.Scene3, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.Scene3, scene3Table);

		var scene4Table = new DataTable(FeatureSetCodedMains.Scene4);
		scene4Table.Columns.Add(FeatureSetCodedMains.Scene4, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.Scene4, scene4Table);

		var scene5Table = new DataTable(FeatureSetCodedMains.Scene5);
		scene5Table.Columns.Add(FeatureSetCodedMains.Scene5, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.Scene5, scene5Table);

		var scene6Table = new DataTable(FeatureSetCodedMains.Scene6);
		scene6Table.Columns.Add(FeatureSetCodedMains.Scene6, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.Scene6, scene6Table);

		var scene7Table = new DataTable(FeatureSetCodedMains.Scene7);
		scene7Table.Columns.Add(FeatureSetCodedMains.Scene7, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.Scene7, scene7Table);

		var scene8Table = new DataTable(FeatureSetCodedMains.Scene8);
		scene8Table.Columns.Add(FeatureSetCodedMains.Scene8, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.Scene8, scene8Table);

		var scene9Table = new DataTable(FeatureSetCodedMains.Scene9);
		scene9Table.Columns.Add(FeatureSetCodedMains.Scene9, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.Scene9, scene9Table);

		var scene10Table = new DataTable(FeatureSetCodedMains.Scene10);
		scene10Table.Columns.Add(FeatureSetCodedMains.Scene10, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.Scene10, scene10Table);

		var scene11Table = new DataTable(FeatureSetCodedMains.Scene11);
		scene11Table.Columns.Add(FeatureSetCodedMains.Scene11, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.Scene11, scene11Table);

		var scene12Table = new DataTable(FeatureSetCodedMains.Scene12);
		scene12Table.Columns.Add(FeatureSetCodedMains.Scene12, typeof(Byte));

		base.FeatureData.Add(FeatureSetCodedMains.Scene12, scene12Table);
	}

	internal void ResetEnabledState ( NetworkNode node )
	{
		// The cached rows are cleared before the read is queued. Until ReadEnabledState runs,
		// anything that looks at the Enabled table sees it empty instead of holding a stale value.
		base.FeatureData[FeatureSetCodedMains.Enabled].Clear();
		// Read requests in this class pass ReadWriteStatus built from Bits.nd(4), and write
		// requests pass Bits.nd(5). Keep that pairing if you add new operations.
		QueueAction(() =>
			ReadEnabledState(node),
			FeatureSetCodedMains.Enabled,
			(ReadWriteStatus) Bits.nd(4),
			node);
	}
	internal void SetEnabledState ( Boolean enabled, NetworkNode node )
	{
		// Unlike the Reset methods, no table is cleared here. Any cached Enabled rows stay in
		// place until something rewrites them.
		QueueAction(() =>
			WriteEnabledState(enabled, node),
			FeatureSetCodedMains.Enabled,
			(ReadWriteStatus) Bits.nd(5),
			node);
	}
	internal void ResetOverrideState ( NetworkNode node )
	{
		// Follows the same clear-then-queue order as ResetEnabledState, applied to the Override
		// table.
		base.FeatureData[FeatureSetCodedMains.Override].Clear();
		QueueAction(() =>
			ReadOverrideState(node),
			FeatureSetCodedMains.Override,
			(ReadWriteStatus) Bits.nd(4),
			node);
	}
	internal void SetOverrideState ( Boolean isOverridden, NetworkNode node )
	{
		QueueAction(() =>
			WriteOverrideState(isOverridden, node),
			FeatureSetCodedMains.Override,
			(ReadWriteStatus) Bits.nd(5),
			node);
	}
	/// <summary>
	/// Clears the 17 Byte tables (FadeTime, FastFadeTime, FallbackDetectionTime, PowerOnLevel and
	/// Scene0 to Scene12) and leaves Enabled and Override untouched. ResetEnabledState and
	/// ResetOverrideState handle those two.
	/// </summary>
	internal void ResetAllFeatureData ( NetworkNode node )
	{
		base.FeatureData[FeatureSetCodedMains.FadeTime].Clear();
		base.FeatureData[FeatureSetCodedMains.FastFadeTime].Clear();
		base.FeatureData[FeatureSetCodedMains.FallbackDetectionTime].Clear();
		base.FeatureData[FeatureSetCodedMains.PowerOnLevel].Clear();
		base.FeatureData[FeatureSetCodedMains.Scene0].Clear();
		base.FeatureData[FeatureSetCodedMains.Scene1].Clear();
		base.FeatureData[FeatureSetCodedMains.Scene2].Clear();
		base.FeatureData[FeatureSetCodedMains.Scene3].Clear();
		base.FeatureData[FeatureSetCodedMains.Scene4].Clear();
		base.FeatureData[FeatureSetCodedMains.Scene5].Clear();
		base.FeatureData[FeatureSetCodedMains.Scene6].Clear();
		base.FeatureData[FeatureSetCodedMains.Scene7].Clear();
		base.FeatureData[FeatureSetCodedMains.Scene8].Clear();
		base.FeatureData[FeatureSetCodedMains.Scene9].Clear();
		base.FeatureData[FeatureSetCodedMains.Scene10].Clear();
		base.FeatureData[FeatureSetCodedMains.Scene11].Clear();
		base.FeatureData[FeatureSetCodedMains.Scene12].Clear();
		// The read is queued under the Values key, and the constructor registers no table for that
		// key. The key tags the whole group, so one ReadValues call covers all 17 cleared
		// settings.
		QueueAction(() =>
			ReadValues(node),
			FeatureSetCodedMains.Values,
			(ReadWriteStatus) Bits.nd(4),
			node);
	}
	/// <summary>
	/// The caller supplies the values as a map from a setting's string to its byte. The lambda
	/// captures the dictionary reference itself, not a copy. Any change made to it before
	/// WriteValues runs is therefore part of what gets written.
	/// </summary>
	internal void SetValues ( Dictionary<String, Byte> values, NetworkNode node )
	{
		QueueAction(() =>
			WriteValues(values, node),
			FeatureSetCodedMains.Values,
			(ReadWriteStatus) Bits.nd(5),
			node);
	}

	/// <summary>
	/// Subclasses implement these six methods. Each one is invoked only through the lambdas queued
	/// above, never directly by the public methods.
	/// </summary>
	protected abstract void ReadEnabledState ( NetworkNode node );
	protected abstract void WriteEnabledState ( Boolean enabled, NetworkNode node );
	protected abstract void ReadOverrideState ( NetworkNode node );
	protected abstract void WriteOverrideState ( Boolean isOverridden, NetworkNode node );
	protected abstract void ReadValues ( NetworkNode node );
	protected abstract void WriteValues ( Dictionary<String, Byte> values, NetworkNode node );
}
#pragma warning restore 108
