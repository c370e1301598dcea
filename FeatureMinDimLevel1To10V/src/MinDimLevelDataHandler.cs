/*
 * Moves a minimum-dim-level feature between three forms: its view-model data, a saved-file form of
 * single-row DataTables keyed by item name, and reads and writes queued against a device script.
 * GetFeatureData builds the file form from the model. SetFeatureData converts loaded data to the
 * model's feature version, checks it, and fills a clone of the model, which it validates and
 * returns. Read methods queue device reads whose results land in TempModelData through
 * HandleFeatureDataReceived, and write methods queue the model's current values. Fade times are
 * kept as display text in files but travel to and from the device as byte keys.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureMinDimLevel1To10V;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Utility;

internal class MinDimLevelDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
  public MinDimLevelDataHandler(MinDimLevel1To10VViewModel model)
    : base(model, FeatureSet.MinDimLevelOneToTenVolt)
  {
  }

  /// <summary>
  /// Typed view of base.Model; the cast throws InvalidCastException if the base holds another type.
  /// </summary>
  private MinDimLevel1To10VViewModelData ModelData
  {
    get
    {
      return (MinDimLevel1To10VViewModelData) base.Model;
    }
  }

  /// <summary>
  /// Target for values read back from the device, kept apart from ModelData, which GetFeatureData
  /// and the write methods use.
  /// </summary>
  private MinDimLevel1To10VViewModelData TempModelData
  {
    get
    {
      return (MinDimLevel1To10VViewModelData) base.TempModel;
    }
  }

  /// <summary>
  /// Saving depends only on the model's own IsValid flag; no further checks are made here.
  /// </summary>
  public bool IsDataValidForSaving()
  {
    return base.Model.IsValid;
  }

  public FeatureData GetFeatureData(bool allowSaving)
  {
    FeatureItemData featureItemData1;
    FeatureItemData featureItemData2;
    Dictionary<byte, string> dictionary;
    FeatureItemData featureItemData3;
    string fadeOnTimeText;
    string fadeOffTimeText;
    FeatureItemData featureItemData4;
    // Created before the validity check, so the invalid path still returns a container carrying
    // id, extension and version, just with no items.
    FeatureData featureData = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);
    if (!this.ModelData.IsValid)
    {
      string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
      string detail = null;
      this.InvokeErrorMessage(errorMessage, detail);
      return featureData;
    }
    if (this.Model.HasEnabled)
    {
      DataTable dataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.Enabled);
      dataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.Enabled, typeof (bool));
      featureItemData1 = new FeatureItemData{ ItemName = FeatureSet.MinDimLevelOneToTenVolt.Enabled, FeatureData = dataTable };
      dataTable.Rows.Add(this.Model.FeatureEnabled);
      featureData.ItemData.Add(featureItemData1.ItemName, featureItemData1);
    }
    // The min dim level item goes into every valid result, unlike the optional items, because
    // IsLoadedDataInvalid rejects files that lack it.
    DataTable dataTable1 = new DataTable();
    dataTable1.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, typeof (int));
    featureItemData2 = new FeatureItemData{ ItemName = FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, FeatureData = dataTable1 };
    // Stored as int, and SetFeatureData unboxes it with an (int) cast, so the column type here and
    // the cast there must stay in step.
    dataTable1.Rows.Add(this.ModelData.LightLevel.Value);
    featureData.ItemData.Add(featureItemData2.ItemName, featureItemData2);
    if (this.ModelData.HasCurveSelection)
    {
      DataTable dataTable2 = new DataTable();
      dataTable2.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof (byte));
      featureItemData3 = new FeatureItemData{ ItemName = FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, FeatureData = dataTable2 };
      dataTable2.Rows.Add(this.ModelData.CurveSelection.Value);
      featureData.ItemData.Add(featureItemData3.ItemName, featureItemData3);
    }
    if (this.ModelData.HasDimToOff)
    {
      DataTable dataTable2 = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
      dataTable2.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof (bool));
      dataTable2.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof (string));
      dataTable2.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof (string));
      // Fade times are saved as text: a FadeOnTime key k is written as FadeTimeDefaults[k], and a
      // key missing from the dictionary throws KeyNotFoundException.
      dictionary = MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults;
      fadeOnTimeText = dictionary[this.ModelData.FadeOnTime.Value];
      fadeOffTimeText = dictionary[this.ModelData.FadeOffTime.Value];
      // Values follow the column order added above: enabled flag, fade-on text, fade-off text.
      dataTable2.Rows.Add(this.ModelData.EnabledDimToOff.Value, fadeOnTimeText, fadeOffTimeText);
      featureItemData4 = new FeatureItemData{ ItemName = FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, FeatureData = dataTable2 };
      featureData.ItemData.Add(featureItemData4.ItemName, featureItemData4);
    }
    return featureData;
  }

  public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
  {
    Dictionary<byte, string> dictionary;
    // Loaded data is converted up to the version of the model currently in use.
    int featureVersion = base.Model.FeatureVersion;
    IFeatureConversion featureConversion = new MinDimLevel1To10VConverter();
    // An unconvertible version gives an unsupported-version error, and a conversion exception
    // gives a not-valid error; both return null before the model is touched.
    if (featureConversion.ConversionPossible(data, featureVersion))
    {
      List<string> infos = new List<string>();
      try
      {
        featureConversion.ConvertData(data, featureVersion, infos);
      }
      catch (Exception)
      {
        this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
        return null;
      }
    }
    else
    {
      this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, this.FeatureId, data.FeatureVersion), null);
      return null;
    }
    // Works on a clone so a rejected or partial load leaves ModelData unchanged; the filled clone
    // is what gets returned.
    MinDimLevel1To10VViewModelData dimLevel1To10VViewModelData = (MinDimLevel1To10VViewModelData) this.ModelData.Clone();
    if (this.IsLoadedDataInvalid(data, dimLevel1To10VViewModelData))
      return null;
    FeatureItemData featureItemData1 = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel];
    // Reads row 0, so the table must hold at least one row, and the boxed value must really be an
    // int or the unboxing cast throws.
    dimLevel1To10VViewModelData.LightLevel.Value = (int) featureItemData1.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel];
    // Each optional item is applied only when the file holds it and the current model supports it;
    // otherwise the clone keeps the model's existing value.
    if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.Enabled) && this.Model.HasEnabled)
    {
      FeatureItemData featureItemData2 = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.Enabled];
      dimLevel1To10VViewModelData.FeatureEnabled = (bool) featureItemData2.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.Enabled];
    }
    if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection) && this.ModelData.HasCurveSelection)
    {
      FeatureItemData featureItemData2 = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection];
      dimLevel1To10VViewModelData.CurveSelection.Value = (byte) featureItemData2.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.CurveSelection];
    }
    if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues) && this.ModelData.HasDimToOff)
    {
      dictionary = MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults;
      FeatureItemData featureItemData2 = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues];
      DataRow row = featureItemData2.FeatureData.Rows[0];
      // Both sides are lowercased with the invariant culture, so the text match against
      // FadeTimeDefaults below ignores case.
      string fadeOnTime = row.Field<string>(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime).ToLower(CultureInfo.InvariantCulture);
      string fadeOffTime = row.Field<string>(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime).ToLower(CultureInfo.InvariantCulture);
      dimLevel1To10VViewModelData.EnabledDimToOff.Value = (bool) row[FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff];
      // FirstOrDefault returns a default KeyValuePair when no text matches, so unknown fade text
      // becomes key 0 rather than an error.
      dimLevel1To10VViewModelData.FadeOnTime.Value = dictionary.FirstOrDefault<KeyValuePair<byte, string>>(x => x.Value.ToLower(CultureInfo.InvariantCulture) == fadeOnTime).Key;
      dimLevel1To10VViewModelData.FadeOffTime.Value = dictionary.FirstOrDefault<KeyValuePair<byte, string>>(x => x.Value.ToLower(CultureInfo.InvariantCulture) == fadeOffTime).Key;
    }
    // Validation runs on the filled clone, so its validity state reflects the loaded values.
    dimLevel1To10VViewModelData.Validate();
    return dimLevel1To10VViewModelData;
  }

  /// <summary>
  /// Dispatches on the item name and copies row 0 of the script's table for that name into
  /// TempModelData; names that match no branch are ignored.
  /// </summary>
  public override void HandleFeatureDataReceived(string featureName)
  {
    DataTable data = this.Script.GetData(featureName);
    if (featureName == FeatureSet.MinDimLevelOneToTenVolt.Enabled)
    {
      this.TempModelData.FeatureEnabled = (bool) data.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.Enabled];
    }
    else
    {
      if (featureName == FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel)
      {
        this.TempModelData.LightLevel.Value = data.Rows[0].Field<int>(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel);
        return;
      }
      if (featureName == FeatureSet.MinDimLevelOneToTenVolt.CurveSelection)
      {
        this.TempModelData.CurveSelection.Value = data.Rows[0].Field<byte>(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
        return;
      }
      if (featureName == FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues)
      {
        // Unlike the file form, the device reply carries fade times as byte keys, so no
        // FadeTimeDefaults lookup happens here.
        this.TempModelData.FadeOnTime.Value = data.Rows[0].Field<byte>(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime);
        this.TempModelData.EnabledDimToOff.Value = data.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff);
        this.TempModelData.FadeOffTime.Value = data.Rows[0].Field<byte>(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime);
      }
    }
  }

  /// <summary>
  /// Queues reads in this order: curve selection if supported, then min dim level, then dim-to-off
  /// if supported, each tagged with its item name.
  /// </summary>
  public override void ReadConfiguration()
  {
    if (this.ModelData.HasCurveSelection)
      this.ExecuteReadWriteFunction(() => ((CurveSelectionFeature) this.Script).QueueCurveSelectionRead(this.ReadNode), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
    // Script is cast to a different type for each call, and the cast throws InvalidCastException
    // inside the lambda if Script is not of that type.
    this.ExecuteReadWriteFunction(() => ((MinDimLevelScript) this.Script).ApplyDeviceState(this.ReadNode), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel);
    if (!this.ModelData.HasDimToOff)
      return;
    this.ExecuteReadWriteFunction(() => ((DimToOffFeature) this.Script).QueueDimToOffRead(this.ReadNode), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
  }

  public override void ReadEnabled()
  {
    if (!this.Model.HasEnabled)
      return;
    this.ExecuteReadWriteFunction(() => ((EnableFeatureController) this.Script).QueueEnabledRead(this.ReadNode), FeatureSet.MinDimLevelOneToTenVolt.Enabled);
  }

  public override void WriteConfiguration()
  {
    // Min dim level is always written first; the optional items follow only when the model
    // supports them.
    this.ExecuteReadWriteFunction(() => ((MinDimLevelScript) this.Script).SetMinDimLevel(this.ModelData.LightLevel.Value, this.WriteNode), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel);
    if (this.ModelData.HasCurveSelection)
      this.ExecuteReadWriteFunction(() => ((CurveSelectionFeature) this.Script).QueueCurveSelectionWrite(this.ModelData.CurveSelection.Value, this.WriteNode), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
    if (!this.ModelData.HasDimToOff)
      return;
    // Dim-to-off is sent as three bytes: the flag as 1 or 0, then the fade-on key, then the
    // fade-off key; enabled with keys 2 and 5 gives {1, 2, 5}.
    byte[] values = new byte[3]{ this.ModelData.EnabledDimToOff.Value ? (byte) 1 : (byte) 0, this.ModelData.FadeOnTime.Value, this.ModelData.FadeOffTime.Value };
    this.ExecuteReadWriteFunction(() => ((DimToOffFeature) this.Script).QueueDimToOffWrite(values, this.WriteNode), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
  }

  public override void WriteEnabled()
  {
    if (!this.ModelData.HasEnabled)
      return;
    this.ExecuteReadWriteFunction(() => ((EnableFeatureController) this.Script).QueueEnabledWrite(this.Model.FeatureEnabled, this.WriteNode), FeatureSet.MinDimLevelOneToTenVolt.Enabled);
  }

  /// <summary>
  /// Returns true after raising an error when the min dim level item is missing, or when the file
  /// switches dim-to-off on for a model without dim-to-off support. A dim-to-off item that is
  /// present but disabled passes and is later ignored.
  /// </summary>
  private bool IsLoadedDataInvalid(FeatureData data, MinDimLevel1To10VViewModelData tempModel)
  {
    if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel))
    {
      string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId);
      string detail = null;
      this.InvokeErrorMessage(errorMessage, detail);
      return true;
    }
    // Short-circuit evaluation ensures the row is read only when the model lacks dim-to-off and
    // the item exists.
    if (!tempModel.HasDimToOff && data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues) && data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].FeatureData.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff))
    {
      this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, this.FeatureId), null);
      return true;
    }
    return false;
  }
}
