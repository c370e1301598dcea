using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDriverAddressing
{
    /// <summary>
    /// Parameters of the driver addressing feature: DMX address, personality, group size and group
    /// address, with the limits DriverAddressingScript enforces (DMX 0 to 1023, the rest 0 to 255).
    /// </summary>
    public class DriverAddressingViewModelData : FeatureViewModel
    {
        public DriverAddressingViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
        }

        private DriverAddressingViewModelData(DriverAddressingViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();

            base.Copy(model);
            HasPersonality = model.HasPersonality;
            NrOfDmxPersonalities = model.NrOfDmxPersonalities;
        }

        /// <summary>Whether the driver has a DMX personality; only then is it read, written and saved.</summary>
        public bool HasPersonality { get; set; }

        /// <summary>Number of DMX personalities the driver reports.</summary>
        public byte NrOfDmxPersonalities { get; set; }

        public Parameter<int> DmxAddress => (Parameter<int>)Parameters[FeatureSet.DriverAddressing.DmxAddress];

        public Parameter<byte> Personality => (Parameter<byte>)Parameters[FeatureSet.DriverAddressing.Personality];

        public Parameter<int> GroupSize => (Parameter<int>)Parameters[FeatureSet.DriverAddressing.GroupSize];

        public Parameter<int> GroupAddress => (Parameter<int>)Parameters[FeatureSet.DriverAddressing.GroupAddress];

        public override object Clone()
        {
            return new DriverAddressingViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is DriverAddressingViewModelData))
            {
                throw new ArgumentException("The view model to compare is no driver addressing view model.");
            }

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.DriverAddressing.DmxAddress, new Parameter<int>(FeatureSet.DriverAddressing.DmxAddress, FeatureSet.DriverAddressing.DmxAddress) { Max = 1024 - 1 } },
                { FeatureSet.DriverAddressing.Personality, new Parameter<byte>(FeatureSet.DriverAddressing.Personality, FeatureSet.DriverAddressing.Personality) { Max = byte.MaxValue } },
                { FeatureSet.DriverAddressing.GroupSize, new Parameter<int>(FeatureSet.DriverAddressing.GroupSize, FeatureSet.DriverAddressing.GroupSize) { Max = byte.MaxValue } },
                { FeatureSet.DriverAddressing.GroupAddress, new Parameter<int>(FeatureSet.DriverAddressing.GroupAddress, FeatureSet.DriverAddressing.GroupAddress) { Max = byte.MaxValue } }
            };
        }
    }
}
