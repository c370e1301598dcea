using System;
using FeatureDtlLock;
using FeatureGenerics.Interfaces;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The DtlLock part's validation rule only: its script takes bank, address and length from
	/// BankIdTable.lj, a table not decoded in this tree whose entries return their own number, so no
	/// stand-in driver can hold the bank it would really read.
	/// </summary>
	public class FeatureDtlLockTests
	{
		[Fact]
		public void InitializingRefusesAMissingModelOrOneOfAnotherFeatureAndTheLockFlagStaysValid()
		{
			IFeaturePlugin plugin = new global::FeatureDtlLock.FeatureDtlLock();
			var model = (DtlLockViewModelData)plugin.GetViewModel(1);

			Assert.Throws<ArgumentException>(() => plugin.InitializeViewModel(null, null));
			Assert.Throws<InvalidCastException>(() => plugin.InitializeViewModel(null, new global::FeatureBriretecMin.FeatureBriretecMin().GetViewModel(1)));
			plugin.InitializeViewModel(null, model);
			model.EnableDtlLockValue.Value = true;
			model.Validate();
			Assert.True(model.IsValid);
		}
	}
}
