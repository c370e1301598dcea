/*
 * Reads and writes two settings of a network node: the selected interface and a dimming curve.
 * Each public Load or Save method empties the matching FeatureData table and queues an action for
 * the node. Once it runs, the queued action does the memory-bank or command traffic, and the read
 * callbacks add one row to the table. The interface value is a single byte at offset 13 of memory
 * bank 52074, and it is written between an unlock and a lock. The curve is read with a query
 * command and written as two commands in sequence.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using CommLayer;
using CommLayerInterface;
using System.Data;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

internal class InterfaceSelectionScript : FeatureScript
{
	// The device data that names this script is not in this source tree; the feature's id
	// (FeatureSet.InterfaceSelection.FeatureId) stands as the script id.
	internal const string ScriptId = "InterfaceSelection";

	private const ushort INTERFACE_SELECTION_MB = 52074;
	private const byte INTERFACE_SELECTION_ADDR = 13;
	private const int SET_DTR_CMD = 257;
	private const int SELECT_DIM_CURVE_CMD = 393443;
	private const int QUERY_DIM_CURVE_CMD = 393454;

	public InterfaceSelectionScript(ICommunicationManager commManager)
		: base(commManager)
	{
		// Two one-column tables are created, keyed by feature name. The Load and Save methods and
		// the callbacks index FeatureData by these same keys, so both entries must exist before
		// any of them is called.
		DataTable dimmingCurveTable = new DataTable();
		dimmingCurveTable.Columns.Add(FeatureSet.InterfaceSelection.DaliDimmingCurve, typeof(int));
		base.FeatureData.Add(FeatureSet.InterfaceSelection.DaliDimmingCurve, dimmingCurveTable);
		DataTable selectedInterfaceTable = new DataTable();
		selectedInterfaceTable.Columns.Add(FeatureSet.InterfaceSelection.SelectedInterface, typeof(FeatureInterfaceSelection.InterfacesBrividex));
		base.FeatureData.Add(FeatureSet.InterfaceSelection.SelectedInterface, selectedInterfaceTable);
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { INTERFACE_SELECTION_MB };
	}

	internal void LoadSelectedInterface(NetworkNode node)
	{
		// The table is emptied before the read is queued. Once the callback runs, the table holds
		// only the value just read.
		base.FeatureData[FeatureSet.InterfaceSelection.SelectedInterface].Clear();
		base.QueueAction(() => ReadInterfaceMemoryBank(node), FeatureSet.InterfaceSelection.SelectedInterface, ReadWriteStatus.Read, node);
	}

	internal void SaveSelectedInterface(FeatureInterfaceSelection.InterfacesBrividex selectedInterface, NetworkNode node)
	{
		base.FeatureData[FeatureSet.InterfaceSelection.SelectedInterface].Clear();
		base.QueueAction(() => WriteInterfaceMemoryBank(selectedInterface, node), FeatureSet.InterfaceSelection.SelectedInterface, ReadWriteStatus.Write, node);
	}

	internal void LoadDimmingCurve(NetworkNode node)
	{
		base.FeatureData[FeatureSet.InterfaceSelection.DaliDimmingCurve].Clear();
		base.QueueAction(() => QueryDimmingCurve(node), FeatureSet.InterfaceSelection.DaliDimmingCurve, ReadWriteStatus.Read, node);
	}

	internal void SaveDimmingCurve(int dimCurve, NetworkNode node)
	{
		// Only 0 and 1 pass the two checks. For example, 2 or -1 throws before the table is
		// cleared or anything is queued.
		if (dimCurve < 0)
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MessageTexts.ln(10723), MessageTexts.ln(10705)));
		}
		if (dimCurve > 1)
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MessageTexts.ln(10723), MessageTexts.ln(10705)));
		}
		base.FeatureData[FeatureSet.InterfaceSelection.DaliDimmingCurve].Clear();
		base.QueueAction(() => SendDimmingCurve(dimCurve, node), FeatureSet.InterfaceSelection.DaliDimmingCurve, ReadWriteStatus.Write, node);
	}

	private void AddSelectedInterface(FeatureInterfaceSelection.InterfacesBrividex selectedInterface)
	{
		base.FeatureData[FeatureSet.InterfaceSelection.SelectedInterface].Rows.Add(selectedInterface);
	}

	private void ReadInterfaceMemoryBank(NetworkNode node)
	{
		ReadMemoryBank(INTERFACE_SELECTION_MB, INTERFACE_SELECTION_ADDR, 1, OnSelectedInterfaceRead, node);
	}

	private void WriteInterfaceMemoryBank(FeatureInterfaceSelection.InterfacesBrividex selectedInterface, NetworkNode node)
	{
		// The bank is unlocked before the one-byte write and locked again after it.
		UnlockMemoryBank(INTERFACE_SELECTION_MB, node);
		byte[] data = new byte[1];
		data[0] = (byte)selectedInterface;
		WriteMemoryBank(INTERFACE_SELECTION_MB, INTERFACE_SELECTION_ADDR, data, node);
		LockMemoryBank(INTERFACE_SELECTION_MB, node);
	}

	private void OnSelectedInterfaceRead(CommunicationMessage message)
	{
		int selectedInterface = message.Data[0];
		// A read value below zero, or above the bound given by ConfigValues.lq(4), is stored as -1
		// cast to the enum instead of the raw byte.
		if (selectedInterface < 0 || selectedInterface > ConfigValues.lq(4))
		{
			selectedInterface = -1;
		}
		AddSelectedInterface((FeatureInterfaceSelection.InterfacesBrividex)selectedInterface);
	}

	private void QueryDimmingCurve(NetworkNode node)
	{
		ReadCommand(QUERY_DIM_CURVE_CMD, OnDimmingCurveRead, node);
	}

	private void SendDimmingCurve(int dimCurve, NetworkNode node)
	{
		// The curve value reaches the device only through this first command. The second command
		// that follows carries a single zero byte.
		WriteCommand(SET_DTR_CMD, new byte[1]
		{
			(byte)dimCurve
		}, node);
		WriteCommand(SELECT_DIM_CURVE_CMD, new byte[1], node);
	}

	private void OnDimmingCurveRead(CommunicationMessage message)
	{
		// Only the first data byte is used. Unlike the interface read, no range check is applied
		// before the row is added.
		int dimCurve = message.Data[0];
		AddDimmingCurve(dimCurve);
	}

	private void AddDimmingCurve(int dimCurve)
	{
		base.FeatureData[FeatureSet.InterfaceSelection.DaliDimmingCurve].Rows.Add(dimCurve);
	}
}
