/// <summary>
/// Upgrades stored touch-and-dim feature data in place, one version at a time, adding the setting
/// that each version introduced with a default value. ConversionPossible allows only targets at or
/// above the data's current version. ConvertData then runs the chained steps, and each step raises
/// FeatureVersion so that the next check can see it. The warnings list is never written to.
/// </summary>
internal class FeatureVersionConverter : FeatureGenerics.Interfaces.IFeatureConversion
{
	public bool ConversionPossible(FeatureGenerics.DataHandler.FeatureData data, int targetVersion)
	{
		// An equal version counts as possible, and the conversion that follows then changes
		// nothing.
		return !(data.FeatureVersion > targetVersion);
	}

	public void ConvertData(FeatureGenerics.DataHandler.FeatureData data, int targetVersion, System.Collections.Generic.List<string> warnings)
	{
		ConvertStepwise(data, targetVersion);
	}

	private static void ConvertStepwise(FeatureGenerics.DataHandler.FeatureData data, int targetVersion)
	{
		// These are separate ifs, not else-ifs, so each step feeds the next: data at version 1
		// with target 4 goes 1→2, 2→3, 3→4. With target 3 it stops after the second step because 3
		// > 3 fails. Data at version 4 or above is left untouched.
		if (data.FeatureVersion == 1 && targetVersion > 1)
		{
			ConvertFrom1To2(data);
		}
		if (data.FeatureVersion == 2 && targetVersion > 2)
		{
			ConvertFrom2To3(data);
		}
		if (data.FeatureVersion == 3 && targetVersion > 3)
		{
			ConvertFrom3To4(data);
		}
	}

	private static void ConvertFrom1To2(FeatureGenerics.DataHandler.FeatureData data)
	{
		data.FeatureVersion = 2;
		// Each item stores its value as a one-column, one-row DataTable whose column is named
		// after the item.
		System.Data.DataTable dataTable = new System.Data.DataTable();
		dataTable.Columns.Add(Utility.FeatureSet.TouchAndDim.IgnoreToggleLimits, typeof(bool));
		dataTable.Rows.Add(new object[1]
		{
			false
		});
		FeatureGenerics.DataHandler.FeatureItemData featureItemData = new FeatureGenerics.DataHandler.FeatureItemData
		{
			ItemName = Utility.FeatureSet.TouchAndDim.IgnoreToggleLimits,
			FeatureData = dataTable
		};
		data.ItemData.Add(featureItemData.ItemName, featureItemData);
	}

	private static void ConvertFrom2To3(FeatureGenerics.DataHandler.FeatureData data)
	{
		data.FeatureVersion = 3;
		System.Data.DataTable dataTable = new System.Data.DataTable();
		// Enabled defaults to true for upgraded data, unlike the flags added in the other steps,
		// which start false.
		dataTable.Columns.Add(Utility.FeatureSet.TouchAndDim.Enabled, typeof(bool));
		dataTable.Rows.Add(new object[1]
		{
			true
		});
		FeatureGenerics.DataHandler.FeatureItemData featureItemData = new FeatureGenerics.DataHandler.FeatureItemData
		{
			ItemName = Utility.FeatureSet.TouchAndDim.Enabled,
			FeatureData = dataTable
		};
		data.ItemData.Add(featureItemData.ItemName, featureItemData);
	}

	private static void ConvertFrom3To4(FeatureGenerics.DataHandler.FeatureData data)
	{
		data.FeatureVersion = 4;
		System.Data.DataTable dataTable = new System.Data.DataTable();
		dataTable.Columns.Add(Utility.FeatureSet.TouchAndDim.TWEnabled, typeof(bool));
		dataTable.Rows.Add(new object[1]
		{
			false
		});
		FeatureGenerics.DataHandler.FeatureItemData featureItemData = new FeatureGenerics.DataHandler.FeatureItemData
		{
			ItemName = Utility.FeatureSet.TouchAndDim.TWEnabled,
			FeatureData = dataTable
		};
		data.ItemData.Add(featureItemData.ItemName, featureItemData);
		System.Data.DataTable dataTable2 = new System.Data.DataTable();
		// PowerOnCCT is stored as an int rather than a bool and is seeded with 5.
		dataTable2.Columns.Add(Utility.FeatureSet.TouchAndDim.PowerOnCCT, typeof(int));
		dataTable2.Rows.Add(new object[1]
		{
			5
		});
		FeatureGenerics.DataHandler.FeatureItemData featureItemData2 = new FeatureGenerics.DataHandler.FeatureItemData
		{
			ItemName = Utility.FeatureSet.TouchAndDim.PowerOnCCT,
			FeatureData = dataTable2
		};
		data.ItemData.Add(featureItemData2.ItemName, featureItemData2);
	}
}
