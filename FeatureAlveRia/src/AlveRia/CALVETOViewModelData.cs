using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator.ViewModelValidator;

namespace AlveRia
{
    /// <summary>
    /// ViewModel of the CALVETO 
    /// </summary>
    public class CALVETOViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Gets constants defining available CALVETO default modes
        /// </summary>
        public enum CALVETODefaultMode
        {
            /// <summary>
            /// Sets CALVETO value to its minimum value
            /// </summary>
            MinimumValue,
            /// <summary>
            /// Provided CALVETO value will be saved regardless of its range
            /// </summary>
            FixedValue,
            /// <summary>
            /// Default CALVETO value is used
            /// </summary>
            DefaultValue
        }

        /// <summary>
        /// Constants used to initiate different operational states of the CALVETO feature.
        /// </summary>
        public enum CALVETOEnablingMode
        {
            /// <summary>
            /// Setting the CALVETO value is allowed during operation using the MAC <see cref="AlveRia">Feature</see> domain.
            /// </summary>
            Enable,
            /// <summary>
            /// Sets the CALVETO value to an external fixed value, by entering the RSet time after the last physical contact.
            /// </summary>
            ExternalRSet
        }

        /// <summary>
        /// New models start enabled.
        /// </summary>
        private const bool FeatureEnabledByDefault = true;

        /// <summary>
        /// Gets or sets whether calveto is write.
        /// </summary>
        public bool IsCALVETOWrite
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets calveto value.
        /// </summary>
        public int CalvetoValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets calveto value parameter.
        /// </summary>
        public Parameter<int> CALVETOValue
        {
            get { return (Parameter<int>)Parameters[CALVETOParameters.CALVETOValue]; }
        }

        /// <summary>
        /// Gets or sets default mode
        /// </summary>
        public CALVETODefaultMode DefaultMode { get; set; }

        /// <summary>
        /// Gets or sets list of valid calveto values in range.
        /// </summary>
        public List<int> CALVETOValues { get; set; } = new List<int>();

        /// <summary>
        /// Constructor for the CALVETOViewModelData class.
        /// </summary>
        /// <param name="featureId">Id of the feature.</param>
        /// <param name="readableName">Full display name of the feature.</param>
        /// <param name="featureVersion">Version of the feature.</param>
        /// <param name="featureIdExtension">Comparision number, because more features can have same feature id.</param>
        public CALVETOViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The parameter dictionary has to exist before EditRange, which looks up CALVETOValue in
            // it.
            InitializeParameterDictionary();

            ValidateModelDelegate = ViewModelValidator.ValidateViewModel;
            // Correction runs through the CALVETO-specific validator, while plain validation uses the
            // generic one.
            CorrectModelDelegate = ViewModelValidator.ValidateCalvetoViewModel;
            _enabled = FeatureEnabledByDefault;
            // Min, Max and Value start at -1 as an uninitialized marker until device properties
            // supply real limits, and the default value of -1 is what makes the utility fall back
            // to the parameter value.
            EditRange();
        }

        /// <summary>
        /// Copy constructor.
        /// Constructs a new data container and copies values from <paramref name="model"/> to this container.
        /// </summary>
        /// <param name="model">Container to copy.</param>
        private CALVETOViewModelData(CALVETOViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // A fresh dictionary is built first so that base.Copy has CALVETOValue to fill and the
            // clone does not share Parameter objects with the source.
            InitializeParameterDictionary();
            CalvetoValue = model.CalvetoValue;
            IsCALVETOWrite = model.IsCALVETOWrite;
            ValidateModelDelegate = ViewModelValidator.ValidateViewModel;
            CorrectModelDelegate = ViewModelValidator.ValidateCalvetoViewModel;
            // base.Copy runs after CalvetoValue and IsCALVETOWrite are assigned, while DefaultMode and
            // CALVETOValues are set after it.
            base.Copy(model);
            DefaultMode = model.DefaultMode;
            // The list reference is shared rather than duplicated, so changing the items in one
            // instance's CALVETOValues also changes them in the clone.
            CALVETOValues = model.CALVETOValues;
        }

        /// <summary>
        /// Serializes all parameters into a format that is needed by the FeatureLoader application.
        /// </summary>
        /// <returns>List of all parameters as serialized object <see cref="SerializedFeatureItemData"/></returns>
        public override List<SerializedFeatureItemData> Serialize()
        {
            var returnValue = new List<SerializedFeatureItemData>();
            // All parameters are written into one item that carries the readable name, and the
            // other fields stay empty.
            var serializedObject = new SerializedFeatureItemData(this.ReadableName, "", "", null);

            foreach (var parameter in this.Parameters)
            {
                serializedObject.ItemValues.Add(parameter.Value.Serialize());
            }

            returnValue.Add(serializedObject);

            return returnValue;
        }

        /// <summary>
        /// Clones this instance and all its content.
        /// </summary>
        /// <returns>Clone of this instance.</returns>
        public override object Clone()
        {
            return new CALVETOViewModelData(this);
        }

        /// <summary>
        /// Compares the current instance including <see cref="Parameter"/> values and the specified <paramref name="other"/> instance.
        /// This method checks for equality of all parameter values.
        /// </summary>
        /// <param name="other">The other instance to compare with, could be null</param>
        /// <param name="compareEnable">Whether to also compare "Enable".</param>
        /// <param name="compareConfiguration">Whether to also compare configuration parameters of the CALVETO feature</param>
        /// <returns>true, if this instance is unequal to the given <paramref name="other"/>; otherwise false</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // The return value means unequal: true signals a difference, including when other is
            // null or of another type.
            var current = other as CALVETOViewModelData;

            if (current == null)
            {
                return true;
            }

            if (compareEnable)
            {
                if (FeatureEnabled != current.FeatureEnabled)
                {
                    return true;
                }
            }

            if (compareConfiguration)
            {
                // DefaultMode is compared here as well as the value parameter, even though it is
                // not part of Parameters.
                if (!CALVETOValue.Equals(current.CALVETOValue) ||
                    DefaultMode != current.DefaultMode)
                {
                    return true;
                }
            }

            // When no CALVETO-specific difference is found, the result comes from the generic
            // parameter comparison.
            return base.EqualsWithParams(current, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Copies all of the existing members from the given model to this instance.
        /// </summary>
        /// <param name="model"><see cref="FeatureViewModel"/> which will be copied.</param>
        public override void Copy(FeatureViewModel model)
        {
            // This is a hard cast, so a model of another type throws InvalidCastException.
            var calveto = (CALVETOViewModelData)model;
            CalvetoValue = calveto.CalvetoValue;
            IsCALVETOWrite = calveto.IsCALVETOWrite;
            base.Copy(calveto);
            DefaultMode = calveto.DefaultMode;
            // As in the copy constructor, the valid-steps list is shared by reference.
            CALVETOValues = calveto.CALVETOValues;

            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares each item on derived class with same report ID
        /// </summary>
        /// <param name="other">Other control to be compared.</param>
        /// <returns>Bool for comparasion result</returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            // This reports a difference only when the type does not match, and every
            // CALVETOViewModelData counts as equal.
            var model = other as CALVETOViewModelData;

            if (model == null)
                return true;

            return false;
        }

        /// <summary>
        ///     Initialize the parameters and their properties needed for the CALVETO Feature Viewmodel.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            var parameters = new Dictionary<string, Parameter>
            {
                {
                    CALVETOParameters.CALVETOValue, new Parameter<int>(CALVETOParameters.CALVETOValue, Strings.Calveto, true, 5, false) { Unit = FeatureGenericStrings.ViewModel_MilliAmpere } 
                }
            };

            Parameters = parameters;
        }

        /// <summary>
        /// This sets the -1 marker on Min, Max and Value.
        /// </summary>
        private void EditRange()
        {
            (Parameters[CALVETOParameters.CALVETOValue] as Parameter<int>).Min = -1;
            (Parameters[CALVETOParameters.CALVETOValue] as Parameter<int>).Max = -1;
            (Parameters[CALVETOParameters.CALVETOValue] as Parameter<int>).Value = -1;
        }
    }
}
