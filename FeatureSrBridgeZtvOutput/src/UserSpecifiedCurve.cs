using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureSrBridgeZtvOutput
{
    /// <summary>
    /// One point of the user-specified 0-10 V curve: an output voltage, held in steps of
    /// OutputVoltageMultiplyFactor volt, and the dim level it gives. Validity, copying and equality
    /// go through the two children.
    /// </summary>
    public class UserSpecifiedCurve : Parameter
    {
        private const string OUTPUT_VOLTAGE = "OutputVoltage";
        private const string DIM_LEVEL = "DimLevel";

        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        public Parameter<byte> OutputVoltage { get; }

        public Parameter<byte> DimLevel { get; }

        /// <summary>
        /// Volt per step of OutputVoltage.
        /// </summary>
        public double OutputVoltageMultiplyFactor => 0.1;

        public UserSpecifiedCurve(byte outputVoltage, byte dimLevel) : base(nameof(UserSpecifiedCurve), "")
        {
            OutputVoltage = new Parameter<byte>(OUTPUT_VOLTAGE, "") { Min = byte.MinValue, Max = byte.MaxValue, Value = outputVoltage };
            DimLevel = new Parameter<byte>(DIM_LEVEL, "") { Min = byte.MinValue, Max = byte.MaxValue, Value = dimLevel };
            _parameters.Add(OUTPUT_VOLTAGE, OutputVoltage);
            _parameters.Add(DIM_LEVEL, DimLevel);

            SignUpToChildrenParameterChangedEvent();
        }

        /// <summary>
        /// Copy constructor. It clones the children so the copy does not share them.
        /// </summary>
        public UserSpecifiedCurve(UserSpecifiedCurve other) : base(other.Name, other.ReadableName)
        {
            OutputVoltage = (Parameter<byte>)other.OutputVoltage.Clone();
            DimLevel = (Parameter<byte>)other.DimLevel.Clone();
            _parameters.Add(OUTPUT_VOLTAGE, OutputVoltage);
            _parameters.Add(DIM_LEVEL, DimLevel);

            _status = other.Status;
            _message = other.StatusMessage;

            SignUpToChildrenParameterChangedEvent();
        }

        public override bool IsValid => OutputVoltage.IsValid && DimLevel.IsValid;

        public override object Clone()
        {
            return new UserSpecifiedCurve(this);
        }

        public override void Clip()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            var item = new SerializedFeatureItemData(ReadableName, "", "", null);
            item.ItemValues.Add(OutputVoltage.Serialize());
            item.ItemValues.Add(DimLevel.Serialize());
            return item;
        }

        public override void Validate()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Input that is not a UserSpecifiedCurve is ignored without error.
        /// </summary>
        public override void Copy(Parameter other)
        {
            if (other is UserSpecifiedCurve otherCurve)
            {
                OutputVoltage.Copy(otherCurve.OutputVoltage);
                DimLevel.Copy(otherCurve.DimLevel);
            }
        }

        /// <summary>
        /// Only the two values are compared; status and message are not.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            return other is UserSpecifiedCurve otherCurve
                   && OutputVoltage.Equals(otherCurve.OutputVoltage)
                   && DimLevel.Equals(otherCurve.DimLevel);
        }

        private void SignUpToChildrenParameterChangedEvent()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.ParameterChanged += OnChildrenParameterChanged;
            }
        }

        /// <summary>
        /// Any change to a child is reported as a status change of this parameter.
        /// </summary>
        private void OnChildrenParameterChanged(object sender, ParameterChangedEventArgs parameterChangedEventArgs)
        {
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Status);
        }
    }
}
