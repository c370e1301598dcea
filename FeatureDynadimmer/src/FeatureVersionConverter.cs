using System.Data;
using System.Collections.Generic;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;

internal class FeatureVersionConverter : FeatureGenerics.Interfaces.IFeatureConversion
{
	#region IFeatureConversion Members

	/// <summary>
	/// Accepts only a source version in the vc(0)..vc(4) range and a target of at least vc(0); the
	/// answer then depends on whether the target lies above vc(4). Any other input falls through to
	/// a fixed result.
	/// </summary>
	public bool ConversionPossible(FeatureData data, int targetVersion)
	{
		if (data.FeatureVersion >= ChangeFlags.vc(0) &&
			data.FeatureVersion <= ChangeFlags.vc(4) &&
			targetVersion >= ChangeFlags.vc(0))
		{
			return (targetVersion > ChangeFlags.vc(4) ? 1 : 0) == ChangeFlags.vc(1);
		}

		return ChangeFlags.vc(1) != 0;
	}

	/// <summary>
	/// Equal versions leave the data untouched, and warnings is never written here.
	/// </summary>
	public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
	{
		int currentVersion = data.FeatureVersion;

		if (currentVersion < targetVersion)
		{
			Upgrade(data, targetVersion);
		}
		else if (currentVersion > targetVersion)
		{
			Downgrade(data, targetVersion);
		}
	}

	#endregion

	/// <summary>
	/// Steps run in a fixed chain, vc(0) to vc(2) to vc(6) to vc(3) to vc(4). Each check reads the
	/// version the previous step just set, so one call can walk several steps. Reordering these
	/// blocks would stop the chain early.
	/// </summary>
	private static void Upgrade(FeatureData data, int targetVersion)
	{
		// This first step has no target check, so any upgrade from vc(0) ends at least at vc(2).
		if (data.FeatureVersion == ChangeFlags.vc(0))
		{
			UpgradeStep1(data);
		}

		//
		// Don't forget to upgrade again to the next version if we really want it to.
		//
		if (data.FeatureVersion == ChangeFlags.vc(2) &&
			targetVersion > ChangeFlags.vc(2))
		{
			UpgradeStep2(data);
		}

		if (data.FeatureVersion == ChangeFlags.vc(6) &&
			targetVersion > ChangeFlags.vc(6))
		{
			UpgradeStep3(data);
		}

		if (data.FeatureVersion == ChangeFlags.vc(3) &&
			targetVersion > ChangeFlags.vc(3))
		{
			UpgradeStep4(data);
		}
	}

	/// <summary>
	/// This is the reverse chain, vc(4) to vc(3) to vc(6) to vc(2) to vc(0). It also relies on the
	/// block order, and its first step always runs when starting from vc(4).
	/// </summary>
	private static void Downgrade(FeatureData data, int targetVersion)
	{
		if (data.FeatureVersion == ChangeFlags.vc(4))
		{
			DowngradeStep1(data);
		}

		//
		// Don't forget to downgrade again to the next version if we really want it to.
		//
		if (data.FeatureVersion == ChangeFlags.vc(3) &&
			targetVersion < ChangeFlags.vc(3))
		{
			DowngradeStep2(data);
		}

		if (data.FeatureVersion == ChangeFlags.vc(6) &&
			targetVersion < ChangeFlags.vc(6))
		{
			DowngradeStep3(data);
		}

		if (data.FeatureVersion == ChangeFlags.vc(2) &&
			targetVersion < ChangeFlags.vc(2))
		{
			DowngradeStep4(data);
		}
	}

	//
	// Feature Upgrading.
	//

	private static void UpgradeStep1(FeatureData data)
	{
		//
		// Change the version number.
		//
		data.FeatureVersion = ChangeFlags.vc(2);

		//
		// Add the Override data to the feature data.
		//
		if (!data.ItemData.ContainsKey(FeatureSet.Dynadim.Override))
		{
			// The table and its single column share the Override name.
			DataTable table = new DataTable(FeatureSet.Dynadim.Override);
			table.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));

			object[] row = new object[ChangeFlags.vc(0)];
			row[ChangeFlags.vc(1)] = ChangeFlags.vc(1) != 0;
			table.Rows.Add(row);

			// The item is keyed by its ItemName, so this matches the ContainsKey check above and
			// avoids a duplicate-key add.
			FeatureItemData itemData = new FeatureItemData
			{
				ItemName = FeatureSet.Dynadim.Override,
				FeatureData = table
			};
			data.ItemData.Add(itemData.ItemName, itemData);
		}
	}

	private static void UpgradeStep2(FeatureData data)
	{
		//
		// Change the version number.
		//
		data.FeatureVersion = ChangeFlags.vc(6);
	}

	private static void UpgradeStep3(FeatureData data)
	{
		//
		// Change the version number.
		//
		data.FeatureVersion = ChangeFlags.vc(3);
	}

	private static void UpgradeStep4(FeatureData data)
	{
		//
		// Change the version number.
		//
		data.FeatureVersion = ChangeFlags.vc(4);
	}

	//
	// Feature Downgrading.
	//

	private static void DowngradeStep1(FeatureData data)
	{
		//
		// Set the version number.
		//
		data.FeatureVersion = ChangeFlags.vc(3);
	}

	private static void DowngradeStep2(FeatureData data)
	{
		//
		// Set the version number.
		//
		data.FeatureVersion = ChangeFlags.vc(6);
	}

	private static void DowngradeStep3(FeatureData data)
	{
		//
		// Change the version number.
		//
		data.FeatureVersion = ChangeFlags.vc(2);
	}

	private static void DowngradeStep4(FeatureData data)
	{
		//
		// Change the version number.
		//
		data.FeatureVersion = ChangeFlags.vc(0);
	}
}
