/*
 * Models the settings of an occupancy and daylight feature as nine typed parameters held in the
 * base Parameters dictionary, plus three plain properties kept outside it. The constructor
 * attaches OccupancyDaylightValidator for validation and correction, builds the dictionary, then
 * sets each parameter's range and default value. Clone goes through a private copy constructor,
 * and Copy and EqualsViewModelFromDevice handle ProlongTimeInfinite and HoldTimeMultiplyFactor as
 * well as the shared parameters. InitializeParameterDictionary replaces the whole dictionary, so
 * every caller runs it before setting or copying values.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureOccupancyDaylight
{
    public class OccupancyDaylightViewModelData : FeatureViewModel
    {
        /// <summary>
        /// The same key strings are used to build the dictionary in InitializeParameterDictionary
        /// and to read it in the typed properties, so adding or renaming a parameter means changing
        /// both places. Each key is fetched again on every access because the properties are
        /// expression-bodied.
        /// </summary>
        private static class ParameterKeys
        {
            public static string HoldTimeKey => ResourceIdTable.nn(18276);

            public static string ProlongTimeKey => ResourceIdTable.nn(18301);

            public static string GraceFadingKey => ResourceIdTable.nn(18289);

            public static string BackgroundLightLevelKey => ResourceIdTable.nn(18181);

            public static string LedIndicatorKey => ResourceIdTable.nn(18194);

            public static string OccupancyKey => ResourceIdTable.nn(18215);

            public static string DaylightBasedControlKey => ResourceIdTable.nn(18233);

            public static string OccupancyModeKey => ResourceIdTable.nn(18374);

            public static string EcoLevelKey => ResourceIdTable.nn(18388);
        }

        /// <summary>
        /// Carried over by the copy constructor only; Copy does not transfer it.
        /// </summary>
        public bool HasScriptV2Values { get; set; }

        /// <summary>
        /// Kept outside the parameter dictionary, so the copy constructor and Copy assign it by
        /// hand; EqualsViewModelFromDevice does not compare it.
        /// </summary>
        public double HoldTimeMultiplyFactor { get; set; }

        /// <summary>
        /// Not a Parameter, so clone, copy and device comparison each handle it explicitly rather
        /// than through the base class.
        /// </summary>
        public bool ProlongTimeInfinite { get; set; }

        /// <summary>
        /// Each typed accessor casts the stored Parameter, so a key registered with a different
        /// type argument throws InvalidCastException here.
        /// </summary>
        public Parameter<int> HoldTime => (Parameter<int>)base.Parameters[ParameterKeys.HoldTimeKey];

        public Parameter<int> ProlongTime => (Parameter<int>)base.Parameters[ParameterKeys.ProlongTimeKey];

        public Parameter<int> GraceFading => (Parameter<int>)base.Parameters[ParameterKeys.GraceFadingKey];

        public Parameter<int> BackgroundLightLevel => (Parameter<int>)base.Parameters[ParameterKeys.BackgroundLightLevelKey];

        public Parameter<bool> LedIndicator => (Parameter<bool>)base.Parameters[ParameterKeys.LedIndicatorKey];

        public Parameter<bool> Occupancy => (Parameter<bool>)base.Parameters[ParameterKeys.OccupancyKey];

        public Parameter<bool> DaylightBasedControl => (Parameter<bool>)base.Parameters[ParameterKeys.DaylightBasedControlKey];

        public Parameter<byte> OccupancyMode => (Parameter<byte>)base.Parameters[ParameterKeys.OccupancyModeKey];

        public Parameter<byte> EcoLevel => (Parameter<byte>)base.Parameters[ParameterKeys.EcoLevelKey];

        public OccupancyDaylightViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // These delegates are attached here and again in the copy constructor, because the
            // base constructor does not receive them.
            base.ValidateModelDelegate = OccupancyDaylightValidator.ValidateParameters;
            base.CorrectModelDelegate = OccupancyDaylightValidator.Validate;
            // Must run before the lines below, which index base.Parameters by key to set ranges
            // and defaults.
            InitializeParameterDictionary();
            HoldTimeMultiplyFactor = ConstantTable.uk(0);
            Parameter<int> holdTime = (Parameter<int>)base.Parameters[ParameterKeys.HoldTimeKey];
            holdTime.Min = ConstantTable.nq(0);
            holdTime.Max = ConstantTable.nq(10);
            holdTime.Value = ConstantTable.nq(17);
            ((Parameter<int>)base.Parameters[ParameterKeys.ProlongTimeKey]).Min = ConstantTable.nq(2);
            ((Parameter<int>)base.Parameters[ParameterKeys.ProlongTimeKey]).Max = ConstantTable.nq(3);
            ((Parameter<int>)base.Parameters[ParameterKeys.ProlongTimeKey]).Value = ConstantTable.nq(2);
            ((Parameter<int>)base.Parameters[ParameterKeys.GraceFadingKey]).Min = ConstantTable.nq(2);
            ((Parameter<int>)base.Parameters[ParameterKeys.GraceFadingKey]).Max = ConstantTable.nq(11);
            ((Parameter<int>)base.Parameters[ParameterKeys.GraceFadingKey]).Value = ConstantTable.nq(2);
            ((Parameter<int>)base.Parameters[ParameterKeys.BackgroundLightLevelKey]).Min = ConstantTable.nq(2);
            ((Parameter<int>)base.Parameters[ParameterKeys.BackgroundLightLevelKey]).Max = ConstantTable.nq(12);
            ((Parameter<int>)base.Parameters[ParameterKeys.BackgroundLightLevelKey]).Value = ConstantTable.nq(18);
            ((Parameter<bool>)base.Parameters[ParameterKeys.LedIndicatorKey]).Value = ConstantTable.nq(0) != 0;
            ((Parameter<bool>)base.Parameters[ParameterKeys.OccupancyKey]).Value = ConstantTable.nq(0) != 0;
            ((Parameter<bool>)base.Parameters[ParameterKeys.DaylightBasedControlKey]).Value = ConstantTable.nq(0) != 0;
            // The byte parameters get their range and default only when featureVersion reaches
            // this threshold; below it they keep whatever state their Parameter<byte> constructor
            // gave them.
            if (featureVersion >= ConstantTable.nq(1))
            {
                ((Parameter<byte>)base.Parameters[ParameterKeys.OccupancyModeKey]).Min = (byte)ConstantTable.nq(2);
                ((Parameter<byte>)base.Parameters[ParameterKeys.OccupancyModeKey]).Max = (byte)ConstantTable.nq(1);
                ((Parameter<byte>)base.Parameters[ParameterKeys.OccupancyModeKey]).Value = (byte)ConstantTable.nq(2);
                ((Parameter<byte>)base.Parameters[ParameterKeys.EcoLevelKey]).Min = (byte)ConstantTable.nq(8);
                ((Parameter<byte>)base.Parameters[ParameterKeys.EcoLevelKey]).Max = (byte)ConstantTable.nq(12);
                ((Parameter<byte>)base.Parameters[ParameterKeys.EcoLevelKey]).Value = (byte)ConstantTable.nq(12);
            }
            ProlongTimeInfinite = ConstantTable.nq(2) != 0;
        }

        /// <summary>
        /// Rebuilds the dictionary so the clone gets its own Parameter instances, then runs
        /// base.Copy(model); calling InitializeParameterDictionary after base.Copy would replace
        /// the dictionary and drop whatever base.Copy put into it.
        /// </summary>
        private OccupancyDaylightViewModelData(OccupancyDaylightViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            base.ValidateModelDelegate = OccupancyDaylightValidator.ValidateParameters;
            base.CorrectModelDelegate = OccupancyDaylightValidator.Validate;
            HoldTimeMultiplyFactor = model.HoldTimeMultiplyFactor;
            ProlongTimeInfinite = model.ProlongTimeInfinite;
            HasScriptV2Values = model.HasScriptV2Values;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public override object Clone()
        {
            // Uses the private copy constructor so the clone carries the validator delegates and
            // the plain properties, not just the parameters.
            return new OccupancyDaylightViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // The pattern test is false for null as well as for other feature types, so both cases
            // throw ArgumentException.
            if (!(other is OccupancyDaylightViewModelData occupancyDaylightViewModelData))
            {
                throw new ArgumentException(ResourceIdTable.nn(18166));
            }
            // A mismatch in ProlongTimeInfinite decides the result on its own, without comparing
            // any parameters.
            if (ProlongTimeInfinite != occupancyDaylightViewModelData.ProlongTimeInfinite)
            {
                return ConstantTable.nq(2) != 0;
            }
            // Parameter comparison is left to the base class, controlled by the compareEnable and
            // compareConfiguration flags.
            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            OccupancyDaylightViewModelData occupancyDaylightViewModelData = model as OccupancyDaylightViewModelData;
            // The as cast yields null both for a null argument and for another FeatureViewModel
            // subtype, so either throws here.
            if (occupancyDaylightViewModelData == null)
            {
                throw new ArgumentException(ResourceIdTable.nn(18109));
            }
            HoldTimeMultiplyFactor = occupancyDaylightViewModelData.HoldTimeMultiplyFactor;
            ProlongTimeInfinite = occupancyDaylightViewModelData.ProlongTimeInfinite;
            // The local properties are set first and base.Copy runs second, so the change
            // notification below fires only after both are in place.
            base.Copy(model);
            // Raised once, after all state has been copied, so any handler reads the complete new
            // values.
            base.InvokeViewModelChanged(ConstantTable.nq(2) != 0);
        }

        /// <summary>
        /// Sealed so that no subclass can override it; the constructors call it, and sealing keeps
        /// those calls on this body.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Every entry is built with the same trailing constructor arguments. Only the key,
            // display name, value type and, for the four int parameters, the unit differ:
            // half-minutes for hold time, seconds for prolong time and grace fading, and
            // percentage for background light level.
            Dictionary<string, Parameter> dictionary = new Dictionary<string, Parameter>
            {
                {
                    ParameterKeys.HoldTimeKey,
                    new Parameter<int>(ParameterKeys.HoldTimeKey, Strings.HoldTimeName, ConstantTable.nq(0) != 0, (ulong)ConstantTable.nq(19), ConstantTable.nq(2) != 0)
                    {
                        Unit = FeatureGenericStrings.ViewModel_HalfMinutes
                    }
                },
                {
                    ParameterKeys.ProlongTimeKey,
                    new Parameter<int>(ParameterKeys.ProlongTimeKey, Strings.ProlongTimeName, ConstantTable.nq(0) != 0, (ulong)ConstantTable.nq(19), ConstantTable.nq(2) != 0)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                {
                    ParameterKeys.GraceFadingKey,
                    new Parameter<int>(ParameterKeys.GraceFadingKey, Strings.GraceFadingName, ConstantTable.nq(0) != 0, (ulong)ConstantTable.nq(19), ConstantTable.nq(2) != 0)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                {
                    ParameterKeys.BackgroundLightLevelKey,
                    new Parameter<int>(ParameterKeys.BackgroundLightLevelKey, Strings.BackgroundLightLevelName, ConstantTable.nq(0) != 0, (ulong)ConstantTable.nq(19), ConstantTable.nq(2) != 0)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Percentage
                    }
                },
                {
                    ParameterKeys.LedIndicatorKey,
                    new Parameter<bool>(ParameterKeys.LedIndicatorKey, Strings.LedIndicatorName, ConstantTable.nq(0) != 0, (ulong)ConstantTable.nq(19), ConstantTable.nq(2) != 0)
                },
                {
                    ParameterKeys.OccupancyKey,
                    new Parameter<bool>(ParameterKeys.OccupancyKey, Strings.OccupancyName, ConstantTable.nq(0) != 0, (ulong)ConstantTable.nq(19), ConstantTable.nq(2) != 0)
                },
                {
                    ParameterKeys.DaylightBasedControlKey,
                    new Parameter<bool>(ParameterKeys.DaylightBasedControlKey, Strings.DaylightBasedControlName, ConstantTable.nq(0) != 0, (ulong)ConstantTable.nq(19), ConstantTable.nq(2) != 0)
                },
                {
                    ParameterKeys.OccupancyModeKey,
                    new Parameter<byte>(ParameterKeys.OccupancyModeKey, Strings.OccupancyModeName, ConstantTable.nq(0) != 0, (ulong)ConstantTable.nq(19), ConstantTable.nq(2) != 0)
                },
                {
                    ParameterKeys.EcoLevelKey,
                    new Parameter<byte>(ParameterKeys.EcoLevelKey, Strings.EcoLevelName, ConstantTable.nq(0) != 0, (ulong)ConstantTable.nq(19), ConstantTable.nq(2) != 0)
                }
            };
            // Assigning a new dictionary discards any Parameter objects and values held before,
            // which is why callers set defaults or copy values only after this method.
            base.Parameters = dictionary;
        }
    }
}
