/*
 * Holds the corridor feature's settings as six integer parameters in the base class's parameter
 * dictionary, plus two flags kept as plain properties. Constructors build the dictionary through
 * InitializeParameterDictionary before touching any parameter, because every typed accessor reads
 * its entry from that dictionary by key. Clone, Copy and EqualsViewModelFromDevice handle the
 * ProlongTimeInfinite flag themselves and leave the parameters to the base class.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureCorridor
{
    public class CorridorViewModelData : FeatureViewModel
    {
        private const int DELAY_TIME_MULTIPLY_FACTOR = 10;
        private const int PROLONG_TIME_MULTIPLY_FACTOR = 10;
        public CorridorViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Must run first: the NormalLevel through FadeDelayTime accessors look up their
            // entries in base.Parameters, so setting Min, Max or Value earlier would fail.
            this.InitializeParameterDictionary();
            // Sets the base class's enabled field directly; HasFadeDelayTime is not set here and
            // stays false.
            this._enabled = true;
            this.NormalLevel.Min = ValueProvider.oa(17);
            this.NormalLevel.Max = ValueProvider.oa(6);
            this.NormalLevel.Value = ValueProvider.oa(6);
            this.BackGroundLevel.Min = ValueProvider.oa(17);
            this.BackGroundLevel.Max = ValueProvider.oa(6);
            this.BackGroundLevel.Value = ValueProvider.oa(18);
            this.FadeTime.Min = 0;
            this.FadeTime.Max = ValueProvider.oa(8);
            this.FadeTime.Value = ValueProvider.oa(19);
            this.ProlongTime.Min = 0;
            this.ProlongTime.Max = ValueProvider.oa(6);
            this.ProlongTime.Value = ValueProvider.oa(20);
            this.ActivationTime.Min = 0;
            this.ActivationTime.Max = ValueProvider.oa(6);
            this.ActivationTime.Value = ValueProvider.oa(21);
            this.FadeDelayTime.Min = 0;
            this.FadeDelayTime.Max = ValueProvider.oa(5);
            this.FadeDelayTime.Value = 0;
            this.ProlongTimeInfinite = false;
        }

        /// <summary>
        /// Used only by Clone. Unlike the public constructor it sets no Min, Max or Value itself,
        /// and leaves them to base.Copy after the dictionary is rebuilt.
        /// </summary>
        private CorridorViewModelData(CorridorViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this.HasFadeDelayTime = model.HasFadeDelayTime;
            this.ProlongTimeInfinite = model.ProlongTimeInfinite;
            this.InitializeParameterDictionary();
            // Calls FeatureViewModel.Copy directly, so cloning skips this class's type check and
            // raises no ViewModelChanged notification.
            base.Copy(model);
        }

        /// <summary>
        /// Returns a fixed 10 for every instance; it is not held in the parameter dictionary, and
        /// Copy, Clone and equality ignore it.
        /// </summary>
        public int DelayTimeMultiplyFactor
        {
            get
            {
                return 10;
            }
        }

        public int ProlongTimeMultiplyFactor
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        /// Plain property outside the parameter dictionary: Clone carries it over, but Copy and
        /// EqualsViewModelFromDevice do not look at it.
        /// </summary>
        public bool HasFadeDelayTime { get; set; }

        /// <summary>
        /// Also outside the dictionary, so Clone, Copy and EqualsViewModelFromDevice each handle it
        /// explicitly.
        /// </summary>
        public bool ProlongTimeInfinite { get; set; }

        /// <summary>
        /// Returns the live Parameter&lt;int&gt; held in the dictionary, so setting Min, Max or
        /// Value through it changes the stored entry; an entry of another Parameter type makes the
        /// cast throw.
        /// </summary>
        public Parameter<int> NormalLevel
        {
            get
            {
                return (Parameter<int>)base.Parameters[CorridorViewModelData.ParameterKeys.NormalLevelKey];
            }
        }

        public Parameter<int> BackGroundLevel
        {
            get
            {
                return (Parameter<int>)base.Parameters[CorridorViewModelData.ParameterKeys.BackGroundLevelKey];
            }
        }

        /// <summary>
        /// Same lookup as NormalLevel; unlike the three time parameters below, this entry gets no
        /// seconds unit in InitializeParameterDictionary.
        /// </summary>
        public Parameter<int> FadeTime
        {
            get
            {
                return (Parameter<int>)base.Parameters[CorridorViewModelData.ParameterKeys.FadeTimeKey];
            }
        }

        public Parameter<int> ProlongTime
        {
            get
            {
                return (Parameter<int>)base.Parameters[CorridorViewModelData.ParameterKeys.ProlongTimeKey];
            }
        }

        public Parameter<int> ActivationTime
        {
            get
            {
                return (Parameter<int>)base.Parameters[CorridorViewModelData.ParameterKeys.ActivationTimeKey];
            }
        }

        public Parameter<int> FadeDelayTime
        {
            get
            {
                return (Parameter<int>)base.Parameters[CorridorViewModelData.ParameterKeys.FadeDelayTimeKey];
            }
        }

        /// <summary>
        /// Returns a CorridorViewModelData even when called on a CorridorViewModel, because the
        /// private copy constructor builds the base type.
        /// </summary>
        public override object Clone()
        {
            return new CorridorViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null or non-corridor other becomes null here and leads to a false result.
            CorridorViewModelData corridorViewModelData = other as CorridorViewModelData;
            bool? otherProlongTimeInfinite;
            if (corridorViewModelData != null)
            {
                otherProlongTimeInfinite = corridorViewModelData.ProlongTimeInfinite;
            }
            else
            {
                otherProlongTimeInfinite = default(bool?);
            }
            // otherProlongTimeInfinite has no value when other is not a corridor model, so HasValue makes this false
            // even when ProlongTimeInfinite is false.
            if (this.ProlongTimeInfinite == otherProlongTimeInfinite.GetValueOrDefault() && otherProlongTimeInfinite.HasValue)
            {
                // Reached only when both flags match, for example both true; the base class then
                // decides on the parameters and the two compare options.
                return base.EqualsWithParams(other, compareEnable, compareConfiguration);
            }
            return false;
        }

        public override void Copy(FeatureViewModel model)
        {
            // Null and every other view model type are rejected with ArgumentException before
            // anything changes.
            CorridorViewModelData corridorViewModelData = model as CorridorViewModelData;
            if (corridorViewModelData == null)
            {
                throw new ArgumentException("Model to copy is not of the correct type");
            }
            this.ProlongTimeInfinite = corridorViewModelData.ProlongTimeInfinite;
            // The flag is set before base.Copy, so it is already in place when the change
            // notification below is raised.
            base.Copy(corridorViewModelData);
            base.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Sealed so CorridorViewModel cannot change the layout. Replaces the whole dictionary with
        /// six new entries, discarding any earlier Min, Max or Value, so callers run it before
        /// setting or copying values.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            base.Parameters = new Dictionary<string, Parameter>
            {
                {
                    CorridorViewModelData.ParameterKeys.NormalLevelKey,
                    new Parameter<int>(CorridorViewModelData.ParameterKeys.NormalLevelKey, Strings.NormalLevelLabel, true, 1uL, false)
                },
                {
                    CorridorViewModelData.ParameterKeys.BackGroundLevelKey,
                    new Parameter<int>(CorridorViewModelData.ParameterKeys.BackGroundLevelKey, Strings.BackGroundLevelLabel, true, 1uL, false)
                },
                {
                    CorridorViewModelData.ParameterKeys.FadeTimeKey,
                    new Parameter<int>(CorridorViewModelData.ParameterKeys.FadeTimeKey, Strings.FadeTimeLabel, true, 1uL, false)
                },
                {
                    CorridorViewModelData.ParameterKeys.ProlongTimeKey,
                    new Parameter<int>(CorridorViewModelData.ParameterKeys.ProlongTimeKey, Strings.ProlongTimeLabel, true, 1uL, false)
                    {
                        Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                {
                    CorridorViewModelData.ParameterKeys.ActivationTimeKey,
                    new Parameter<int>(CorridorViewModelData.ParameterKeys.ActivationTimeKey, Strings.ActivationTimeLabel, true, 1uL, false)
                    {
                        Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                {
                    CorridorViewModelData.ParameterKeys.FadeDelayTimeKey,
                    new Parameter<int>(CorridorViewModelData.ParameterKeys.FadeDelayTimeKey, Strings.FadeDelayTimeLabel, true, 1uL, false)
                    {
                        Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Seconds
                    }
                }
            };
        }

        /// <summary>
        /// Each key is used twice, as the dictionary key and as the Parameter's own key argument,
        /// and the typed accessors read the same property.
        /// </summary>
        private static class ParameterKeys
        {
            public static string NormalLevelKey { get; } = "NormalLevel";

            public static string BackGroundLevelKey { get; } = "BackGroundLevel";

            public static string ProlongTimeKey { get; } = "ProlongTime";

            public static string FadeTimeKey { get; } = "FadeTime";

            public static string ActivationTimeKey { get; } = "ActivationTime";

            public static string FadeDelayTimeKey { get; } = "FadeDelayTime";
        }
    }
}
