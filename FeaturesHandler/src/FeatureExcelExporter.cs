using System;
using System.Collections.Generic;
using System.IO;
using FeatureGenerics.ViewModel;
using FeaturesHandler.Export.FileHandler;
using MiniExcelLibs;

/// <summary>
/// Writes the exported items to an Excel (.xlsx) sheet: one row per leaf item, with the names
/// from the top item down to the leaf, its value and its unit.
/// </summary>
internal class FeatureExcelExporter : ISerializedFeatureItemDataExporter
{
	public void Export(List<SerializedFeatureItemData> serializedFeatureItemDatas, string exportFile)
	{
		if (!Utility.String.IsValidFilePath(exportFile)) throw new ArgumentException("Export file is not a valid path to a file");

		var rows = new List<Dictionary<string, object>>();
		foreach (var item in serializedFeatureItemDatas)
		{
			AddRows(rows, item, item.ItemName);
		}

		var directory = Path.GetDirectoryName(exportFile);
		if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
		{
			Directory.CreateDirectory(directory);
		}

		MiniExcel.SaveAs(exportFile, rows, overwriteFile: true);
	}

	private void AddRows(List<Dictionary<string, object>> rows, SerializedFeatureItemData item, string path)
	{
		if (item.ItemValues.Count == 0)
		{
			// Trailing NUL characters are dropped, as in the XML export.
			rows.Add(new Dictionary<string, object>
			{
				{ "Item", path },
				{ "Value", (item.ItemValue ?? string.Empty).TrimEnd('\0') },
				{ "Unit", item.ItemUnit }
			});
			return;
		}

		foreach (var child in item.ItemValues)
		{
			AddRows(rows, child, path + " / " + child.ItemName);
		}
	}
}
