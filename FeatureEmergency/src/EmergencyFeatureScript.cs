/*
 * Defines an abstract emergency feature script that keeps three single-column DataTables of
 * read-back values (level, enabled, dimming enabled) in the inherited FeatureData map and turns
 * each request into a queued hardware action. Each Queue method first empties the matching table,
 * then passes QueueAction a lambda calling one abstract Apply method, the table key, a Read or
 * Write status and the target node. Derived classes implement the Apply methods and can record
 * values through the Add row helpers. The Queue and Add methods index FeatureData by these keys,
 * so the constructor registers all three tables up front.
 */
using System;
using FeatureGenerics;
using FeatureGenerics.Scripts;

using Utility;
using CommLayerInterface;
using System.Data;
using NetworkLayout;

using CommLayer;


abstract class EmergencyFeatureScript : FeatureScript
{
	#region Protected
	/// <summary>
	/// Run inside the queued Read action of QueueLevelReset; ApplyRefreshState and ApplyClearState
	/// play the same role for the enabled and dimming resets.
	/// </summary>
	protected abstract void ApplyResetState(NetworkNode node);
	protected abstract void ApplyLevelUpdate(int emergencyLevel, NetworkNode node);

	protected abstract void ApplyRefreshState(NetworkNode node);

	protected abstract void ApplyDimmingUpdate(bool dimmingEnabled, NetworkNode node);
	protected abstract void ApplyClearState(NetworkNode node);

	protected abstract void ApplyEnabledUpdate(bool featureEnabled, NetworkNode node);
	#endregion

	#region FeatureScript Interface
	/// <summary>
	/// Each table is named after its key and gets one column with that same name and a fixed type,
	/// so every row carries exactly one value of that type.
	/// </summary>
	protected EmergencyFeatureScript(ICommunicationManager commManager) : base(commManager)
	{
		// DataTables

		DataTable emergencyLevelDataTable = new DataTable(FeatureSet.Emergency.EmergencyLevel);
		emergencyLevelDataTable.Columns.Add(FeatureSet.Emergency.EmergencyLevel, typeof(System.Int32));

		DataTable emergencyEnabledDataTable = new DataTable(FeatureSet.Emergency.EmergencyEnabled);
		emergencyEnabledDataTable.Columns.Add(FeatureSet.Emergency.EmergencyEnabled, typeof(System.Boolean));

		DataTable emergencyDimmingEnabledDataTable = new DataTable(FeatureSet.Emergency.EmergencyDimmingEnabled);
		emergencyDimmingEnabledDataTable.Columns.Add(FeatureSet.Emergency.EmergencyDimmingEnabled, typeof(System.Boolean));

		// Declare all feature data containers here...
		// -------------------------------------------------
		FeatureData.Add(FeatureSet.Emergency.EmergencyLevel, emergencyLevelDataTable);
		FeatureData.Add(FeatureSet.Emergency.EmergencyEnabled, emergencyEnabledDataTable);
		FeatureData.Add(FeatureSet.Emergency.EmergencyDimmingEnabled, emergencyDimmingEnabledDataTable);
		// -------------------------------------------------

	}

	/// <summary>
	/// The reset is queued as a Read, not a Write, against the level key, after any earlier level
	/// rows have been dropped.
	/// </summary>
	internal void QueueLevelReset(NetworkNode node)
	{
		// Clear read back cache before executing message...
		// -------------------------------------------------
		FeatureData[FeatureSet.Emergency.EmergencyLevel].Clear();
		// -------------------------------------------------

		// Execute hardware communication ...
		// -------------------------------------------------
		QueueAction(() => ApplyResetState(node), FeatureSet.Emergency.EmergencyLevel, ReadWriteStatus.Read, node);
		// -------------------------------------------------
	}

	/// <summary>
	/// Pairs the enabled key with ApplyRefreshState as its Read action.
	/// </summary>
	internal void QueueEnabledReset(NetworkNode node)
	{
		// Clear read back cache before executing message...
		// -------------------------------------------------
		FeatureData[FeatureSet.Emergency.EmergencyEnabled].Clear();
		// -------------------------------------------------

		// Execute hardware communication ...
		// -------------------------------------------------
		QueueAction(() => ApplyRefreshState(node), FeatureSet.Emergency.EmergencyEnabled, ReadWriteStatus.Read, node);
		// -------------------------------------------------
	}

	/// <summary>
	/// Pairs the dimming key with ApplyClearState as its Read action.
	/// </summary>
	internal void QueueDimmingReset(NetworkNode node)
	{
		// Clear read back cache before executing message...
		// -------------------------------------------------
		FeatureData[FeatureSet.Emergency.EmergencyDimmingEnabled].Clear();
		// -------------------------------------------------

		// Execute hardware communication ...
		// -------------------------------------------------
		QueueAction(() => ApplyClearState(node), FeatureSet.Emergency.EmergencyDimmingEnabled, ReadWriteStatus.Read, node);
		// -------------------------------------------------
	}

	/// <summary>
	/// Accepts 0 through 3 inclusive; a value such as 4 or -1 throws ArgumentException before the
	/// cache is cleared or anything is queued, so a rejected call leaves stored level rows
	/// untouched.
	/// </summary>
	internal void QueueLevelUpdate(int emergencyLevel, NetworkNode node)
	{
		// Check parameters...
		// -------------------------------------------------
		if (emergencyLevel < 0 || emergencyLevel > 3)
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(emergencyLevel), "4"));
		// -------------------------------------------------

		// Clear read back cache before executing message...
		// -------------------------------------------------
		FeatureData[FeatureSet.Emergency.EmergencyLevel].Clear();
		// -------------------------------------------------

		// Execute hardware communication ...
		// -------------------------------------------------
		QueueAction(() => ApplyLevelUpdate(emergencyLevel, node), FeatureSet.Emergency.EmergencyLevel, ReadWriteStatus.Write, node);
		// -------------------------------------------------
	}

	/// <summary>
	/// No range check is needed for a boolean; the update is queued as a Write under the enabled
	/// key.
	/// </summary>
	internal void QueueEnabledUpdate(bool featureEnabled, NetworkNode node)
	{
		// Clear read back cache before executing message...
		// -------------------------------------------------
		FeatureData[FeatureSet.Emergency.EmergencyEnabled].Clear();
		// -------------------------------------------------

		// Execute hardware communication ...
		// -------------------------------------------------
		QueueAction(() => ApplyEnabledUpdate(featureEnabled, node), FeatureSet.Emergency.EmergencyEnabled, ReadWriteStatus.Write, node);
		// -------------------------------------------------
	}

	/// <summary>
	/// Queued as a Write under the dimming key, mirroring QueueEnabledUpdate.
	/// </summary>
	internal void QueueDimmingUpdate(bool dimingEnabled, NetworkNode node)
	{
		// Clear read back cache before executing message...
		// -------------------------------------------------
		FeatureData[FeatureSet.Emergency.EmergencyDimmingEnabled].Clear();
		// -------------------------------------------------

		// Execute hardware communication ...
		// -------------------------------------------------
		QueueAction(() => ApplyDimmingUpdate(dimingEnabled, node), FeatureSet.Emergency.EmergencyDimmingEnabled, ReadWriteStatus.Write, node);
		// -------------------------------------------------
	}


	/// <summary>
	/// Appends a row whose single Int32 column takes the value, so AddLevelRow(2) adds one row
	/// holding 2; earlier rows stay until the next Queue call for the level clears the table.
	/// </summary>
	protected void AddLevelRow(int emergencyLevel)
	{
		FeatureData[FeatureSet.Emergency.EmergencyLevel].Rows.Add(emergencyLevel);
	}

	/// <summary>
	/// Adds one Boolean row to the enabled table; rows accumulate until a Queue call for that key
	/// clears it.
	/// </summary>
	protected void AddEnabledRow(bool emergencyEnabled)
	{
		FeatureData[FeatureSet.Emergency.EmergencyEnabled].Rows.Add(emergencyEnabled);
	}

	/// <summary>
	/// Adds one Boolean row to the dimming table, cleared by QueueDimmingReset or
	/// QueueDimmingUpdate.
	/// </summary>
	protected void AddDimmingRow(bool emergencyDimmingEnabled)
	{
		FeatureData[FeatureSet.Emergency.EmergencyDimmingEnabled].Rows.Add(emergencyDimmingEnabled);
	}
	#endregion
}
