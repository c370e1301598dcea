using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedMainsReceiver
{
    /// <summary>
    /// Holds the control output of the coded mains receiver, its only setting. The feature has no
    /// enable switch; the screen edits only the output.
    /// </summary>
    public class CodedMainsReceiverViewModelData : FeatureViewModel
    {
        public CodedMainsReceiverViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            HasEnabled = false;
        }

        /// <summary>
        /// Copy constructor for Clone.
        /// </summary>
        private CodedMainsReceiverViewModelData(CodedMainsReceiverViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<byte> ControlOutput => (Parameter<byte>)Parameters[FeatureSet.CodedMainsReceiver.ControlOutput];

        public override object Clone()
        {
            return new CodedMainsReceiverViewModelData(this);
        }

        /// <summary>
        /// Models of another type never compare equal; otherwise only the parameters are compared.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is CodedMainsReceiverViewModelData))
                return false;
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// No file gives the range of the output, so it spans the whole byte.
        /// </summary>
        public override sealed void InitializeParameterDictionary()
        {
            var parameterList = new Dictionary<string, Parameter>();

            parameterList.Add(FeatureSet.CodedMainsReceiver.ControlOutput, new Parameter<byte>(FeatureSet.CodedMainsReceiver.ControlOutput, "") { Min = byte.MinValue, Max = byte.MaxValue });

            Parameters = parameterList;
        }
    }
}
