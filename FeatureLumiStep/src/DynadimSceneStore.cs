using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Stores dynadimmer scenes in the LumiStep memory bank of a node.
/// </summary>
internal class DynadimSceneStore : DimmerSceneScheduler
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DynadimSceneStore"/> class.
	/// </summary>
	/// <param name="commManager">Communication manager.</param>
	internal DynadimSceneStore( CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
	}
	/// <summary>
	/// Extend base node to dynadimmer mode when added
	/// </summary>
	/// <returns>List of memory banks</returns>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>{ (ushort) ConstantTable.oo(26)};
	}
	/// <summary>
	/// Read dynadimmer scenes of current node.
	/// </summary>
	/// <param name="node">Node</param>
	protected override void ReadScenes(NetworkNode node)
	{
		// Clear the state left by an earlier read so that old scenes are not mixed into the new
		// list.
		SceneIndex = 0;
		SceneCount = 0;
		ScheduleValid = true;
		Scenes.Clear();
		ReadSceneCount( node);
	}
	/// <summary>
	/// Checks the scenes built from dim period and dim level and queues writing them to node.
	/// </summary>
	/// <param name="dimPeriod">Current dim period.</param>
	/// <param name="dimLevel">Current dim level.</param>
	/// <param name="node">Update target node</param>
	protected override void ApplyDimLevel( int dimPeriod, int dimLevel, NetworkLayout.NetworkNode node)
	{
		// Every scene is checked before anything is queued, so one bad scene throws and nothing is
		// written to the node.
		var scenes = BuildScenes( dimPeriod, dimLevel);
		foreach(var scene in scenes)
		{
			if(scene.Fade != 0)
			{
				throw new ArgumentException( string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, NameTable.ok(17557), NameTable.ok(17560)));
			}
			// Dim level must lie between zero and ConstantTable.oo(5), both ends included.
			if(scene.DimLevel > ConstantTable.oo(5) || scene.DimLevel < 0)
			{
				throw new ArgumentException( string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, NameTable.ok(17538), NameTable.ok(17654)));
			}
			// Only three start hours are accepted: zero and the two table constants.
			if(scene.Hour != ConstantTable.oo(11) && scene.Hour != 0 && scene.Hour != ConstantTable.oo(4))
			{
				throw new ArgumentException( string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, NameTable.ok(17648), NameTable.ok(17639)));
			}
			if(scene.Minute != 0)
			{
				throw new ArgumentException( string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, NameTable.ok(17623), NameTable.ok(17560)));
			}
		}
		// The write runs later from the queue, with the list that was checked here.
		QueueAction( () => WriteScenes( scenes, node), FeatureSet.LumiStep.Scenes, ReadWriteStatus.Write, node);
	}
	/// <summary>
	/// Updates dynadimmer scenes to node.
	/// </summary>
	/// <param name="scenes">New scenes.</param>
	/// <param name="node">Update target node</param>
	protected void WriteScenes( List<DynadimScriptScene> scenes, NetworkLayout.NetworkNode node)
	{
		// All writes are made while the bank is unlocked, and it is locked again only after the
		// last scene entry.
		UnlockMemoryBank( (ushort) ConstantTable.oo(26), node);
		// Midnight line, time reference and override are always reset to zero/off here, whatever
		// the node held before.
		WriteScheduleSettings( 0, false, false, node);
		var sceneCount = scenes.Count;
		// The count goes in before the entries; the cast keeps only the low byte, so 256 scenes
		// would be stored as 0.
		WriteSceneCount( sceneCount, node);
		// Write scenes ordered by start time
		var sortedScenes = scenes.OrderBy( scene => scene.Hour).ThenBy( scene => scene.Minute).ToList();
		for(var i = 0; i < sortedScenes.Count; i++)
		{
			// The slot number is the position after sorting, so slot order follows start time
			// rather than input order.
			WriteSceneEntry( sortedScenes[i], i, node);
		}
		LockMemoryBank( (ushort) ConstantTable.oo(26), node);
	}
	/// <summary>
	/// Update overall dynadimmer state
	/// </summary>
	/// <param name="midnightLine"> Midnight line </param>
	/// <param name="timeReference"> Is system clock based timing used? </param>
	/// <param name="overrideEnabled"> Are scene overridings used? </param> 
	/// <param name="node">Update target node</param>
	protected virtual void WriteScheduleSettings( int midnightLine, bool timeReference, bool overrideEnabled, NetworkLayout.NetworkNode node)
	{
		// Update midnight line
		WriteMemoryBank( (ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(3), Conversion.ToBigEndianByteArray( (ushort) midnightLine), node);
		// Update time reference
		WriteMemoryBank( (ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(4), new byte[]{ Convert.ToByte( timeReference)}, node);
		// Update override state
		WriteMemoryBank( (ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(14), new byte[]{ Convert.ToByte( overrideEnabled)}, node);
	}
	/// <summary>
	/// Changes scene count for dynadimmer.
	/// </summary>
	/// <param name="scenesCount">Current scenes count.</param>
	/// <param name="node">Update target node</param>
	protected virtual void WriteSceneCount( int scenesCount, NetworkLayout.NetworkNode node)
	{
		WriteMemoryBank( (ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(27), new byte[]{ (byte)scenesCount}, node);
	}
	/// <summary>
	/// Update single dynadimmer scene.
	/// </summary>
	/// <param name="scene">Scene as parameter.</param>
	/// <param name="sceneNumber">Scene index.</param>
	/// <param name="node">Update target node</param>
	protected virtual void WriteSceneEntry(  DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node)
	{
		// Entries sit at a fixed stride after a base address; scene 2 starts two strides past the
		// base. The result is cast to a byte, so it must stay below 256.
		var addr = ConstantTable.oo(28) + sceneNumber * ConstantTable.oo(17);
		WriteMemoryBank( (ushort) ConstantTable.oo(26), (byte) addr, new byte[]{ (byte) scene.Hour}, node);
		WriteMemoryBank( (ushort) ConstantTable.oo(26), (byte) (addr + 1), new byte[]{ (byte) scene.Minute}, node);
		WriteMemoryBank( (ushort) ConstantTable.oo(26), (byte) (addr + ConstantTable.oo(2)), new byte[]{ (byte) scene.DimLevel}, node);
		// The fade is written as two big-endian bytes at its offset within the entry.
		WriteMemoryBank( (ushort) ConstantTable.oo(26), (byte) (addr + ConstantTable.oo(7)), Conversion.ToBigEndianByteArray( (ushort) scene.Fade), node);
	}
	/// <summary>
	/// Read dynadimmer scenes count of current node.
	/// </summary>
	/// <param name="node">Update target node.</param>
	protected virtual void ReadSceneCount( NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank( (ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(27), 1, (message) => ProcessSceneCount( message, node), node);
	}
	/// <summary>
	/// Read override state, time reference and midnight line of current node.
	/// </summary>
	/// <param name="node">Update target node.</param>
	protected virtual void ReadScheduleSettings( NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank( (ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(14), 1, CheckSceneOverride, node);
		ReadMemoryBank( (ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(4), 1, CheckOverrideFlag, node);
		ReadMemoryBank( (ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(3), (byte) ConstantTable.oo(2), CheckScheduleFlags, node);
	}
	/// <summary>
	/// Read dynadimmer scene of current node.
	/// </summary>
	/// <param name="sceneIndex">Index of scene.</param>
	/// <param name="node">Update target node.</param>
	protected virtual void ReadSceneAt( int sceneIndex, NetworkLayout.NetworkNode node)
	{
		var addr = ConstantTable.oo(28) + sceneIndex * ConstantTable.oo(17);
		ReadMemoryBank( (ushort) ConstantTable.oo(26), (byte) addr, (byte) ConstantTable.oo(17), ProcessSceneData, node);
	}
	/// <summary>
	/// Update scene count by message received from node and queue reading of the scenes.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="node">Node from which message was received.</param>
	private void ProcessSceneCount( CommunicationMessage message, NetworkLayout.NetworkNode node)
	{
		SceneCount = message.Data[0];
		// A count above the limit stops the read here, so no scene is requested and the scene rows
		// are never built.
		if(SceneCount > ConstantTable.oo(2))
		{
			return;
		}

		var actions = new List<Action>();
		// Schedule settings are queued ahead of the scene reads.
		actions.Add( () => ReadScheduleSettings( node));
		for(var i = 0; i < SceneCount; i++)
		{
			// Copy the loop variable so that each closure reads its own index.
			var sceneIndex = i;
			actions.Add( () => ReadSceneAt( sceneIndex, node));
		}

		QueueActionsToExistingSubQueue( actions, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Read, node);
	}
	/// <summary>
	/// Update scene by message received from node.
	/// </summary>
	/// <param name="message">Message.</param>
	private void ProcessSceneData( CommunicationMessage message)
	{
		// SceneIndex counts arrived replies; it is not the slot of this reply.
		var currentIndex = SceneIndex;
		SceneIndex = currentIndex + 1;
		// The slot is recovered from the reply address by reversing the write formula, so it does
		// not depend on arrival order.
		var sceneIndex = (message.Addr - ConstantTable.oo(28)) / ConstantTable.oo(17);
		var hour = message.Data[0];
		var minute = message.Data[1];
		var dimLevel = message.Data[ConstantTable.oo(2)];
		var fade = (message.Data[ConstantTable.oo(7)] << ConstantTable.oo(14)) + message.Data[ConstantTable.oo(3)];
		Scenes.Add( new DynadimScriptScene( fade, dimLevel, hour, minute, sceneIndex));
		// Rows are built once, after the last expected reply. With a count of zero this is never
		// reached.
		if(SceneIndex == SceneCount)
		{
			AddSceneRows( Scenes, ScheduleValid);
		}
	}
}
