/*
 * DutyCyclesParameter is a composite view-model parameter made of a byte duty cycle and a ushort
 * mirek value, each a child Parameter kept in a dictionary. IsValid, Equals, Clip, Validate and
 * Serialize all loop over that dictionary, and Clip and Validate then store one combined status
 * and message for the whole. Both constructors must end by calling RegisterParameters once: it
 * fills the dictionary and subscribes to each child's change event, so any edit to a child
 * revalidates the composite. CompareTo orders instances by duty cycle first and mirek second.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FeatureGenerics.ViewModel;
using Utility;

namespace
FeatureTunableWhite
{
	public class DutyCyclesParameter : Parameter, IComparable
	{
		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so RegisterParameters must run exactly once
		/// per instance.
		/// </summary>
		private readonly Dictionary<string, Parameter> parameters = new Dictionary<string, Parameter>();

		public DutyCyclesParameter(byte dutyCycle, ushort mirek, int flexTuneProperties) : base(Strings.DutyCyclesParameterName, string.Empty)
		{
			this.Initialize(dutyCycle, mirek, flexTuneProperties);
		}

		/// <summary>
		/// The property initializers run first; their instances are then replaced by clones of the
		/// source's children, so the event handlers are attached to the clones.
		/// </summary>
		public DutyCyclesParameter(DutyCyclesParameter parameter) : base(parameter.Name, string.Empty)
		{
			this.DutyCycle = (Parameter<byte>)parameter.DutyCycle.Clone();
			this.Mirek = (Parameter<ushort>)parameter.Mirek.Clone();
			this.RegisterParameters();
		}

		public Parameter<byte> DutyCycle { get; } = new Parameter<byte>(Utility.FeatureSet.TunableWhite.DutyCycle, Strings.DutyCycleLabel, true, (ulong)CodeTable.qu(5), false)
		{
			Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Percentage
		};

		public Parameter<ushort> Mirek { get; } = new Parameter<ushort>(Utility.FeatureSet.TunableWhite.Mirek, Strings.MirekLabel, true, (ulong)CodeTable.qu(5), false);

		public override bool IsValid
		{
			get
			{
				// This is true only when every registered child is valid; an empty dictionary also
				// gives true.
				return this.Parameters.Values.Aggregate(true, (bool current, Parameter parameter) => current && parameter.IsValid);
			}
		}

		internal static byte DefaultDutyCycle
		{
			get
			{
				return 0;
			}
		}

		internal static ushort DefaultMirek
		{
			get
			{
				// This is the same value Initialize sets as the mirek minimum.
				return (ushort)CodeTable.qu(6);
			}
		}

		internal Dictionary<string, Parameter> Parameters
		{
			get
			{
				return this.parameters;
			}
		}

		public override string ToString()
		{
			string result = string.Empty;
			result = result + string.Format(this.DutyCycle.Name + MessageTable.qr(9786) + this.DutyCycle.Value.ToString(CultureInfo.InvariantCulture) + Environment.NewLine, Array.Empty<object>());
			result = result + string.Format(this.Mirek.Name + MessageTable.qr(9786) + this.Mirek.Value.ToString(CultureInfo.InvariantCulture) + Environment.NewLine, Array.Empty<object>());
			return result;
		}

		/// <summary>
		/// Throws InvalidCastException if other is not a DutyCyclesParameter; mirek is copied
		/// before duty cycle.
		/// </summary>
		public override void Copy(Parameter other)
		{
			DutyCyclesParameter parameter = (DutyCyclesParameter)other;
			this.Mirek.Copy(parameter.Mirek);
			this.DutyCycle.Copy(parameter.DutyCycle);
		}

		public override object Clone()
		{
			return new DutyCyclesParameter(this);
		}

		/// <summary>
		/// Duty cycle decides first, then mirek. Example: this (50, 300) against other (50, 250)
		/// has equal duty cycles, and the other's mirek is lower, so the result is 1. This (40,
		/// any) against other (50, any) returns -1 at once.
		/// </summary>
		public int CompareTo(object obj)
		{
			DutyCyclesParameter dutyCyclesParameter = (DutyCyclesParameter)obj;
			byte otherDutyCycle = dutyCyclesParameter.DutyCycle.Value;
			byte thisDutyCycle = this.DutyCycle.Value;
			if (otherDutyCycle <= thisDutyCycle)
			{
				if (dutyCyclesParameter.DutyCycle.Value < this.DutyCycle.Value)
				{
					return 1;
				}
				if (dutyCyclesParameter.Mirek.Value > this.Mirek.Value)
				{
					return -1;
				}
				if (dutyCyclesParameter.Mirek.Value < this.Mirek.Value)
				{
					return 1;
				}
				return 0;
			}
			else
			{
				return -1;
			}
		}

		public override bool Equals(Parameter other)
		{
			DutyCyclesParameter dutyCyclesParameter = other as DutyCyclesParameter;
			if (dutyCyclesParameter == null)
			{
				return false;
			}
			bool allEqual = true;
			foreach (KeyValuePair<string, Parameter> keyValuePair in this.Parameters)
			{
				// The indexer throws KeyNotFoundException if the other instance lacks a key; &=
				// keeps comparing after the first mismatch.
				allEqual &= keyValuePair.Value.Equals(dutyCyclesParameter.Parameters[keyValuePair.Key]);
			}
			return allEqual;
		}

		public override void Clip()
		{
			foreach (Parameter parameter in this.Parameters.Values)
			{
				parameter.Clip();
			}
			// The children are clipped first, so the combined status reflects their clipped
			// values.
			this._status = ViewModelUtility.GetCombinedStatus(this.Parameters.Values.ToList<Parameter>(), ref this._message);
		}

		public override void Validate()
		{
			foreach (Parameter parameter in this.Parameters.Values)
			{
				parameter.Validate();
			}
			// Unlike Clip, this uses GetCombinedUniqueStatus to build the status.
			this._status = ViewModelUtility.GetCombinedUniqueStatus(this.Parameters.Values.ToList<Parameter>(), ref this._message);
		}

		public override SerializedFeatureItemData Serialize()
		{
			SerializedFeatureItemData serializedFeatureItemData = new SerializedFeatureItemData(base.ReadableName, string.Empty, string.Empty, null);
			foreach (Parameter parameter in this.Parameters.Values)
			{
				serializedFeatureItemData.ItemValues.Add(parameter.Serialize());
			}
			return serializedFeatureItemData;
		}

		private void Initialize(byte dutyCycle, ushort mirek, int flexTuneProperties)
		{
			this.DutyCycle.Min = 0;
			// The minimum and maximum are set before each Value is assigned, so each value is
			// stored against its final range.
			this.DutyCycle.Max = (byte)CodeTable.qu(7);
			this.DutyCycle.Value = dutyCycle;
			this.Mirek.Min = (ushort)CodeTable.qu(6);
			// A flexTuneProperties of exactly 1 selects the qu(8) maximum; every other value
			// selects qu(9).
			if (flexTuneProperties != 1)
			{
				this.Mirek.Max = (ushort)CodeTable.qu(9);
			}
			else
			{
				this.Mirek.Max = (ushort)CodeTable.qu(8);
			}
			this.Mirek.Value = mirek;
			this.RegisterParameters();
		}

		private void RegisterParameters()
		{
			// These keys are the same ids given to the child parameters' constructors.
			this.Parameters.Add(Utility.FeatureSet.TunableWhite.DutyCycle, this.DutyCycle);
			this.Parameters.Add(Utility.FeatureSet.TunableWhite.Mirek, this.Mirek);
			foreach (Parameter parameter in this.Parameters.Values)
			{
				parameter.ParameterChanged += this.OnParameterChanged;
			}
		}

		private void OnParameterChanged(object sender, ParameterChangedEventArgs parameterChangedEventArgs)
		{
			this.Validate();
		}
	}
}
