/*
 * Holds the three DiiA luminaire maintenance parameters in a dictionary keyed by FeatureSet names,
 * with typed accessors over it. The parameters are the rated median useful life of the luminaire,
 * the internal control gear reference temperature and the rated median useful light source starts.
 * The protected constructor builds the dictionary and then sets ranges and defaults. Clone goes
 * through a private constructor that builds a fresh dictionary and takes its state from the source
 * through base.Copy. Copy and EqualsViewModelFromDevice accept only this type: Copy throws on
 * anything else, and the comparison returns false.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;
using FeatureSet = Utility.FeatureSet;

namespace FeatureDiagnostics.DiiA
{
    public class DiiADiagnosticsLuminaireMaintenanceViewModelData : FeatureViewModel
    {
        private const int RATED_MEDIAN_USEFUL_LIFE_OF_LUMINAIRE_MULTIPLY_FACTOR = 1000;
        private const int RATED_MEDIAN_USEFUL_LIGHT_SOURCE_STARTS_MULTIPLY_FACTOR = 100;

        protected DiiADiagnosticsLuminaireMaintenanceViewModelData(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            // The dictionary must exist before InitializeDefaults runs, because that method
            // indexes into Parameters and casts each entry to its typed Parameter.
            InitializeParameterDictionary();
            InitializeDefaults();
        }

        private DiiADiagnosticsLuminaireMaintenanceViewModelData(DiiADiagnosticsLuminaireMaintenanceViewModelData model) : base(
            model.FeatureId, model.ReadableName,
            model.FeatureVersion, model.FeatureIdExtension)
        {
            // InitializeDefaults is not called here. The clone gets its own new Parameter objects
            // and then takes its state from model through base.Copy.
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// These scale factors are only exposed here. Nothing in this class multiplies the stored
        /// values by them.
        /// </summary>
        public int RatedMedianUsefulLifeOfLuminaireMultiplyFactor => 1000;
        public int RatedMedianUsefulLightSourceStartsMultiplyFactor => 100;

        /// <summary>
        /// Each accessor looks up its FeatureSet key and casts the entry. The cast throws
        /// InvalidCastException if the entry under that key is not of the expected Parameter type.
        /// </summary>
        public Parameter<byte> RatedMedianUsefulLifeOfLuminaire
        {
            get
            {
                return (Parameter<byte>) Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire];
            }
        }

        public Parameter<short> InternalControlGearReferenceTemperature
        {
            get
            {
                return (Parameter<short>) Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature];
            }
        }

        public Parameter<ushort> RatedMedianUsefulLightSourceStarts
        {
            get
            {
                return (Parameter<ushort>) Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts];
            }
        }

        #region Public Methods

        /// <summary>
        /// Clone goes through the private constructor, so the copy gets its own parameter
        /// dictionary instead of sharing this one.
        /// </summary>
        public override object Clone()
        {
            return new DiiADiagnosticsLuminaireMaintenanceViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            // The as-cast gives null both for a null model and for any other view model type. Both
            // cases throw before any base state is overwritten.
            var other = model as DiiADiagnosticsLuminaireMaintenanceViewModelData;

            if (other == null)
            {
                throw new ArgumentException(Strings.Featurediagnostics_Object_Is_Not_Of_Correct_Type);
            }

            base.Copy(model);
            // The notification is raised only after the base copy, so listeners see the copied
            // values.
            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null or differently typed model returns false instead of throwing, unlike Copy.
            var module = other as DiiADiagnosticsLuminaireMaintenanceViewModelData;
			
			if (module == null)
			{
                return false;
			}

		    return EqualsWithParams(module, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// The method is sealed because both constructors call it. A derived override would
        /// otherwise run before the derived constructor body has run.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Each key is also passed as that parameter's name, so the dictionary key and
            // Parameter name stay the same. The life value carries an hours unit, the temperature
            // a degrees unit, and the starts value has no unit.
            var parameters =
                new Dictionary<string, Parameter>
                {
                    {
                        FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire,
                        new Parameter<byte>(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire,
                            Strings.ResourceText3, true, (ulong) NetworkDevicePersistence.DCPowerOffAndOnPersistence, false)
                                {Unit = FeatureGenericStrings.ViewModel_Hours}
                    },
                    {
                        FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature,
                        new Parameter<short>(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature,
                            Strings.ResourceText2, true, (ulong) NetworkDevicePersistence.DCPowerOffAndOnPersistence, false) {Unit = FeatureGenericStrings.ViewModel_Degrees}
                    },
                    {
                        Utility.FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts,
                        new Parameter<ushort>(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts,
                            Strings.ResourceText4, true, (ulong) NetworkDevicePersistence.DCPowerOffAndOnPersistence, false)
                    }
                };
            // A new dictionary is assigned on every call, so any Parameter objects held from an
            // earlier call are no longer in Parameters.
            Parameters = parameters;
        }

        /// <summary>
        /// Sets the range and the default of each parameter, with every default equal to its Max.
        /// Life runs from 0 to 0x58 (88), temperature from -114 to 0x8F (143), and starts from 0 to
        /// 0x46 (70). 0xff8E is the int 65422, which is outside the range of short, so unchecked
        /// keeps its low 16 bits. In two's complement those bits read as -114.
        /// </summary>
        public void InitializeDefaults()
        {
            ((Parameter<byte>) Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire]).Min = 0x00;
            ((Parameter<byte>) Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire]).Max = 0x58;
            ((Parameter<byte>) Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire]).Value = 0x58;

            ((Parameter<short>) Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature]).Min = unchecked((short)0xff8E);
            ((Parameter<short>) Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature]).Max = 0x8F;
            ((Parameter<short>) Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature]).Value = 0x8F;

            ((Parameter<ushort>) Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts]).Min = 0x0000;
            ((Parameter<ushort>) Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts]).Max = 0x46;
            ((Parameter<ushort>) Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts]).Value = 0x46;
        }
        #endregion
    }
}
