/*
 * Moves a feature's curve-record table between two format versions by changing the FeatureData in
 * place. ConvertData compares the stored version with the target, then either upgrades by setting
 * the newer version and appending rows, or downgrades by setting the older version and deleting
 * rows by index. Each path acts only from one specific source version.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System.Collections.Generic;
using System.Data;
using Utility;

internal class CurveConversion : IFeatureConversion
{
	private const int MAX_CURVES_V1 = 10;

	private const int MAX_CURVES_V2 = 30;

	private const int DEFAULT_VALUE_CCT_CURVE = 2700;

	private const byte DEFAULT_WARM_PERCENTAGE_VALUE = 100;

	private const byte DEFAULT_COLD_PERCENTAGE_VALUE = 0;

	/// <summary>
	/// When the source and target versions fall in the accepted ranges, the result depends on
	/// whether the target lies above the upper bound; otherwise a fixed provider value decides.
	/// </summary>
	public bool ConversionPossible(FeatureData data, int targetVersion)
	{
		if (data.FeatureVersion >= ConstantProvider.lx(0) && data.FeatureVersion <= ConstantProvider.lx(1) && targetVersion >= ConstantProvider.lx(0))
		{
			return (targetVersion > ConstantProvider.lx(1) ? 1 : 0) == ConstantProvider.lx(2);
		}
		return ConstantProvider.lx(2) != 0;
	}

	public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
	{
		int featureVersion = data.FeatureVersion;
		// If the versions are equal, neither branch runs and the data stays unchanged.
		if (featureVersion < targetVersion)
		{
			UpgradeData(data);
		}
		else if (data.FeatureVersion > targetVersion)
		{
			DowngradeData(data, targetVersion);
		}
	}

	private static void UpgradeData(FeatureData data)
	{
		if (data.FeatureVersion == ConstantProvider.lx(0))
		{
			UpgradeV1DataToV2(data);
		}
	}

	private static void DowngradeData(FeatureData data, int targetVersion)
	{
		int featureVersion = data.FeatureVersion;
		// Both the source version and the target must match this condition; any other pair leaves
		// the table as it is.
		if (featureVersion == ConstantProvider.lx(1) && targetVersion < ConstantProvider.lx(1))
		{
			DowngradeV2DataToV1(data);
		}
	}

	private static void UpgradeV1DataToV2(FeatureData data)
	{
		// The version is set before any rows are added.
		data.FeatureVersion = ConstantProvider.lx(1);
		for (int rowNumber = ConstantProvider.lx(3); rowNumber <= ConstantProvider.lx(7); rowNumber += ConstantProvider.lx(0))
		{
			DataRowCollection rows = data.ItemData[FeatureSet.CctMultiChannel.CurveRecords].FeatureData.Rows;
			// Each row gets its own array, and any slot left null takes that column's default
			// value when the row is added.
			object[] values = new object[ConstantProvider.lx(4)];
			values[ConstantProvider.lx(2)] = ConstantProvider.lx(5);
			values[ConstantProvider.lx(0)] = (byte)ConstantProvider.lx(6);
			values[ConstantProvider.lx(1)] = (byte)ConstantProvider.lx(2);
			rows.Add(values);
		}
	}

	private static void DowngradeV2DataToV1(FeatureData data)
	{
		data.FeatureVersion = ConstantProvider.lx(0);
		// Indices count downward so each removal leaves the lower indices still to be removed in
		// place; counting upward would shift rows and hit the wrong ones.
		for (int rowIndex = ConstantProvider.lx(8); rowIndex >= ConstantProvider.lx(9); rowIndex -= ConstantProvider.lx(0))
		{
			data.ItemData[FeatureSet.CctMultiChannel.CurveRecords].FeatureData.Rows.RemoveAt(rowIndex);
		}
	}
}
