/*
 * Writes a tree of SerializedFeatureItemData to an XML file. Export runs three steps in a fixed
 * order over the shared _savefile field: it makes a fresh XmlDocument, builds the tree under a
 * FeaturesSelection root, then saves. Before its elements are made, each top-level value is
 * renamed in place, and children under an electrical load monitor schedule get numeric suffixes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using FeatureGenerics.ViewModel;
using FeaturesHandler.Export.FileHandler;
using Utility;

internal class FeatureXmlExporter : ISerializedFeatureItemDataExporter
{
	public void Export(List<SerializedFeatureItemData> serializedFeatureItemDatas, string exportFile)
	{
		// The path is checked before anything is built, so an invalid path writes nothing.
		if (!Utility.String.IsValidFilePath(exportFile)) throw new ArgumentException("Export file is not a valid path to a file");

		CreateNewEmptyFile();

		CreateExportedFile(serializedFeatureItemDatas);

		SaveToTheSelectedFile(exportFile);
	}

	private void CreateNewEmptyFile()
	{
		_savefile = new XmlDocument();
	}

	private void CreateExportedFile(List<SerializedFeatureItemData> data)
	{
		var root = _savefile.CreateElement("FeaturesSelection");
		_savefile.AppendChild(root);

		foreach (var item in data)
		{
			XmlNode featureMainElement;
			root.AppendChild(featureMainElement = _savefile.CreateElement(CleanName(item.ItemName)));

			foreach (var nodeValue in item.ItemValues)
			{
				// Renames in place before the elements below read ItemName, and the caller's
				// objects keep the new names.
				Export(nodeValue);
				featureMainElement.AppendChild(CreateXmlElements(_savefile, _savefile.CreateElement(CleanName(nodeValue.ItemName)), nodeValue));
			}
		}

		// With exactly one item, an empty element with that item's name follows it.
		if (data.Count == 1)
		{
			var itemWithSchedule = data.ToList()[0];
			var node = _savefile.CreateElement(CleanName(itemWithSchedule.ItemName));
			root.AppendChild(node);
		}
	}

	/// <summary>
	/// A leaf (no ItemValues) becomes an element holding ItemValue without trailing NUL characters,
	/// and other items recurse. Appending the returned node elsewhere moves it out of nodeToExtend,
	/// as an XmlNode has one parent.
	/// </summary>
	private XmlNode CreateXmlElements(XmlDocument document, XmlNode nodeToExtend, SerializedFeatureItemData data)
	{
		XmlNode currentNode;

		if (data.ItemValues.Count > 0)
		{
			currentNode = document.CreateElement(CleanName(data.ItemName));
			nodeToExtend.AppendChild(currentNode);
			foreach (var subnodeItem in data.ItemValues)
			{
				var subNode = document.CreateElement(CleanName(subnodeItem.ItemName));
				currentNode.AppendChild(CreateXmlElements(document, subNode, subnodeItem));
			}
		}
		else
		{
			currentNode = document.CreateElement(CleanName(data.ItemName));
			currentNode.InnerText = data.ItemValue.TrimEnd('\0');
			nodeToExtend.AppendChild(currentNode);
		}

		return currentNode;
	}

	private void SaveToTheSelectedFile(string exportFilePath)
	{
		var filePath = exportFilePath;

		if (string.IsNullOrEmpty(Path.GetExtension(filePath)))
		{
			filePath = filePath + ".xml";
		}

		var directory = Path.GetDirectoryName(filePath);

		// Missing directories are created so that Save can write the file.
		if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
		{
			Directory.CreateDirectory(directory);
		}

		_savefile.Save(filePath);
	}

	/// <summary>
	/// Joins space-separated tokens and skips the empty tokens left by repeated spaces. Tokens
	/// starting with a digit stay unchanged, and the others pass through ToUpperFirstLetter.
	/// </summary>
	private string CleanName(string name)
	{
		var tokens = name.Split(' ');
		var builder = new System.Text.StringBuilder();
		for (var index = 0; index < tokens.Length; index++)
		{
			var token = tokens[index];
			if (string.IsNullOrEmpty(token)) continue;

			var temp = char.IsDigit(token[0]) ? token : Utility.String.ToUpperFirstLetter(token);
			builder.Append(temp);
		}

		return builder.ToString();
	}

	/// <summary>
	/// A one-argument call binds here, not to the overload with an optional index.
	/// </summary>
	private void Export(SerializedFeatureItemData itemData)
	{
		var data = itemData;
		var cleanMinDimOneToTenName = itemData.ItemName.Replace(Utility.FeatureSet.MinDimLevelOneToTenVolt.LongName, "MinimumDimLevelOn1To10V");

		data.ItemName = cleanMinDimOneToTenName;

		var itemDataWithSchedule = GetSchedule(itemData);
		if (itemDataWithSchedule != null)
		{
			Export(itemDataWithSchedule, 1);
		}
	}

	private SerializedFeatureItemData GetSchedule(SerializedFeatureItemData serializedFeatureItemData)
	{
		if (serializedFeatureItemData.ItemName.Equals("FeatureElectricalLoadMonitorSettings") && HasData(serializedFeatureItemData))
		{
			return serializedFeatureItemData;
		}

		if (serializedFeatureItemData.ItemValues.Count == 0)
		{
			return null;
		}

		// Searches depth-first for the first node named FeatureElectricalLoadMonitorSettings whose
		// first child is Schedule. FirstOrDefault stops the lazy Select at the first hit.
		return serializedFeatureItemData.ItemValues.Select(itemData => GetSchedule(itemData)).FirstOrDefault(itemDataWithSchedule => itemDataWithSchedule != null);
	}

	private bool HasData(SerializedFeatureItemData itemData)
	{
		if (itemData.ItemValues.Count > 0)
		{
			return itemData.ItemValues[0].ItemName.Equals("Schedule");
		}

		return false;
	}

	/// <summary>
	/// Suffixes each child's name with index and recurses into children that have children, raising
	/// index after each such child. The index is passed by value, so each level counts on its own.
	/// Example: Schedule with two Entry nodes, each holding Time, yields Schedule1, then Entry1
	/// with Time1, then Entry2 with Time2.
	/// </summary>
	private void Export(SerializedFeatureItemData serializedFeatureItemData, int index = 1)
	{
		foreach (var itemData1 in serializedFeatureItemData.ItemValues)
		{
			itemData1.ItemName += index;
			if (itemData1.ItemValues.Count > 0)
			{
				Export(itemData1, index);
				index++;
			}
		}
	}
	private XmlDocument _savefile;
}
