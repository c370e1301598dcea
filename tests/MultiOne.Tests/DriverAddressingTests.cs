using System;
using System.Collections.Generic;
using FeatureDriverAddressing;
using FeaturesHandler;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// FeatureDriverAddressing's driver addressing plug-in (built as FeatureDriverAddressing), and the address assignment rules
	/// of its scripts, checked before anything is queued. The scripts' bank and offsets stand in an
	/// undecoded table (ConstantTable.me: each entry stands as its own number), so the values go to and
	/// from project files.
	/// </summary>
	[Collection(nameof(Screens))]
	public class DriverAddressingTests
	{
		[Fact]
		public void DriverAddressingScreenShowsItsDmxAddressAndTheAddressRoundTripsAProjectFile()
		{
			List<IFeatureInfo> infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.DriverAddressing, 1);
			FeatureScreenTests.ShowScreen<ZentevikDriverAddressingControl>(FeatureSet.DriverAddressing, infos, model =>
			{
				((DriverAddressingViewModel)model).DmxAddress.Value = 100;
				model.Validate();
			}, (model, control) => Assert.Equal(100, control.DmxAddress));

			Assert.Equal(100, ((DriverAddressingViewModelData)FeatureComBoxTests.SavedAndLoaded(infos[0])).DmxAddress.Value);
		}

		[Fact]
		public void Version2DataOfADriverWithoutPersonalityLoadsIntoAVersion1Model()
		{
			IFeatureInfo saved = FeatureScreenTests.BuildFeatureInfos(FeatureSet.DriverAddressing, 2)[0];
			((DriverAddressingViewModel)saved.ViewModel).DmxAddress.Value = 100;
			saved.ViewModel.Validate();
			IFeatureInfo loading = FeatureScreenTests.BuildFeatureInfos(FeatureSet.DriverAddressing, 1)[0];

			var loaded = (DriverAddressingViewModelData)loading.FileHandler.SetFeatureData(saved.FileHandler.GetFeatureData(true), true, true);

			Assert.Equal(100, loaded.DmxAddress.Value);
		}

		[Theory]
		[InlineData(-1)]
		[InlineData(1024)]
		public void DmxAddressOutOfRangeIsRefused(int dmxAddress)
		{
			var driver = new AddressingDriver(null);

			Assert.Throws<ArgumentException>(() => driver.SetDmxAddress(dmxAddress, null));
		}

		[Fact]
		public void GroupAddressBeyondGroupSizeIsRefused()
		{
			var driver = new PersonalityDriver(null);

			// Size 4 allows addresses 0 to 4; address 5 conflicts with it.
			Assert.Throws<ArgumentException>(() => driver.SetGrouping(4, 5, null));
		}

		[Theory]
		[InlineData(256, 0)]
		[InlineData(-1, 0)]
		[InlineData(255, 256)]
		public void GroupingOutOfRangeIsRefused(int groupSize, int groupAddress)
		{
			var driver = new AddressingDriver(null);

			Assert.Throws<ArgumentException>(() => driver.SetGrouping(groupSize, groupAddress, null));
		}
	}
}
