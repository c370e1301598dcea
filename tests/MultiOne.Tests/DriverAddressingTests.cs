using System;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>The address assignment rules of 038's driver addressing script, checked before anything is queued.</summary>
	public class DriverAddressingTests
	{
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
