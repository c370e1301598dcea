using System;
using System.Reflection;
using CommLayer;
using FeatureGenerics.Scripts;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The MinDimLevel part's own range check only, on its script (PrimaryCommands, internal, so by reflection): the
	/// part has no plug-in class, and its scripts take every bank, offset and length from the undecoded ConstantTable
	/// (each entry stands as its own number; the reads ask for 0 bytes), so they cannot reach a real bank.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureMinDimLevelTests
	{
		[Fact]
		public void ALevelOutsideZeroToHundredIsRefusedBeforeTheStoredLevelIsCleared()
		{
			var type = typeof(FeatureMinDimLevel.MinDimLevelViewModel).Assembly.GetType("PrimaryCommands", true);
			var script = (FeatureScript)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { CommunicationManager.Instance }, null);
			var flags = BindingFlags.Instance | BindingFlags.NonPublic;
			type.GetMethod("AddValueRow", flags).Invoke(script, new object[] { 20 });
			var apply = type.GetMethod("ApplyMinDimLevelValue", flags);

			foreach (int level in new[] { 101, -1 })
			{
				var e = Assert.Throws<TargetInvocationException>(() => apply.Invoke(script, new object[] { level, null }));
				Assert.IsType<ArgumentException>(e.InnerException);
			}

			var stored = script.GetData(FeatureSet.MinDimLevel.Value);
			Assert.Equal(1, stored.Rows.Count);
			Assert.Equal(20, stored.Rows[0][0]);
		}
	}
}
