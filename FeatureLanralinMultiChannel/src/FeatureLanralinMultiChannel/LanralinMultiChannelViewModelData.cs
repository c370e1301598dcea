/*
 * Holds the settings of a multi-channel feature: a count of active channels bounded 1 to 6, a
 * container of per-channel entries and a pair of sum limits. The count and the channels live in
 * the inherited Parameters dictionary, while the sum limits are plain properties. Both
 * constructors first build that dictionary, because the NumberOfActiveChannels and Currents
 * properties read from it, and then wire the same validation and correction delegates. The public
 * constructor then applies defaults, while the private one copies another instance for Clone.
 * Serialize, the two equality checks and Copy read the sum limits directly and reach the channel
 * data through the dictionary.
 */
using System;
using System.Collections.Generic;

using FeatureGenerics.ViewModel;
using static Utility.FeatureSet;
using FeatureGenerics.Validator;

namespace FeatureLanralinMultiChannel
{
    public class LanralinMultiChannelViewModelData : FeatureViewModel
    {
        #region Members
        /// <summary>
        /// Bounds and starting value for the active-channel count. MAX_NUMBER_CHANNELS_SUPPORTED
        /// also sets how many channel entries SetDefaultValues adds, and it is passed into the
        /// count parameter when the dictionary is built.
        /// </summary>
        private const int MIN_NUMBER_CHANNELS_SUPPORTED = 1;
        private const int MAX_NUMBER_CHANNELS_SUPPORTED = 6;
        private const int DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS = 2;
        /// <summary>
        /// Defaults for the sum limits and for each channel entry; both start from the same 150 and
        /// 2000.
        /// </summary>
        private const int DEFAULT_SUM_MIN_VALUE = 150;
        private const int DEFAULT_SUM_MAX_VALUE = 2000;
        private const int DEFAULT_MIN_VALUE = 150;
        private const int DEFAULT_MAX_VALUE = 2000;
        private const bool DEFAULT_FEATURE_ENABLED = true;
        #endregion

        #region Contructor
        public LanralinMultiChannelViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            #region InitializeParameterDictionary
            // Must run before SetDefaultValues, which reaches the parameters through the
            // dictionary-backed properties; without it those lookups fail.
            InitializeParameterDictionary();
            #endregion

            #region Initialize ViewModelValidator
            // Both delegates point at static methods of LanralinChannelValidator, so every
            // instance shares the same rules.
            ValidateModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.ValidateModel(LanralinChannelValidator.ValidateActiveChannels);
            CorrectModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.CorrectModel(LanralinChannelValidator.ApplyChannelLimits);
            #endregion

            SetDefaultValues();
        }

        /// <summary>
        /// copy constructor, not shallow
        /// </summary>
        /// <param name="model"></param>
        private LanralinMultiChannelViewModelData(LanralinMultiChannelViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            #region InitializeParameterDictionary
            // A fresh dictionary gives the clone its own parameter objects, so the Copy calls
            // below fill new instances instead of the source's.
            InitializeParameterDictionary();
            #endregion
            Currents.Copy(model.Currents);
            NumberOfActiveChannels.Copy(model.NumberOfActiveChannels);
            #region Initialize Parameter			
            SumMinValue = model.SumMinValue;
            SumMaxValue = model.SumMaxValue;
            #endregion

            #region Initialize ViewModelValidator
            ValidateModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.ValidateModel(LanralinChannelValidator.ValidateActiveChannels);
            CorrectModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.CorrectModel(LanralinChannelValidator.ApplyChannelLimits);
            #endregion

            // Calls the base Copy directly rather than the override, so building a clone does not
            // raise InvokeViewModelChanged; the sum limits are already set above.
            base.Copy(model);
        }
        #endregion

        #region Set Default Values
        private void SetDefaultValues()
        {
            FeatureEnabled = DEFAULT_FEATURE_ENABLED;
            SumMinValue = DEFAULT_SUM_MIN_VALUE;
            SumMaxValue = DEFAULT_SUM_MAX_VALUE;

            NumberOfActiveChannels.Min = MIN_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveChannels.Max = MAX_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveChannels.Value = DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS;

            // Adds one entry per supported channel, each built from DEFAULT_MIN_VALUE,
            // DEFAULT_MAX_VALUE and DEFAULT_MIN_VALUE again. This gives six entries even though
            // only two count as active by default.
            for (int i = 0; i < MAX_NUMBER_CHANNELS_SUPPORTED; i++)
            {
                Currents.Parameters.Add(new LanralinChannel(DEFAULT_MIN_VALUE, DEFAULT_MAX_VALUE, DEFAULT_MIN_VALUE));
            }
        }
        #endregion

        #region properties

        #region sum
        public int SumMaxValue
        {
            get; set;
        }
        public int SumMinValue
        {
            get; set;
        }
        #endregion

        #region MaxNumberOfChannels
        /// <summary>
        /// Passes straight through to the active-count parameter, so changing it moves the same Max
        /// that SetDefaultValues sets to 6.
        /// </summary>
        public int MaxNumberOfChannels
        {
            get { return NumberOfActiveChannels.Max; }
            set { NumberOfActiveChannels.Max = value; }
        }
        #endregion

        #region MinNumberOfChannels
        public int MinNumberOfChannels
        {
            get { return NumberOfActiveChannels.Min; }
            set { NumberOfActiveChannels.Min = value; }
        }
        #endregion

        #region EnableHide
        /// <summary>
        /// Plain auto-property outside the parameter dictionary, so Serialize does not write it and
        /// ExtendedEquals does not check it.
        /// </summary>
        public bool EnableHide
        {
            get; set;
        }
        #endregion

        #region NumberOfActiveChannels
        public Parameter<int> NumberOfActiveChannels
        {
            get
            {
                // Looks up and casts the dictionary entry on every access, and throws if the
                // dictionary lacks this key or holds a different parameter type under it.
                return (Parameter<int>)Parameters[LanralinMultiChannelParameters.NumberOfActiveChannels];
            }
        }
        #endregion

        #region Currents
        public ContainerParameter<LanralinChannel> Currents
        {
            get { return (ContainerParameter<LanralinChannel>)Parameters[LanralinMultiChannelParameters.LanralinChannels]; }
        }
        #endregion

        #endregion

        #region override methods

        #region Serialization
        public override List<SerializedFeatureItemData> Serialize()
        {
            // Builds one root item named after ReadableName. Its children are the Enabled flag
            // followed by each parameter's own serialized form, in dictionary enumeration order.
            // The returned list always holds exactly one element.
            SerializedFeatureItemData serializedLanralinMutliChannel = new SerializedFeatureItemData(ReadableName, "", "", null);
            List<SerializedFeatureItemData> serializedItem = new List<SerializedFeatureItemData>();
            serializedLanralinMutliChannel.ItemValues.Add(new SerializedFeatureItemData(LanralinMultiChannel.Enabled, FeatureEnabled.ToString(), "", null));

            #region Serialize Parameters
            foreach (var item in Parameters)
                serializedLanralinMutliChannel.ItemValues.Add(item.Value.Serialize());
            #endregion
            serializedItem.Add(serializedLanralinMutliChannel);
            return serializedItem;
        }
        #endregion

        #region Standard Methods
        /// <summary>
        /// clones viewmodel in deep way
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new LanralinMultiChannelViewModelData(this);
        }
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            LanralinMultiChannelViewModelData model = other as LanralinMultiChannelViewModelData;
            if (model == null)
                return false;

            // Uses non-short-circuit & so both checks run; a mismatched type has already returned
            // false above.
            bool equals = (HasEnabled == model.HasEnabled);
            equals = equals & (FeatureVersion == model.FeatureVersion);

            // When both sides are disabled only the fields above decide the result; the
            // remaining values are not compared.
            if (compareEnable && !FeatureEnabled && !model.FeatureEnabled)
                return equals;

            // Sum limits count only when configuration comparison is requested.
            if (compareConfiguration)
            {
                equals &= (SumMaxValue == model.SumMaxValue);
                equals &= (SumMinValue == model.SumMinValue);
            }

            // The parameters themselves are compared by EqualsWithParams, which receives the same
            // two flags.
            return equals && EqualsWithParams(model, compareEnable, compareConfiguration);
        }
        public override void Copy(FeatureViewModel model)
        {
            // Hard cast, so passing another FeatureViewModel type throws InvalidCastException
            // rather than returning.
            LanralinMultiChannelViewModelData m = (LanralinMultiChannelViewModelData)model;
            SumMaxValue = m.SumMaxValue;
            SumMinValue = m.SumMinValue;
            base.Copy(model);
            // Raised only after every value is copied, so listeners see the finished state.
            InvokeViewModelChanged(false);
        }

        public override bool ExtendedEquals(FeatureViewModel other)
        {
            LanralinMultiChannelViewModelData otherModel = other as LanralinMultiChannelViewModelData;

            if (otherModel == null)
                return false;

            // Unlike EqualsViewModelFromDevice, this ignores the enabled flag and version. It
            // compares only the active count's Value, the channel container and both sum limits,
            // and && stops at the first mismatch.
            bool equals = (NumberOfActiveChannels.Value == otherModel.NumberOfActiveChannels.Value);
            equals = equals && (Currents.Equals(otherModel.Currents));

            equals = equals && (SumMinValue == otherModel.SumMinValue);
            equals = equals && (SumMaxValue == otherModel.SumMaxValue);

            return equals;
        }
        #endregion

        public sealed override void InitializeParameterDictionary()
        {
            // Replaces the whole dictionary and discards any earlier parameter objects. The method
            // is sealed, so no subclass can redirect the call the constructors make.
            Parameters = new Dictionary<string, Parameter>()
            {
                { LanralinMultiChannelParameters.NumberOfActiveChannels, new Parameter<int>(LanralinMultiChannelParameters.NumberOfActiveChannels, "", true, MAX_NUMBER_CHANNELS_SUPPORTED, false) },
                { LanralinMultiChannelParameters.LanralinChannels , new ContainerParameter<LanralinChannel>(LanralinMultiChannelParameters.LanralinChannels, "") },
            };
        }

        #endregion
    }
}
