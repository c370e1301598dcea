using System;
using System.Reflection;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using FeatureSrBridgeLoadSpecification;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The SR bridge load specification part has no script, data handler or plug-in class; what it checks is in its
	/// mapper (SrBridgeLoadSpecificationMapper, internal, so by reflection): the device's power limit becomes the
	/// model's limit, and a model of another type is refused.
	/// </summary>
	public class FeatureSrBridgeLoadSpecificationTests
	{
		[Fact]
		public void TheDevicesPowerLimitBoundsTheModelAndAForeignModelIsRefused()
		{
			var mapper = typeof(SrBridgeLoadSpecificationViewModel).Assembly.GetType("SrBridgeLoadSpecificationMapper", true)
				.GetMethod("ApplyProperties", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IDeviceProperties), typeof(FeatureViewModel) }, null);
			var model = new SrBridgeLoadSpecificationViewModel(FeatureSet.SrBridgeLoadSpecification.FeatureId, FeatureSet.SrBridgeLoadSpecification.ShortName);
			var properties = new DeviceProperties { SrbMaxPowerLimit = 200 };

			mapper.Invoke(null, new object[] { properties, model });
			model.PowerLimit.Value = 201;
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.PowerLimit.Status);
			model.PowerLimit.Value = 200;
			model.Validate();
			Assert.Equal(ParameterStatus.Valid, model.PowerLimit.Status);

			var foreign = new SrBridgeZtvOutputModel();
			var e = Assert.Throws<TargetInvocationException>(() => mapper.Invoke(null, new object[] { properties, foreign }));
			Assert.IsType<InvalidCastException>(e.InnerException);
		}

		private sealed class SrBridgeZtvOutputModel : FeatureSrBridgeZtvOutput.SrBridgeZtvOutputViewModelData
		{
			public SrBridgeZtvOutputModel() : base("x", "x") { }
		}
	}
}
