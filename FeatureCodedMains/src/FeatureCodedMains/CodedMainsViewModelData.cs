/*
 * Holds one feature's coded-mains settings as a dictionary of typed parameters, plus a few plain
 * flags kept outside that dictionary. The public constructor builds the dictionary, sets ranges
 * and starting values, and wires the validation and correction delegates. Clone goes through a
 * private constructor that builds a fresh dictionary and then defers to the base copy. Copy and
 * EqualsViewModelFromDevice accept only this same class. The two scene helpers fold the status of
 * every parameter whose name contains "Scene" into one status and one message for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedMains
{
	public class CodedMainsViewModelData : FeatureViewModel
	{
		/// <summary>
		/// The order matters: the dictionary must exist before Defaults, and the delegates are set
		/// last. featureVersion defaults to 1 and featureIdExtension to null, and both are passed
		/// straight to the base constructor.
		/// </summary>
		public CodedMainsViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
		{
			// Defaults indexes and casts every key, so it relies on the entries built here being
			// in place first.
			InitializeParameterDictionary();
			Defaults();
			// Both constructors assign this same pair of delegates, so a clone validates and
			// corrects the same way as its source.
			ValidateModelDelegate = CodedMainsModelValidator.MarkParameterInvalid;
			CorrectModelDelegate = CodedMainsModelValidator.ResetParameterState;
		}

		/// <summary>
		/// Only Clone calls this constructor. It does not run Defaults, so a clone's state comes
		/// from the assignments here and from base.Copy, not from the starting values.
		/// </summary>
		private CodedMainsViewModelData(CodedMainsViewModelData model)
			: base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
		{
			ValidateModelDelegate = CodedMainsModelValidator.MarkParameterInvalid;
			CorrectModelDelegate = CodedMainsModelValidator.ResetParameterState;
			HasOverride = model.HasOverride;
			// HasFastFadeTime is a get-only property with its own Parameter for each instance, so
			// only its Value is taken over and the two objects stay separate.
			HasFastFadeTime.Value = model.HasFastFadeTime.Value;
			OverrideHandledByInterfaceSelection = model.OverrideHandledByInterfaceSelection;
			// A new dictionary is built so the clone holds its own Parameter objects. It comes
			// before base.Copy so that call finds this instance's entries in place.
			InitializeParameterDictionary();
			// This calls base.Copy, not the override below, so no change notification is raised
			// here. That is why the flags above are copied by hand.
			base.Copy(model);
		}

		/// <summary>
		/// Each accessor looks its entry up again on every get. A type mismatch throws
		/// InvalidCastException. Because InitializeParameterDictionary replaces the whole
		/// dictionary, a Parameter reference read before a re-initialization belongs to the old
		/// dictionary, so read it again afterwards.
		/// </summary>
		public Parameter<bool> Override => (Parameter<bool>)Parameters[FeatureSet.CodedMains.Override];
		public Parameter<byte> FadeTime => (Parameter<byte>)Parameters[FeatureSet.CodedMains.FadeTime];
		public Parameter<byte> FastFadeTime => (Parameter<byte>)Parameters[FeatureSet.CodedMains.FastFadeTime];
		public Parameter<byte> FallbackDetectionTime => (Parameter<byte>)Parameters[FeatureSet.CodedMains.FallbackDetectionTime];
		public Parameter<byte> PowerOnLevel => (Parameter<byte>)Parameters[FeatureSet.CodedMains.PowerOnLevel];
		public Parameter<byte> Scene0 => (Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene0];
		public Parameter<byte> Scene1 => (Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene1];
		public Parameter<byte> Scene2 => (Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene2];
		public Parameter<byte> Scene3 => (Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene3];
		public Parameter<byte> Scene4 => (Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene4];
		public Parameter<byte> Scene5 => (Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene5];
		public Parameter<byte> Scene6 => (Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene6];
		public Parameter<byte> Scene7 => (Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene7];
		public Parameter<byte> Scene8 => (Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene8];
		public Parameter<byte> Scene9 => (Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene9];
		public Parameter<byte> Scene10 => (Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene10];
		public Parameter<byte> Scene11 => (Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene11];
		public Parameter<byte> Scene12 => (Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene12];


		/// <summary>
		/// Copied by Clone and Copy, and the only flag that EqualsViewModelFromDevice compares.
		/// </summary>
		public bool HasOverride { get; set; }

		/// <summary>
		/// Whether the device offers the fast fade time. No file says where it is set, so it starts
		/// false (its minimum) and the fast fade time stays hidden.
		/// </summary>
		public Parameter<bool> HasFastFadeTime { get; } = new Parameter<bool>("HasFastFadeTime");

		/// <summary>
		/// Carried into clones by the private constructor and set to false by Defaults. Copy and
		/// EqualsViewModelFromDevice do not touch it.
		/// </summary>
		public bool OverrideHandledByInterfaceSelection { get; set; }
		/// <summary>
		/// Combined status of all scene parameters. Invalid wins if any single scene is invalid.
		/// </summary>
		public ParameterStatus SceneParameterStatus()
		{
			// Scene parameters are picked by display Name containing "Scene", not by key. Any
			// future parameter whose name contains that word is counted too. If no scene is
			// invalid, or none match, the result is Valid.
			if (Parameters.Where(keyValuePair => keyValuePair.Value.Name.Contains("Scene")).Any(keyValuePair => keyValuePair.Value.Status == ParameterStatus.Invalid))
			{
				return ParameterStatus.Invalid;
			}
			return ParameterStatus.Valid;
		}

		public string SceneStatusMessage()
		{
			// Each invalid scene's message gets a preceding newline, so a non-empty result always
			// starts with a newline. For two invalid scenes with messages A and B the result is
			// "\nA\nB". With none invalid it is string.Empty.
			return
				Parameters.Where(keyValuePair => keyValuePair.Value.Name.Contains("Scene"))
					.Where(keyValuePair => keyValuePair.Value.Status == ParameterStatus.Invalid)
					.Aggregate(string.Empty,
						(current, keyValuePair) =>current + Environment.NewLine + keyValuePair.Value.StatusMessage);
		}
		/// <summary>
		/// Returns a new instance with its own parameter dictionary, built through the private copy
		/// constructor.
		/// </summary>
		public override object Clone()
		{
			return new CodedMainsViewModelData(this);
		}

		/// <summary>
		/// Takes over the flags and then hands the rest to base.Copy. HasFastFadeTime is copied by
		/// Value, so this instance keeps its own Parameter object.
		/// </summary>
		public override void Copy(FeatureViewModel model)
		{
			// The as cast yields null both for a null argument and for another FeatureViewModel
			// subclass, so either case throws below.
			var codedMains = model as CodedMainsViewModelData;
			if (codedMains == null)
			{
				throw new ArgumentException(@"Trying to copy a view model that is of the wrong class, should be an CodedMainsViewModelData.");
			}

			HasOverride = codedMains.HasOverride;
			HasFastFadeTime.Value = codedMains.HasFastFadeTime.Value;

			// This is raised before base.Copy runs. At that point only HasOverride and
			// HasFastFadeTime have been taken over from the source.
			InvokeViewModelChanged(false);

			base.Copy(model);
		}

		/// <summary>
		/// Returns false for null or for another subclass instead of throwing, unlike Copy. The
		/// compareEnable and compareConfiguration flags are passed unchanged to the base parameter
		/// comparison.
		/// </summary>
		public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
		{
			var codedMains = other as CodedMainsViewModelData;
			if (codedMains == null)
			{
				return false;
			}
			var isEqual = HasOverride == codedMains.HasOverride;
			// &= does not short-circuit, so the base comparison runs even when HasOverride already
			// differs. The result is true only when both checks hold.
			isEqual &= base.EqualsWithParams(codedMains, compareEnable, compareConfiguration);
			return isEqual;
		}

		/// <summary>
		/// Sealed because both constructors call it, and no subclass can change what runs during
		/// construction. Each call assigns a new dictionary of 18 entries: Override, four timing
		/// and level entries, and Scene0 to Scene12.
		/// </summary>
		public sealed override void InitializeParameterDictionary()
		{
			// Each key equals the first argument of its own Parameter, and all entries share the
			// same trailing constructor arguments. Only Override is a bool parameter; the other 17
			// are byte parameters.
			Parameters = new Dictionary<string, Parameter>()
			{
				{FeatureSet.CodedMains.Override, new Parameter<bool>(FeatureSet.CodedMains.Override, Strings.CodedMains_Override, true, 1<<25, false)},
				{FeatureSet.CodedMains.FadeTime, new Parameter<byte>(FeatureSet.CodedMains.FadeTime, Strings.FadeTime, true, 1<<25, false)},
				{FeatureSet.CodedMains.FastFadeTime, new Parameter<byte>(FeatureSet.CodedMains.FastFadeTime, Strings.FastFadeTime, true, 1<<25, false)},
				{FeatureSet.CodedMains.FallbackDetectionTime, new Parameter<byte>(FeatureSet.CodedMains.FallbackDetectionTime, Strings.FallbackDetectionTime, true, 1<<25, false)},
				{FeatureSet.CodedMains.PowerOnLevel, new Parameter<byte>(FeatureSet.CodedMains.PowerOnLevel, Strings.PowerOnLevel, true, 1<<25, false)},
				{FeatureSet.CodedMains.Scene0, new Parameter<byte>(FeatureSet.CodedMains.Scene0, Strings.Scene0, true, 1<<25, false)},
				{FeatureSet.CodedMains.Scene1, new Parameter<byte>(FeatureSet.CodedMains.Scene1, Strings.Scene1, true, 1<<25, false)},
				{FeatureSet.CodedMains.Scene2, new Parameter<byte>(FeatureSet.CodedMains.Scene2, Strings.Scene2, true, 1<<25, false)},
				{FeatureSet.CodedMains.Scene3, new Parameter<byte>(FeatureSet.CodedMains.Scene3, Strings.Scene3, true, 1<<25, false)},
				{FeatureSet.CodedMains.Scene4, new Parameter<byte>(FeatureSet.CodedMains.Scene4, Strings.Scene4, true, 1<<25, false)},
				{FeatureSet.CodedMains.Scene5, new Parameter<byte>(FeatureSet.CodedMains.Scene5, Strings.Scene5, true, 1<<25, false)},
				{FeatureSet.CodedMains.Scene6, new Parameter<byte>(FeatureSet.CodedMains.Scene6, Strings.Scene6, true, 1<<25, false)},
				{FeatureSet.CodedMains.Scene7, new Parameter<byte>(FeatureSet.CodedMains.Scene7, Strings.Scene7, true, 1<<25, false)},
				{FeatureSet.CodedMains.Scene8, new Parameter<byte>(FeatureSet.CodedMains.Scene8, Strings.Scene8, true, 1<<25, false)},
				{FeatureSet.CodedMains.Scene9, new Parameter<byte>(FeatureSet.CodedMains.Scene9, Strings.Scene9, true, 1<<25, false)},
				{FeatureSet.CodedMains.Scene10, new Parameter<byte>(FeatureSet.CodedMains.Scene10, Strings.Scene10, true, 1<<25, false)},
				{FeatureSet.CodedMains.Scene11, new Parameter<byte>(FeatureSet.CodedMains.Scene11, Strings.Scene11, true, 1<<25, false)},
				{FeatureSet.CodedMains.Scene12, new Parameter<byte>(FeatureSet.CodedMains.Scene12, Strings.Scene12, true, 1<<25, false)}
			};
		}

		/// <summary>
		/// Only the public constructor calls this method. Within each block, ranges are set before
		/// values. For example, FadeTime gets the range 0 to 15 and then the value 7. FastFadeTime
		/// starts at 27, which is its own maximum.
		/// </summary>
		private void Defaults()
		{
			// _enabled is written directly here rather than through a property, so the feature
			// starts disabled without going through any setter.
			_enabled = false;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.FadeTime]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.FadeTime]).Max = 15;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.FastFadeTime]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.FastFadeTime]).Max = 27;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.FallbackDetectionTime]).Min = 1;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.FallbackDetectionTime]).Max = 3;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.PowerOnLevel]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.PowerOnLevel]).Max = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene0]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene0]).Max = 3;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene1]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene1]).Max = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene2]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene2]).Max = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene3]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene3]).Max = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene4]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene4]).Max = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene5]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene5]).Max = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene6]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene6]).Max = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene7]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene7]).Max = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene8]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene8]).Max = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene9]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene9]).Max = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene10]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene10]).Max = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene11]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene11]).Max = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene12]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene12]).Max = 2;

			((Parameter<byte>)Parameters[FeatureSet.CodedMains.FadeTime]).Value = 7;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.FastFadeTime]).Value = 27;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.FallbackDetectionTime]).Value = 7;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.PowerOnLevel]).Value = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene0]).Value = 2;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene1]).Value = 0;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene2]).Value = 1;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene3]).Value = 10;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene4]).Value = 28;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene5]).Value = 29;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene6]).Value = 30;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene7]).Value = 31;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene8]).Value = 32;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene9]).Value = 33;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene10]).Value = 34;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene11]).Value = 35;
			((Parameter<byte>)Parameters[FeatureSet.CodedMains.Scene12]).Value = 2;


			// The bool pair ends the method: the interface-selection flag is set to false and the
			// Override parameter to true.
			OverrideHandledByInterfaceSelection = false;
			((Parameter<bool>)Parameters[FeatureSet.CodedMains.Override]).Value = true;

		}
	}
}
