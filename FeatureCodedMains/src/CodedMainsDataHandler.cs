/*
 * Moves one feature's settings between the view model, a FeatureData file form and a device
 * script: an enabled flag, an optional override flag, three timing bytes, a power-on level and
 * thirteen scene bytes. In the file form, each setting is a one-row, one-column DataTable stored
 * in ItemData under its item name. SetFeatureData checks that every required item is present, then
 * copies the values into a clone of Model and returns the clone. GetFeatureData builds the tables
 * back from Model. The read and write methods call the script through ExecuteReadWriteFunction
 * with an item name as tag. HandleFeatureDataReceived then copies what the script returns for that
 * tag into TempModel, not into Model.
 */
using FeatureCodedMains;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

internal class CodedMainsDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
	public CodedMainsDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.CodedMains)
	{
	}

	/// <summary>
	/// Typed view of the base Model; the cast throws InvalidCastException if the base holds any
	/// other model type, so every member below depends on it.
	/// </summary>
	private CodedMainsViewModelData CodedMainsViewModelData
	{
		get { return (CodedMainsViewModelData)Model; }
	}

	/// <summary>
	/// Typed view of the base TempModel, which is the only target of HandleFeatureDataReceived, so
	/// values read from the device are kept apart from Model.
	/// </summary>
	private CodedMainsViewModelData TempCodedMainsViewModelData
	{
		get { return (CodedMainsViewModelData)TempModel; }
	}

	/// <summary>
	/// Reports the flag that GetFeatureData also checks before it builds any tables.
	/// </summary>
	public bool IsDataValidForSaving()
	{
		return Model.IsValid;
	}

	/// <summary>
	/// Returns a new model built from file data, or null after an error message when a required
	/// item is missing. The three checks run in order and stop at the first failure, and each
	/// failure reports the same message. The allow flags only decide which values get copied; the
	/// checks always run.
	/// </summary>
	public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
	{
		// The clone receives all loaded values, so Model stays unchanged when a check fails, and
		// the caller decides whether to apply the returned model.
		var newModel = (CodedMainsViewModelData)CodedMainsViewModelData.Clone();

		if (!ValidateLoadingEnabled(data, newModel))
		{
			InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
			return null;
		}
		else if (!ValidateLoadingOverride(data, newModel))
		{
			InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
			return null;
		}
		else if (!ValidateLoadingConfiguration(data, newModel.HasOverride))
		{
			InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
			return null;
		}
		else
		{
			//Enable feature
			if (Model.HasEnabled && allowLoadingEnabled)
			{
				// Only row 0 is read. The key was guaranteed by ValidateLoadingEnabled only when
				// the clone reports HasEnabled. If allowLoadingEnabled is false, FeatureEnabled
				// keeps the value cloned from Model.
				var featureItemData = data.ItemData[FeatureSet.CodedMains.Enabled];
				newModel.FeatureEnabled = (bool)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Enabled];
			}

			//Configuration
			if (data.ItemData.ContainsKey(FeatureSet.CodedMains.Override) && allowLoadingConfiguration)
			{
				// Unlike the value items, Override is optional here and is loaded only when the
				// file has it. The assignment is wrapped in SuspendEvents and ResumeEvents on the
				// clone.
				newModel.SuspendEvents();
				FeatureItemData featureItemData;

				featureItemData = data.ItemData[FeatureSet.CodedMains.Override];
				// The explicit cast unboxes, so the cell must hold a bool; DBNull or any other
				// type throws InvalidCastException.
				newModel.Override.Value = (bool)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Override];

				newModel.ResumeEvents();
			}

			if (allowLoadingConfiguration)
			{
				// The value items are indexed directly, because ValidateLoadingConfiguration has
				// already confirmed that all seventeen keys exist. Each (byte) cast unboxes, so
				// the cell must hold exactly a byte. A cell holding an int 5 throws
				// InvalidCastException even though 5 fits in a byte.
				newModel.SuspendEvents();
				FeatureItemData featureItemData;

				featureItemData = data.ItemData[FeatureSet.CodedMains.FadeTime];
				newModel.FadeTime.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.FadeTime]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.FastFadeTime];
				newModel.FastFadeTime.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.FastFadeTime]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.FallbackDetectionTime];
				newModel.FallbackDetectionTime.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.FallbackDetectionTime]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.PowerOnLevel];
				newModel.PowerOnLevel.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.PowerOnLevel]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.Scene0];
				newModel.Scene0.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Scene0]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.Scene1];
				newModel.Scene1.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Scene1]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.Scene2];
				newModel.Scene2.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Scene2]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.Scene3];
				newModel.Scene3.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Scene3]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.Scene4];
				newModel.Scene4.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Scene4]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.Scene5];
				newModel.Scene5.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Scene5]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.Scene6];
				newModel.Scene6.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Scene6]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.Scene7];
				newModel.Scene7.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Scene7]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.Scene8];
				newModel.Scene8.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Scene8]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.Scene9];
				newModel.Scene9.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Scene9]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.Scene10];
				newModel.Scene10.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Scene10]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.Scene11];
				newModel.Scene11.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Scene11]);

				featureItemData = data.ItemData[FeatureSet.CodedMains.Scene12];
				newModel.Scene12.Value = ((byte)featureItemData.FeatureData.Rows[0][FeatureSet.CodedMains.Scene12]);

				newModel.ResumeEvents();
			}
			// Runs whether or not anything was copied, so the returned model's validity reflects
			// its current values.
			newModel.Validate();
			return newModel;
		}
	}



	/// <summary>
	/// Always returns a FeatureData stamped with the feature id, extension and version. It holds no
	/// items when the model is invalid (after an error message) or when allowSaving is false.
	/// Otherwise it holds one table per setting, and the layout must match what SetFeatureData
	/// reads back.
	/// </summary>
	public FeatureData GetFeatureData(bool allowSaving)
	{
		FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

		if (!CodedMainsViewModelData.IsValid)
		{
			InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId));
			return data;
		}

		if (allowSaving)
		{

			if (CodedMainsViewModelData.HasEnabled)
			{
				// Table name, column name and dictionary key are all the same item name;
				// SetFeatureData looks up both the key and the column by that string, so they must
				// stay aligned.
				DataTable dataTable = new DataTable(FeatureSet.CodedMains.Enabled);
				dataTable.Columns.Add(FeatureSet.CodedMains.Enabled, typeof(bool));
				dataTable.Rows.Add(CodedMainsViewModelData.FeatureEnabled);
				FeatureItemData featureItemData = new FeatureItemData
				{
					ItemName = FeatureSet.CodedMains.Enabled,
					FeatureData = dataTable
				};
				// Dictionary.Add throws ArgumentException on a duplicate key, so each item name
				// may be added only once per call.
				data.ItemData.Add(featureItemData.ItemName, featureItemData);
			}

			// Written only when supported, which matches the conditional Override requirement in
			// ValidateLoadingConfiguration.
			if (CodedMainsViewModelData.HasOverride)
			{
				DataTable dataTable = new DataTable(FeatureSet.CodedMains.Override);
				dataTable.Columns.Add(FeatureSet.CodedMains.Override, typeof(bool));
				dataTable.Rows.Add(CodedMainsViewModelData.Override.Value);
				FeatureItemData featureItemData = new FeatureItemData
				{
					ItemName = FeatureSet.CodedMains.Override,
					FeatureData = dataTable
				};
				data.ItemData.Add(featureItemData.ItemName, featureItemData);
			}

			// The byte column type matches the (byte) unboxing in SetFeatureData. The numeric
			// suffixes on these variables are not scene indices: FadeTime uses 13, Scene0 uses 1
			// and Scene12 uses 0.
			DataTable dataTable13 = new DataTable(FeatureSet.CodedMains.FadeTime);
			dataTable13.Columns.Add(FeatureSet.CodedMains.FadeTime, typeof(byte));
			dataTable13.Rows.Add(CodedMainsViewModelData.FadeTime.Value);
			FeatureItemData featureItemData13 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.FadeTime,
				FeatureData = dataTable13
			};
			data.ItemData.Add(featureItemData13.ItemName, featureItemData13);

			DataTable dataTable14 = new DataTable(FeatureSet.CodedMains.FastFadeTime);
			dataTable14.Columns.Add(FeatureSet.CodedMains.FastFadeTime, typeof(byte));
			dataTable14.Rows.Add(CodedMainsViewModelData.FastFadeTime.Value);
			FeatureItemData featureItemData14 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.FastFadeTime,
				FeatureData = dataTable14
			};
			data.ItemData.Add(featureItemData14.ItemName, featureItemData14);

			DataTable dataTable15 = new DataTable(FeatureSet.CodedMains.FallbackDetectionTime);
			dataTable15.Columns.Add(FeatureSet.CodedMains.FallbackDetectionTime, typeof(byte));
			dataTable15.Rows.Add(CodedMainsViewModelData.FallbackDetectionTime.Value);
			FeatureItemData featureItemData15 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.FallbackDetectionTime,
				FeatureData = dataTable15
			};
			data.ItemData.Add(featureItemData15.ItemName, featureItemData15);

			DataTable dataTable16 = new DataTable(FeatureSet.CodedMains.PowerOnLevel);
			dataTable16.Columns.Add(FeatureSet.CodedMains.PowerOnLevel, typeof(byte));
			dataTable16.Rows.Add(CodedMainsViewModelData.PowerOnLevel.Value);
			FeatureItemData featureItemData16 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.PowerOnLevel,
				FeatureData = dataTable16
			};
			data.ItemData.Add(featureItemData16.ItemName, featureItemData16);

			// The thirteen scene tables, Scene0 through Scene12, follow the same one-row byte
			// layout as the timing values above.
			DataTable dataTable1 = new DataTable(FeatureSet.CodedMains.Scene0);
			dataTable1.Columns.Add(FeatureSet.CodedMains.Scene0, typeof(byte));
			dataTable1.Rows.Add(CodedMainsViewModelData.Scene0.Value);
			FeatureItemData featureItemData1 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.Scene0,
				FeatureData = dataTable1
			};
			data.ItemData.Add(featureItemData1.ItemName, featureItemData1);

			DataTable dataTable2 = new DataTable(FeatureSet.CodedMains.Scene1);
			dataTable2.Columns.Add(FeatureSet.CodedMains.Scene1, typeof(byte));
			dataTable2.Rows.Add(CodedMainsViewModelData.Scene1.Value);
			FeatureItemData featureItemData2 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.Scene1,
				FeatureData = dataTable2
			};
			data.ItemData.Add(featureItemData2.ItemName, featureItemData2);

			DataTable dataTable3 = new DataTable(FeatureSet.CodedMains.Scene2);
			dataTable3.Columns.Add(FeatureSet.CodedMains.Scene2, typeof(byte));
			dataTable3.Rows.Add(CodedMainsViewModelData.Scene2.Value);
			FeatureItemData featureItemData3 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.Scene2,
				FeatureData = dataTable3
			};
			data.ItemData.Add(featureItemData3.ItemName, featureItemData3);

			DataTable dataTable4 = new DataTable(FeatureSet.CodedMains.Scene3);
			dataTable4.Columns.Add(FeatureSet.CodedMains.Scene3, typeof(byte));
			dataTable4.Rows.Add(CodedMainsViewModelData.Scene3.Value);
			FeatureItemData featureItemData4 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.Scene3,
				FeatureData = dataTable4
			};
			data.ItemData.Add(featureItemData4.ItemName, featureItemData4);

			DataTable dataTable5 = new DataTable(FeatureSet.CodedMains.Scene4);
			dataTable5.Columns.Add(FeatureSet.CodedMains.Scene4, typeof(byte));
			dataTable5.Rows.Add(CodedMainsViewModelData.Scene4.Value);
			FeatureItemData featureItemData5 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.Scene4,
				FeatureData = dataTable5
			};
			data.ItemData.Add(featureItemData5.ItemName, featureItemData5);

			DataTable dataTable6 = new DataTable(FeatureSet.CodedMains.Scene5);
			dataTable6.Columns.Add(FeatureSet.CodedMains.Scene5, typeof(byte));
			dataTable6.Rows.Add(CodedMainsViewModelData.Scene5.Value);
			FeatureItemData featureItemData6 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.Scene5,
				FeatureData = dataTable6
			};
			data.ItemData.Add(featureItemData6.ItemName, featureItemData6);

			DataTable dataTable7 = new DataTable(FeatureSet.CodedMains.Scene6);
			dataTable7.Columns.Add(FeatureSet.CodedMains.Scene6, typeof(byte));
			dataTable7.Rows.Add(CodedMainsViewModelData.Scene6.Value);
			FeatureItemData featureItemData7 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.Scene6,
				FeatureData = dataTable7
			};
			data.ItemData.Add(featureItemData7.ItemName, featureItemData7);

			DataTable dataTable8 = new DataTable(FeatureSet.CodedMains.Scene7);
			dataTable8.Columns.Add(FeatureSet.CodedMains.Scene7, typeof(byte));
			dataTable8.Rows.Add(CodedMainsViewModelData.Scene7.Value);
			FeatureItemData featureItemData8 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.Scene7,
				FeatureData = dataTable8
			};
			data.ItemData.Add(featureItemData8.ItemName, featureItemData8);

			DataTable dataTable9 = new DataTable(FeatureSet.CodedMains.Scene8);
			dataTable9.Columns.Add(FeatureSet.CodedMains.Scene8, typeof(byte));
			dataTable9.Rows.Add(CodedMainsViewModelData.Scene8.Value);
			FeatureItemData featureItemData9 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.Scene8,
				FeatureData = dataTable9
			};
			data.ItemData.Add(featureItemData9.ItemName, featureItemData9);

			DataTable dataTable10 = new DataTable(FeatureSet.CodedMains.Scene9);
			dataTable10.Columns.Add(FeatureSet.CodedMains.Scene9, typeof(byte));
			dataTable10.Rows.Add(CodedMainsViewModelData.Scene9.Value);
			FeatureItemData featureItemData10 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.Scene9,
				FeatureData = dataTable10
			};
			data.ItemData.Add(featureItemData10.ItemName, featureItemData10);

			DataTable dataTable11 = new DataTable(FeatureSet.CodedMains.Scene10);
			dataTable11.Columns.Add(FeatureSet.CodedMains.Scene10, typeof(byte));
			dataTable11.Rows.Add(CodedMainsViewModelData.Scene10.Value);
			FeatureItemData featureItemData11 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.Scene10,
				FeatureData = dataTable11
			};
			data.ItemData.Add(featureItemData11.ItemName, featureItemData11);

			DataTable dataTable12 = new DataTable(FeatureSet.CodedMains.Scene11);
			dataTable12.Columns.Add(FeatureSet.CodedMains.Scene11, typeof(byte));
			dataTable12.Rows.Add(CodedMainsViewModelData.Scene11.Value);
			FeatureItemData featureItemData12 = new FeatureItemData
			{
				ItemName = FeatureSet.CodedMains.Scene11,
				FeatureData = dataTable12
			};
			data.ItemData.Add(featureItemData12.ItemName, featureItemData12);

			DataTable dataTable0 = new DataTable(FeatureSet.CodedMains.Scene12);
			dataTable0.Columns.Add(FeatureSet.CodedMains.Scene12, typeof(byte));
			dataTable0.Rows.Add(CodedMainsViewModelData.Scene12.Value);
			// Property assignment instead of an object initializer gives the same item as the
			// blocks above.
			FeatureItemData featureItemData0 = new FeatureItemData();
			featureItemData0.ItemName = FeatureSet.CodedMains.Scene12;
			featureItemData0.FeatureData = dataTable0;
			data.ItemData.Add(featureItemData0.ItemName, featureItemData0);
		}
		// When allowSaving is false, this is the header-only FeatureData with an empty ItemData.
		return data;
	}

	/// <summary>
	/// Dispatches on the tag passed to ExecuteReadWriteFunction and ignores any other name. Each
	/// branch takes row 0 of the script's table. Field&lt;T&gt; throws InvalidCastException for a
	/// stored value of another type, including DBNull for bool and byte. Rows[0] throws
	/// IndexOutOfRangeException on an empty table.
	/// </summary>
	public override void HandleFeatureDataReceived(string featureName)
	{
		if (featureName == FeatureSet.CodedMains.Enabled)
		{
			// Enabled goes to TempModel here; applying it to Model is left to the caller of this
			// handler.
			var table = Script.GetData(FeatureSet.CodedMains.Enabled);
			TempCodedMainsViewModelData.FeatureEnabled = table.Rows[0].Field<bool>(FeatureSet.CodedMains.Enabled);
		}
		else if (featureName == FeatureSet.CodedMains.Override)
		{
			var table = Script.GetData(FeatureSet.CodedMains.Override);
			TempCodedMainsViewModelData.Override.Value = table.Rows[0].Field<bool>(FeatureSet.CodedMains.Override);
		}
		else if (featureName == FeatureSet.CodedMains.Values)
		{
			// One Values notification covers all seventeen byte items, each fetched from the
			// script under its own item name. This matches ReadConfiguration and
			// WriteConfiguration, which both tag the whole batch as Values.
			var table = Script.GetData(FeatureSet.CodedMains.FadeTime);
			TempCodedMainsViewModelData.FadeTime.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.FadeTime);
			table = Script.GetData(FeatureSet.CodedMains.FastFadeTime);
			TempCodedMainsViewModelData.FastFadeTime.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.FastFadeTime);
			table = Script.GetData(FeatureSet.CodedMains.FallbackDetectionTime);
			TempCodedMainsViewModelData.FallbackDetectionTime.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.FallbackDetectionTime);
			table = Script.GetData(FeatureSet.CodedMains.PowerOnLevel);
			TempCodedMainsViewModelData.PowerOnLevel.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.PowerOnLevel);
			table = Script.GetData(FeatureSet.CodedMains.Scene0);
			TempCodedMainsViewModelData.Scene0.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene0);
			table = Script.GetData(FeatureSet.CodedMains.Scene1);
			TempCodedMainsViewModelData.Scene1.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene1);
			table = Script.GetData(FeatureSet.CodedMains.Scene2);
			TempCodedMainsViewModelData.Scene2.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene2);
			table = Script.GetData(FeatureSet.CodedMains.Scene3);
			TempCodedMainsViewModelData.Scene3.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene3);
			table = Script.GetData(FeatureSet.CodedMains.Scene4);
			TempCodedMainsViewModelData.Scene4.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene4);
			table = Script.GetData(FeatureSet.CodedMains.Scene5);
			TempCodedMainsViewModelData.Scene5.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene5);
			table = Script.GetData(FeatureSet.CodedMains.Scene6);
			TempCodedMainsViewModelData.Scene6.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene6);
			table = Script.GetData(FeatureSet.CodedMains.Scene7);
			TempCodedMainsViewModelData.Scene7.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene7);
			table = Script.GetData(FeatureSet.CodedMains.Scene8);
			TempCodedMainsViewModelData.Scene8.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene8);
			table = Script.GetData(FeatureSet.CodedMains.Scene9);
			TempCodedMainsViewModelData.Scene9.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene9);
			table = Script.GetData(FeatureSet.CodedMains.Scene10);
			TempCodedMainsViewModelData.Scene10.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene10);
			table = Script.GetData(FeatureSet.CodedMains.Scene11);
			TempCodedMainsViewModelData.Scene11.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene11);
			table = Script.GetData(FeatureSet.CodedMains.Scene12);
			TempCodedMainsViewModelData.Scene12.Value = table.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene12);
		}
	}



	/// <summary>
	/// Returns true when the model has no Enabled item, whatever the file holds. Otherwise the key
	/// must exist; for example, HasEnabled true and no Enabled key gives false.
	/// </summary>
	private bool ValidateLoadingEnabled(FeatureData data, CodedMainsViewModelData tempModel)
	{
		return !tempModel.HasEnabled || data.ItemData.ContainsKey(FeatureSet.CodedMains.Enabled);
	}

	/// <summary>
	/// Same rule for Override: required only when the model reports HasOverride.
	/// </summary>
	private bool ValidateLoadingOverride(FeatureData data, CodedMainsViewModelData tempModel)
	{
		return !tempModel.HasOverride || data.ItemData.ContainsKey(FeatureSet.CodedMains.Override);
	}

	/// <summary>
	/// Does nothing unless the model has an Enabled item. The cast throws InvalidCastException if
	/// Script is not a CodedMainsFeature2.
	/// </summary>
	public override void ReadEnabled()
	{
		if (Model.HasEnabled)
		{
			var codedMainsScript = (CodedMainsFeature2)Script;
			if (CodedMainsViewModelData.HasOverride)
			{
				// The Override request is issued before the Enabled one and only when supported.
				// Each request is tagged so that HandleFeatureDataReceived routes its result.
				ExecuteReadWriteFunction(() => codedMainsScript.ResetOverrideState(ReadNode), FeatureSet.CodedMains.Override);
			}
			ExecuteReadWriteFunction(() => codedMainsScript.ResetEnabledState(ReadNode), FeatureSet.CodedMains.Enabled);
		}
	}

	public override void WriteEnabled()
	{
		if (Model.HasEnabled)
		{
			var codedMainsScript = (CodedMainsFeature2)Script;
			// Sends only the Enabled flag from Model, never the Override flag, even though
			// ReadEnabled also reads Override.
			ExecuteReadWriteFunction(() => codedMainsScript.SetEnabledState(
				Model.FeatureEnabled,
				WriteNode), FeatureSet.CodedMains.Enabled);
		}
	}

	/// <summary>
	/// Unlike ReadEnabled, this is not gated on HasEnabled. It reads Override when supported, then
	/// every value item under the Values tag, and the results arrive through
	/// HandleFeatureDataReceived into TempModel.
	/// </summary>
	public override void ReadConfiguration()
	{
		var codedMainsScript = (CodedMainsFeature2)Script;
		if (CodedMainsViewModelData.HasOverride)
		{
			ExecuteReadWriteFunction(() => codedMainsScript.ResetOverrideState(ReadNode), FeatureSet.CodedMains.Override);
		}
		ExecuteReadWriteFunction(() => codedMainsScript.ResetAllFeatureData(this.ReadNode), FeatureSet.CodedMains.Values);
	}

	public override void WriteConfiguration()
	{
		var codedMainsScript = (CodedMainsFeature2)Script;
		// Carries the same seventeen item names used in the file form, each mapped to its current
		// byte from Model. The initializer calls Add, so two equal names would throw
		// ArgumentException.
		var values = new Dictionary<string, byte>
			{
						{ FeatureSet.CodedMains.FadeTime, CodedMainsViewModelData.FadeTime.Value },
						{ FeatureSet.CodedMains.FastFadeTime, CodedMainsViewModelData.FastFadeTime.Value },
						{ FeatureSet.CodedMains.FallbackDetectionTime, CodedMainsViewModelData.FallbackDetectionTime.Value },
						{ FeatureSet.CodedMains.PowerOnLevel, CodedMainsViewModelData.PowerOnLevel.Value },
						{ FeatureSet.CodedMains.Scene0, CodedMainsViewModelData.Scene0.Value },
						{ FeatureSet.CodedMains.Scene1, CodedMainsViewModelData.Scene1.Value },
						{ FeatureSet.CodedMains.Scene2, CodedMainsViewModelData.Scene2.Value },
						{ FeatureSet.CodedMains.Scene3, CodedMainsViewModelData.Scene3.Value },
						{ FeatureSet.CodedMains.Scene4, CodedMainsViewModelData.Scene4.Value },
						{ FeatureSet.CodedMains.Scene5, CodedMainsViewModelData.Scene5.Value },
						{ FeatureSet.CodedMains.Scene6, CodedMainsViewModelData.Scene6.Value },
						{ FeatureSet.CodedMains.Scene7, CodedMainsViewModelData.Scene7.Value },
						{ FeatureSet.CodedMains.Scene8, CodedMainsViewModelData.Scene8.Value },
						{ FeatureSet.CodedMains.Scene9, CodedMainsViewModelData.Scene9.Value },
						{ FeatureSet.CodedMains.Scene10, CodedMainsViewModelData.Scene10.Value },
						{ FeatureSet.CodedMains.Scene11, CodedMainsViewModelData.Scene11.Value },
						{ FeatureSet.CodedMains.Scene12, CodedMainsViewModelData.Scene12.Value }

		};
		// Override is written before the values, mirroring the order in ReadConfiguration.
		if (CodedMainsViewModelData.HasOverride)
		{
			ExecuteReadWriteFunction(() => codedMainsScript.SetOverrideState(this.CodedMainsViewModelData.Override.Value, this.WriteNode), FeatureSet.CodedMains.Override);
		}

		// All seventeen bytes go out in one SetValues call tagged Values, not as one call per
		// item.
		ExecuteReadWriteFunction(() => codedMainsScript.SetValues(values, this.WriteNode), FeatureSet.CodedMains.Values);
	}


	/// <summary>
	/// Static check that the file has every value item, plus Override when shouldContainOverride is
	/// true. Enabled is not checked here but in ValidateLoadingEnabled. All uses ContainsKey as a
	/// method group and stops at the first missing key, so an empty ItemData gives false.
	/// </summary>
	private static bool ValidateLoadingConfiguration(FeatureData data, bool shouldContainOverride)
	{
		var checkItems = new List<string>();
		checkItems.Add(FeatureSet.CodedMains.FadeTime);
		checkItems.Add(FeatureSet.CodedMains.FastFadeTime);
		checkItems.Add(FeatureSet.CodedMains.FallbackDetectionTime);
		checkItems.Add(FeatureSet.CodedMains.PowerOnLevel);
		checkItems.Add(FeatureSet.CodedMains.Scene0);
		checkItems.Add(FeatureSet.CodedMains.Scene1);
		checkItems.Add((FeatureSet.CodedMains.Scene2));
		checkItems.Add((FeatureSet.CodedMains.Scene3));
		checkItems.Add((FeatureSet.CodedMains.Scene4));
		checkItems.Add((FeatureSet.CodedMains.Scene5));
		checkItems.Add(FeatureSet.CodedMains.Scene6);
		checkItems.Add(FeatureSet.CodedMains.Scene7);
		checkItems.Add(FeatureSet.CodedMains.Scene8);
		checkItems.Add(FeatureSet.CodedMains.Scene9);
		checkItems.Add(FeatureSet.CodedMains.Scene10);
		checkItems.Add(FeatureSet.CodedMains.Scene11);
		checkItems.Add(FeatureSet.CodedMains.Scene12);

		// For example, with shouldContainOverride true, a file lacking Override fails here even if
		// all other items exist, and SetFeatureData then returns null.
		if (shouldContainOverride)
		{
			checkItems.Add(FeatureSet.CodedMains.Override);
		}

		return checkItems.All(data.ItemData.ContainsKey);
	}

}
