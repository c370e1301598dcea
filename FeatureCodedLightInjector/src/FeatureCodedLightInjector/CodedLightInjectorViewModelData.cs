/*
 * Holds the coded light injector settings as ten typed entries in the inherited Parameters
 * dictionary, plus one plain multiply factor kept outside it. The public constructor builds the
 * dictionary and then fills each entry's default value and, for numeric entries, its Min and Max
 * from Defaults.FeatureCodedLightInjector. The typed properties read back those same entry objects
 * by key, so changes made through them land in the dictionary. Cloning uses a private constructor
 * that builds a fresh dictionary and copies another model into it, while Copy and the device
 * comparison accept only this type.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using Utility;

namespace FeatureCodedLightInjector
{
    /// <summary>
    /// Base class of CodedLightInjectorViewModel; it keeps the parameter data while the derived
    /// class adds event subscription around construction and Copy.
    /// </summary>
    public class CodedLightInjectorViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Plain property kept outside Parameters; within this class it is set from the defaults on
        /// construction and taken from the source model when cloning.
        /// </summary>
        public double ModulationDepthMultiplyFactor { get; set; }

        /// <summary>
        /// Each accessor indexes Parameters by its FeatureSet key and casts to the generic type
        /// used when the entry was created; a missing key throws KeyNotFoundException and a
        /// different type throws InvalidCastException, so key and type must match
        /// InitializeParameterDictionary.
        /// </summary>
        public FeatureGenerics.ViewModel.Parameter<bool> UseCrc
        {
            get { return (FeatureGenerics.ViewModel.Parameter<bool>)Parameters[FeatureSet.CodedLightInjector.UseCrc]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> CrcPreloadValue
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.CrcPreloadValue]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> Imi
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Imi]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> Ipi
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Ipi]; }
        }

        public FeatureGenerics.ViewModel.Parameter<bool> UseRandomData
        {
            get { return (FeatureGenerics.ViewModel.Parameter<bool>)Parameters[FeatureSet.CodedLightInjector.UseRandomData]; }
        }

        public FeatureGenerics.ViewModel.Parameter<ushort> SymbolRate
        {
            get { return (FeatureGenerics.ViewModel.Parameter<ushort>)Parameters[FeatureSet.CodedLightInjector.SymbolRate]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> ModulationDepth
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.ModulationDepth]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> AbsRel
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.AbsRel]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> DataLength
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.DataLength]; }
        }

        public FeatureGenerics.ViewModel.Parameter<string> CodedLightData
        {
            get { return (FeatureGenerics.ViewModel.Parameter<string>)Parameters[FeatureSet.CodedLightInjector.CodedLightData]; }
        }

        /// <summary>
        /// Public constructor for a new model holding default settings; the version defaults to 2
        /// and the id extension to none.
        /// </summary>
        public CodedLightInjectorViewModelData(string featureId, string readableName, int featureVersion = 2, int? featureIdExtension = default(int?))
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Order matters: the dictionary must exist before ResetParameterValues indexes it, or
            // every lookup there would throw.
            InitializeParameterDictionary();
            ResetParameterValues();
        }

        /// <summary>
        /// Intended for Cloning
        /// </summary>
        CodedLightInjectorViewModelData(CodedLightInjectorViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The clone builds its own dictionary and Parameter objects first, so base.Copy has
            // entries to work on and nothing is shared with the source.
            InitializeParameterDictionary();
            // This calls FeatureViewModel.Copy directly, not the override below, so the type check
            // and the ViewModelChanged notification of that override are skipped during cloning.
            base.Copy(model);
            // Set explicitly because this value is a plain property rather than an entry of
            // Parameters.
            ModulationDepthMultiplyFactor = model.ModulationDepthMultiplyFactor;
        }

        /// <summary>
        /// Returns a separate CodedLightInjectorViewModelData made by the private constructor, so
        /// the result never shares the Parameters dictionary with this instance.
        /// </summary>
        public override object Clone()
        {
            return new CodedLightInjectorViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Null or any other view model type compares unequal; otherwise the work is left to
            // EqualsWithParams with both flags passed through unchanged.
            CodedLightInjectorViewModelData model = other as CodedLightInjectorViewModelData;
            if (model == null)
                return false;

            return EqualsWithParams(model, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            // The as cast yields null for both a null model and one of another type, so either
            // case throws ArgumentException before anything is copied.
            CodedLightInjectorViewModelData oldModel = model as CodedLightInjectorViewModelData;
            if (oldModel == null)
                throw new ArgumentException("Model is not of type CodedLightInjectorViewModelData.");

            base.Copy(model);
            // Listeners are notified only after base.Copy has finished.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Sealed, so types deriving from this one, such as CodedLightInjectorViewModel, cannot
        /// replace the parameter set. Each call swaps in a new dictionary of ten entries, each
        /// created with its key, its label text, the same enabled default and sort order, and false
        /// as the last argument; only SymbolRate and ModulationDepth also get a unit, hertz and
        /// percentage. Values and ranges are filled later by ResetParameterValues or by a copy.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                {
                    FeatureSet.CodedLightInjector.UseCrc,
                    new Parameter<bool>(
                        FeatureSet.CodedLightInjector.UseCrc,
                        Strings.UseCrcLabel,
                        Defaults.FeatureCodedLightInjector.Enabled,
                        Defaults.FeatureCodedLightInjector.SortOrder,
                        false)
                },
                {
                    FeatureSet.CodedLightInjector.CrcPreloadValue,
                    new Parameter<byte>(
                        FeatureSet.CodedLightInjector.CrcPreloadValue,
                        Strings.CrcPreloadValueLabel,
                        Defaults.FeatureCodedLightInjector.Enabled,
                        Defaults.FeatureCodedLightInjector.SortOrder,
                        false)
                },
                {
                    FeatureSet.CodedLightInjector.Imi,
                    new Parameter<byte>(
                        FeatureSet.CodedLightInjector.Imi,
                        Strings.ImiLabel,
                        Defaults.FeatureCodedLightInjector.Enabled,
                        Defaults.FeatureCodedLightInjector.SortOrder,
                        false)
                }, 
                {
                    FeatureSet.CodedLightInjector.Ipi,
                    new Parameter<byte>(
                        FeatureSet.CodedLightInjector.Ipi,
                        Strings.IpiLabel,
                        Defaults.FeatureCodedLightInjector.Enabled,
                        Defaults.FeatureCodedLightInjector.SortOrder,
                        false)
                }, 
                {
                    FeatureSet.CodedLightInjector.UseRandomData,
                    new Parameter<bool>(
                        FeatureSet.CodedLightInjector.UseRandomData,
                        Strings.UseRandomDataLabel,
                        Defaults.FeatureCodedLightInjector.Enabled,
                        Defaults.FeatureCodedLightInjector.SortOrder,
                        false)
                },
                {
                    FeatureSet.CodedLightInjector.SymbolRate,
                    new Parameter<ushort>(
                        FeatureSet.CodedLightInjector.SymbolRate,
                        Strings.SymbolRateLabel,
                        Defaults.FeatureCodedLightInjector.Enabled,
                        Defaults.FeatureCodedLightInjector.SortOrder,
                        false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Hertz
                    }
                },
                {
                    FeatureSet.CodedLightInjector.ModulationDepth,
                    new Parameter<byte>(
                        FeatureSet.CodedLightInjector.ModulationDepth,
                        Strings.ModulationDepthLabel,
                        Defaults.FeatureCodedLightInjector.Enabled,
                        Defaults.FeatureCodedLightInjector.SortOrder,
                        false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Percentage
                    }
                },
                {
                    FeatureSet.CodedLightInjector.AbsRel,
                    new Parameter<byte>(
                        FeatureSet.CodedLightInjector.AbsRel,
                        Strings.AbsRelLabel,
                        Defaults.FeatureCodedLightInjector.Enabled,
                        Defaults.FeatureCodedLightInjector.SortOrder,
                        false)
                },
                {
                    FeatureSet.CodedLightInjector.DataLength,
                    new Parameter<byte>(
                        FeatureSet.CodedLightInjector.DataLength,
                        Strings.DataLengthLabel,
                        Defaults.FeatureCodedLightInjector.Enabled,
                        Defaults.FeatureCodedLightInjector.SortOrder,
                        false)
                },
                {
                    FeatureSet.CodedLightInjector.CodedLightData,
                    new Parameter<string>(
                        FeatureSet.CodedLightInjector.CodedLightData,
                        Strings.CodedLightDataLabel,
                        Defaults.FeatureCodedLightInjector.Enabled,
                        Defaults.FeatureCodedLightInjector.SortOrder,
                        false)
                }
        };
        }

        /// <summary>
        /// Restores the default settings: enabled state, multiply factor, each parameter value and,
        /// for each numeric parameter, its Max and Min, which are assigned before its Value so the
        /// default is set with its range already in place. The two bool parameters and the string
        /// parameter get only a value.
        /// </summary>
        private void ResetParameterValues()
        {
            // Writes the inherited field directly rather than going through a property.
            _enabled = Defaults.FeatureCodedLightInjector.Enabled;

            ModulationDepthMultiplyFactor = Defaults.FeatureCodedLightInjector.ModulationDepthMultiplyFactor;
            ((Parameter<bool>)Parameters[FeatureSet.CodedLightInjector.UseCrc]).Value = Defaults.FeatureCodedLightInjector.UseCrc;
            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.CrcPreloadValue]).Max = Defaults.FeatureCodedLightInjector.CrcPreloadValueMax;
            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.CrcPreloadValue]).Min = Defaults.FeatureCodedLightInjector.CrcPreloadValueMin;
            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.CrcPreloadValue]).Value = Defaults.FeatureCodedLightInjector.CrcPreloadValue;
            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Imi]).Max = Defaults.FeatureCodedLightInjector.ImiMax;
            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Imi]).Min = Defaults.FeatureCodedLightInjector.ImiMin;
            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Imi]).Value = Defaults.FeatureCodedLightInjector.Imi;
            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Ipi]).Max = Defaults.FeatureCodedLightInjector.IpiMax;
            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Ipi]).Min = Defaults.FeatureCodedLightInjector.IpiMin;
            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Ipi]).Value = Defaults.FeatureCodedLightInjector.Ipi;
            ((Parameter<bool>)Parameters[FeatureSet.CodedLightInjector.UseRandomData]).Value = Defaults.FeatureCodedLightInjector.UseRandomData;
            // From here the typed accessors are used; they do the same dictionary lookup and cast
            // as the explicit casts above.
            SymbolRate.Max = Defaults.FeatureCodedLightInjector.SymbolRateMax;
            SymbolRate.Min = Defaults.FeatureCodedLightInjector.SymbolRateMin;
            SymbolRate.Value = Defaults.FeatureCodedLightInjector.SymbolRate;
            ModulationDepth.Max = Defaults.FeatureCodedLightInjector.ModulationDepthMax;
            ModulationDepth.Min = Defaults.FeatureCodedLightInjector.ModulationDepthMin;
            ModulationDepth.Value = Defaults.FeatureCodedLightInjector.ModulationDepth;
            AbsRel.Max = Defaults.FeatureCodedLightInjector.AbsRelMax;
            AbsRel.Min = Defaults.FeatureCodedLightInjector.AbsRelMin;
            AbsRel.Value = Defaults.FeatureCodedLightInjector.AbsRel;
            DataLength.Max = Defaults.FeatureCodedLightInjector.DataLengthMax;
            DataLength.Min = Defaults.FeatureCodedLightInjector.DataLengthMin;
            DataLength.Value = Defaults.FeatureCodedLightInjector.DataLength;
            CodedLightData.Value = Defaults.FeatureCodedLightInjector.CodedLightData;
        }
    }
}
