using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FeatureBriretec;
using FeatureCctMultiChannel;
using FeatureCodedLightInjector;
using FeatureCodedMains;
using FeatureComBox;
using FeatureEol;
using FeatureMultiConfigMode;
using FeatureGenerics.ViewModel;
using FeatureZenmetix;
using FeaturesHandler;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using LordeMex;
using LordeMex.Features;
using MultiOne.Forms;
using PrivilegesWrapper;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// Feature screens as the features form builds them: MultiOneFeatureInfo creates the view over
	/// the feature's view model (from the plug-in FeaturePluginLoader loaded), with the stand-in
	/// licence, which grants no editing.
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureScreenTests
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// The feature's infos as the expert factory builds them for a device that reports the feature,
		/// each through the plug-in FeaturePluginLoader found for it.
		/// </summary>
		internal static List<IFeatureInfo> BuildFeatureInfos(IFeatures feature, int version)
		{
			var infos = new List<IFeatureInfo>();
			object privileges = Activator.CreateInstance(typeof(FeatureInfo).Assembly.GetType("PrivilegesNative", true), true);
			typeof(ExpertFeatureFactory).GetMethod("BuildFeatureInfos", Members).Invoke(new ExpertFeatureFactory(), new[]
			{
				new List<IFeatures> { feature }, infos, new List<IFeatureSettings> { new FeatureSettings(feature.FeatureId, version) }, privileges
			});
			return infos;
		}

		internal static void ShowScreen<TControl>(IFeatures feature, int version, Action<FeatureViewModel> prepare, Action<FeatureViewModel, TControl> check, bool shown = true) where TControl : Control
		{
			ShowScreen(feature, BuildFeatureInfos(feature, version), prepare, check, shown);
		}

		/// <param name="actiLumeModes">The wired ActiLume modes the features form gives a wired mode's page.</param>
		internal static void ShowScreen<TControl>(IFeatures feature, List<IFeatureInfo> infos, Action<FeatureViewModel> prepare, Action<FeatureViewModel, TControl> check, bool shown = true, List<string> actiLumeModes = null) where TControl : Control
		{
			FeatureViewModel model = infos.Single().ViewModel;
			prepare(model);
			var handler = MasterFeatureHandlerFactory.CreateMasterFeatureHandler(infos, infos);
			var page = actiLumeModes == null ? new MultiOneFeatureInfo(feature.FeatureId, handler)
				: new MultiOneFeatureInfo(feature.FeatureId, actiLumeModes, handler, DockStyle.Top, feature.ShortName, feature.LongName);
			Func<Control> create = () =>
			{
				typeof(MultiOneFeatureInfo).GetMethod("CreateFeaturePage", Members).Invoke(page, null);
				typeof(MultiOneFeatureInfo).GetMethod("CreateFeatureView", Members).Invoke(page, new object[] { new PrivilegesAdapter() });
				return page.FeaturePage.Control;
			};
			LordeMexControlTests.ShowInForm(create, view => check(model, view.Controls.OfType<TControl>().Single()), shown);
		}

		internal static T Widget<T>(Control control, string name)
		{
			return (T)control.GetType().GetField(name, Members).GetValue(control);
		}

		[Fact]
		public void CodedMainsScreenShowsItsSceneAndWritesAChangedSceneBack()
		{
			// The defaults of scenes 3 to 11 stand as their undecoded table numbers, outside the scenes' range
			// (0 to 2 here), which the scene boxes refuse; they get values inside it.
			ShowScreen<ZentevikCodedMainsControl>(FeatureSet.CodedMains, 1, model =>
			{
				var codedMains = (CodedMainsViewModel)model;
				foreach (var scene in new[] { codedMains.Scene3, codedMains.Scene4, codedMains.Scene5, codedMains.Scene6, codedMains.Scene7, codedMains.Scene8, codedMains.Scene9, codedMains.Scene10, codedMains.Scene11 })
					scene.Value = 0;
				codedMains.Scene2.Value = 1;
			}, (model, control) =>
			{
				var scene2 = Widget<ZentevikNumericUpDown>(control, "nudScene2");
				Assert.Equal(1m, scene2.Value);
				Assert.False(scene2.Enabled);

				scene2.Value = 2;
				Assert.Equal(2, ((CodedMainsViewModel)model).Scene2.Value);
			});
		}

		[Fact]
		public void BriretecScreenShowsItsLevelAndWritesAChangedLevelBack()
		{
			ShowScreen<ZentevikBriretecControl>(FeatureSet.Briretec, 1, model => ((BriretecViewModel)model).BriretecValue.Value = 40, (model, control) =>
			{
				var level = Widget<ZentevikSlider>(control, "briretecSlider");
				Assert.Equal(40, level.Value);

				level.Value = 65;
				Assert.Equal(65, ((BriretecViewModel)model).BriretecValue.Value);
			});
		}

		[Fact]
		public void CodedLightInjectorScreenShowsItsImiAndWritesAChangedImiBack()
		{
			ShowScreen<ZentevikCodedLightInjectorControl>(FeatureSet.CodedLightInjector, 2, model => ((CodedLightInjectorViewModel)model).Imi.Value = 20, (model, control) =>
			{
				var imi = Widget<ZentevikSlider>(control, "imiSlider");
				Assert.Equal(20, imi.Value);
				Assert.False(imi.Enabled);

				imi.Value = 25;
				Assert.Equal(25, ((CodedLightInjectorViewModel)model).Imi.Value);
			});
		}

		[Fact]
		public void CodedLightInjectorScreenWritesItsCodedLightDataBackInTheOrderItWasShown()
		{
			ShowScreen<ZentevikCodedLightInjectorControl>(FeatureSet.CodedLightInjector, 2, model => ((CodedLightInjectorViewModel)model).CodedLightData.Value = "0102030405", (model, control) =>
			{
				control.ValidateChildren();
				Assert.Equal("0102030405", ((CodedLightInjectorViewModel)model).CodedLightData.Value);
			});
		}

		[Fact]
		public void ComBoxReadOnlyScreenGivesItsValuesAndTheirCaptionsRoomSideBySide()
		{
			ShowScreen<ZentevikComBoxReadOnlyControl>(FeatureSet.ComBoxReadOnly, 1, model => { }, (model, control) =>
			{
				var value = Widget<Control>(control, "lblCtcIdValue");
				var caption = Widget<Control>(control, "lblCtcId");
				Assert.True(value.Width > 20 && caption.Width > 20, "value " + value.Bounds + ", caption " + caption.Bounds);
				Assert.Equal(value.Top, caption.Top);
			});
		}

		[Fact]
		public void ComBoxScreenShowsItsLampLifeTimeAndWritesAChangedLampLifeTimeBack()
		{
			ShowScreen<ZentevikComBoxControl>(FeatureSet.ComBox, 1, model => ((ComBoxViewModel)model).LampLifeTime.Value = 3, (model, control) =>
			{
				var lampLifeTime = Widget<ZentevikSlider>(control, "slrLampLifeTime");
				Assert.Equal(3, lampLifeTime.Value);
				Assert.False(lampLifeTime.Enabled);

				lampLifeTime.Value = 5;
				Assert.Equal(5, ((ComBoxViewModel)model).LampLifeTime.Value);
			});
		}

		[Fact]
		public void EolScreenShowsAValueTheViewModelGetsWhileItIsShown()
		{
			ShowScreen<ZentevikEOLControl>(FeatureSet.Eol, 1, model => ((EOLViewModel)model).EOLValue.Value = 1000, (model, control) =>
			{
				((EOLViewModel)model).EOLValue.Value = 1500;
				Assert.Equal(1500, ((EOLViewModel)model).EOLValue.Value);
				Assert.Equal(1500, control.Value);
			});
		}

		[Fact]
		public void MultiConfigModeScreenShowsTheFirstOfferedModeWhenTheModelsModeIsNotOffered()
		{
			ShowScreen<ZentevikMultiConfigModeControl>(FeatureSet.MultiConfigMode, 1, model =>
			{
				var multiConfig = (MultiConfigModeViewModel)model;
				multiConfig.TwoOf207.Value = 1;
				multiConfig.ThreeOf207.Value = 1;
				multiConfig.ConfigurationMode.Value = 0;
			}, (model, control) => Assert.Equal(1, control.ConfigurationMode));
		}

		/// <summary>
		/// The Zenmetix screen is built but not shown: its mode list (anchored top and bottom) keeps
		/// Mono's layout and painting busy for good once shown. The active dim level's range stands
		/// as an undecoded table number (1 to 13 here).
		/// </summary>
		[Fact]
		public void ZenmetixScreenShowsItsActiveDimLevelAndWritesAChangedActiveDimLevelBack()
		{
			ShowScreen<ZentevikZenmetixControl>(FeatureSet.Zenmetix, 1, model => ((ZenmetixViewModel)model).ActiveDimLevel.Value = 5, (model, control) =>
			{
				var activeDimLevel = Widget<ZentevikSlider>(control, "activeDimLevelSlider");
				Assert.Equal(5, activeDimLevel.Value);
				Assert.False(activeDimLevel.Enabled);

				activeDimLevel.Value = 9;
				Assert.Equal(9, ((ZenmetixViewModel)model).ActiveDimLevel.Value);
			}, shown: false);
		}

		/// <summary>
		/// The CCT value slider's designer range is 0 to 380; the screen widens it to the parameter's range.
		/// </summary>
		[Fact]
		public void CctMultiChannelScreenShowsItsCctValue()
		{
			ShowScreen<ZentevikCctMultiChannelControl>(FeatureSet.CctMultiChannel, 1, model =>
			{
				var cct = (CctMultiChannelViewModel)model;
				cct.MinCctValue.Value = 2700;
				cct.MaxCctValue.Value = 6500;
				cct.CctValue.Value = 4000;
			}, (model, control) => Assert.Equal(4000, control.CctValue), shown: false);
		}
	}
}
