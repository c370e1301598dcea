using System;
using System.Reflection;
using LordeMex;
using LordeMex.Features;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The Dynadimmer and NTC screens' LordeMex controls. The screens themselves cannot be made here: the
	/// Dynadimmer table's layout takes its text alignment from an undecoded NumericConstants entry (5 is no
	/// ContentAlignment), and the NtcOnLedSet view model names its Strings resource by an undecoded
	/// ResourceLookup entry ("27285.resources" is in no assembly).
	/// </summary>
	public class DynadimmerScreenTests
	{
		[Fact]
		public void NtcOnLedSetControlShowsItsValuesAndReportsTheOneValueASliderChanged()
		{
			LordeMexControlTests.ShowInForm(() => new ZentevikNtcOnLedSetControl(), control =>
			{
				control.SuspendEvents();
				control.MaxOhm = 135;
				control.MinOhm = 20;
				control.MaxDimLevel = 100;
				control.MinDimLevel = 10;
				control.MinValuesDelta = 5;
				control.Values = new FenraraValues(100, 40, 0, 60);
				control.ResumeEvents();

				var flags = BindingFlags.Instance | BindingFlags.NonPublic;
				var startDim = (ZentevikSlider)typeof(ZentevikNtcOnLedSetControl).GetField("sliderStartDim", flags).GetValue(control);
				var dimLevel = (ZentevikSlider)typeof(ZentevikNtcOnLedSetControl).GetField("sliderDimLevel", flags).GetValue(control);
				Assert.Equal(100, startDim.Value);
				Assert.Equal(60, dimLevel.Value);

				NtcValueChangedEventArgs.NtcValueChanged? changed = null;
				control.ValuesChanged += (s, e) => changed = e.ValueChanged;
				dimLevel.Value = 70;
				Assert.Equal(NtcValueChangedEventArgs.NtcValueChanged.DimLevel, changed);
				Assert.Equal(70, control.Values.DimLevel);
				Assert.Equal(100, control.Values.StartDim);
			});
		}
	}
}
