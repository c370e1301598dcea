using System;
using System.Collections.Generic;
using FeatureGenerics.DataHandler;
using FeatureWorkingHours;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The working hours part's rules: its writers take banks, addresses and command from the undecoded
	/// ConstantPool table (each entry stands as its own number), so no stand-in driver holds what they
	/// read; the writers' range rule reached through the plug-in's data handler, and the settings-file
	/// path of that handler (made by reflection, as the plug-in does), are tested instead.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureWorkingHoursTests
	{
		[Fact]
		public void EveryWriterRefusesMoreThanThreeHoursBeforeAnythingIsQueued()
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.WorkingHours.FeatureId);
			foreach (string scriptId in new[] { "WorkingHoursWriter", "WorkingMinutesWriter", "WorkingMinutesBankWriter" })
			{
				var model = (WorkingHoursViewModel)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				handler.Script = plugin.GetScript(scriptId, CommLayer.CommunicationManager.Instance);
				model.WorkingHours.Value = 4;

				Assert.Throws<ArgumentException>(() => handler.WriteConfiguration());
			}
		}

		[Fact]
		public void HoursSurviveTheSettingsFileAndANegativeCountIsInvalidAndNotSaved()
		{
			var model = new WorkingHoursViewModel(FeatureSet.WorkingHours.FeatureId, FeatureSet.WorkingHours.ShortName);
			Type handlerType = typeof(WorkingHoursViewModel).Assembly.GetType("WorkingHoursDataHandler", true);
			var handler = (FeatureDataHandlerBase)Activator.CreateInstance(handlerType, model);
			var errors = new List<string>();
			handler.ErrorMessage += (s, e) => errors.Add(e.Message);

			model.WorkingHours.Value = 51234;
			model.Validate();
			FeatureData saved = ((IFileDataHandler)handler).GetFeatureData(true);
			model.WorkingHours.Value = 0;
			var loaded = (WorkingHoursViewModelData)((IFileDataHandler)handler).SetFeatureData(saved, true, true);
			Assert.True(loaded.IsValid);
			Assert.Equal(51234, loaded.WorkingHours.Value);

			model.WorkingHours.Value = -1;
			model.Validate();
			Assert.False(model.IsValid);
			Assert.Empty(((IFileDataHandler)handler).GetFeatureData(true).ItemData);
			Assert.Null(((IFileDataHandler)handler).SetFeatureData(new FeatureData(FeatureSet.WorkingHours.FeatureId, null, 1), true, true));
			Assert.Equal(2, errors.Count);
		}
	}
}
