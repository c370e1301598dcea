using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureLcu2070
{
    /// <summary>
    /// The ViewModel of Enable Lcu2070 feature
    /// </summary>
    public class Lcu2070ViewModelData : FeatureViewModel
    {
        public Lcu2070ViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Default values
            InitializeParameterDictionary();
            // Must follow InitializeParameterDictionary, because the group properties look up
            // their parameters in Parameters.
            SetDefaultValues();
            ValidateModelDelegate = Lcu2070ModelValidator.ValidateModel;
            CorrectModelDelegate = Lcu2070ModelValidator.CorrectModel;
        }

        // Copy constructor
        private Lcu2070ViewModelData(Lcu2070ViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // No defaults are set here, because every value comes from the source model through
            // base.Copy.
            ValidateModelDelegate = Lcu2070ModelValidator.ValidateModel;
            CorrectModelDelegate = Lcu2070ModelValidator.CorrectModel;
            // Builds fresh Parameter objects before base.Copy, so the clone does not share the
            // source's parameter instances.
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Red group setting parameter
        /// </summary>
        public Parameter<byte> RedGroupSettings
        {
            // The cast throws InvalidCastException if this entry was stored as anything other than
            // Parameter<byte>.
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2070.RedGroupSettings]; }
        }

        /// <summary>
        /// Purple group setting parameter
        /// </summary>
        public Parameter<byte> PurpleGroupSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2070.PurpleGroupSettings]; }
        }

        /// <summary>
        /// Green group setting parameter
        /// </summary>
        public Parameter<byte> GreenGroupSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2070.GreenGroupSettings]; }
        }

        /// <summary>
        /// Yellow group setting parameter
        /// </summary>
        public Parameter<byte> YellowGroupSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2070.YellowGroupSettings]; }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A copy of itself</returns>
        public override object Clone()
        {
            return new Lcu2070ViewModelData(this);
        }

        /// <summary>
        /// Copies the specified view model data from the device.
        /// </summary>
        /// <param name="model">The view model data from device.</param>
        public override void Copy(FeatureViewModel model)
        {
            Lcu2070ViewModelData lcu2070Model = model as Lcu2070ViewModelData;
            // Null and any other feature type are rejected here, before base.Copy changes
            // anything.
            if (lcu2070Model == null)
            {
                throw new ArgumentException("Invalid view model type");
            }
            base.Copy(model);

            // Listeners are notified only after all values have been copied.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Check if equals another FeatureViewModel, including if all params are available.
        /// </summary>
        /// <param name="other">Another feature</param>
        /// <param name="compareEnable">Comparing enable param or not</param>
        /// <param name="compareConfiguration">Comparing configuration param or not</param>
        /// <returns>True if equals other</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherModel = other as Lcu2070ViewModelData;
            // Unlike Copy, a null or foreign model gives false instead of throwing.
            if (otherModel == null)
            {
                return false;
            }
            return base.EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Initializes the parameter dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Sealed because the constructors call it. Each call replaces the whole dictionary,
            // and its keys must match the names the group properties look up.
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.Lcu2070.RedGroupSettings, new Parameter<byte>(FeatureSet.Lcu2070.RedGroupSettings, Strings.RedGroupLabel, true, 8UL, false) },
                { FeatureSet.Lcu2070.PurpleGroupSettings, new Parameter<byte>(FeatureSet.Lcu2070.PurpleGroupSettings, Strings.PurpleGroupLabel, true, 8UL, false) },
                { FeatureSet.Lcu2070.GreenGroupSettings, new Parameter<byte>(FeatureSet.Lcu2070.GreenGroupSettings, Strings.GreenGroupLabel, true, 8UL, false) },
                { FeatureSet.Lcu2070.YellowGroupSettings, new Parameter<byte>(FeatureSet.Lcu2070.YellowGroupSettings, Strings.YellowGroupLabel, true, 8UL, false) }
            };
        }

        private void SetDefaultValues()
        {
            // Enable should be disabled by default.
            HasEnabled = false;

            // choose first SGs as defaults
            RedGroupSettings.Min = Lcu2070ViewModelDefaults.GroupSettings.Keys.Min();
            // Min and Max span the smallest and largest allowed key, 0 to 255 here, so values
            // between allowed keys are still inside the range.
            RedGroupSettings.Max = Lcu2070ViewModelDefaults.GroupSettings.Keys.Max();
            // The default is the first key as enumerated, 0 for the list as written.
            RedGroupSettings.Value = Lcu2070ViewModelDefaults.GroupSettings.Keys.First();

            PurpleGroupSettings.Min = Lcu2070ViewModelDefaults.GroupSettings.Keys.Min();
            PurpleGroupSettings.Max = Lcu2070ViewModelDefaults.GroupSettings.Keys.Max();
            PurpleGroupSettings.Value = Lcu2070ViewModelDefaults.GroupSettings.Keys.First();

            GreenGroupSettings.Min = Lcu2070ViewModelDefaults.GroupSettings.Keys.Min();
            GreenGroupSettings.Max = Lcu2070ViewModelDefaults.GroupSettings.Keys.Max();
            GreenGroupSettings.Value = Lcu2070ViewModelDefaults.GroupSettings.Keys.First();

            YellowGroupSettings.Min = Lcu2070ViewModelDefaults.GroupSettings.Keys.Min();
            YellowGroupSettings.Max = Lcu2070ViewModelDefaults.GroupSettings.Keys.Max();
            YellowGroupSettings.Value = Lcu2070ViewModelDefaults.GroupSettings.Keys.First();
        }
    }
}
