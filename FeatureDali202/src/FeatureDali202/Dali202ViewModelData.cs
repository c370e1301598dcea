using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using Utility;

namespace FeatureDali202
{
    /// <summary>
    /// Holds the DALI 202 emergency settings: five settings the user can change and two lamp times
    /// that are only read. Each is one byte, as in the tables of Dali202FeatureScript.
    /// </summary>
    public class Dali202ViewModelData : FeatureViewModel
    {
        public Dali202ViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            // The feature has no enable switch; only its settings are read and shown.
            HasEnabled = false;
        }

        /// <summary>
        /// Copy constructor for Clone.
        /// </summary>
        private Dali202ViewModelData(Dali202ViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        #region Properties

        public Parameter<byte> EmergencyLevel => (Parameter<byte>)Parameters[FeatureSet.Dali202.EmergencyLevel];

        public Parameter<byte> ProlongTime => (Parameter<byte>)Parameters[FeatureSet.Dali202.ProlongTime];

        public Parameter<byte> FunctionTestInterval => (Parameter<byte>)Parameters[FeatureSet.Dali202.FunctionTestInterval];

        public Parameter<byte> DurationTestInterval => (Parameter<byte>)Parameters[FeatureSet.Dali202.DurationTestInterval];

        public Parameter<byte> TestExecutionTimeout => (Parameter<byte>)Parameters[FeatureSet.Dali202.TestExecutionTimeout];

        /// <summary>
        /// Read from the device only.
        /// </summary>
        public Parameter<byte> LampEmergencyTime => (Parameter<byte>)Parameters[FeatureSet.Dali202.LampEmergencyTime];

        /// <summary>
        /// Read from the device only.
        /// </summary>
        public Parameter<byte> LampTotalOperationTime => (Parameter<byte>)Parameters[FeatureSet.Dali202.LampTotalOperationTime];

        #endregion

        public override object Clone()
        {
            return new Dali202ViewModelData(this);
        }

        /// <summary>
        /// Models of another type never compare equal; otherwise only the parameters are compared.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is Dali202ViewModelData))
                return false;
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Every value spans the whole byte of its table.
        /// </summary>
        public override sealed void InitializeParameterDictionary()
        {
            var parameterList = new Dictionary<string, Parameter>();

            foreach (var name in new[] { FeatureSet.Dali202.EmergencyLevel, FeatureSet.Dali202.ProlongTime,
                                         FeatureSet.Dali202.FunctionTestInterval, FeatureSet.Dali202.DurationTestInterval,
                                         FeatureSet.Dali202.TestExecutionTimeout, FeatureSet.Dali202.LampEmergencyTime,
                                         FeatureSet.Dali202.LampTotalOperationTime })
            {
                parameterList.Add(name, new Parameter<byte>(name, "") { Min = byte.MinValue, Max = byte.MaxValue });
            }

            Parameters = parameterList;
        }
    }
}
