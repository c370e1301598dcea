using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureComBox
{
    /// <summary>
    /// The ten ComBox settings, each an int parameter stored under its FeatureSet.ComBox key.
    /// </summary>
    public class ComBoxViewModelData : FeatureViewModel
    {
        public ComBoxViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            SetDefaultValues();
            ValidateModelDelegate = ComBoxModelValidator.ValidateModel;
            CorrectModelDelegate = ComBoxModelValidator.ValidateViewModel;
        }

        /// <summary>
        /// Copy constructor used by Clone; calls the base Copy so cloning raises no change notice.
        /// </summary>
        private ComBoxViewModelData(ComBoxViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = ComBoxModelValidator.ValidateModel;
            CorrectModelDelegate = ComBoxModelValidator.ValidateViewModel;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<int> DimmingInterface => (Parameter<int>)Parameters[FeatureSet.ComBox.DimmingInterface];

        public Parameter<int> InvalbetoLuminaire => (Parameter<int>)Parameters[FeatureSet.ComBox.InvalbetoLuminaire];

        public Parameter<int> LampLifeTime => (Parameter<int>)Parameters[FeatureSet.ComBox.LampLifeTime];

        public Parameter<int> LampTechnology => (Parameter<int>)Parameters[FeatureSet.ComBox.LampTechnology];

        public Parameter<int> LuxLumGain => (Parameter<int>)Parameters[FeatureSet.ComBox.LuxLumGain];

        public Parameter<int> NumberOfDrivers => (Parameter<int>)Parameters[FeatureSet.ComBox.NumberOfDrivers];

        public Parameter<int> NumberOfLamps => (Parameter<int>)Parameters[FeatureSet.ComBox.NumberOfLamps];

        public Parameter<int> PhotocellOffLevel => (Parameter<int>)Parameters[FeatureSet.ComBox.PhotocellOffLevel];

        public Parameter<int> PhotocellOnLevel => (Parameter<int>)Parameters[FeatureSet.ComBox.PhotocellOnLevel];

        public Parameter<int> Switching => (Parameter<int>)Parameters[FeatureSet.ComBox.Switching];

        public override object Clone()
        {
            return new ComBoxViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return (other is ComBoxViewModelData) && EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Sealed because both constructors call it.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            string[] keys =
            {
                FeatureSet.ComBox.DimmingInterface, FeatureSet.ComBox.InvalbetoLuminaire, FeatureSet.ComBox.LampLifeTime,
                FeatureSet.ComBox.LampTechnology, FeatureSet.ComBox.LuxLumGain, FeatureSet.ComBox.NumberOfDrivers,
                FeatureSet.ComBox.NumberOfLamps, FeatureSet.ComBox.PhotocellOffLevel, FeatureSet.ComBox.PhotocellOnLevel,
                FeatureSet.ComBox.Switching
            };
            Parameters = keys.ToDictionary(key => key, key => (Parameter)new Parameter<int>(key, key));
        }

        /// <summary>
        /// Called only by the public constructor; Switching starts at its first option.
        /// </summary>
        private void SetDefaultValues()
        {
            foreach (Parameter<int> parameter in Parameters.Values)
            {
                parameter.Min = ComBoxViewModelDefaults.ValueMin;
                parameter.Max = ComBoxViewModelDefaults.ValueMax;
                parameter.Value = ComBoxViewModelDefaults.ValueDefault;
            }
            Switching.Value = ComBoxViewModelDefaults.SwitchingOptions.Keys.First();
        }
    }
}
