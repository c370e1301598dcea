using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FeatureActiveCooling;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeaturesHandler;
using LordeMex;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The active cooling page of a device that reports the feature: the expert factory builds its info through
	/// the plug-in FeaturePluginLoader found, and MultiOneFeatureInfo builds ActiveCoolingView over it. No file
	/// gives the feature's banks (no script derives from ActiveCoolingScript), so its values go to and from
	/// project files. The levels' and sensor values' ranges are undecoded table numbers; the values set here lie
	/// inside them.
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureActiveCoolingTests
	{
		/// <summary>
		/// A cell of a table control's grid is edited and the edit ends, as the user commits it.
		/// </summary>
		internal static void EndEdit(DataGridView grid, int column, int row, int value)
		{
			grid[column, row].Value = value;
			typeof(DataGridView).GetMethod("OnCellEndEdit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
		}

		private static void Prepare(FeatureViewModel model)
		{
			var activeCooling = (ActiveCoolingViewModel)model;
			activeCooling.BetaValue.Value = 17;
			activeCooling.ResistanceValue.Value = 18;
			activeCooling.Schedule.RFanStartTemperature.Value = 19;
			activeCooling.Schedule.RFanMaxTemperature.Value = 19;
			activeCooling.Schedule.FanMinLevel.Value = 1;
			activeCooling.Schedule.FanStartLevel.Value = 3;
			activeCooling.Schedule.FanMaxLevel.Value = 5;
			activeCooling.Validate();
		}

		[Fact]
		public void ThePageShowsTheLevelsInTheTableAndTheGraphAndALevelChangedInTheTableShowsInTheGraph()
		{
			FeatureScreenTests.ShowScreen<ZentevikActiveCoolingTableControl>(FeatureSet.ActiveCooling, 1, Prepare, (model, table) =>
			{
				var graph = table.Parent.Controls.OfType<ZentevikActiveCoolingGraphControl>().Single();
				Assert.Equal(3, table.Values.Rows[1][1]);
				Assert.Equal(3, graph.FanStartLevel);

				EndEdit(FeatureScreenTests.Widget<ZentevikDataGridView>(table, "dgvValues"), 1, 1, 4);
				Assert.Equal(4, ((ActiveCoolingViewModel)model).Schedule.FanStartLevel.Value);
				Assert.Equal(4, graph.FanStartLevel);
			});
		}

		[Fact]
		public void ValuesSavedToAProjectFileLoadBackAndValuesLackingAnItemAreRefused()
		{
			IFeatureInfo info = FeatureScreenTests.BuildFeatureInfos(FeatureSet.ActiveCooling, 1).Single();
			var model = (ActiveCoolingViewModel)info.ViewModel;
			Prepare(model);
			FeatureData saved = info.FileHandler.GetFeatureData(true);
			model.Schedule.FanStartLevel.Value = 4;

			var loaded = (ActiveCoolingViewModelData)info.FileHandler.SetFeatureData(saved, true, true);
			Assert.Equal(3, loaded.Schedule.FanStartLevel.Value);
			Assert.Equal(18, loaded.ResistanceValue.Value);
			saved.ItemData.Remove(FeatureSet.ActiveCooling.Beta);
			Assert.Null(info.FileHandler.SetFeatureData(saved, true, true));
		}
	}
}
