using PrivilegesWrapper;
using Xunit;

namespace MultiOne.Tests
{
	public class PrivilegesTests
	{
		[Fact]
		public void AdapterDeniesFeatureOperationsWhenNotActivated()
		{
			var privileges = new PrivilegesAdapter();

			Assert.False(privileges.IsActivated);
			Assert.False(privileges.OperationAllowedOnFeature(Feature.Cct, FeatureOperation.ConfigurationModify));
			Assert.False(privileges.ShowAllowedOnFeature(Feature.Cct));
		}
	}
}
