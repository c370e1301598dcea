using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FeatureGenerics.ViewModel;
using FeaturesHandler.Export.FileHandler;

/// <summary>
/// Writes the exported items as plain text: one line per item, indented by one tab per level; a
/// leaf line holds the item's name, value and unit.
/// </summary>
internal class FeatureTextExporter : ISerializedFeatureItemDataExporter
{
	public void Export(List<SerializedFeatureItemData> serializedFeatureItemDatas, string exportFile)
	{
		if (!Utility.String.IsValidFilePath(exportFile)) throw new ArgumentException("Export file is not a valid path to a file");

		var builder = new StringBuilder();
		foreach (var item in serializedFeatureItemDatas)
		{
			AppendItem(builder, item, 0);
		}

		var directory = Path.GetDirectoryName(exportFile);
		if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
		{
			Directory.CreateDirectory(directory);
		}

		File.WriteAllText(exportFile, builder.ToString());
	}

	private void AppendItem(StringBuilder builder, SerializedFeatureItemData item, int depth)
	{
		builder.Append('\t', depth).Append(item.ItemName);
		if (item.ItemValues.Count == 0)
		{
			// Trailing NUL characters are dropped, as in the XML export.
			builder.Append(": ").Append((item.ItemValue ?? string.Empty).TrimEnd('\0'));
			if (!string.IsNullOrEmpty(item.ItemUnit))
			{
				builder.Append(' ').Append(item.ItemUnit);
			}
		}

		builder.AppendLine();
		foreach (var child in item.ItemValues)
		{
			AppendItem(builder, child, depth + 1);
		}
	}
}
