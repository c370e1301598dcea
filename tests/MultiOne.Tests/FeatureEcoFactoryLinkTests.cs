using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureEcoFactoryLink;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeaturesHandler;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The EcoFactoryLink plug-in, and the part's file path and validation rule through its own data
	/// handler (internal, made by reflection): it has no script and its Read/WriteConfiguration send
	/// nothing, and its allowed character range comes from an undecoded table (FlagReader.lg: each entry
	/// stands as its own number), so only empty names pass the character check and are used here. Its
	/// screen is built but not shown: once shown, Mono keeps painting its combo box for good.
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureEcoFactoryLinkTests
	{
		[Fact]
		public void FactoryLinkScreenShowsItsLuminairesAndTheSelectionRoundTripsAProjectFile()
		{
			List<IFeatureInfo> infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.EcoFactoryLink, 1);
			FeatureScreenTests.ShowScreen<ZentevikFactoryLinkControl>(FeatureSet.EcoFactoryLink, infos, model =>
			{
				((FactoryLinkViewModel)model).Luminaires.Add(Tuple.Create(string.Empty, string.Empty));
				model.Validate();
			}, (model, control) => Assert.Equal(new[] { " " }, control.Luminaires), shown: false);

			var loaded = (FactoryLinkViewModelData)FeatureComBoxTests.SavedAndLoaded(infos[0]);
			Assert.True(loaded.IsValid);
			Assert.Equal(string.Empty, loaded.Luminaire.Value);
		}

		private static FeatureData File(string luminaire, string version)
		{
			var data = new FeatureData(FeatureSet.EcoFactoryLink.FeatureId, null, 1);
			foreach (var item in new[] { Tuple.Create(FeatureSet.EcoFactoryLink.Luminaire, luminaire), Tuple.Create(FeatureSet.EcoFactoryLink.LuminaireVersion, version) })
			{
				var table = new DataTable(item.Item1);
				table.Columns.Add(item.Item1, typeof(string));
				table.Rows.Add(item.Item2);
				data.ItemData.Add(item.Item1, new FeatureItemData { ItemName = item.Item1, FeatureData = table });
			}
			return data;
		}

		[Fact]
		public void ALoadedLuminaireMustBeInTheLuminaireListOrItIsFlaggedAndNotSaved()
		{
			var model = new FactoryLinkViewModel(FeatureSet.EcoFactoryLink.FeatureId, "EcoFactoryLink");
			var handler = (IFileDataHandler)Activator.CreateInstance(typeof(FactoryLinkViewModel).Assembly.GetType("FactoryLinkDataHandler"), model);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);

			model.Luminaires.Add(Tuple.Create(string.Empty, string.Empty));
			var loaded = (FactoryLinkViewModelData)handler.SetFeatureData(File(string.Empty, string.Empty), true, true);
			Assert.True(loaded.IsValid);
			model.Copy(loaded);
			FeatureData saved = handler.GetFeatureData(true);
			Assert.Equal(string.Empty, saved.ItemData[FeatureSet.EcoFactoryLink.LuminaireVersion].FeatureData.Rows[0][0]);
			Assert.Empty(errors);

			model.Luminaires.Clear();
			loaded = (FactoryLinkViewModelData)handler.SetFeatureData(File(string.Empty, string.Empty), true, true);
			Assert.False(loaded.IsValid);
			Assert.Equal("The selected luminaire and version are not in the list of luminaires.", loaded.Luminaire.StatusMessage);
			model.Copy(loaded);
			Assert.Empty(handler.GetFeatureData(true).ItemData);
			Assert.Single(errors);

			var partial = File(string.Empty, string.Empty);
			partial.ItemData.Remove(FeatureSet.EcoFactoryLink.LuminaireVersion);
			Assert.Null(handler.SetFeatureData(partial, true, true));
			Assert.Equal(2, errors.Count);
		}
	}
}
