using FeatureGenerics.Validator.ViewModelValidator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
using static Utility.FeatureSet;

namespace FeatureDali207DC
{
    /// <summary>
    /// Viewmodel of Dali 207 DC display
    /// </summary>
    public class Dali207DCViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Dali207DCViewModelData"/> class.
        /// </summary>
        /// <param name="featureId">Feature Id</param>
        /// <param name="readableName">Readable name of the feature</param>
        /// <param name="featureVersion">Feature version number</param>
        /// <param name="featureIdExtension">Feature extended Id</param>
        public Dali207DCViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The feature has no enable switch of its own, so only the six parameters below take
            // part in comparing and copying.
            HasEnabled = false;

            // The dictionary must exist before the limits are set, because every property used
            // there looks its parameter up in it.
            InitializeParameterDictionary();
            InitializeParameterLimits();

            // The validator delegates are wired to the class's shared validator so that every
            // instance checks and corrects values in the same way.
            ValidateModelDelegate = Dali207DCModelValidator.ValidateModel;
            CorrectModelDelegate = Dali207DCModelValidator.CorrectModel;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="Dali207DCViewModelData"/> class from being created.
        /// Copy-constructor.
        /// Copies reference of all parameters, descendants should copy the parameters
        /// </summary>
        /// <param name="model">Model that will be copied</param>
        private Dali207DCViewModelData(Dali207DCViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The limits are not set again here; base.Copy is expected to carry over the values
            // (and any limits it copies) from the source model.
            ValidateModelDelegate = Dali207DCModelValidator.ValidateModel;
            CorrectModelDelegate = Dali207DCModelValidator.CorrectModel;

            // A fresh dictionary is built first so the clone gets its own parameter objects
            // instead of sharing them with the source model.
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Gets the fast fade time of channel 1.
        /// </summary>
        public Parameter<byte> FastFadeTime
        {
            // The cast holds because every key here is registered as a Parameter<byte>; a missing
            // key throws KeyNotFoundException.
            get { return (Parameter<byte>)Parameters[Dali207DC.Channel1FastFadeTime]; }
        }

        /// <summary>
        /// Gets the dimming curve of channel 1.
        /// </summary>
        public Parameter<byte> DimmingCurve
        {
            get { return (Parameter<byte>)Parameters[Dali207DC.Channel1DimmingCurve]; }
        }

        /// <summary>
        /// Gets the fast fade time of channel 2.
        /// </summary>
        public Parameter<byte> FastFadeTime2
        {
            get { return (Parameter<byte>)Parameters[Dali207DC.Channel2FastFadeTime]; }
        }

        /// <summary>
        /// Gets the dimming curve of channel 2.
        /// </summary>
        public Parameter<byte> DimmingCurve2
        {
            get { return (Parameter<byte>)Parameters[Dali207DC.Channel2DimmingCurve]; }
        }

        /// <summary>
        /// Gets the channel 1 value.
        /// </summary>
        public Parameter<byte> Channel1
        {
            get { return (Parameter<byte>)Parameters[Dali207DC.Channel1Dali207DC]; }
        }

        /// <summary>
        /// Gets the channel 2 value.
        /// </summary>
        public Parameter<byte> Channel2
        {
            get { return (Parameter<byte>)Parameters[Dali207DC.Channel2Dali207DC]; }
        }

        /// <summary>
        /// Clone the Dali 207DC ViewModel
        /// </summary>
        /// <returns>The copied view model</returns>
        public override object Clone()
        { 
            // Uses the private copy constructor, so the clone keeps the source's feature id, name,
            // version and extension.
            return new Dali207DCViewModelData(this);
        }

        /// <summary>
        /// Copy model to this
        /// </summary>
        /// <param name="model">Model that will be copied</param>
        public override void Copy(FeatureViewModel model)
        {
            Dali207DCViewModelData dali207DCViewModel = model as Dali207DCViewModelData;

            // Only a model of this same type can be copied in, because the parameter keys have to
            // match.
            if (dali207DCViewModel == null)
            {
                throw new ArgumentException("parametr is wrong!");
            }

            base.Copy(model);

            // Listeners are notified once, after all values have been copied.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Is this state of feature equals to model var
        /// It compare only v-Parameters. (value parameter from device)
        /// </summary>
        /// <param name="other">Model with what will be this compared</param>
        /// <param name="compareEnable">Compare Enable</param>
        /// <param name="compareConfiguration">Compare Configuration</param>
        /// <returns>Return true if this is same as model</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            Dali207DCViewModelData model = other as Dali207DCViewModelData;

            if (model == null)
            {
                // A model of a different type is never treated as equal.
                return false;
            }

            return EqualsWithParams(model, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Initialize ParameterName Dictionary
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    Dali207DC.Channel1FastFadeTime,
                    new Parameter<byte>(Dali207DC.Channel1FastFadeTime, Strings.SecondResourceText, true, 3, false)
                },
                {
                    Dali207DC.Channel1DimmingCurve,
                    new Parameter<byte>(Dali207DC.Channel1DimmingCurve, Strings.FirstResourceText, true, 3, false)
                },
                {
                    Dali207DC.Channel2FastFadeTime,
                    new Parameter<byte>(Dali207DC.Channel2FastFadeTime, Strings.SecondResourceText, true, 3, false)
                },
                {
                    Dali207DC.Channel2DimmingCurve,
                    new Parameter<byte>(Dali207DC.Channel2DimmingCurve, Strings.FirstResourceText, true, 3, false)
                },
                {
                    Dali207DC.Channel1Dali207DC,
                    new Parameter<byte>(Dali207DC.Channel1Dali207DC, Strings.Dali207DCChannel, true, 3, false)
                },
                {
                    Dali207DC.Channel2Dali207DC,
                    new Parameter<byte>(Dali207DC.Channel2Dali207DC, Strings.Dali207DCChannel, true, 3, false)
                }
            };
        }

        /// <summary>
        /// Sets the limits and default values of the parameters
        /// </summary>
        private void InitializeParameterLimits()
        {
            // The fast fade time accepts 0 to 27 and starts at 0.
            FastFadeTime.Max = 27;
            FastFadeTime.Min = 0;
            FastFadeTime.Value = 0;

            // The dimming curve takes only 0 or 1.
            DimmingCurve.Max = 1;
            DimmingCurve.Min = 0;
            DimmingCurve.Value = 0;

            FastFadeTime2.Max = 27;
            FastFadeTime2.Min = 0;
            FastFadeTime2.Value = 0;

            DimmingCurve2.Max = 1;
            DimmingCurve2.Min = 0;
            DimmingCurve2.Value = 0;

            // The channel assignment takes 1 or 2 and starts at 1, so both channels begin on the
            // same assignment.
            Channel1.Max = 2;
            Channel1.Min = 1;
            Channel1.Value = 1;

            Channel2.Max = 2;
            Channel2.Min = 1;
            Channel2.Value = 1;
        }
    }
}
