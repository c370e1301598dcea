/*
 * Turns a list of SerializedFeatureItemData trees into XML elements. The path overload checks the
 * path, builds a document under an FI_Features root and saves it to disk. The other overload
 * builds one under an FI_Feature root, leaves out second-level values named DI_Device, and returns
 * the root's children instead of saving. Both overloads rebuild the shared _savefile before
 * filling it, so two calls on one instance must not overlap. Every element name passes through
 * GetSanitizedXmlName, and nested values are written by the recursive
 * SerializeFeatureItemDataToXmlNode.
 */
using FeatureGenerics.ViewModel;
using Languages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Utility;

namespace WorkflowDataHandler
{
  /// <summary>
  /// Exporter for <see cref="SerializedFeatureItemData"/> implementation that outputs to
  /// XML files.
  /// </summary>
  public class SerializedFeatureItemDataXmlExporter : ISerializedFeatureItemDataExporter
  {
    /// <summary>
    /// Replaced by CreateNewXmlFile at the start of each export, so it only holds the most recent
    /// result.
    /// </summary>
    private XmlDocument _savefile;

    public void Export(List<SerializedFeatureItemData> serializedFeatureItemDatas, string exportFilePath)
    {
      if (!Utility.String.IsValidFilePath(exportFilePath))
      {
        throw new ArgumentException(Strings.InvalidFilePath);
      }

      CreateNewXmlFile();
      SerializeToXml(serializedFeatureItemDatas);
      Save(exportFilePath);
    }

    public XmlNodeList Export(List<SerializedFeatureItemData> serializedFeatureItemDatas)
    {
      CreateNewXmlFile();

      XmlNode root = _savefile.CreateElement(DisplayName.FI_Feature);
      _savefile.AppendChild(root);

      foreach (var serializedFeatureItemData in serializedFeatureItemDatas)
      {
        XmlNode node = _savefile.CreateElement(GetSanitizedXmlName(serializedFeatureItemData.ItemName));
        foreach (var child in serializedFeatureItemData.ItemValues)
        {
          if (child.ItemName != DisplayName.DI_Device)
          {
            var childNode = _savefile.CreateElement(GetSanitizedXmlName(child.ItemName));
            node.AppendChild(SerializeFeatureItemDataToXmlNode(_savefile, childNode, child));
          }
        }

        root.AppendChild(node);
      }

      // Only the root's child list is returned; its nodes still belong to the document just built.
      return root.ChildNodes;
    }

    private void CreateNewXmlFile()
    {
      _savefile = new XmlDocument();
    }

    private void SerializeToXml(List<SerializedFeatureItemData> data)
    {
      XmlNode root = _savefile.CreateElement(DisplayName.FI_Features);
      _savefile.AppendChild(root);
      foreach (var serializedFeatureItemData in data)
      {
        XmlNode node = _savefile.CreateElement(GetSanitizedXmlName(serializedFeatureItemData.ItemName));
        foreach (var child in serializedFeatureItemData.ItemValues)
        {
          var childNode = _savefile.CreateElement(GetSanitizedXmlName(child.ItemName));
          // The helper appends its own element inside childNode, so each value is wrapped twice: a
          // leaf named A with value x becomes <A><A>x</A></A>.
          node.AppendChild(SerializeFeatureItemDataToXmlNode(_savefile, childNode, child));
        }
        root.AppendChild(node);
      }
    }

    private XmlNode SerializeFeatureItemDataToXmlNode(XmlDocument document, XmlNode nodeToExtend, SerializedFeatureItemData data)
    {
      XmlNode node;
      // With child values the method recurses, and the same double wrapping repeats at every
      // depth.
      if (data.ItemValues.Count > 0)
      {
        node = document.CreateElement(GetSanitizedXmlName(data.ItemName));
        foreach (var child in data.ItemValues)
        {
          var channelNode = document.CreateElement(GetSanitizedXmlName(child.ItemName));
          node.AppendChild(SerializeFeatureItemDataToXmlNode(document, channelNode, child));
        }
      }
      else
      {
        //item with no childen
        node = document.CreateElement(GetSanitizedXmlName(data.ItemName));
        // Trailing NUL characters are removed so they are not written into the element text.
        node.InnerText = data.ItemValue.TrimEnd('\0');
      }

      nodeToExtend.AppendChild(node);

      return node;
    }

    private void Save(string exportFilePath)
    {
      var spreadSheetFile = exportFilePath;
      // Only a missing extension gets ".xml": "out" becomes "out.xml", while "out.csv" is kept as
      // it is.
      if (string.IsNullOrEmpty(Path.GetExtension(spreadSheetFile)))
      {
        spreadSheetFile = spreadSheetFile + @".xml";
      }

      string directory = Path.GetDirectoryName(spreadSheetFile);
      // A bare file name has no directory part, so nothing is created and the file is saved
      // relative to the working directory.
      if (!string.IsNullOrEmpty(directory))
      {
        if (!Directory.Exists(directory))
        {
          Directory.CreateDirectory(directory);
        }
      }

      _savefile.Save(spreadSheetFile);
    }

    private string GetSanitizedXmlName(string name)
    {
      var builder = new StringBuilder(string.Empty);
      if (name.Contains("REPLACE_SOURCE"))
      {
        name = name.Replace("REPLACE_SOURCE", "REPLACE_TARGET");
      }

      if (name.StartsWith("LEADING_SOURCE"))
      {
        name = "LEADING_TARGET" + name.Remove(0, 1);
      }

      // Words are joined with no separator, and empty pieces from repeated spaces are skipped. For
      // example, "a  1" splits into "a", "" and "1", giving ToUpperFirstLetter("a") followed by
      // "1".
      string[] splitName = name.Split(' ');
      foreach (var word in splitName)
      {
        if (string.IsNullOrEmpty(word))
        {
          continue;
        }

        if (Char.IsDigit(word[0])) // no need to apply ToUpperFirstLetter on numbers
        {
          builder.Append(word);
        }
        else
        {
          builder.Append(Utility.String.ToUpperFirstLetter(word));
        }
      }

      return builder.ToString();
    }
  }
}
