/*
 * Moves a two-channel CLO configuration between the feature view model, file-storable FeatureData
 * tables and queued device script calls. GetFeatureData turns the model into an enabled-flag table
 * plus one schedule table per channel, with working hours divided by StepValue. SetFeatureData
 * checks the data version, then rebuilds both schedules on a clone of the model and returns it.
 * Device reads only queue script requests; their results reach HandleFeatureDataReceived and are
 * written into TempData, while writes send values from Data. Saving and loading both throw when
 * StepValue is zero.
 */
using FeatureClo;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

namespace FeatureCloDualChannel
{
#pragma warning disable ALL
	/// <summary>
	/// Data and TempData cast Model and TempModel, so both must hold a CloDualChannelViewModelData
	/// or the cast throws InvalidCastException.
	/// </summary>
	internal class CloDualChannelDataHandler : FeatureDataHandlerBase, IFileDataHandler
	{
		public CloDualChannelDataHandler(FeatureViewModel viewModel)
			: base(viewModel, FeatureSet.CloDualChannel)
		{ }

		private CloDualChannelViewModelData Data => ( CloDualChannelViewModelData )this.Model;

		private CloDualChannelViewModelData TempData => ( CloDualChannelViewModelData )this.TempModel;

		public bool IsDataValidForSaving() => this.Model.IsValid;

		public FeatureData GetFeatureData( bool allowSaving )
		{
			// The result is created before validation so that an invalid model still yields a
			// FeatureData with its id, extension and version but no items.
			FeatureData featureData = new FeatureData( this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion );

			if( !this.IsDataValidForSaving() )
			{
				string message = string.Format( FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId );
				this.InvokeErrorMessage( message );

				return featureData;
			}

			DataTable configurationDataTable = new DataTable();
			// The enabled flag is stored as a one-column, one-row table keyed by the same name as
			// its item.
			configurationDataTable.Columns.Add( FeatureSet.CloDualChannel.Enabled, typeof( bool ) );
			configurationDataTable.Rows.Add( this.Model.FeatureEnabled );

			FeatureItemData configurationItemData = new FeatureItemData
			{
				ItemName = FeatureSet.CloDualChannel.Enabled,
				FeatureData = configurationDataTable
			};

			featureData.ItemData.Add( configurationItemData.ItemName, configurationItemData );

			// The check runs after the enabled item is added, but the exception means no
			// FeatureData is returned at all; it guards the divisions by StepValue in
			// CreateConfigurationTable.
			if( this.Data.StepValue == 0 )
			{
				throw new InvalidOperationException( $"{nameof( this.Data.StepValue )} was 0. This causes the creation of 'inf' CLO-Schedules and probably happens when ReadData, WriteData or the InformationWindow was opened before inventory." );
			}

			DataTable channelOneSchedule = this.CreateConfigurationTable( this.Data.ChannelOneSchedule );
			FeatureItemData channelOneScheduleItemData = new FeatureItemData
			{
				ItemName = FeatureSet.CloDualChannel.ChannelOneSettings,
				FeatureData = channelOneSchedule
			};

			featureData.ItemData.Add( channelOneScheduleItemData.ItemName, channelOneScheduleItemData );

			DataTable channelTwoSchedule = this.CreateConfigurationTable( this.Data.ChannelTwoSchedule );
			FeatureItemData channelTwoScheduleItemData = new FeatureItemData
			{
				ItemName = FeatureSet.CloDualChannel.ChannelTwoSettings,
				FeatureData = channelTwoSchedule
			};

			featureData.ItemData.Add( channelTwoScheduleItemData.ItemName, channelTwoScheduleItemData );

			return featureData;
		}

		public FeatureViewModel SetFeatureData( FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration )
		{
			// Version handling comes first, so a rejected version never reaches the key checks
			// below.
			if( !this.ConversionNecessaryAndSuccessful( data, this.Model.FeatureVersion ) )
			{
				return null;
			}

			if( data.ItemData.ContainsKey( FeatureSet.CloDualChannel.Enabled ) == false )
			{
				string errorMessage = string.Format( FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId );
				this.InvokeErrorMessage( errorMessage );

				return null;
			}

			FeatureItemData configurationItemData;

			// Loaded values go into a clone rather than into this.Data, so the current model stays
			// unchanged and the caller decides whether to use the returned copy.
			var clonedData = ( CloDualChannelViewModelData )this.Data.Clone();

			configurationItemData = data.ItemData[ FeatureSet.CloDualChannel.Enabled ];
			// Assumes the enabled table has at least one row; Rows[0] throws on an empty table.
			clonedData.FeatureEnabled = ( bool )configurationItemData.FeatureData.Rows[0][ FeatureSet.CloDualChannel.Enabled ];

			if( clonedData.StepValue == 0 )
			{
				throw new InvalidOperationException( $"{nameof( this.Data.StepValue )} was 0. This causes the creation of 'inf' CLO-Schedules and probably happens when WriteData, LoadFeature or the InformationWindow was opened before inventory." );
			}

			// The two channel keys are indexed without a ContainsKey check, unlike the enabled
			// key.
			this.ApplyConfiguration( data.ItemData[ FeatureSet.CloDualChannel.ChannelOneSettings ].FeatureData, clonedData.ChannelOneSchedule );
			this.ApplyConfiguration( data.ItemData[ FeatureSet.CloDualChannel.ChannelTwoSettings ].FeatureData, clonedData.ChannelTwoSchedule );

			// Validation runs on the clone only after both schedules are filled.
			clonedData.Validate();

			return clonedData;
		}

		/// <summary>
		/// Only queues the read; the values arrive later through HandleFeatureDataReceived with the
		/// Values name.
		/// </summary>
		public override void ReadConfiguration()
		{
			this.ExecuteReadWriteFunction( this.ReadConfigurationData, FeatureSet.CloDualChannel.Values );
		}

		public override void ReadEnabled()
		{
			this.ExecuteReadWriteFunction( this.ReadEnabledConfigurationData, FeatureSet.CloDualChannel.Enabled );
		}

		public override void WriteConfiguration()
		{
			void WriteConfigurationData()
			{
				// The values come from the edited model, not from TempData, the working copy
				// filled by device reads.
				List<List<CloScene>> listOfScenes = new List<List<CloScene>> { this.ConvertScheduleToCloSceneList( this.Data.ChannelOneSchedule ),
																			   this.ConvertScheduleToCloSceneList( this.Data.ChannelTwoSchedule ) };

				// The scene list keeps channel one before channel two, matching the order of the
				// two channel items in saved data.
				this.ExecuteReadWriteFunction( () => ( ( CloDualChannelScript )this.Script ).QueueWriteValues( 2, listOfScenes, 2, this.WriteNode ), FeatureSet.CloDualChannel.Values );
			}

			WriteConfigurationData();
		}

		public override void WriteEnabled()
		{
			this.ExecuteReadWriteFunction( this.WriteEnabledConfigurationData, FeatureSet.CloDualChannel.Enabled );
		}

		public override void HandleFeatureDataReceived( string featureName )
		{
			if( featureName == FeatureSet.CloDualChannel.Enabled )
			{
				// Device results update TempData, not Data, so a read does not overwrite the
				// values being edited.
				this.TempData.FeatureEnabled = ( bool )this.Script.GetData( featureName ).Rows[0][ FeatureSet.CloDualChannel.Enabled ];
			}

			// A single Values notification refreshes both channels, each from its own script
			// table.
			if( featureName == FeatureSet.CloDualChannel.Values )
			{
				this.ApplyConfiguration( this.Script.GetData( FeatureSet.CloDualChannel.ChannelOneSettings ), this.TempData.ChannelOneSchedule );
				this.ApplyConfiguration( this.Script.GetData( FeatureSet.CloDualChannel.ChannelTwoSettings ), this.TempData.ChannelTwoSchedule );
			}
		}

		private List<CloScene> ConvertScheduleToCloSceneList( ContainerParameter<CLOScene> containerParameter )
		{
			return containerParameter.Parameters.Select( this.CLOSceneToCloSceneConvert ).ToList();
		}

		private DataTable CreateConfigurationTable( ContainerParameter<CLOScene> channel )
		{
			CloDualChannelViewModelData device = this.Data;

			// The same column layout and local name are used for both channels.
			DataTable channelOneSchedule = new DataTable();
			channelOneSchedule.Columns.Add( "WorkingHours", typeof( byte ) );
			channelOneSchedule.Columns.Add( "DimLevel", typeof( byte ) );

			foreach( CLOScene scene in channel.Parameters )
			{
				DataRow configRow = channelOneSchedule.NewRow();

				// Working hours are stored in steps: 4000 hours with a StepValue of 1000 become 4,
				// and the result must fit the byte column.
				configRow[ "WorkingHours" ] = scene.WorkingHours.Value / device.StepValue;
				configRow[ "DimLevel" ] = scene.DimLevel.Value;

				channelOneSchedule.Rows.Add( configRow );
			}

			return channelOneSchedule;
		}

		private void ApplyConfiguration( DataTable table, ContainerParameter<CLOScene> channel )
		{
			// An empty table leaves the channel's existing scenes in place instead of clearing
			// them.
			if( table.Rows.Count > 0 )
			{
				channel.Parameters.Clear();
			}

			foreach( DataRow configData in table.Rows )
			{
				// Reverses the step division: a stored 4 with a StepValue of 1000 gives 4000
				// hours. The cast unboxes, so the column must really hold bytes.
				int workingHours = ( byte )configData[ "WorkingHours" ] * this.Data.StepValue;
				byte dimLevel = ( byte )configData[ "DimLevel" ];

				// Limits always come from this.Data, even when filling the clone in SetFeatureData
				// or TempData after a device read.
				CLOScene scene = new CLOScene( this.Data.StepValue, this.Data.MaxBurningHours,
												this.Data.MaxDimLevel );

				// Should be clamped like this, since the Inventory could potentially reduce the max. allowed value.
				scene.WorkingHours.Max = this.Data.MaxBurningHours;
				scene.WorkingHours.Min = 0;

				scene.DimLevel.Max = this.Data.MaxDimLevel;
				scene.DimLevel.Min = 0;

				// Values are assigned only after Max and Min are set, so the new limits are
				// already in place when each value is stored.
				scene.WorkingHours.Value = workingHours;
				scene.DimLevel.Value = dimLevel;

				channel.Parameters.Add( scene );
			}
		}

		/// <summary>
		/// Returns true both when data was converted and when no conversion was needed; every
		/// failure path shows an error message before returning false.
		/// </summary>
		private bool ConversionNecessaryAndSuccessful( FeatureData data, int targetVersion )
		{
			IFeatureConversion dataConverter = new FeatureVersionConverter();

			if( dataConverter.ConversionPossible( data, targetVersion ) == false )
			{
				this.InvokeErrorMessage( string.Format( FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, this.FeatureId, data.FeatureVersion ) );

				return false;
			}

			List<string> conversionNotes = new List<string>();
			try
			{
				// Version 2 data is never turned into version 1, and version 1 data is never
				// turned into version 2, even when the converter reports it possible.
				if( data.FeatureVersion == 2 )
				{
					if( targetVersion == 1 )
					{
						this.InvokeErrorMessage( string.Format( FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId ) );
						return false;
					}
				}

				if( data.FeatureVersion == 1 )
				{
					if( targetVersion == 2 )
					{
						this.InvokeErrorMessage( string.Format( FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId ) );
						return false;
					}
				}

				dataConverter.ConvertData( data, targetVersion, conversionNotes );
			}
			catch( Exception )
			{
				// Any exception thrown during the checks or the conversion is turned into a single
				// invalid-data message.
				this.InvokeErrorMessage( string.Format( FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId ) );
				return false;
			}

			return true;

		}

		private void ReadConfigurationData()
		{
			CloDualChannelScript script = ( CloDualChannelScript )this.Script;

			// Reads both channels from ReadNode; the results are handled in
			// HandleFeatureDataReceived.
			script.QueueReadValues( this.ReadNode, 2 );
		}

		private void ReadEnabledConfigurationData()
		{
			CloDualChannelScript script = ( CloDualChannelScript )this.Script;

			script.QueueReadEnabled( this.ReadNode );
		}

		private void WriteEnabledConfigurationData()
		{
			CloDualChannelScript script = ( CloDualChannelScript )this.Script;

			// Sends the enabled flag from the edited model, not from TempData.
			script.QueueWriteEnabled( this.Data.FeatureEnabled, this.WriteNode );
		}

		private CloScene CLOSceneToCloSceneConvert( CLOScene scene )
		{
			// Uses the same division by StepValue as CreateConfigurationTable, so written scenes
			// and saved tables use the same step units.
			return new CloScene( scene.WorkingHours.Value / this.Data.StepValue, scene.DimLevel.Value );
		}
	}
#pragma warning restore ALL
}
