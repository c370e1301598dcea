using FeatureGenerics.ViewModel;
using System.Collections.Generic;

namespace FeatureLpt
{
    /// <summary>
    /// Holds the LPT parameters: the execution state written to the device, the test id to run
    /// and the test result read back, plus the test ids the device offers.
    /// </summary>
    public class LptViewModelData : FeatureViewModel
    {
        private const string ExecutionStateKey = "ExecutionState";
        private const string TestIdKey = "TestId";
        private const string TestResultKey = "TestResult";

        public LptViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            SetLimits(ExecutionState);
            SetLimits(TestId);
            SetLimits(TestResult);
        }

        /// <summary>
        /// Copy constructor for Clone.
        /// </summary>
        private LptViewModelData(LptViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
            AvailableTestId.AddRange(model.AvailableTestId);
        }

        public Parameter<byte> ExecutionState => (Parameter<byte>)Parameters[ExecutionStateKey];

        public Parameter<byte> TestId => (Parameter<byte>)Parameters[TestIdKey];

        public Parameter<byte> TestResult => (Parameter<byte>)Parameters[TestResultKey];

        /// <summary>
        /// The test ids the device offers; empty until the device names them.
        /// </summary>
        public List<byte> AvailableTestId { get; } = new List<byte>();

        public override object Clone()
        {
            return new LptViewModelData(this);
        }

        /// <summary>
        /// Models of another type never compare equal; otherwise only the parameters are compared.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is LptViewModelData))
                return false;
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override sealed void InitializeParameterDictionary()
        {
            var parameterList = new Dictionary<string, Parameter>();

            parameterList.Add(ExecutionStateKey, new Parameter<byte>(ExecutionStateKey, ""));
            parameterList.Add(TestIdKey, new Parameter<byte>(TestIdKey, ""));
            parameterList.Add(TestResultKey, new Parameter<byte>(TestResultKey, ""));

            Parameters = parameterList;
        }

        /// <summary>
        /// Each value is one byte on the device; the start value is the minimum.
        /// </summary>
        private static void SetLimits(Parameter<byte> parameter)
        {
            // no file gives these limits; each is the full range of its value
            parameter.Min = byte.MinValue;
            parameter.Max = byte.MaxValue;
            parameter.Value = byte.MinValue;
        }
    }
}
