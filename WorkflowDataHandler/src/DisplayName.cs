namespace WorkflowDataHandler
{
  /// <summary>
  /// Element and item names used by <see cref="SerializedFeatureItemDataXmlExporter"/>: the root
  /// elements of the exported XML and the item name of the device entry.
  /// </summary>
  internal static class DisplayName
  {
    internal const string FI_Feature = "Feature";
    internal const string FI_Features = "Features";
    internal const string DI_Device = "Device";
  }
}
