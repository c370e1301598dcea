/*
 * Holds the editable settings of one Dali102 feature as a dictionary of typed parameters keyed by
 * FeatureSet.Dali102 names, with ranges and defaults set by the public constructor. Typed getters
 * cast dictionary entries back to Parameter<byte> or Parameter<ushort>. Sixteen bool properties
 * read and write single bits of the one ushort GearGroups parameter. Scene status and messages are
 * gathered from every parameter whose name contains "Scene". Validation and normalization go to
 * Dali102ModelValidator through delegates, and Clone builds a copy through a private constructor
 * that rebuilds the dictionary and then copies the source through the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDali102
{
	/// <summary>
	/// Parameters, the two delegates, HasEnabled and the copy and compare helpers used below are
	/// not declared here and come from FeatureViewModel.
	/// </summary>
	public class Dali102ViewModelData : FeatureViewModel
	{
		public Dali102ViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
		{
			HasEnabled = false;

			// The dictionary must exist before AssignParameters runs, because that method indexes
			// into it for every key and would fail otherwise.
			InitializeParameterDictionary();
			AssignParameters();
			// Both constructors wire the same validator methods, so a clone validates and
			// normalizes the same way as the instance it came from.
			ValidateModelDelegate = Dali102ModelValidator.ValidateModel;
			CorrectModelDelegate = Dali102ModelValidator.NormalizeModel;
		}

		/// <summary>
		/// Only Clone calls this constructor. It creates fresh Parameter objects and skips
		/// AssignParameters, taking its state from the source through base.Copy instead.
		/// </summary>
		private Dali102ViewModelData(Dali102ViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
		{
			ValidateModelDelegate = Dali102ModelValidator.ValidateModel;
			InitializeParameterDictionary();
			CorrectModelDelegate = Dali102ModelValidator.NormalizeModel;
			// base.Copy is called directly rather than the override below, so the
			// InvokeViewModelChanged(false) call that the override adds does not happen while the
			// clone is being built. The dictionary has to exist before this line runs.
			base.Copy(model);
		}

		//The getters to the parameters
		public Parameter<byte> PowerOnLevel => (Parameter<byte>)Parameters[FeatureSet.Dali102.PowerOnLevel];

		/// <summary>
		/// Each parameter getter indexes Parameters with its key on every call and casts the entry.
		/// A key missing from InitializeParameterDictionary throws KeyNotFoundException, and an
		/// entry of another Parameter type throws InvalidCastException.
		/// </summary>
		public Parameter<byte> SystemFailureLevel => (Parameter<byte>)Parameters[FeatureSet.Dali102.SystemFailureLevel];

		public Parameter<byte> MinLevel => (Parameter<byte>)Parameters[FeatureSet.Dali102.MinLevel];

		public Parameter<byte> MaxLevel => (Parameter<byte>)Parameters[FeatureSet.Dali102.MaxLevel];

		public Parameter<byte> FadeRate => (Parameter<byte>)Parameters[FeatureSet.Dali102.FadeRate];

		public Parameter<byte> FadeTime => (Parameter<byte>)Parameters[FeatureSet.Dali102.FadeTime];

		public Parameter<byte> ExtendedFadeTimeBase => (Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeBase];

		public Parameter<byte> ExtendedFadeTimeMultiplier => (Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeMultiplier];

		public Parameter<byte> ShortAddress => (Parameter<byte>)Parameters[FeatureSet.Dali102.ShortAddress];

		public Parameter<byte> OperatingMode => (Parameter<byte>)Parameters[FeatureSet.Dali102.OperatingMode];

		//Getting and setting the 16 gear groups
		public bool GearGroup0
		{
			// All sixteen GearGroupN properties share the single GearGroups parameter. The getter
			// tests one bit, and the setter writes back the whole ushort with that one bit
			// changed. GearGroup0 is bit 0x8000 and GearGroup15 is bit 0x0001.
			get => GetGearGroups(0);
			set => SetGearGroups(value, 0);
		}

		public bool GearGroup1
		{
			get => GetGearGroups(1);
			set => SetGearGroups(value, 1);
		}

		public bool GearGroup2
		{
			get => GetGearGroups(2);
			set => SetGearGroups(value, 2);
		}

		public bool GearGroup3
		{
			get => GetGearGroups(3);
			set => SetGearGroups(value, 3);
		}

		public bool GearGroup4
		{
			get => GetGearGroups(4);
			set => SetGearGroups(value, 4);
		}

		public bool GearGroup5
		{
			get => GetGearGroups(5);
			set => SetGearGroups(value, 5);
		}

		public bool GearGroup6
		{
			get => GetGearGroups(6);
			set => SetGearGroups(value, 6);
		}

		public bool GearGroup7
		{
			get => GetGearGroups(7);
			set => SetGearGroups(value, 7);
		}

		public bool GearGroup8
		{
			get => GetGearGroups(8);
			set => SetGearGroups(value, 8);
		}

		public bool GearGroup9
		{
			get => GetGearGroups(9);
			set => SetGearGroups(value, 9);
		}

		public bool GearGroup10
		{
			get => GetGearGroups(10);
			set => SetGearGroups(value, 10);
		}

		public bool GearGroup11
		{
			get => GetGearGroups(11);
			set => SetGearGroups(value, 11);
		}

		public bool GearGroup12
		{
			get => GetGearGroups(12);
			set => SetGearGroups(value, 12);
		}

		public bool GearGroup13
		{
			get => GetGearGroups(13);
			set => SetGearGroups(value, 13);
		}

		public bool GearGroup14
		{
			get => GetGearGroups(14);
			set => SetGearGroups(value, 14);
		}

		public bool GearGroup15
		{
			get => GetGearGroups(15);
			set => SetGearGroups(value, 15);
		}

		/// <summary>
		/// Because all groups live in one parameter, a single status covers all sixteen GearGroupN
		/// properties rather than one status per group.
		/// </summary>
		public ParameterStatus GearGroupsStatus => GearGroups.Status;

		public string GearGroupsStatusMessage => GearGroups.StatusMessage;

		public Parameter<byte> Scene0 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene0];

		public Parameter<byte> Scene1 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene1];

		public Parameter<byte> Scene2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene2];

		public Parameter<byte> Scene3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene3];

		public Parameter<byte> Scene4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene4];

		public Parameter<byte> Scene5 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene5];

		public Parameter<byte> Scene6 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene6];

		public Parameter<byte> Scene7 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene7];

		public Parameter<byte> Scene8 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene8];

		public Parameter<byte> Scene9 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene9];

		public Parameter<byte> Scene10 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene10];

		public Parameter<byte> Scene11 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene11];

		public Parameter<byte> Scene12 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene12];

		public Parameter<byte> Scene13 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene13];

		public Parameter<byte> Scene14 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene14];

		public Parameter<byte> Scene15 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene15];

		/// <summary>
		/// Backing store for the GearGroupN properties: each group is one bit of this 16-bit value,
		/// taken from the highest bit first.
		/// </summary>
		public Parameter<ushort> GearGroups => (Parameter<ushort>)Parameters[FeatureSet.Dali102.GearGroups];


		//one getter for all the parameters named scene (16)
		public ParameterStatus SceneParameterStatus()
		{
			// Scenes are picked by parameter name rather than by key, so any other parameter whose
			// name contains "Scene" would also be counted. The result is Invalid as soon as at
			// least one scene is invalid; otherwise it is Valid.
			return Parameters.Where(keyValuePair => keyValuePair.Value.Name.Contains("Scene")).
				Any(keyValuePair => keyValuePair.Value.Status == ParameterStatus.Invalid) ? ParameterStatus.Invalid : ParameterStatus.Valid;
		}

		public string SceneStatusMessage()
		{
			// Only the messages of scenes whose status is Invalid are joined. Each message is
			// preceded by a newline, so a non-empty result starts with a line break. When no scene
			// is invalid the result is an empty string.
			var list = Parameters.Where(keyValuePair => keyValuePair.Value.Name.Contains("Scene")).
				Where(keyValuePair => keyValuePair.Value.Status == ParameterStatus.Invalid);
			// Example: if two scenes are invalid with messages A and B, the fold goes from "" to
			// NewLine+A and then to NewLine+A+NewLine+B, in the dictionary's enumeration order.
			return list.Aggregate(string.Empty, (current, keyValuePair) => current + Environment.NewLine + keyValuePair.Value.StatusMessage);
		}

		/// <summary>
		/// Returns a separate instance built by the private constructor, not a reference to this
		/// one.
		/// </summary>
		public override object Clone()
		{
			return new Dali102ViewModelData(this);
		}

		/// <summary>
		/// Accepts only another Dali102ViewModelData; the base copy runs first, and the change
		/// notification follows it.
		/// </summary>
		public override void Copy(FeatureViewModel model)
		{
			var other = model as Dali102ViewModelData;
			// The as cast yields null both for a null argument and for a model of another feature
			// type. Both cases throw ArgumentException before anything is copied.
			if (other == null)
				throw new ArgumentException("model must not be null");
			base.Copy(model);
			//tell everyone we updated ourself to the model
			InvokeViewModelChanged(false);
		}


		public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
			bool compareConfiguration)
		{
			// The result is false for null or for any other FeatureViewModel type. Only two
			// Dali102ViewModelData instances reach EqualsWithParams, which receives both compare
			// flags unchanged.
			if (!(other is Dali102ViewModelData otherLocal))
				return false;
			return base.EqualsWithParams(otherLocal, compareEnable, compareConfiguration);
		}

		/// <summary>
		/// Sealed, so the call made from both constructors cannot reach an override in a derived
		/// type before that type's constructor has run. It replaces Parameters with a new
		/// dictionary of fresh parameters and sets no ranges or values itself.
		/// </summary>
		public sealed override void InitializeParameterDictionary()
		{
			// Each getter relies on the entry under its key having exactly the generic type used
			// here. Every entry is byte except GearGroups, which is ushort so it can hold sixteen
			// group bits.
			Parameters = new Dictionary<string, Parameter>
			{
				// Initializing the parameters for the gear

				{
					FeatureSet.Dali102.PowerOnLevel,
					new Parameter<byte>(FeatureSet.Dali102.PowerOnLevel, Strings.LocalizedMessage13)
				},
				{
					FeatureSet.Dali102.SystemFailureLevel,
					new Parameter<byte>(FeatureSet.Dali102.SystemFailureLevel, Strings.LocalizedMessage31)
				},
				{FeatureSet.Dali102.MinLevel, new Parameter<byte>(FeatureSet.Dali102.MinLevel, Strings.LocalizedMessage10)},
				{FeatureSet.Dali102.MaxLevel, new Parameter<byte>(FeatureSet.Dali102.MaxLevel, Strings.LocalizedMessage08)},
				{FeatureSet.Dali102.FadeRate, new Parameter<byte>(FeatureSet.Dali102.FadeRate, Strings.LocalizedMessage03)},
				{FeatureSet.Dali102.FadeTime, new Parameter<byte>(FeatureSet.Dali102.FadeTime, Strings.LocalizedMessage04)},
				{
					FeatureSet.Dali102.ExtendedFadeTimeBase,
					new Parameter<byte>(FeatureSet.Dali102.ExtendedFadeTimeBase, Strings.LocalizedMessage01)
				},
				{
					FeatureSet.Dali102.ExtendedFadeTimeMultiplier,
					new Parameter<byte>(FeatureSet.Dali102.ExtendedFadeTimeMultiplier,
						Strings.LocalizedMessage02)
				},
				{
					FeatureSet.Dali102.ShortAddress,
					new Parameter<byte>(FeatureSet.Dali102.ShortAddress, Strings.LocalizedMessage30)
				},
				{
					FeatureSet.Dali102.OperatingMode,
					new Parameter<byte>(FeatureSet.Dali102.OperatingMode, Strings.LocalizedMessage12)
				},
				{
					FeatureSet.Dali102.GearGroups,
					new Parameter<ushort>(FeatureSet.Dali102.GearGroups, Strings.LocalizedMessage05)
				},
				{FeatureSet.Dali102.Scene0, new Parameter<byte>(FeatureSet.Dali102.Scene0, Strings.LocalizedMessage14)},
				{FeatureSet.Dali102.Scene1, new Parameter<byte>(FeatureSet.Dali102.Scene1, Strings.LocalizedMessage15)},
				{FeatureSet.Dali102.Scene2, new Parameter<byte>(FeatureSet.Dali102.Scene2, Strings.LocalizedMessage22)},
				{FeatureSet.Dali102.Scene3, new Parameter<byte>(FeatureSet.Dali102.Scene3, Strings.LocalizedMessage23)},
				{FeatureSet.Dali102.Scene4, new Parameter<byte>(FeatureSet.Dali102.Scene4, Strings.LocalizedMessage24)},
				{FeatureSet.Dali102.Scene5, new Parameter<byte>(FeatureSet.Dali102.Scene5, Strings.LocalizedMessage25)},
				{FeatureSet.Dali102.Scene6, new Parameter<byte>(FeatureSet.Dali102.Scene6, Strings.LocalizedMessage26)},
				{FeatureSet.Dali102.Scene7, new Parameter<byte>(FeatureSet.Dali102.Scene7, Strings.LocalizedMessage27)},
				{FeatureSet.Dali102.Scene8, new Parameter<byte>(FeatureSet.Dali102.Scene8, Strings.LocalizedMessage28)},
				{FeatureSet.Dali102.Scene9, new Parameter<byte>(FeatureSet.Dali102.Scene9, Strings.LocalizedMessage29)},
				{FeatureSet.Dali102.Scene10, new Parameter<byte>(FeatureSet.Dali102.Scene10, Strings.LocalizedMessage16)},
				{FeatureSet.Dali102.Scene11, new Parameter<byte>(FeatureSet.Dali102.Scene11, Strings.LocalizedMessage17)},
				{FeatureSet.Dali102.Scene12, new Parameter<byte>(FeatureSet.Dali102.Scene12, Strings.LocalizedMessage18)},
				{FeatureSet.Dali102.Scene13, new Parameter<byte>(FeatureSet.Dali102.Scene13, Strings.LocalizedMessage19)},
				{FeatureSet.Dali102.Scene14, new Parameter<byte>(FeatureSet.Dali102.Scene14, Strings.LocalizedMessage20)},
				{FeatureSet.Dali102.Scene15, new Parameter<byte>(FeatureSet.Dali102.Scene15, Strings.LocalizedMessage21)}
			};
		}

		/// <summary>
		/// Sets the defaults and ranges of a newly constructed model. PowerOnLevel and
		/// SystemFailureLevel default to 254 in 0..255, and every scene defaults to 255 in 0..255.
		/// FadeRate defaults to 7 in 1..15. FadeTime and ExtendedFadeTimeBase default to 0 in
		/// 0..15, and ExtendedFadeTimeMultiplier defaults to 0 in 0..4. ShortAddress defaults to
		/// 255. GearGroups defaults to 0, so no group bit is set. MinLevel gets only a Min here and
		/// MaxLevel only a Max.
		/// </summary>
		private void AssignParameters()
		{
			((Parameter<byte>)Parameters[FeatureSet.Dali102.PowerOnLevel]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.PowerOnLevel]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.PowerOnLevel]).Value = 254;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.SystemFailureLevel]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.SystemFailureLevel]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.SystemFailureLevel]).Value = 254;
			// Min level for the device
			((Parameter<byte>)Parameters[FeatureSet.Dali102.MinLevel]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.MinLevel]).Value = 0;
			// Max level for the gear
			((Parameter<byte>)Parameters[FeatureSet.Dali102.MaxLevel]).Max = 254;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.MaxLevel]).Value = 254;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.FadeRate]).Max = 15;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.FadeRate]).Min = 1;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.FadeRate]).Value = 7;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.FadeTime]).Max = 15;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.FadeTime]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.FadeTime]).Value = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeBase]).Max = 15;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeBase]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeBase]).Value = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeMultiplier]).Max = 4;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeMultiplier]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeMultiplier]).Value = 0;
			// The address at which the gear operates at, this is restricted to 255
			((Parameter<byte>)Parameters[FeatureSet.Dali102.ShortAddress]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.ShortAddress]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.ShortAddress]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.OperatingMode]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.OperatingMode]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.OperatingMode]).Value = FeatureSet.Dali102.OperatingModeDisplayDefault;
			((Parameter<ushort>)Parameters[FeatureSet.Dali102.GearGroups]).Max = FeatureSet.Dali102.GearGroupsMax;
			((Parameter<ushort>)Parameters[FeatureSet.Dali102.GearGroups]).Min = 0;
			((Parameter<ushort>)Parameters[FeatureSet.Dali102.GearGroups]).Value = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene0]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene0]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene0]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene1]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene1]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene1]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene2]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene2]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene2]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene3]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene3]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene3]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene4]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene4]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene4]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene5]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene5]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene5]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene6]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene6]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene6]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene7]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene7]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene7]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene8]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene8]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene8]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene9]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene9]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene9]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene10]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene10]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene10]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene11]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene11]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene11]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene12]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene12]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene12]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene13]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene13]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene13]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene14]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene14]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene14]).Value = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene15]).Min = 0;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene15]).Max = 255;
			((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene15]).Value = 255;
		}

		/// <summary>
		/// Example: groupNumber 3 gives 2^12 = 4096 (0x1000). With GearGroups.Value 0x9000, the AND
		/// gives 0x1000, so group 3 reads true, as does group 0 (0x8000). Math.Pow returns a double
		/// that is cast to int, and the properties pass only 0..15.
		/// </summary>
		private bool GetGearGroups(int groupNumber)
		{
			//This uses the binary math to determine if the bit is on or off
			// group 0 is the most significant bit of the mask
			int andWith = (int)Math.Pow(2, 15 - groupNumber);
			// Testing with > 0 is enough because andWith has exactly one bit set, so the AND is
			// either 0 or andWith itself.
			return (GearGroups.Value & andWith) > 0;
		}

		/// <summary>
		/// Example: from Value 0x0000, setting group 3 ORs in 1 &lt;&lt; 12 and gives 0x1000. From
		/// 0x9000, clearing group 0 ANDs with ~0x8000 and also gives 0x1000. The arithmetic runs in
		/// int and is cast back to ushort, which drops the upper bits of the complemented mask.
		/// </summary>
		private void SetGearGroups(bool valueToSet, int groupNumber)
		{
			// sets or clears the bit of the group, group 0 being the most significant bit of the mask
			if (valueToSet)
				GearGroups.Value = (ushort)(GearGroups.Value | (1 << (15 - groupNumber)));
			else
				GearGroups.Value = (ushort)(GearGroups.Value & ~(1 << (15 - groupNumber)));
		}
	}
}
