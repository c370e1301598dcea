/*
 * Holds the tunable white feature's parameters as a view model and keeps the dependent values
 * consistent while they are edited. Construction builds the parameter dictionary, applies defaults
 * and installs the validator delegates, while Clone and Copy carry the LANRALIN limits and control
 * options that live outside the dictionary alongside the base copy. After SubscribeEvents, each
 * property change goes through Model_PropertyChanged. It picks handlers by ConfigurationMethod,
 * which decides whether coordinates drive temperatures or the reverse, and by LightOutputOverTc,
 * which decides whether the channel lumens are linked or independent. It then refreshes the
 * temperature bounds and the duty cycle table. A full view model replacement runs the same
 * recalculations in a fixed order with events suspended.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureTunableWhite
{
	/// <summary>
	/// View model for the tunable white feature; its Parameters dictionary is the single store
	/// behind the typed accessors below.
	/// </summary>
	public class TunableWhiteViewModelData : FeatureViewModel
	{
		const int TC_PHYSICAL_COOLEST_MAX = 10000;
		const int TC_PHYSICAL_COOLEST_MIN = 1000;
		const int TC_PHYSICAL_WARMEST_MAX = 10000;
		const int TC_PHYSICAL_WARMEST_MIN = 1000;

		public Dictionary<int, string> LightOutputOverTcList { get; set; } = new Dictionary<int, string>();

		/// <summary>
		/// The dictionary must exist before InitializeDefaults runs, because every default is
		/// written through an accessor that indexes Parameters. The validator delegates are
		/// installed last, after the defaults are in place.
		/// </summary>
		internal TunableWhiteViewModelData(String featureId, String readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
		{
			HasEnabled = false;

			// Chromaticity coordinates are stored as integers scaled by this factor. The
			// derivations multiply by it when writing x and y, and divide by it when reading x.
			XYMultiplyFactor = CodeTable.qu(9);

			InitializeParameterDictionary();

			InitializeDefaults();

			ValidateModelDelegate = TunableWhiteValidator2.Validate;

			CorrectModelDelegate = TunableWhiteValidator2.ValidateTunableWhite;
		}

		/// <summary>
		/// The copy constructor installs the delegates and the LANRALIN limits before base.Copy. The LANRALIN
		/// limits must be set first because the final range update reads CctMinimumLanralin and
		/// CctMaximumLanralin.
		/// </summary>
		private TunableWhiteViewModelData(TunableWhiteViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
		{
			ValidateModelDelegate = TunableWhiteValidator2.Validate;

			CorrectModelDelegate = TunableWhiteValidator2.ValidateTunableWhite;

			XYMultiplyFactor = model.XYMultiplyFactor;

			// This gives the clone a fresh dictionary of new Parameter objects. InitializeDefaults
			// is not called here, so every range or value not set in this constructor is left to
			// base.Copy.
			InitializeParameterDictionary();

			CctLightOutputControlOptions = model.CctLightOutputControlOptions;
			CctMinimumLanralin = model.CctMinimumLanralin;
			CctMaximumLanralin = model.CctMaximumLanralin;

			// The base copy transfers the parameter values. The LANRALIN ranges are then recomputed
			// from the copied ratings.
			base.Copy(model);

			UpdateCctRangesByLightOutputOverTc();
		}

		#region [Parameters]

		/// <summary>
		/// This is a plain property outside Parameters, so Copy and the copy constructor must
		/// transfer it by hand.
		/// </summary>
		public byte CctLightOutputControlOptions { get; set; }

		//  Configuration Method
		public Parameter<byte> ConfigurationMethod
		{
			get
			{
				// Every accessor casts its dictionary entry to a fixed type, so an entry stored
				// with a different Parameter type makes the cast throw. Here the value 0 or 1
				// selects which of UpdateConfigurationParameters or UpdateChromaticityParameters
				// handles edits, and any other value runs neither.
				return (Parameter<byte>)Parameters[FeatureSet.TunableWhite.ConfigurationMethod];
			}
		}

		public Parameter<ushort> CoolX
		{
			get
			{
				return (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.CoolX];
			}
		}

		public Parameter<ushort> CoolY
		{
			get
			{
				return (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.CoolY];
			}
		}

		/// <summary>
		/// This is stored as int, but the derivations convert it through ushort when they use it as
		/// a bound for the ushort temperature parameters.
		/// </summary>
		public Parameter<int> TcPhysicalCoolest
		{
			get
			{
				return (Parameter<int>)Parameters[FeatureSet.TunableWhite.TcPhysicalCoolest];
			}
		}

		public Parameter<int> CoolRatedLm
		{
			get
			{
				return (Parameter<int>)Parameters[FeatureSet.TunableWhite.CoolRatedLm];
			}
		}

		public Parameter<int> CoolRatedCurrent
		{
			get
			{
				return (Parameter<int>)Parameters[FeatureSet.TunableWhite.CoolRatedCurrent];
			}
		}

		public Parameter<ushort> WarmX
		{
			get
			{
				return (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.WarmX];
			}
		}

		public Parameter<ushort> WarmY
		{
			get
			{
				return (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.WarmY];
			}
		}

		public Parameter<int> TcPhysicalWarmest
		{
			get
			{
				return (Parameter<int>)Parameters[FeatureSet.TunableWhite.TcPhysicalWarmest];
			}
		}

		public Parameter<int> WarmRatedLm
		{
			get
			{
				return (Parameter<int>)Parameters[FeatureSet.TunableWhite.WarmRatedLm];
			}
		}

		public Parameter<int> WarmRatedCurrent
		{
			get
			{
				return (Parameter<int>)Parameters[FeatureSet.TunableWhite.WarmRatedCurrent];
			}
		}

		/// <summary>
		/// A value of 0 links the two channels, so the warm LANRALIN follows the cool one and
		/// limits scale by efficacy. A value of 1 makes each channel independent with shared raw
		/// limits.
		/// </summary>
		public Parameter<byte> LightOutputOverTc
		{
			get
			{
				return (Parameter<byte>)Parameters[FeatureSet.TunableWhite.LightOutputOverTc];
			}
		}

		public Parameter<ushort> PowerOnTc
		{
			get
			{
				return (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.PowerOnTc];
			}
		}

		public Parameter<ushort> CoolLANRALIN
		{
			get
			{
				return (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.CoolLANRALIN];
			}
		}

		public Parameter<ushort> WarmLANRALIN
		{
			get
			{
				return (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.WarmLANRALIN];
			}
		}

		/// <summary>
		/// InitializeDefaults fills this container with CodeTable.qu(29) entries, and
		/// UpdateDutycycleTcTable writes into that many by index.
		/// </summary>
		public ContainerParameter<DutyCyclesParameter> DutyCycles
		{
			get
			{
				return (ContainerParameter<DutyCyclesParameter>)Parameters[FeatureSet.TunableWhite.DutyCycles];
			}
		}

		public Parameter<ushort> TcCoolest
		{
			get
			{
				return (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.TcCoolest];
			}
		}

		public Parameter<ushort> TcWarmest
		{
			get
			{
				return (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.TcWarmest];
			}
		}

		public Parameter<ushort> SystemFailureTc
		{
			get
			{
				return (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.SystemFailureTc];
			}
		}
		
		public Parameter<ushort> CoolLedLm
		{
			get
			{
				return (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.CoolLedLm];
			}
		}

		public Parameter<ushort> WarmLedLm
		{
			get
			{
				return (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.WarmLedLm];
			}
		}
		
		public Parameter<short> TcOffset
		{
			get
			{
				return (Parameter<short>)Parameters[FeatureSet.TunableWhite.TcOffset];
			}
		}
		/// <summary>
		/// This is read from TunableWhiteDefaults on each access rather than stored per instance.
		/// </summary>
		public Dictionary<int, string> ConfigurationMethodList
		{
			get
			{
				return TunableWhiteDefaults.ConfigurationMethodList;
			}
		}

		public Parameter<int> FlexTuneProperties
		{
			get
			{
				return (Parameter<int>)Parameters[FeatureSet.TunableWhite.FlexTuneProperties];
			}
		}

		/// <summary>
		/// Changing this after construction changes how stored coordinates are interpreted, and
		/// also what the next derivation writes.
		/// </summary>
		public int XYMultiplyFactor { get; set; }
		/// <summary>
		/// Together with CctMaximumLanralin, this is the source for the LANRALIN parameter limits
		/// in UpdateCctRangesByLightOutputOverTc. The public constructor leaves both at 0, so the
		/// limits stay 0 until a caller sets them.
		/// </summary>
		public ushort CctMinimumLanralin { get; set; }
		public ushort CctMaximumLanralin { get; set; }

		#endregion [Parameters]

		#region [SubscribeEvents]
		/// <summary>
		/// The recalculation handlers are attached only here, so a model that never calls this
		/// keeps its parameters unlinked. Calling it twice attaches each handler twice, and every
		/// change is then processed twice.
		/// </summary>
		public override void SubscribeEvents()
		{
			base.SubscribeEvents();
			ViewModelReplaced += Model_ViewModelReplaced;
			PropertyChanged += Model_PropertyChanged;
		}
		#endregion [SubscribeEvents]

		#region [UnsubscribeEvents]
		/// <summary>
		/// This must mirror SubscribeEvents exactly. Removing a handler that was never added does
		/// nothing.
		/// </summary>
		public override void UnsubscribeEvents()
		{
			base.UnsubscribeEvents();
			ViewModelReplaced -= Model_ViewModelReplaced;
			PropertyChanged -= Model_PropertyChanged;
		}
		#endregion [UnsubscribeEvents]

		#region [Clone]
		public override object Clone()
		{
			// The copy constructor does not call SubscribeEvents, so the clone reacts to no edits
			// until its owner subscribes it.
			var model = new TunableWhiteViewModelData(this);
			return model;
		}
		#endregion [Clone]

		#region [Copy]
		/// <summary>
		/// The LANRALIN limits and options are assigned before base.Copy so that anything the base
		/// copy triggers sees the source's limits. Unlike the copy constructor, this does not
		/// recompute the LANRALIN ranges afterwards.
		/// </summary>
		public override void Copy(FeatureViewModel model)
		{
			// The as cast yields null both for a null argument and for a different view model
			// type, so both cases throw the ArgumentException below.
			TunableWhiteViewModelData vm = model as TunableWhiteViewModelData;
			if (vm == null)
			{
				throw new ArgumentException("Parameter: model is not of type TunableWhiteViewModelData.");
			}

			CctLightOutputControlOptions = vm.CctLightOutputControlOptions;
			CctMinimumLanralin = vm.CctMinimumLanralin;
			CctMaximumLanralin = vm.CctMaximumLanralin;

			base.Copy(model);

			InvokeViewModelChanged(false);
		}
		#endregion [Copy]

		#region [EqualsViewModelFromDevice]
		public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
		{
			// The type pattern fails on null as well, so a null argument returns false rather than
			// throwing.
			if (!(other is TunableWhiteViewModelData otherModel))
			{
				return false;
			}

			return EqualsWithParams(otherModel, compareEnable, compareConfiguration);
		}
		#endregion [EqualsViewModelFromDevice]

		#region [InitializeParameterDictionary]
		//  Create the list of parameters.
		public sealed override void InitializeParameterDictionary()
		{
			// This replaces any existing dictionary. Each entry is keyed by the same FeatureSet
			// name it is constructed with, which is also the PropertyName the handlers compare
			// against. The DutyCycles container starts empty.
			Parameters = new Dictionary<string, Parameter>
			{
				{ FeatureSet.TunableWhite.ConfigurationMethod, new Parameter<byte>(FeatureSet.TunableWhite.ConfigurationMethod, Strings.LocalizedText03,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.CoolX, new Parameter<ushort>(FeatureSet.TunableWhite.CoolX, Strings.LocalizedText07,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.CoolY, new Parameter<ushort>(FeatureSet.TunableWhite.CoolY, Strings.LocalizedText08,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.TcPhysicalCoolest, new Parameter<int>(FeatureSet.TunableWhite.TcPhysicalCoolest, Strings.LocalizedText21,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.CoolRatedLm, new Parameter<int>(FeatureSet.TunableWhite.CoolRatedLm, Strings.LocalizedText06,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.CoolRatedCurrent, new Parameter<int>(FeatureSet.TunableWhite.CoolRatedCurrent, Strings.LocalizedText05,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.WarmX, new Parameter<ushort>(FeatureSet.TunableWhite.WarmX, Strings.LocalizedText31,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.WarmY, new Parameter<ushort>(FeatureSet.TunableWhite.WarmY, Strings.LocalizedText32,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.TcPhysicalWarmest, new Parameter<int>(FeatureSet.TunableWhite.TcPhysicalWarmest, Strings.LocalizedText22,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.WarmRatedLm, new Parameter<int>(FeatureSet.TunableWhite.WarmRatedLm, Strings.LocalizedText29,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.WarmRatedCurrent, new Parameter<int>(FeatureSet.TunableWhite.WarmRatedCurrent, Strings.LocalizedText28,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.LightOutputOverTc, new Parameter<byte>(FeatureSet.TunableWhite.LightOutputOverTc, Strings.LocalizedText14,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.CoolLANRALIN, new Parameter<ushort>(FeatureSet.TunableWhite.CoolLANRALIN, Strings.LocalizedText04,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.WarmLANRALIN, new Parameter<ushort>(FeatureSet.TunableWhite.WarmLANRALIN, Strings.LocalizedText27,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.DutyCycles, new ContainerParameter<DutyCyclesParameter>(FeatureSet.TunableWhite.DutyCycles, Strings.DutyCyclesParameterName) },

				{ FeatureSet.TunableWhite.CoolLedLm, new Parameter<ushort>(FeatureSet.TunableWhite.CoolLedLm, Strings.LocalizedText19,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.WarmLedLm, new Parameter<ushort>(FeatureSet.TunableWhite.WarmLedLm, Strings.LocalizedText25,
					true, (ulong)CodeTable.qu(5), false) },
				
				{ FeatureSet.TunableWhite.PowerOnTc, new Parameter<ushort>(FeatureSet.TunableWhite.PowerOnTc, Strings.LocalizedText17,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.TcCoolest, new Parameter<ushort>(FeatureSet.TunableWhite.TcCoolest, Strings.LocalizedText19,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.TcWarmest, new Parameter<ushort>(FeatureSet.TunableWhite.TcWarmest, Strings.LocalizedText25,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.SystemFailureTc, new Parameter<ushort>(FeatureSet.TunableWhite.SystemFailureTc, Strings.LocalizedText18,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.TcOffset, new Parameter<short>(FeatureSet.TunableWhite.TcOffset, Strings.LocalizedText20,
					true, (ulong)CodeTable.qu(5), false) },

				{ FeatureSet.TunableWhite.FlexTuneProperties, new Parameter<int>(FeatureSet.TunableWhite.FlexTuneProperties, Strings.LocalizedText12,
					true, (ulong)CodeTable.qu(5), false) }
			};
		}
		#endregion [InitializeParameterDictionary]

		#region InitializeDefaults
		/// <summary>
		/// Each parameter gets its range first and then its value. FlexTuneProperties must be set
		/// before the duty cycle loop, because each new entry takes FlexTuneProperties.Value.
		/// </summary>
		public void InitializeDefaults()
		{
			ConfigurationMethod.Max = 1;
			ConfigurationMethod.Min = 0;
			ConfigurationMethod.Value = 0;

			CctLightOutputControlOptions = (byte)CodeTable.qu(11);

			CoolX.Max = (ushort)CodeTable.qu(134);
			CoolX.Min = (ushort)CodeTable.qu(135);
			CoolX.Value = (ushort)CodeTable.qu(135);

			CoolY.Max = (ushort)CodeTable.qu(136);
			CoolY.Min = (ushort)CodeTable.qu(135);
			CoolY.Value = (ushort)CodeTable.qu(135);

			TcPhysicalCoolest.Max = CodeTable.qu(137);
			TcPhysicalCoolest.Min = 0;
			TcPhysicalCoolest.Value = CodeTable.qu(114);

			CoolRatedLm.Max = CodeTable.qu(5);
			CoolRatedLm.Min = 0;
			CoolRatedLm.Value = 0;

			CoolRatedCurrent.Max = CodeTable.qu(9);
			CoolRatedCurrent.Min = 0;
			CoolRatedCurrent.Value = 0;

			WarmX.Max = (ushort)CodeTable.qu(134);
			WarmX.Min = (ushort)CodeTable.qu(135);
			WarmX.Value = (ushort)CodeTable.qu(135);

			WarmY.Max = (ushort)CodeTable.qu(136);
			WarmY.Min = (ushort)CodeTable.qu(135);
			WarmY.Value = (ushort)CodeTable.qu(135);

			TcPhysicalWarmest.Max = CodeTable.qu(137);
			TcPhysicalWarmest.Min = 0;
			TcPhysicalWarmest.Value = CodeTable.qu(6);

			WarmRatedLm.Max = CodeTable.qu(5);
			WarmRatedLm.Min = 0;
			WarmRatedLm.Value = 0;

			WarmRatedCurrent.Max = CodeTable.qu(9);
			WarmRatedCurrent.Min = 0;
			WarmRatedCurrent.Value = 0;

			LightOutputOverTc.Max = 1;
			LightOutputOverTc.Min = 0;
			LightOutputOverTc.Value = 0;

			CoolLANRALIN.Max = (ushort)CodeTable.qu(114);
			CoolLANRALIN.Min = (ushort)CodeTable.qu(138);
			CoolLANRALIN.Value = (ushort)CodeTable.qu(138);

			WarmLANRALIN.Max = (ushort)CodeTable.qu(114);
			WarmLANRALIN.Min = (ushort)CodeTable.qu(138);
			WarmLANRALIN.Value = (ushort)CodeTable.qu(138);

			CoolLedLm.Max = (ushort)CodeTable.qu(9);
			CoolLedLm.Min = 0;
			CoolLedLm.Value = 0;

			WarmLedLm.Max = (ushort)CodeTable.qu(9);
			WarmLedLm.Min = 0;
			WarmLedLm.Value = 0;

			FlexTuneProperties.Max = 1;
			FlexTuneProperties.Min = 0;
			FlexTuneProperties.Value = 0;

			// The count must match the loop in UpdateDutycycleTcTable, which writes entries 0
			// through CodeTable.qu(29) − 1 by index.
			for (int i = 0; i < CodeTable.qu(29); i++)
			{
				DutyCycles.Parameters.Add(new DutyCyclesParameter(DutyCyclesParameter.DefaultDutyCycle, DutyCyclesParameter.DefaultMirek, this.FlexTuneProperties.Value));
			}

			// These four temperature ranges are only initial. UpdateTcRangeMinimums and
			// UpdateTcRangeMaximums later replace them with the physical warmest and coolest
			// values.
			PowerOnTc.Max = (ushort)CodeTable.qu(9);
			PowerOnTc.Min = (ushort)CodeTable.qu(6);
			PowerOnTc.Value = (ushort)CodeTable.qu(114);

			TcCoolest.Max = (ushort)CodeTable.qu(9);
			TcCoolest.Min = (ushort)CodeTable.qu(6);
			TcCoolest.Value = (ushort)CodeTable.qu(114);

			TcWarmest.Max = (ushort)CodeTable.qu(9);
			TcWarmest.Min = (ushort)CodeTable.qu(6);
			TcWarmest.Value = (ushort)CodeTable.qu(114);

			SystemFailureTc.Max = (ushort)CodeTable.qu(9);
			SystemFailureTc.Min = (ushort)CodeTable.qu(6);
			SystemFailureTc.Value = (ushort)CodeTable.qu(114);

			TcOffset.Max = (short)CodeTable.qu(108);
			TcOffset.Min = (short)CodeTable.qu(139);
			TcOffset.Value = 0;
		}
		#endregion InitializeDefaults

		#region event handlers
		void Model_ViewModelReplaced(object s, EventArgs e)
		{
			// Events are suspended so the recalculations below do not re-enter
			// Model_PropertyChanged for each intermediate write. The order matters: physical
			// ranges first, then LANRALIN values and ranges, then the TC bounds that depend on the
			// physical extremes, then clamping, and the table last.
			SuspendEvents();

			// Physical ranges come first, because the TC bounds set further down copy the physical
			// extremes.
			UpdateTcPhysicalRanges();

			UpdateCctCommunicationValuesByConfigurationMethod();

			UpdateCctRangesByLightOutputOverTc();

			UpdateTcRangeMinimums();

			UpdateTcRangeMaximums();

			UpdateCctRangeParameters();

			UpdateDutycycleTcTable();

			// Every SuspendEvents here is paired with this call. Without it, later edits would be
			// ignored by the FireEvents guard in Model_PropertyChanged.
			ResumeEvents();
		}

		void Model_PropertyChanged(object a, PropertyChangedEventArgs e)
		{
			// While events are suspended this guard is what stops re-entry, so writes made by the
			// handlers below do not trigger another pass.
			if (FireEvents)
			{
				if (ConfigurationMethod.Value == 0)
				{
					UpdateConfigurationParameters(e);
				}
				else if (ConfigurationMethod.Value == 1)
				{
					UpdateChromaticityParameters(e);
				}

				if (LightOutputOverTc.Value == 0)
				{
					UpdateLightOutputParameters(e);
				}
				else if (LightOutputOverTc.Value == 1)
				{
					UpdateCctParameters(e);
				}

				// A coolest edit moves the upper bound of the four Tc parameters, and a warmest
				// edit moves their lower bound. Both cases then clamp PowerOnTc and
				// SystemFailureTc back inside.
				if (e.PropertyName == FeatureSet.TunableWhite.TcPhysicalCoolest)
				{
					UpdateTcRangeMaximums();
					UpdateCctRangeParameters();
				}
				else if (e.PropertyName == FeatureSet.TunableWhite.TcPhysicalWarmest)
				{
					UpdateTcRangeMinimums();
					UpdateCctRangeParameters();
				}

				// The table runs last so it is built from the values the handlers above have just
				// updated.
				UpdateModel(e);
			}
		}

		#region Util
		/// <summary>
		/// Only coordinate and rating edits rebuild the duty cycle table here. Temperature and
		/// LANRALIN edits do not.
		/// </summary>
		void UpdateModel(PropertyChangedEventArgs e)
		{
			if (new List<string>
					{
					FeatureSet.TunableWhite.CoolX,
					FeatureSet.TunableWhite.CoolY,
					FeatureSet.TunableWhite.WarmX,
					FeatureSet.TunableWhite.WarmY,
					FeatureSet.TunableWhite.CoolRatedLm,
					FeatureSet.TunableWhite.CoolRatedCurrent,
					FeatureSet.TunableWhite.WarmRatedLm,
					FeatureSet.TunableWhite.WarmRatedCurrent
					}.Contains(e.PropertyName))
			{
				UpdateDutycycleTcTable();
			}
		}

		void UpdateConfigurationParameters(PropertyChangedEventArgs e)
		{
			bool configurationModelHasChanged = e.PropertyName == FeatureSet.TunableWhite.ConfigurationMethod ? true : false;

			// Switching into mode 0 resets the physical ranges, then rebuilds all four coordinates
			// from the current temperatures in one step.
			if (configurationModelHasChanged)
			{
				UpdateTcPhysicalRanges();
				UpdateChromaticityFromTc();
				return;
			}

			if (e.PropertyName == FeatureSet.TunableWhite.CoolX ||
				e.PropertyName == FeatureSet.TunableWhite.CoolY)
			{
				// x is divided by XYMultiplyFactor in double arithmetic and y by CodeTable.yb(59).
				// The approximated temperature is rounded to the nearest whole number before
				// conversion through ushort.
				TcPhysicalCoolest.Value = (ushort)(Math.Round(TunableWhiteUtility.ColorTemperatureApproximation((double)CoolX.Value / XYMultiplyFactor, CoolY.Value / CodeTable.yb(59))));
				return;
			}

			if (e.PropertyName == FeatureSet.TunableWhite.WarmX ||
				e.PropertyName == FeatureSet.TunableWhite.WarmY)
			{
				TcPhysicalWarmest.Value = (ushort)(Math.Round(TunableWhiteUtility.ColorTemperatureApproximation((double)WarmX.Value / XYMultiplyFactor, WarmY.Value / CodeTable.yb(59))));
			}
		}

		void UpdateChromaticityParameters(PropertyChangedEventArgs e)
		{
			bool configurationModelHasChanged = e.PropertyName == FeatureSet.TunableWhite.ConfigurationMethod ? true : false;

			// Switching into mode 1 only changes the temperature ranges. The coordinates keep
			// their values until a temperature is edited.
			if (configurationModelHasChanged)
			{
				UpdateTcPhysicalRanges();
				return;
			}

			if (e.PropertyName == FeatureSet.TunableWhite.TcPhysicalCoolest)
			{
				// When the temperature fails its validity check, the cool coordinates keep their
				// previous values instead of being derived from it.
				if (TcPhysicalCoolest.IsValid == false)
				{
					return;
				}

				//As the hue changes we can use the color temperature to approximate its x,y co-ordinates;
				CoolX.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalCoolest.Value) * XYMultiplyFactor);
				CoolY.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalCoolest.Value) * XYMultiplyFactor);
				return;
			}

			if (e.PropertyName == FeatureSet.TunableWhite.TcPhysicalWarmest)
			{
				if (TcPhysicalWarmest.IsValid == false)
				{
					return;
				}
				// This is the warm counterpart of the cool derivation. Each coordinate is
				// approximated from the temperature, scaled by XYMultiplyFactor and rounded.
				WarmX.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalWarmest.Value) * XYMultiplyFactor);
				WarmY.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalWarmest.Value) * XYMultiplyFactor);
			}
		}

		void UpdateLightOutputParameters(PropertyChangedEventArgs e)
		{
			// Edits to an LANRALIN or a rating change the lumen targets. Only rating edits or a mode
			// switch change the efficacy-based LANRALIN limits.
			if (new List<string>
					{
					FeatureSet.TunableWhite.CoolLANRALIN,
					FeatureSet.TunableWhite.CoolRatedLm,
					FeatureSet.TunableWhite.CoolRatedCurrent,
					FeatureSet.TunableWhite.WarmLedLm,
					FeatureSet.TunableWhite.WarmRatedLm,
					FeatureSet.TunableWhite.WarmRatedCurrent}.Contains(e.PropertyName))
			{
				UpdateCctCommunicationValuesByConfigurationMethod();
			}

			if (new List<string>
					{
					FeatureSet.TunableWhite.LightOutputOverTc,
					FeatureSet.TunableWhite.CoolRatedLm,
					FeatureSet.TunableWhite.CoolRatedCurrent,
					FeatureSet.TunableWhite.WarmRatedLm,
					FeatureSet.TunableWhite.WarmRatedCurrent
					}.Contains(e.PropertyName))
			{
				UpdateCctRangesByLightOutputOverTc();
			}
		}

		/// <summary>
		/// In mode 1 the limits are the raw CCT limits and do not depend on ratings. Only a switch
		/// into this mode recomputes them, while LANRALIN and rating edits refresh just the lumen
		/// values.
		/// </summary>
		void UpdateCctParameters(PropertyChangedEventArgs e)
		{
			if (new List<string>
					{
					FeatureSet.TunableWhite.CoolLANRALIN,
					FeatureSet.TunableWhite.CoolRatedLm,
					FeatureSet.TunableWhite.CoolRatedCurrent,
					FeatureSet.TunableWhite.WarmLANRALIN,
					FeatureSet.TunableWhite.WarmRatedLm,
					FeatureSet.TunableWhite.WarmRatedCurrent
					}.Contains(e.PropertyName))
			{
				UpdateCctCommunicationValuesByConfigurationMethod();
			}

			if (e.PropertyName == FeatureSet.TunableWhite.LightOutputOverTc)
			{
				UpdateCctRangesByLightOutputOverTc();
			}
		}

		/// <summary>
		/// All four lower bounds follow the physical warmest temperature. For example, a warmest of
		/// 2700 sets each minimum to 2700.
		/// </summary>
		void UpdateTcRangeMinimums()
		{
			PowerOnTc.Min = (ushort)TcPhysicalWarmest.Value;
			SystemFailureTc.Min = (ushort)TcPhysicalWarmest.Value;
			TcCoolest.Min = (ushort)TcPhysicalWarmest.Value;
			TcWarmest.Min = (ushort)TcPhysicalWarmest.Value;
		}

		/// <summary>
		/// All four upper bounds follow the physical coolest temperature. For example, a coolest of
		/// 6500 sets each maximum to 6500.
		/// </summary>
		void UpdateTcRangeMaximums()
		{
			PowerOnTc.Max = (ushort)TcPhysicalCoolest.Value;
			SystemFailureTc.Max = (ushort)TcPhysicalCoolest.Value;
			TcWarmest.Max = (ushort)TcPhysicalCoolest.Value;
			TcCoolest.Max = (ushort)TcPhysicalCoolest.Value;
		}

		/// <summary>
		/// PowerOnTc and SystemFailureTc are clamped into the range from TcWarmest.Value to
		/// TcCoolest.Value, raising first and lowering second. With warmest 3000 and coolest 5000,
		/// 2500 becomes 3000 and 6000 becomes 5000. If warmest 5000 exceeds coolest 4000, a value
		/// of 4500 is raised to 5000 and then lowered to 4000, so the upper bound wins.
		/// </summary>
		void UpdateCctRangeParameters()
		{
			ushort max = PowerOnTc.Value;
			ushort min = TcWarmest.Value;

			if (max < min)
			{
				PowerOnTc.Value = TcWarmest.Value;
			}

			max = SystemFailureTc.Value;
			min = TcWarmest.Value;

			if (max < min)
			{
				SystemFailureTc.Value = TcWarmest.Value;
			}

			if (PowerOnTc.Value > TcCoolest.Value)
			{
				PowerOnTc.Value = TcCoolest.Value;
			}

			if (SystemFailureTc.Value > TcCoolest.Value)
			{
				SystemFailureTc.Value = TcCoolest.Value;
			}
		}

		void UpdateChromaticityFromTc()
		{
			// Suspending events keeps these four writes from re-entering Model_PropertyChanged. In
			// mode 0 those handlers would recompute a temperature from a coordinate pair that is
			// only half updated.
			SuspendEvents();

			CoolX.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalCoolest.Value) * XYMultiplyFactor);
			CoolY.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalCoolest.Value) * XYMultiplyFactor);
			WarmX.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalWarmest.Value) * XYMultiplyFactor);
			WarmY.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalWarmest.Value) * XYMultiplyFactor);

			ResumeEvents();
		}

		/// <summary>
		/// Mode 0 allows 0 through CodeTable.qu(137) for both extremes. Mode 1 narrows the range,
		/// with the lower bound chosen by FlexTuneProperties. Any other mode value leaves the
		/// ranges as they were.
		/// </summary>
		void UpdateTcPhysicalRanges()
		{
			if (ConfigurationMethod.Value == 0)
			{
				TcPhysicalCoolest.Min = 0;
				TcPhysicalCoolest.Max = CodeTable.qu(137);
				TcPhysicalWarmest.Min = 0;
				TcPhysicalWarmest.Max = CodeTable.qu(137);
			}
			else if (ConfigurationMethod.Value == 1)
			{
				if (FlexTuneProperties.Value == 1)
				{
					TcPhysicalCoolest.Min = CodeTable.qu(105);
					TcPhysicalWarmest.Min = CodeTable.qu(105);
				}
				else
				{
					TcPhysicalCoolest.Min = CodeTable.qu(106);
					TcPhysicalWarmest.Min = CodeTable.qu(106);
				}

				TcPhysicalCoolest.Max = CodeTable.qu(107);
				TcPhysicalWarmest.Max = CodeTable.qu(107);
			}
		}

		void UpdateCctRangesByLightOutputOverTc()
		{
			// With LightOutputOverTc 0, each channel's LANRALIN limits are scaled by the relative
			// efficacy (lumens per current) of the two channels. With LightOutputOverTc 1, both
			// channels share the raw CCT LANRALIN limits.
			if (LightOutputOverTc.Value == 0)
			{
				// Each channel's efficacy is derived from its rated lumens and rated current. In
				// mode 0 the relation between the two efficacies scales the shared CCT limits into
				// per-channel limits.
				double efficacyCool = TunableWhiteUtility.Efficacy(CoolRatedLm.Value, CoolRatedCurrent.Value);
				double efficacyWarm = TunableWhiteUtility.Efficacy(WarmRatedLm.Value, WarmRatedCurrent.Value);

				CoolLANRALIN.Max = TunableWhiteUtility.CoolLanralinMax(CctMaximumLanralin, efficacyCool, efficacyWarm);
				WarmLANRALIN.Max = TunableWhiteUtility.WarmLanralinMax(CctMaximumLanralin, efficacyCool, efficacyWarm);
				CoolLANRALIN.Min = TunableWhiteUtility.CoolLanralinMin(CctMinimumLanralin, efficacyCool, efficacyWarm);
				WarmLANRALIN.Min = TunableWhiteUtility.WarmLanralinMin(CctMinimumLanralin, efficacyCool, efficacyWarm);
			}
			else if (LightOutputOverTc.Value == 1)
			{
				// In mode 1 both channels get the same raw limits, regardless of their ratings.
				CoolLANRALIN.Max = CctMaximumLanralin;
				WarmLANRALIN.Max = CctMaximumLanralin;
				CoolLANRALIN.Min = CctMinimumLanralin;
				WarmLANRALIN.Min = CctMinimumLanralin;
			}
		}

		void UpdateCctCommunicationValuesByConfigurationMethod()
		{
			// In mode 0 the cool channel is the leader: its lumen value is computed first and
			// copied to the warm channel. The warm LANRALIN is then derived to match.
			if (LightOutputOverTc.Value == 0)
			{
				// The cool LED lumen value comes from the cool LANRALIN and the cool ratings,
				// rounded to the nearest whole number. The int ratings are converted through
				// ushort before the call.
				CoolLedLm.Value = (ushort)Math.Round(TunableWhiteUtility.CoolLedLm(CoolLANRALIN.Value, (ushort)CoolRatedLm.Value, (ushort)CoolRatedCurrent.Value));
				//Ensure that WarmLedLm Value gets updated before WarmLanralin Value
				WarmLedLm.Value = CoolLedLm.Value;

				// A cool LANRALIN range of zero or negative width cannot be used for the linear
				// mapping. The warm LANRALIN is then derived from the warm LED lumen target instead.
				if (CoolLANRALIN.Max - CoolLANRALIN.Min <= 0)
				{
					WarmLANRALIN.Value = (ushort)Math.Round(TunableWhiteUtility.WarmLedLanralin(WarmLedLm.Value, (ushort)WarmRatedLm.Value, (ushort)WarmRatedCurrent.Value));
				}
				else
				{
					// When the cool LANRALIN range has width, the warm LANRALIN is mapped linearly from the
					// cool LANRALIN's position in its range onto the warm range. For example, cool
					// 200..1000 at 600 is halfway, so warm 100..500 gives 300. The cast truncates
					// rather than rounds, and a zero or negative cool width would divide by zero,
					// so that case takes the other branch.
					WarmLANRALIN.Value = (ushort)(((WarmLANRALIN.Max - WarmLANRALIN.Min) / (double)(CoolLANRALIN.Max - CoolLANRALIN.Min)) * (CoolLANRALIN.Value - CoolLANRALIN.Min) + WarmLANRALIN.Min);
				}
			}
			else if (LightOutputOverTc.Value == 1)
			{
				// In mode 1 the two AOCs are independent, so each channel's lumen value comes from
				// its own LANRALIN.
				CoolLedLm.Value = (ushort)Math.Round(TunableWhiteUtility.CoolLedLm(CoolLANRALIN.Value, (ushort)CoolRatedLm.Value, (ushort)CoolRatedCurrent.Value));
				// The warm value is computed the same way from the warm LANRALIN and warm ratings,
				// independently of the cool channel.
				WarmLedLm.Value = (ushort)Math.Round(TunableWhiteUtility.WarmLedLm(WarmLANRALIN.Value, (ushort)WarmRatedLm.Value, (ushort)WarmRatedCurrent.Value));
			}
		}
		#endregion Util

		/// <summary>
		/// The whole table is computed from this model and copied into the existing entries by
		/// index, as a duty cycle and a decimirek value per entry. If the computed list is shorter
		/// than CodeTable.qu(29), its indexer throws ArgumentOutOfRangeException.
		/// </summary>
		void UpdateDutycycleTcTable()
		{
			List<TunableWhiteUtility.DutyCycleTc> dutyCycleTcTable = TunableWhiteUtility.CalculateDutyCycleTcTable(this);

			for (int i = 0; i < CodeTable.qu(29); i++)
			{
				DutyCycles.Parameters[i].DutyCycle.Value = dutyCycleTcTable[i].DutyCycle;
				// The Mirek parameter receives the DeciMirek field as stored, with no conversion
				// in this method.
				DutyCycles.Parameters[i].Mirek.Value = dutyCycleTcTable[i].DeciMirek;
			}
		}
		#endregion event handlers
	}
}
