using System;
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureOemTraceability;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The OEM traceability part through its plug-in as FeaturePluginLoader loads it: its scripts take the bank
	/// number and bank index from the undecoded CodeSource table (each entry stands as its own number), so they
	/// cannot reach a real bank. Nor can its values go to a project file: the text limits and the GTIN length come
	/// from undecoded tables too, so no model is valid and the data handler saves none. The screen is built but not
	/// shown: once shown, Mono's layout of it does not end. Also its identification number rule
	/// (GeneralFieldsValidator, through the view model's Validate).
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureOemTraceabilityTests
	{
		[Fact]
		public void TheScreenShowsTheGtinOfTheModelThePluginBuilt()
		{
			FeatureScreenTests.ShowScreen<ZentevikOemTraceabilityControl>(FeatureSet.OemTraceability, 1, model => ((OemTraceabilityViewModel)model).Gtin.Value = "8712345678906",
				(model, control) => Assert.Equal("8712345678906", control.Gtin), shown: false);
		}

		[Fact]
		public void AVersion4FileWithoutTheDeviceUidItemLoadsIntoAModelThatHasIt()
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.OemTraceability.FeatureId);
			var model = (OemTraceabilityViewModel)plugin.GetViewModel(4);
			model.HasUseDeviceUid = true;
			var file = new FeatureData(FeatureSet.OemTraceability.FeatureId, null, 4);
			Action<string, object> add = (name, value) =>
			{
				var table = new DataTable(name);
				table.Columns.Add(name, value.GetType());
				table.Rows.Add(value);
				file.ItemData.Add(name, new FeatureItemData { ItemName = name, FeatureData = table });
			};
			add(FeatureSet.OemTraceability.OemGtin, "8712345678906");
			add(FeatureSet.OemTraceability.OemIdentificationNumber, "71");
			add(FeatureSet.OemTraceability.FormatIdentifier, (ushort)0);
			add(FeatureSet.OemTraceability.UseDynamicDateIndicator, false);
			add(FeatureSet.OemTraceability.AdditionalInfo, "");

			var loaded = (OemTraceabilityViewModelData)((IFileDataHandler)plugin.GetDataHandler(model)).SetFeatureData(file, true, true);

			Assert.Equal("8712345678906", loaded.Gtin.Value);
		}

		[Fact]
		public void ATypedIdentificationNumberMustBeANumberAndLosesItsLeadingZeros()
		{
			var model = new OemTraceabilityViewModelData(FeatureSet.OemTraceability.FeatureId, FeatureSet.OemTraceability.ShortName);
			model.UseDeviceUid.Value = false;

			model.IdentificationNumber.Value = "12x4";
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.IdentificationNumber.Status);
			Assert.Equal("12x4", model.IdentificationNumber.Value);

			model.IdentificationNumber.Value = "0071";
			model.Validate();
			Assert.Equal(ParameterStatus.Valid, model.IdentificationNumber.Status);
			Assert.Equal("71", model.IdentificationNumber.Value);
		}
	}
}
