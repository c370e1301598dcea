/*
 * Holds the settings of a multi-channel CCT feature as a dictionary of named parameters, plus a
 * container of curve entries. The public constructor builds the dictionary first, then sets the
 * defaults and bounds, adds the curve entries, and hooks up the clamp and validate delegates from
 * CctViewModelValidator. Clone goes through a private constructor that rebuilds the dictionary and
 * copies state through the base class. Serialize flattens every parameter into one item.
 * EqualsViewModelFromDevice compares the flags, the scalar parameters and only the active curves.
 */
using System;
using System.Collections.Generic;

using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;

namespace FeatureCctMultiChannel
{
    public class CctMultiChannelViewModelData : FeatureViewModel
    {
        // MIN - MAX - DEFAULT VALUES START 
        private const int MIN_NUMBER_CHANNELS_SUPPORTED = 1;
        /// <summary>
        /// The constructor always creates this many curve entries, whatever NumberOfActiveCurves
        /// holds, so any active count up to this value indexes an existing entry.
        /// </summary>
        private const int MAX_NUMBER_CHANNELS_SUPPORTED = 10;
        private const int DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS = 1;

        /// <summary>
        /// Default CCT of each new curve entry; it lies inside the 0 to 65535 range set just below.
        /// </summary>
        private const int VALUE_CCT_CURVE = 2700;
        /// <summary>
        /// These are stored as int but bounded to the UInt16 range, 0 to 65535.
        /// </summary>
        private const int MAX_VALUE_CCT_CURVE = UInt16.MaxValue;
        private const int MIN_VALUE_CCT_CURVE = UInt16.MinValue;
        /// <summary>
        /// A new curve starts at 100 percent warm and 0 percent cold, so the two defaults add up to
        /// 100.
        /// </summary>
        private const byte DEFAULT_WARM_PERCENTAGE_VALUE = 100;
        private const byte MIN_WARM_PERCENTAGE_VALUE = 0;
        private const byte MAX_WARM_PERCENTAGE_VALUE = 100;
        private const byte DEFAULT_COLD_PERCENTAGE_VALUE = 0;
        private const byte MIN_COLD_PERCENTAGE_VALUE = 0;       
        private const byte MAX_COLD_PERCENTAGE_VALUE = 100;


        private const int MINCCTVALUE_MIN = 0;
        private const int MINCCTVALUE_MAX = UInt16.MaxValue;
        /// <summary>
        /// The default lower CCT limit is 0 and the default upper limit is 65535, so the default
        /// range covers the whole UInt16 span.
        /// </summary>
        private const int MINCCTVALUE_VALUE = UInt16.MinValue;

        private const int MAXCCTVALUE_MIN = 0;
        private const int MAXCCTVALUE_MAX = UInt16.MaxValue;
        private const int MAXCCTVALUE_VALUE = UInt16.MaxValue;

        private const int CCTVALUE_MIN = 0;
        private const int CCTVALUE_MAX = UInt16.MaxValue;
        private const int CCTVALUE_VALUE = UInt16.MinValue;

        /// <summary>
        /// Both efficacy values are bytes that may take any value from 0 to 255.
        /// </summary>
        private const byte WARMEFFICACY_MIN = 0;
        private const byte WARMEFFICACY_MAX = byte.MaxValue;
        private const byte WARMEFFICACY_VALUE = 117;

        private const byte COLDEFFICACY_MIN = 0;
        private const byte COLDEFFICACY_MAX = byte.MaxValue;
        private const byte COLDEFFICACY_VALUE = 100;
        // MIN - MAX - DEFAULT VALUES END 

        public CctMultiChannelViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Must come first, because every parameter property below casts an entry out of
            // Parameters, and the setup calls that follow would fail if the dictionary were not
            // built.
            InitializeParameterDictionary();

            HasEnabled = false;
            MinCctValue.DefaultValue(MINCCTVALUE_VALUE);
            MinCctValue.Min = MINCCTVALUE_MIN;
            MinCctValue.Max = MINCCTVALUE_MAX;

            MaxCctValue.DefaultValue(MAXCCTVALUE_VALUE);
            MaxCctValue.Min = MAXCCTVALUE_MIN;
            MaxCctValue.Max = MAXCCTVALUE_MAX;

            CctValue.DefaultValue(CCTVALUE_VALUE);
            CctValue.Min = CCTVALUE_MIN;
            CctValue.Max = CCTVALUE_MAX;

            WarmEfficacy.DefaultValue(WARMEFFICACY_VALUE);
            WarmEfficacy.Min = WARMEFFICACY_MIN;
            WarmEfficacy.Max = WARMEFFICACY_MAX;

            ColdEfficacy.DefaultValue(COLDEFFICACY_VALUE);
            ColdEfficacy.Min = COLDEFFICACY_MIN;
            ColdEfficacy.Max = COLDEFFICACY_MAX;

            // Defaults to one active curve, bounded to 1 to 10 to match the number of curve
            // entries added below.
            NumberOfActiveCurves.DefaultValue(DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS);
            NumberOfActiveCurves.Min = MIN_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveCurves.Max = MAX_NUMBER_CHANNELS_SUPPORTED;

            // Each nested initializer sets Min, Max and Value on parameter objects that the new
            // CctCurves instance already holds, so every entry gets the same bounds and defaults.
            for (int i = 0; i < MAX_NUMBER_CHANNELS_SUPPORTED; i++)
            {
                this.CctCurves.Parameters.Add(new CctCurves()
                {
                    CctCurveValueParameter = { Min = MIN_VALUE_CCT_CURVE, Max = MAX_VALUE_CCT_CURVE, Value = VALUE_CCT_CURVE },
                    WarmPercentageParameter = { Min = MIN_WARM_PERCENTAGE_VALUE, Max = MAX_WARM_PERCENTAGE_VALUE, Value = DEFAULT_WARM_PERCENTAGE_VALUE },
                    ColdPercentageParameter = { Min = MIN_COLD_PERCENTAGE_VALUE, Max = MAX_COLD_PERCENTAGE_VALUE, Value = DEFAULT_COLD_PERCENTAGE_VALUE }
                });
            }

            // Clamping and validation are supplied through these base-class delegates rather than
            // through overrides.
            CorrectModelDelegate = CctViewModelValidator.ClampValues;
            ValidateModelDelegate = CctViewModelValidator.Validate;
        }

        //CreationOfCopy
        private CctMultiChannelViewModelData(CctMultiChannelViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Builds a fresh dictionary so the clone never shares parameter objects with the
            // source.
            InitializeParameterDictionary();

            CorrectModelDelegate = CctViewModelValidator.ClampValues;
            ValidateModelDelegate = CctViewModelValidator.Validate;
            // This calls base.Copy directly, not this class's Copy, so the typed per-parameter
            // copies and the change notification in Copy do not run here.
            base.Copy(model);
        }

        public FeatureGenerics.ViewModel.Parameter<int> MinCctValue
        {
            // Each getter indexes by key and casts. A missing key throws KeyNotFoundException, and
            // an entry of another type throws InvalidCastException.
            get { return (Parameter<int>)Parameters[CctMultiChannelParameters.MinCctValue]; }
        }

        public FeatureGenerics.ViewModel.Parameter<int> MaxCctValue
        {
            get { return (Parameter<int>)Parameters[CctMultiChannelParameters.MaxCctValue]; }
        }

        public FeatureGenerics.ViewModel.Parameter<int> CctValue
        {
            get { return (Parameter<int>)Parameters[CctMultiChannelParameters.CctValue]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> WarmEfficacy
        {
            get { return (Parameter<byte>)Parameters[CctMultiChannelParameters.WarmEfficacy]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> ColdEfficacy
        {
            get { return (Parameter<byte>)Parameters[CctMultiChannelParameters.ColdEfficacy]; }
        }

        public FeatureGenerics.ViewModel.Parameter<int> NumberOfActiveCurves
        {
            get { return (Parameter<int>)Parameters[CctMultiChannelParameters.NumberOfActiveCurves]; }
        }

        public ContainerParameter<CctCurves> CctCurves
        {
            get { return (ContainerParameter<CctCurves>)Parameters[CctMultiChannelParameters.CctCurves]; }
        }

        public override List<SerializedFeatureItemData> Serialize()
        {
            var result = new List<SerializedFeatureItemData>();

            // One item, named after ReadableName, collects the serialized form of every parameter
            // in dictionary enumeration order.
            var feature = new SerializedFeatureItemData(ReadableName, "", "", null);

            foreach (var parameter in Parameters)
            {
                feature.ItemValues.Add(parameter.Value.Serialize());
            }

            result.Add(feature);

            return result;
        }
       
        public override object Clone()
        {
            return new CctMultiChannelViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            bool equals = true;

            var otherModel = other as CctMultiChannelViewModelData;

            // A model of any other type is never equal.
            if (otherModel == null)
                return false;

            equals &= this.HasEnabled == otherModel.HasEnabled;                       

            // This compares against other.Parameters, which is the same object as otherModel.
            equals &= this.Parameters.Count == other.Parameters.Count;

            if (compareEnable)
                equals &= this.FeatureEnabled == otherModel.FeatureEnabled;

            if (compareConfiguration)
            {
                // Compares every parameter except the curve container, which is checked entry by
                // entry below.
                equals &= base.ParametersAreEqualExcept(new List<string>(new string[]
                {
                    CctMultiChannelParameters.CctCurves
                }), otherModel);

                // Only the active curves are compared, using this model's count. For example, with
                // NumberOfActiveCurves at 3, only indices 0, 1 and 2 are checked, and differences
                // in entries 3 to 9 are ignored.
                for (int i = 0; i < this.NumberOfActiveCurves.Value; i++)
                {
                    equals &= this.CctCurves.Parameters[i].Equals(otherModel.CctCurves.Parameters[i]);
                }
            }

            return equals;
            
        }

        public override void Copy(FeatureViewModel model)
        {
            // A direct cast, so a model of another type throws InvalidCastException instead of
            // being skipped.
            var tgtViewModel = (CctMultiChannelViewModelData)model;

            HasEnabled = tgtViewModel.HasEnabled;
            MinCctValue.Copy(tgtViewModel.MinCctValue);
            MaxCctValue.Copy(tgtViewModel.MaxCctValue);
            CctValue.Copy(tgtViewModel.CctValue);
            WarmEfficacy.Copy(tgtViewModel.WarmEfficacy);
            ColdEfficacy.Copy(tgtViewModel.ColdEfficacy);
            // The curve container is not copied here. Only base.Copy below handles it, if it does
            // so at all.
            NumberOfActiveCurves.Copy(tgtViewModel.NumberOfActiveCurves);
           
            base.Copy(model);

            // The change event is raised only after both the typed copies and the base copy are
            // done.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Sealed so that the call made by both constructors cannot be redirected by a subclass.
        /// Each call replaces the whole dictionary, dropping any earlier parameter objects and
        /// their values. Only the three CCT parameters carry the Kelvin unit.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            this.Parameters = new Dictionary<string, Parameter>()
            {
                { CctMultiChannelParameters.MinCctValue, new Parameter<int>(CctMultiChannelParameters.MinCctValue, Strings.LocalizedString13)
                {  Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Kelvin} },

                { CctMultiChannelParameters.MaxCctValue, new Parameter<int>(CctMultiChannelParameters.MaxCctValue, Strings.LocalizedString12)
                {  Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Kelvin }},

                { CctMultiChannelParameters.CctValue, new Parameter<int>(CctMultiChannelParameters.CctValue, Strings.LocalizedString2)
                {  Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Kelvin }},

                { CctMultiChannelParameters.WarmEfficacy, new Parameter<byte>(CctMultiChannelParameters.WarmEfficacy, Strings.LocalizedString17) },

                { CctMultiChannelParameters.ColdEfficacy, new Parameter<byte>(CctMultiChannelParameters.ColdEfficacy, Strings.LocalizedString5) },

                 { CctMultiChannelParameters.NumberOfActiveCurves, new Parameter<int>(CctMultiChannelParameters.NumberOfActiveCurves, Strings.LocalizedString14) },

                { CctMultiChannelParameters.CctCurves, new ContainerParameter<CctCurves>(
                    CctMultiChannelParameters.CctCurves, Strings.LocalizedString1) }
            };
        }
    }
}
