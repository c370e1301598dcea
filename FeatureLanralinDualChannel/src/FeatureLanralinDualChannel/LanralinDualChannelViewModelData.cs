/*
 * Holds the settings of a two-channel LANRALIN feature as a view model. Some values live in a
 * parameter dictionary: an active-channel count and a container of per-channel currents. The
 * sum-current limits live in plain properties. Both constructors build the dictionary first,
 * because the NumberOfActiveChannels and Currents properties read from it. They then set the
 * validate and correct delegates to LanralinChannelValidator methods. Serialize, Clone, Copy and
 * the two equality methods each combine these local values with base-class behaviour.
 */
using FeatureGenerics.Validator;
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureLanralinDualChannel
{
    public class LanralinDualChannelViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Largest acceptable "sum current value" limit
        /// </summary>
        public int SumMaxValue { set; get; }
        /// <summary>
        /// Smallest acceptable "sum current value" limit
        /// </summary>
        public int SumMinValue { set; get; }

        /// <summary>
        /// Minimum number of channels supported by the dual channel LANRALIN widget
        /// </summary>
        private const int MIN_NUMBER_CHANNELS_SUPPORTED = 1;
        /// <summary>
        /// Maximum number of channels supported by the dual channel LANRALIN widget
        /// </summary>
        private const int MAX_NUMBER_CHANNELS_SUPPORTED = 2;
        /// <summary>
        /// Default number of active channels of the dual channel LANRALIN widget
        /// </summary>
        private const int DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS = 2;
        /// <summary>
        /// Default lower limit for the sum current
        /// </summary>
        private const int DEFAULT_SUM_MIN_VALUE = 150;
        /// <summary>
        /// Default upper limit for the sum current
        /// </summary>
        private const int DEFAULT_SUM_MAX_VALUE = 2000;
        /// <summary>
        /// These defaults are passed to every LanralinChannel the constructor creates, with
        /// DEFAULT_MIN_VALUE given twice.
        /// </summary>
        private const int DEFAULT_MIN_VALUE = 150;
        private const int DEFAULT_MAX_VALUE = 2000;
        private const bool DEFAULT_FEATURE_ENABLED = true;


        public LanralinDualChannelViewModelData(
            string featureId,
            string readableName,
            int featureVersion = 1,
            int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            //Init parameters 
            InitializeParameterDictionary();
            //Initialize delegate functions
            ValidateModelDelegate = LanralinChannelValidator.ValidateActiveChannelCount;
            // The copy constructor assigns the same delegate pair, so a change here must be made
            // there too.
            CorrectModelDelegate = LanralinChannelValidator.ValidateChannelSum;

            //Fix Defaults
            FeatureEnabled = DEFAULT_FEATURE_ENABLED;

            // The default count of 2 lies inside the 1..2 range set on the next two lines.
            NumberOfActiveChannels.Value = DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS;
            NumberOfActiveChannels.Min = MIN_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveChannels.Max = MAX_NUMBER_CHANNELS_SUPPORTED;

            SumMinValue = DEFAULT_SUM_MIN_VALUE;
            SumMaxValue = DEFAULT_SUM_MAX_VALUE;

            // Adds one channel per supported channel, so Currents starts with 2 entries whatever
            // NumberOfActiveChannels holds.
            for (int i = 0; i < MAX_NUMBER_CHANNELS_SUPPORTED; i++)
            {
                Currents.Parameters.Add(new LanralinChannel(DEFAULT_MIN_VALUE, DEFAULT_MAX_VALUE, DEFAULT_MIN_VALUE));
            }
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="model"></param>
        private LanralinDualChannelViewModelData(LanralinDualChannelViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // A fresh dictionary gives this instance its own Parameter objects, and the Copy calls
            // below fill them from the source.
            InitializeParameterDictionary();

            //Copy specific
            SumMaxValue = model.SumMaxValue;
            SumMinValue = model.SumMinValue;

            // Parameters and sum limits are copied before base.Copy, which then receives the
            // source model itself.
            NumberOfActiveChannels.Copy(model.NumberOfActiveChannels);
            Currents.Copy(model.Currents);

            //Initialize delegate functions
            ValidateModelDelegate = LanralinChannelValidator.ValidateActiveChannelCount;
            CorrectModelDelegate = LanralinChannelValidator.ValidateChannelSum;

            //call base copy function
            base.Copy(model);
        }

        /// <summary>
        /// Reads and writes the Max of the active-channel parameter, so setting it changes the
        /// upper bound that the count is held to. Casting to Parameter and back yields the same
        /// object.
        /// </summary>
        public int MaxNumberOfChannels
        {
            get => NumberOfActiveChannels.Max;
            // Writes go through the non-generic Parameter.
            set { ((Parameter<int>)((Parameter)NumberOfActiveChannels)).Max = value; }
        }
        public int MinNumberOfChannels
        {
            get => NumberOfActiveChannels.Min;
            set { ((Parameter<int>)((Parameter)NumberOfActiveChannels)).Min = value; }
        }

        public bool EnableHide { set; get; }

        /// <summary>
        /// Valid only after InitializeParameterDictionary has run: the dictionary indexer throws
        /// when the key is missing, and the cast throws if the entry has another type.
        /// </summary>
        public Parameter<int> NumberOfActiveChannels
        {
            get { return (Parameter<int>)Parameters[LanralinDualChannelParameters.NumberOfActiveChannels]; }
        }

        public ContainerParameter<LanralinChannel> Currents
        {
            get { return (ContainerParameter<LanralinChannel>)Parameters[LanralinDualChannelParameters.LanralinChannels]; }
        }


        /// <summary>
        /// Returns a list with a single item named after ReadableName, whose children are the
        /// enabled flag followed by one serialized entry per dictionary parameter.
        /// </summary>
        public override List<SerializedFeatureItemData> Serialize()
        {
            //New feature Item Data
            SerializedFeatureItemData itemData;
            List<SerializedFeatureItemData> lstSerializedDataCollection = new List<SerializedFeatureItemData>();

            itemData = new SerializedFeatureItemData(ReadableName, "", "");
            {
                itemData.ItemValues.Add(new SerializedFeatureItemData(Utility.FeatureSet.LanralinDualChannel.Enabled, FeatureEnabled.ToString(), ""));
                //Serialize Dictionary
                foreach (KeyValuePair<string, Parameter> entry in Parameters)
                {
                    // Entries follow the dictionary's enumeration order, so the output order
                    // depends on that order.
                    itemData.ItemValues.Add(entry.Value.Serialize());
                }
            }

            lstSerializedDataCollection.Add(itemData);

            return lstSerializedDataCollection;
        }

        public override object Clone()
        {
            return new LanralinDualChannelViewModelData(this);
        }

        /// <summary>
        /// Checks type, HasEnabled and FeatureVersion, then compares sum limits only when
        /// compareConfiguration is set, and finally defers to base.EqualsWithParams.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            LanralinDualChannelViewModelData otherModel = other as LanralinDualChannelViewModelData;

            if (otherModel == null)
                return false;

            bool equal = HasEnabled == otherModel.HasEnabled;

            equal &= FeatureVersion == otherModel.FeatureVersion;

            // Example: with compareEnable true and both features disabled, this returns true even
            // when HasEnabled or FeatureVersion differ, because the accumulated result is not
            // checked first.
            if (compareEnable && !FeatureEnabled && !otherModel.FeatureEnabled)
            {
                return true;
            }

            if (compareConfiguration)
            {
                equal &= SumMaxValue == otherModel.SumMaxValue;
                equal &= SumMinValue == otherModel.SumMinValue;
            }

            // Returning early here skips the base comparison of parameters once a local value
            // already differs.
            if (!equal)
            {
                return false;
            }

            //At last compare with base class
            return base.EqualsWithParams(otherModel, compareEnable, compareConfiguration);

        }

        /// <summary>
        /// The sum limits are copied and InvokeViewModelChanged(false) is raised before base.Copy
        /// runs, so that notification happens before the base data is copied.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // The cast throws InvalidCastException when model is not an
            // LanralinDualChannelViewModelData.
            LanralinDualChannelViewModelData tmpModel = (LanralinDualChannelViewModelData)model;
            // copy data
         
            SumMaxValue = tmpModel.SumMaxValue;
            SumMinValue = tmpModel.SumMinValue;

            InvokeViewModelChanged(false);

            base.Copy(tmpModel);

        }

        /// <summary>
        /// Compares only the active-channel count's Value (not its Min or Max), both sum limits and
        /// the channel container through its Equals. It does not look at FeatureEnabled or
        /// base-class data.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            LanralinDualChannelViewModelData otherModel = other as LanralinDualChannelViewModelData;

            if (otherModel == null)
                return false;

            bool equal = NumberOfActiveChannels.Value == otherModel.NumberOfActiveChannels.Value;

            equal &= SumMinValue == otherModel.SumMinValue;
            equal &= Currents.Equals(otherModel.Currents);
            equal &= SumMaxValue == otherModel.SumMaxValue;

            return equal;
        }

        /// <summary>
        /// Sealed because both constructors call it, and the properties rely on exactly these two
        /// keys. Assigning Parameters replaces any earlier dictionary with new, empty parameters.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                {LanralinDualChannelParameters.NumberOfActiveChannels, new Parameter<int>(LanralinDualChannelParameters.NumberOfActiveChannels, "") },
                {LanralinDualChannelParameters.LanralinChannels, new ContainerParameter<LanralinChannel>(LanralinDualChannelParameters.LanralinChannels, "") },

            };
        }

    }
}
