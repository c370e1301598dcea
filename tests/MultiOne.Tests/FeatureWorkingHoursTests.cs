using System;
using System.Collections.Generic;
using FeatureGenerics.DataHandler;
using FeatureWorkingHours;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The working hours part's settings-file path and range rule only: its plug-in class and all its
	/// concrete scripts are left out of the build (only the abstract WorkingHoursScript builds), so no
	/// device read or write can run; the part's own data handler is made by reflection, as the plug-in would.
	/// </summary>
	public class FeatureWorkingHoursTests
	{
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
