/*
 * Holds the tunable-white settings of one device feature as a keyed set of typed parameters and
 * keeps them consistent while they are edited. The constructor builds the parameter dictionary,
 * then sets ranges and defaults and fills the duty-cycle table. After SubscribeEvents, each
 * property change raised while events fire is routed two ways. The configuration method decides
 * whether coordinates and physical color temperatures are kept in step. The light-output mode
 * decides how LED light output and the LANRALIN values and limits are recomputed. Coordinate or
 * rating changes rebuild the duty-cycle table through TunableWhiteUtility, and a replaced view
 * model reruns that whole chain in a fixed order with events suspended.
 */
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeatureTunableWhite
{
    public class TunableWhiteWithoutDALI209ViewModelData: FeatureViewModel
    {
        private const Int32 TC_PHYSICAL_COOLEST_MAX = 10000;
        private const Int32 TC_PHYSICAL_COOLEST_MIN = 1000;
        private const Int32 TC_PHYSICAL_WARMEST_MAX = 10000;
        private const Int32 TC_PHYSICAL_WARMEST_MIN = 1000;

        public Dictionary<Int32, String> LightOutputOverTcList { get; set; } = new Dictionary<Int32, String>();

        internal TunableWhiteWithoutDALI209ViewModelData(String  featureId,
String readableName, Int32 featureVersion = 1, Int32? featureIdExtension = null): base (featureId, readableName, featureVersion,
   featureIdExtension)
        {
            // The feature starts without its enabled flag set; the copy constructor leaves this to
            // whatever base.Copy carries over.
            base.HasEnabled = false;
            // Must run before InitializeDefaults and before any parameter accessor is used,
            // because both index base.Parameters by key and would fail on a missing entry.
            InitializeParameterDictionary();
            // Chromaticity x and y are stored as integers scaled by this factor. Example: x 0.3127
            // becomes 3127.
            XYMultiplyFactor = 10000;
            // The correction and validation delegates both point at TunableWhiteValidator; the
            // copy constructor assigns the same pair so a clone validates the same way.
            base.CorrectModelDelegate = TunableWhiteValidator.ValidateTunableWhite;
            base.ValidateModelDelegate = TunableWhiteValidator.Validate;
            // Runs last because it writes ranges and values into the parameters created above and
            // adds the default duty-cycle entries. CctMinimumLanralin and CctMaximumLanralin are
            // not set in this constructor, so they keep their default until a caller assigns them.
            InitializeDefaults();
        }

        //copy constructor
        private TunableWhiteWithoutDALI209ViewModelData(TunableWhiteWithoutDALI209ViewModelData model): base (model.FeatureId, model.ReadableName, model.FeatureVersion,
   model.FeatureIdExtension)
        {
            // The copy constructor skips InitializeDefaults, so a clone gets its ranges and values
            // only from what base.Copy and the lines below transfer.
            base.ValidateModelDelegate = TunableWhiteValidator.Validate;
            base.CorrectModelDelegate = TunableWhiteValidator.ValidateTunableWhite;
            XYMultiplyFactor = model.XYMultiplyFactor;
            // Creates fresh Parameter objects for the copy, so the clone and the source do not
            // share parameter instances before base.Copy runs.
            InitializeParameterDictionary();
            CctLightOutputControlOptions = model.CctLightOutputControlOptions;
            CctMinimumLanralin = model.CctMinimumLanralin;
            CctMaximumLanralin = model.CctMaximumLanralin;
            base.Copy(model);
            // Recomputes the LANRALIN limits for the copy from its copied rated values and
            // CctMinimumLanralin and CctMaximumLanralin, which are set above before base.Copy so that this
            // call sees them.
            CheckConfigurationDevelopment_CoolLm_FlexLanralin();
        }

        /// <summary>
        /// Defaults to the experimental light-output value in InitializeDefaults and travels with
        /// Clone and Copy as a plain property rather than through the parameter dictionary.
        /// </summary>
        public Byte CctLightOutputControlOptions { get; set; }


        #region Parameters
        /// <summary>
        /// Each parameter accessor looks up base.Parameters at call time and casts the entry to its
        /// declared type. A reference taken before InitializeParameterDictionary runs again still
        /// points at the replaced object. An entry stored under a different generic type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        public Parameter<Byte> ConfigurationMethod
        {
            get
            {
                return (Parameter<Byte>)base.Parameters[FeatureSet.TunableWhite.ConfigurationMethod];
            }
        }

        public Parameter<UInt16> CoolX
        {
            get
            {
                return (Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolX];
            }
        }

        public Parameter<UInt16> CoolY
        {
            get
            {
                return (Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolY];
            }
        }

        public Parameter<Int32> TcPhysicalCoolest
        {
            get
            {
                return (Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.TcPhysicalCoolest];
            }
        }

        public Parameter<Int32> CoolRatedLm
        {
            get
            {
                return (Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.CoolRatedLm];
            }
        }

        public Parameter<Int32> CoolRatedCurrent
        {
            get
            {
                return (Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.CoolRatedCurrent];
            }
        }

        public Parameter<UInt16> WarmX
        {
            get
            {
                return (Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmX];
            }
        }

        public Parameter<UInt16> WarmY
        {
            get
            {
                return (Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmY];
            }
        }

        public Parameter<Int32> TcPhysicalWarmest
        {
            get
            {
                return (Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.TcPhysicalWarmest];
            }
        }

        public Parameter<Int32> WarmRatedLm
        {
            get
            {
                return (Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.WarmRatedLm];
            }
        }

        public Parameter<Int32> WarmRatedCurrent
        {
            get
            {
                return (Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.WarmRatedCurrent];
            }
        }

        public Parameter<Byte> LightOutputOverTc
        {
            get
            {
                return (Parameter<Byte>)base.Parameters[FeatureSet.TunableWhite.LightOutputOverTc];
            }
        }

        public Parameter<UInt16> PowerOnTc
        {
            get
            {
                return (Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.PowerOnTc];
            }
        }

        public Parameter<UInt16> CoolLANRALIN
        {
            get
            {
                return (Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolLANRALIN];
            }
        }

        public Parameter<UInt16> WarmLANRALIN
        {
            get
            {
                return (Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmLANRALIN];
            }
        }

        /// <summary>
        /// A container of per-step duty-cycle entries, one per slot of
        /// TunableWhiteDefaults.DutyCycles. InitializeDefaults adds the entries and
        /// CheckConfigurationDevelopment_AverageLightOutputLanralin_DutyCyclesTc overwrites their
        /// DutyCycle and Mirek values in place.
        /// </summary>
        public ContainerParameter<DutyCyclesParameter> DutyCycles
        {
            get
            {
                return (ContainerParameter<DutyCyclesParameter>)base.Parameters[FeatureSet.TunableWhite.DutyCycles];
            }
        }

        public Parameter<UInt16> TcCoolest
        {
            get
            {
                return (Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.TcCoolest];
            }
        }
        public Parameter<UInt16> TcWarmest
        {
            get
            {
                return (Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.TcWarmest];
            }
        }

        public Parameter<UInt16> SystemFailureTc
        {
            get
            {
                return (Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.SystemFailureTc];
            }
        }

        public Parameter<UInt16> CoolLedLm
        {
            get
            {
                return (Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolLedLm];
            }
        }

        public Parameter<UInt16> WarmLedLm
        {
            get
            {
                return (Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmLedLm];
            }
        }

        public Parameter<Int16> TcOffset
        {
            get
            {
                return (Parameter<Int16>)base.Parameters[FeatureSet.TunableWhite.TcOffset];
            }
        }


        /// <summary>
        /// Offers the configuration method choices as the dictionary held by TunableWhiteDefaults.
        /// The ConfigurationMethod parameter's own range runs from the Xy value to the FlexTune
        /// value.
        /// </summary>
        public Dictionary<Int32, String> ConfigurationMethodList
        {
            get
            {
                return TunableWhiteDefaults.ConfigurationMethodList;
            }
        }

        /// <summary>
        /// Scale used by every conversion between stored coordinates and chromaticity in this
        /// class. Example: with 10000, a stored CoolX of 4500 is read as x 0.45, and x 0.45 is
        /// written back as 4500.
        /// </summary>
        public Int32 XYMultiplyFactor { get; set; }

        /// <summary>
        /// Lower LANRALIN base limit. Experimental mode copies it straight onto both channels,
        /// while average-light mode scales it per channel by efficacy in
        /// CheckConfigurationDevelopment_CoolLm_FlexLanralin.
        /// </summary>
        public UInt16 CctMinimumLanralin { get; set; }

        /// <summary>
        /// Upper LANRALIN base limit, used the same way as CctMinimumLanralin but for the Max of
        /// CoolLANRALIN and WarmLANRALIN.
        /// </summary>
        public UInt16 CctMaximumLanralin { get; set; }

        public Parameter<Int32> FlexTuneProperties
        {
            get
            {
                return (Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.FlexTuneProperties];
            }
        }

        #endregion Parameters

        #region Events

        /// <summary>
        /// The dependent recalculations only happen once these handlers are attached. Calling this
        /// twice without UnsubscribeEvents attaches each handler twice, so every change would be
        /// handled twice.
        /// </summary>
        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
            base.ViewModelReplaced += FeatureTunableWhiteViewModelData_ViewModelReplaced;
            base.PropertyChanged += FeatureTunableWhiteViewModelData_PropertyChanged;
        }

        /// <summary>
        /// Detaches exactly the two handlers added by SubscribeEvents, after the base detaches its
        /// own.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
            // unsubscribe to the property changed events.
            base.PropertyChanged -= FeatureTunableWhiteViewModelData_PropertyChanged;

            // if one of the child objects is replaced, handle the event.
            base.ViewModelReplaced -= FeatureTunableWhiteViewModelData_ViewModelReplaced;
        }

        #endregion Events

        #region methods

        #region methods re shared interfaces

        public override Object Clone()
        {
            // Builds the clone through the private copy constructor, which also recomputes the
            // LANRALIN limits for the new object.
            return new TunableWhiteWithoutDALI209ViewModelData(this); 
        }

        /// <summary>
        /// Copies another instance of this same type into this one. Unlike the copy constructor, it
        /// does not rebuild the parameter dictionary or recompute the LANRALIN limits.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            TunableWhiteWithoutDALI209ViewModelData feat = model as TunableWhiteWithoutDALI209ViewModelData;
            // Any other FeatureViewModel type, or null, is rejected with an ArgumentException
            // instead of a partial copy.
            if (feat == null)
            {
                throw new ArgumentException("FeatureWKW203_NFC12.Copy type error");
            }

            // The three plain properties are outside the parameter dictionary, so they are copied
            // here explicitly before base.Copy handles the parameters.
            CctLightOutputControlOptions = feat.CctLightOutputControlOptions;
            CctMinimumLanralin = feat.CctMinimumLanralin;
            CctMaximumLanralin = feat.CctMaximumLanralin;
            base.Copy(model);

            // Raised once after every value is in place, so listeners see the finished copy rather
            // than each step.
            InvokeViewModelChanged(false);
        }


        /// <summary>
        /// Returns false when the other model is null or of another type. Otherwise the result
        /// comes from EqualsWithParams with the two flags passed through; the three plain
        /// properties are not compared here.
        /// </summary>
        public override Boolean EqualsViewModelFromDevice(FeatureViewModel other, Boolean compareEnable, Boolean compareConfiguration)
        {
            TunableWhiteWithoutDALI209ViewModelData feat = other as TunableWhiteWithoutDALI209ViewModelData;
            if (feat == null)
            {
                return false;
            }
            return base.EqualsWithParams(feat, compareEnable, compareConfiguration);
        }
        #endregion
        #region general methods

        /// <summary>
        /// This method initializes all parameters used in Parameters dictionary and adds them in.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Replaces the whole dictionary, so every parameter object and value held before is
            // dropped. CoolY and WarmY are created with equal minimum and maximum, which pins them
            // to one value, and LightOutputOverTc starts pinned to average light until
            // InitializeDefaults widens it.
            base.Parameters = new Dictionary<String, Parameter>()
            {
                {  FeatureSet.TunableWhite.ConfigurationMethod, new Parameter<Byte>(FeatureSet.TunableWhite.ConfigurationMethod, Strings.LocalizedText03, (Byte)TunableWhiteDefaults.ConfigurationMethod.Xy, (Byte)TunableWhiteDefaults.ConfigurationMethod.FlexTune, true) },
                {  FeatureSet.TunableWhite.CoolX, new Parameter<UInt16>(FeatureSet.TunableWhite.CoolX, Strings.LocalizedText07, TunableWhiteDefaults.PhysicalLedXMinimum, TunableWhiteDefaults.PhysicalLedXMax, true) },
                {  FeatureSet.TunableWhite.CoolY, new Parameter<UInt16>(FeatureSet.TunableWhite.CoolY, Strings.LocalizedText08, TunableWhiteDefaults.PhysicalLedY, TunableWhiteDefaults.PhysicalLedY, true) },
                {  FeatureSet.TunableWhite.TcPhysicalCoolest, new Parameter<Int32>(FeatureSet.TunableWhite.TcPhysicalCoolest, Strings.LocalizedText21, TunableWhiteDefaults.MinimumCorrelatedColorTemperature, TunableWhiteDefaults.LedAbsoluteMaxCorrelatedColorTemperature, true) },
                {  FeatureSet.TunableWhite.CoolRatedLm, new Parameter<Int32>(FeatureSet.TunableWhite.CoolRatedLm, Strings.LocalizedText06, TunableWhiteDefaults.MinimumNominalLm, TunableWhiteDefaults.LedAbsoluteMaxNominalLm, true) },
                {  FeatureSet.TunableWhite.CoolRatedCurrent, new Parameter<Int32>(FeatureSet.TunableWhite.CoolRatedCurrent, Strings.LocalizedText05, TunableWhiteDefaults.MinimumNominalCurrent, TunableWhiteDefaults.LedAbsoluteMaxPhysicalCurrent, true) },
                {  FeatureSet.TunableWhite.WarmX, new Parameter<UInt16>(FeatureSet.TunableWhite.WarmX, Strings.LocalizedText31, TunableWhiteDefaults.PhysicalLedXMinimum, TunableWhiteDefaults.PhysicalLedXMax, true) },
                {  FeatureSet.TunableWhite.WarmY, new Parameter<UInt16>(FeatureSet.TunableWhite.WarmY, Strings.LocalizedText32, TunableWhiteDefaults.PhysicalLedY, TunableWhiteDefaults.PhysicalLedY, true) },
                {  FeatureSet.TunableWhite.TcPhysicalWarmest, new Parameter<Int32>(FeatureSet.TunableWhite.TcPhysicalWarmest, Strings.LocalizedText22, TunableWhiteDefaults.MinimumCorrelatedColorTemperature, TunableWhiteDefaults.LedAbsoluteMaxCorrelatedColorTemperature, true) },
                {  FeatureSet.TunableWhite.WarmRatedLm, new Parameter<Int32>(FeatureSet.TunableWhite.WarmRatedLm, Strings.LocalizedText29, TunableWhiteDefaults.MinimumNominalLm, TunableWhiteDefaults.LedAbsoluteMaxNominalLm, true) },
                {  FeatureSet.TunableWhite.WarmRatedCurrent, new Parameter<Int32>(FeatureSet.TunableWhite.WarmRatedCurrent, Strings.LocalizedText28, TunableWhiteDefaults.MinimumNominalCurrent, TunableWhiteDefaults.LedAbsoluteMaxPhysicalCurrent, true) },
                {  FeatureSet.TunableWhite.LightOutputOverTc, new Parameter<Byte>(FeatureSet.TunableWhite.LightOutputOverTc, Strings.LocalizedText14,(Byte)TunableWhiteDefaults.LightOutputOverTc.AverageLight, (Byte) TunableWhiteDefaults.LightOutputOverTc.AverageLight, true) },
                {  FeatureSet.TunableWhite.CoolLANRALIN, new Parameter<UInt16>(FeatureSet.TunableWhite.CoolLANRALIN, Strings.LocalizedText04, TunableWhiteDefaults.CoolWarmStatus.CctDefaultMinimumLanralin, TunableWhiteDefaults.CoolWarmStatus.AbsoluteMaximum, true) },
                {  FeatureSet.TunableWhite.WarmLANRALIN, new Parameter<UInt16>(FeatureSet.TunableWhite.WarmLANRALIN, Strings.LocalizedText27, TunableWhiteDefaults.CoolWarmStatus.CctDefaultMinimumLanralin, TunableWhiteDefaults.CoolWarmStatus.AbsoluteMaximum, true) },
                {  FeatureSet.TunableWhite.DutyCycles, new ContainerParameter<DutyCyclesParameter>(FeatureSet.TunableWhite.DutyCycles, Strings.DutyCyclesParameterName) },
                {  FeatureSet.TunableWhite.CoolLedLm, new Parameter<UInt16>(FeatureSet.TunableWhite.CoolLedLm, Strings.LocalizedText19, TunableWhiteDefaults.Minimum, TunableWhiteDefaults.NominalMaximumLm, true) },
                {  FeatureSet.TunableWhite.WarmLedLm, new Parameter<UInt16>(FeatureSet.TunableWhite.WarmLedLm, Strings.LocalizedText25, TunableWhiteDefaults.Minimum, TunableWhiteDefaults.NominalMaximumLm, true) },
                {  FeatureSet.TunableWhite.TcOffset, new Parameter<Int16>(FeatureSet.TunableWhite.TcOffset, Strings.LocalizedText20, TunableWhiteDefaults.MinimumTcOffset, TunableWhiteDefaults.MaximumTcOffset, true) },
                {  FeatureSet.TunableWhite.FlexTuneProperties, new Parameter<Int32>(FeatureSet.TunableWhite.FlexTuneProperties, Strings.LocalizedText12, TunableWhiteDefaults.FlexTuneProperties.XMajor, TunableWhiteDefaults.FlexTuneProperties.All, true) }
            };
        }

        /// <summary>
        /// Sets range and start value for each parameter, mostly in the order Max, Min, Value. It
        /// ends by adding the default duty-cycle entries, so calling it twice on one dictionary
        /// appends a second set of entries.
        /// </summary>
        public void InitializeDefaults()
        {


            ((Parameter<Byte>)base.Parameters[FeatureSet.TunableWhite.ConfigurationMethod]).Max = (Byte)TunableWhiteDefaults.ConfigurationMethod.FlexTune;
            ((Parameter<Byte>)base.Parameters[FeatureSet.TunableWhite.ConfigurationMethod]).Min = (Byte)TunableWhiteDefaults.ConfigurationMethod.Xy;
            ((Parameter<Byte>)base.Parameters[FeatureSet.TunableWhite.ConfigurationMethod]).Value = (Byte)TunableWhiteDefaults.ConfigurationMethod.Xy;

            // Kept apart from the parameters; only Clone and Copy carry it further.
            CctLightOutputControlOptions = (Byte)TunableWhiteDefaults.LightOutputOverTc.Experimental;
            

            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolLedLm]).Max = TunableWhiteDefaults.NominalMaximumLm;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolLedLm]).Min = TunableWhiteDefaults.Minimum;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolLedLm]).Value = TunableWhiteDefaults.Minimum;

            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolY]).Max = TunableWhiteDefaults.PhysicalLedY;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolY]).Min = TunableWhiteDefaults.PhysicalLedY;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolY]).Value = TunableWhiteDefaults.PhysicalLedY;
            
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.CoolRatedLm]).Max = TunableWhiteDefaults.LedAbsoluteMaxNominalLm;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.CoolRatedLm]).Min = TunableWhiteDefaults.Minimum;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.CoolRatedLm]).Value = TunableWhiteDefaults.Minimum;

            ((Parameter<Byte>)base.Parameters[FeatureSet.TunableWhite.LightOutputOverTc]).Max = (Byte)TunableWhiteDefaults.LightOutputOverTc.Experimental;
            ((Parameter<Byte>)base.Parameters[FeatureSet.TunableWhite.LightOutputOverTc]).Value = (Byte)TunableWhiteDefaults.LightOutputOverTc.AverageLight;
            ((Parameter<Byte>)base.Parameters[FeatureSet.TunableWhite.LightOutputOverTc]).Min = (Byte)TunableWhiteDefaults.LightOutputOverTc.AverageLight;

            ((Parameter<Int16>)base.Parameters[FeatureSet.TunableWhite.TcOffset]).Max = TunableWhiteDefaults.MaximumTcOffset;
            ((Parameter<Int16>)base.Parameters[FeatureSet.TunableWhite.TcOffset]).Min = TunableWhiteDefaults.MinimumTcOffset;
            ((Parameter<Int16>)base.Parameters[FeatureSet.TunableWhite.TcOffset]).Value = 0;

            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.FlexTuneProperties]).Max = TunableWhiteDefaults.FlexTuneProperties.All;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.FlexTuneProperties]).Min = TunableWhiteDefaults.FlexTuneProperties.XMajor;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.FlexTuneProperties]).Value = TunableWhiteDefaults.FlexTuneProperties.XMajor;

            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.WarmRatedLm]).Max = TunableWhiteDefaults.LedAbsoluteMaxNominalLm;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.WarmRatedLm]).Min = TunableWhiteDefaults.Minimum;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.WarmRatedLm]).Value = TunableWhiteDefaults.Minimum;

            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.CoolRatedCurrent]).Max = TunableWhiteDefaults.LedAbsoluteMaxPhysicalCurrent;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.CoolRatedCurrent]).Min = TunableWhiteDefaults.Minimum;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.CoolRatedCurrent]).Value = TunableWhiteDefaults.Minimum;

            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmLedLm]).Max = TunableWhiteDefaults.NominalMaximumLm;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmLedLm]).Min = TunableWhiteDefaults.Minimum;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmLedLm]).Value = TunableWhiteDefaults.Minimum;

            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmY]).Max = TunableWhiteDefaults.PhysicalLedY;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmY]).Min = TunableWhiteDefaults.PhysicalLedY;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmY]).Value = TunableWhiteDefaults.PhysicalLedY;

            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.TcPhysicalWarmest]).Max = TunableWhiteDefaults.LedAbsoluteMaxCorrelatedColorTemperature;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.TcPhysicalWarmest]).Min = -TunableWhiteDefaults.Minimum;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.TcPhysicalWarmest]).Value = TunableWhiteDefaults.PhysicalWarmTc;

            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolLANRALIN]).Max = TunableWhiteDefaults.CoolWarmStatus.AbsoluteMaximum;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolLANRALIN]).Min = TunableWhiteDefaults.CoolWarmStatus.CctDefaultMinimumLanralin;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolLANRALIN]).Value = TunableWhiteDefaults.CoolWarmStatus.CctDefaultMinimumLanralin;

            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmLANRALIN]).Max = TunableWhiteDefaults.CoolWarmStatus.AbsoluteMaximum;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmLANRALIN]).Min = TunableWhiteDefaults.CoolWarmStatus.CctDefaultMinimumLanralin;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmLANRALIN]).Value = TunableWhiteDefaults.CoolWarmStatus.CctDefaultMinimumLanralin;

            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolX]).Max = TunableWhiteDefaults.PhysicalLedXMax;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolX]).Min = TunableWhiteDefaults.PhysicalLedXMinimum;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.CoolX]).Value = TunableWhiteDefaults.PhysicalLedXMinimum;

            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.TcPhysicalCoolest]).Max = TunableWhiteDefaults.LedAbsoluteMaxCorrelatedColorTemperature;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.TcPhysicalCoolest]).Min = -TunableWhiteDefaults.Minimum;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.TcPhysicalCoolest]).Value = TunableWhiteDefaults.PhysicalCoolTc;

            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmX]).Max = TunableWhiteDefaults.PhysicalLedXMax;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmX]).Min = TunableWhiteDefaults.PhysicalLedXMinimum;
            ((Parameter<UInt16>)base.Parameters[FeatureSet.TunableWhite.WarmX]).Value = TunableWhiteDefaults.PhysicalLedXMinimum;

            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.WarmRatedCurrent]).Max = TunableWhiteDefaults.LedAbsoluteMaxPhysicalCurrent;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.WarmRatedCurrent]).Min = TunableWhiteDefaults.Minimum;
            ((Parameter<Int32>)base.Parameters[FeatureSet.TunableWhite.WarmRatedCurrent]).Value = TunableWhiteDefaults.Minimum;


            // Adds one entry for each index from TunableWhiteDefaults.Minimum up to
            // DutyCycles.Length minus one. Each entry takes the FlexTuneProperties value set just
            // above, so that assignment has to come first.
            Byte i = TunableWhiteDefaults.Minimum;

            while (i < TunableWhiteDefaults.DutyCycles.Length)
            {
                DutyCycles.Parameters.Add(new DutyCyclesParameter(DutyCyclesParameter.DefaultDutyCycle, DutyCyclesParameter.DefaultMirek, FlexTuneProperties.Value));
                // The counter is a Byte, so the loop only ends if the table length is at most 255;
                // a longer table would wrap the counter to 0 and never stop.
                i = (Byte) (1 + i);
            }
        }

        #endregion
        #endregion methods

        #region Private event handlers
        /// <summary>
        /// Handles the ViewModelReplaced event: recalculates limits, light output, currents and duty cycles.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void FeatureTunableWhiteViewModelData_ViewModelReplaced(Object sender, EventArgs e)
        {

            // Events are suspended so the recalculations below do not re-enter the
            // property-changed handler for each value they set. Order matters: the physical Tc
            // limits come first, then CoolLedLm and WarmLANRALIN are recomputed against the current LANRALIN
            // limits, then those limits are rebuilt from the rated values, and the duty-cycle
            // table is filled last from the settled values.
            base.SuspendEvents();
            // Only moves the Min and Max of the two physical temperatures; their values are left
            // as they are.
            CheckConfigurationDevelopment_TcPhysicalMinMax();
            CheckConfigurationDevelopment_AverageLightOutputLanralin_CalculateCoolLedLm();
            // The LANRALIN limits are recalculated after the light output step, so the light output
            // there used the previous limits. That output is not recomputed here against the new
            // limits.
            CheckConfigurationDevelopment_CoolLm_FlexLanralin();
            // Reads the whole model through CalculateDutyCycleTcTable, which is why it runs after
            // every other value and limit has settled.
            CheckConfigurationDevelopment_AverageLightOutputLanralin_DutyCyclesTc();
            ResumeEvents();
        }

        /// <summary>
        /// Occurs when [property changed].
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void FeatureTunableWhiteViewModelData_PropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // When base.FireEvents is false, for example while a recalculation has events
            // suspended, the change is ignored here entirely.
            if (base.FireEvents)
            {
                // Each change is checked against the method that holds right now. A change of
                // ConfigurationMethod itself is therefore handled by the branch for the new
                // method. Methods other than Xy and ColorTemperature, such as FlexTune, skip
                // coordinate and temperature syncing.
                if (ConfigurationMethod.Value == (Byte)TunableWhiteDefaults.ConfigurationMethod.Xy)
                {
                    CheckConfigurationDevelopment_XyConfiguration(e);
                }
                else if (ConfigurationMethod.Value == (Byte)TunableWhiteDefaults.ConfigurationMethod.ColorTemperature)
                {
                    CheckConfigurationDevelopment_TcConfiguration(e);
                }

                if (LightOutputOverTc.Value == (Byte)TunableWhiteDefaults.LightOutputOverTc.AverageLight)
                {
                    CheckConfigurationDevelopment_AverageLightOutputLanralin_ChangeRatedLm(e);
                }
                else if (LightOutputOverTc.Value == (Byte)TunableWhiteDefaults.LightOutputOverTc.Experimental)
                {
                    CheckConfigurationDevelopment_ExperimentalRatedLanralin_ChangeRatedLanralin(e);
                }

                // Runs for every change regardless of configuration method or light-output mode;
                // the property-name check inside decides whether anything is recalculated.
                CheckConfigurationDevelopment_Cool(e);
            }
        }

        #endregion Private event handlers

        #region validation methods

        /// <summary>
        /// Recalculates the duty cycles when a chromaticity or rated value changed.
        /// </summary>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void CheckConfigurationDevelopment_Cool(System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Coordinate or rating changes shift the duty-cycle table, but LANRALIN edits alone do not
            // trigger it.
            if (new List<String> { FeatureSet.TunableWhite.CoolX,
                FeatureSet.TunableWhite.CoolY, 
                FeatureSet.TunableWhite.WarmX,
                FeatureSet.TunableWhite.WarmY,
                FeatureSet.TunableWhite.CoolRatedLm, 
                FeatureSet.TunableWhite.CoolRatedCurrent,
       FeatureSet.TunableWhite.WarmRatedLm,
       FeatureSet.TunableWhite.WarmRatedCurrent}.Contains(e.PropertyName))
            {
                // Rebuilds the whole table even when only one coordinate or rating moved.
                CheckConfigurationDevelopment_AverageLightOutputLanralin_DutyCyclesTc();
            }
        }

        /// <summary>
        /// Handles property changes while the light output over Tc is experimental.
        /// </summary>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void CheckConfigurationDevelopment_ExperimentalRatedLanralin_ChangeRatedLanralin(System.ComponentModel.PropertyChangedEventArgs e)
        {
            // In experimental mode CoolLANRALIN and WarmLANRALIN are set separately, so a change to either
            // one recomputes both light outputs.
            if (new List<String> {FeatureSet.TunableWhite.CoolLANRALIN,
                FeatureSet.TunableWhite.CoolRatedLm,
                FeatureSet.TunableWhite.CoolRatedCurrent,
                FeatureSet.TunableWhite.WarmLANRALIN,
                FeatureSet.TunableWhite.WarmRatedLm,
                FeatureSet.TunableWhite.WarmRatedCurrent}.Contains(e.PropertyName))
            {
                // Both light outputs are recomputed together, even when only one channel's value
                // changed.
                CheckConfigurationDevelopment_AverageLightOutputLanralin_CalculateCoolLedLm();
            }
            // Switching the light output mode rebuilds the LANRALIN limits for the newly selected mode.
            if (e.PropertyName == FeatureSet.TunableWhite.LightOutputOverTc)
            {
                // Only the mode switch itself rebuilds the limits here; rating changes in
                // experimental mode leave them at the raw CCT values.
                CheckConfigurationDevelopment_CoolLm_FlexLanralin();
            }
        }

        /// <summary>
        /// Handles property changes while the light output over Tc is average light.
        /// </summary>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void CheckConfigurationDevelopment_AverageLightOutputLanralin_ChangeRatedLm(System.ComponentModel.PropertyChangedEventArgs e)
        {
            // In average-light mode WarmLANRALIN follows CoolLANRALIN, so a WarmLANRALIN change does not trigger
            // this step but a WarmLedLm change does.
            if (new List<String> {FeatureSet.TunableWhite.CoolLANRALIN,
                FeatureSet.TunableWhite.CoolRatedLm,
                FeatureSet.TunableWhite.CoolRatedCurrent,
                FeatureSet.TunableWhite.WarmLedLm,
                FeatureSet.TunableWhite.WarmRatedLm,
                FeatureSet.TunableWhite.WarmRatedCurrent}.Contains(e.PropertyName))
            {
                // Recomputes CoolLedLm, mirrors it into WarmLedLm and re-derives WarmLANRALIN from
                // the current LANRALIN ranges.
                CheckConfigurationDevelopment_AverageLightOutputLanralin_CalculateCoolLedLm();
            }
            // The LANRALIN limits depend only on rated lumen and current through efficacy, so only
            // those fields and a mode switch rebuild them.
            if (new List<String> {FeatureSet.TunableWhite.LightOutputOverTc,
                FeatureSet.TunableWhite.CoolRatedLm,
                FeatureSet.TunableWhite.CoolRatedCurrent,
                FeatureSet.TunableWhite.WarmRatedLm,
                FeatureSet.TunableWhite.WarmRatedCurrent}.Contains(e.PropertyName))
            {
                // For a rating change this runs after the light output above, so the light output
                // was computed against the limits that held before this call.
                CheckConfigurationDevelopment_CoolLm_FlexLanralin();
            }
        }

        #region CheckConfigurationDevelopment_AverageLightOutputLanralin_DutyCyclesTc

        /// <summary>
        /// Calculates a table of duty cycles related to correlated color temperature. Duty cycles is used to map
        /// the LED properties between warm and cool bias to create a smooth change of color temperature based on
        /// matching light intensities
        /// </summary>
        private void CheckConfigurationDevelopment_AverageLightOutputLanralin_DutyCyclesTc()
        {
            // The table from TunableWhiteUtility must hold at least DutyCycles.Length rows, and
            // DutyCycles.Parameters must hold at least that many entries, or the indexing below
            // throws.
            List<TunableWhiteUtility.DutyCycleTc> DutyCyclesTable = TunableWhiteUtility.CalculateDutyCycleTcTable(this);
            Int32 i = 0;
            while (i < TunableWhiteDefaults.DutyCycles.Length)
            {
                // Existing entries are updated in place rather than replaced, so the container
                // keeps its entry objects and count.
                DutyCycles.Parameters[i].DutyCycle.Value = DutyCyclesTable[i].DutyCycle;
                // The table's DeciMirek value is stored in each entry's Mirek field as it stands.
                DutyCycles.Parameters[i].Mirek.Value = DutyCyclesTable[i].DeciMirek;
                i++;
            }
        }

        #endregion CheckConfigurationDevelopment_AverageLightOutputLanralin_DutyCyclesTc

        #region sub CheckConfigurationDevelopment_ExperimentalRatedLanralin_ChangeRatedLanralin

        /// <summary>
        /// Derives LED light output from LANRALIN and the rated values for the active light-output
        /// mode. Any mode other than average light or experimental leaves all values untouched.
        /// </summary>
        private void CheckConfigurationDevelopment_AverageLightOutputLanralin_CalculateCoolLedLm()
        {
            if (LightOutputOverTc.Value == (Byte) TunableWhiteDefaults.LightOutputOverTc.AverageLight)
            {
                // The Int32 rated values are cast to UInt16 before the call, so only their low 16
                // bits reach the calculation. The result is rounded before the cast; for example
                // 812.6 becomes 813.
                CoolLedLm.Value = (UInt16)Math.Round(TunableWhiteUtility.CoolLedLm(CoolLANRALIN.Value, (UInt16)CoolRatedLm.Value, (UInt16)CoolRatedCurrent.Value));
                // In average-light mode the warm channel takes the cool channel's light output
                // unchanged.
                WarmLedLm.Value = CoolLedLm.Value;

                if (CoolLANRALIN.Max - CoolLANRALIN.Min > 0)
                {
                    // Maps CoolLANRALIN linearly from the cool range onto the warm range so both
                    // channels sit at the same relative position. Example: cool range 100..500
                    // with CoolLANRALIN 300 is halfway, so a warm range 200..600 gives WarmLANRALIN 400. The
                    // division is guarded by the range check above, and the cast to UInt16
                    // truncates rather than rounds.
                    WarmLANRALIN.Value = (UInt16)((Double)(WarmLANRALIN.Max - WarmLANRALIN.Min) / (CoolLANRALIN.Max - CoolLANRALIN.Min) * (CoolLANRALIN.Value - CoolLANRALIN.Min) + WarmLANRALIN.Min);
                }
                else
                {
                    // With an empty cool range the ratio cannot be formed, so WarmLANRALIN is derived
                    // back from the shared light output and the warm rated values instead.
                    WarmLANRALIN.Value = (UInt16)Math.Round(TunableWhiteUtility.WarmLedLanralin(WarmLedLm.Value, (UInt16)WarmRatedLm.Value, (UInt16)WarmRatedCurrent.Value));
                }
            }
            else if (LightOutputOverTc.Value == (Byte)TunableWhiteDefaults.LightOutputOverTc.Experimental)
            {
                // Experimental mode computes each channel from its own LANRALIN and ratings, so
                // the two light outputs can differ.
                CoolLedLm.Value = (UInt16)Math.Round(TunableWhiteUtility.CoolLedLm(CoolLANRALIN.Value, (UInt16)CoolRatedLm.Value, (UInt16)CoolRatedCurrent.Value));
                WarmLedLm.Value = (UInt16)Math.Round(TunableWhiteUtility.WarmLedLm(WarmLANRALIN.Value, (UInt16)WarmRatedLm.Value, (UInt16)WarmRatedCurrent.Value));
            }
        }

        #endregion sub CheckConfigurationDevelopment_ExperimentalRatedLanralin_ChangeRatedLanralin

        #region sub CheckConfigurationDevelopment_AverageLightOutputLanralin_ChangeRatedLanralin

        /// <summary>
        /// Sets the minimum and maximum output currents of the cool and warm channels.
        /// </summary>
        private void CheckConfigurationDevelopment_CoolLm_FlexLanralin()
        {
            // In average-light mode the LANRALIN limits are scaled by the relative efficacy of the two
            // channels so both can reach the same light output. Experimental mode uses the raw CCT
            // limits for both channels.
            if (LightOutputOverTc.Value == (Byte)TunableWhiteDefaults.LightOutputOverTc.AverageLight)
            {
                // Efficacy is taken from each channel's rated lumen and rated current, and the two
                // results feed all four limit calculations below.
                Double coolEfficacy = TunableWhiteUtility.Efficacy(CoolRatedLm.Value, CoolRatedCurrent.Value);
                Double warmEfficacy = TunableWhiteUtility.Efficacy(WarmRatedLm.Value, WarmRatedCurrent.Value);

                // Both maxima are set before both minima, so for a moment a new maximum can sit
                // beside the old minimum.
                CoolLANRALIN.Max = TunableWhiteUtility.CoolLanralinMax(CctMaximumLanralin, coolEfficacy, warmEfficacy);
                WarmLANRALIN.Max = TunableWhiteUtility.WarmLanralinMax(CctMaximumLanralin, coolEfficacy, warmEfficacy);
                CoolLANRALIN.Min = TunableWhiteUtility.CoolLanralinMin(CctMinimumLanralin, coolEfficacy, warmEfficacy);
                WarmLANRALIN.Min = TunableWhiteUtility.WarmLanralinMin(CctMinimumLanralin, coolEfficacy, warmEfficacy);
            }
            else if (LightOutputOverTc.Value == (Byte)TunableWhiteDefaults.LightOutputOverTc.Experimental)
            {
                // Experimental mode applies the same raw limits to both channels without efficacy
                // scaling.
                CoolLANRALIN.Max = CctMaximumLanralin;
                WarmLANRALIN.Max = CctMaximumLanralin;
                CoolLANRALIN.Min = CctMinimumLanralin;
                WarmLANRALIN.Min = CctMinimumLanralin;
            }
        }
        #endregion sub CheckConfigurationDevelopment_AverageLightOutputLanralin_ChangeRatedLanralin


        #region sub CheckConfigurationDevelopment_ChangeConfigurationMethod

        /// <summary>
        /// Sets the limits of the physical coolest and warmest color temperatures for the configuration method.
        /// </summary>
        private void CheckConfigurationDevelopment_TcPhysicalMinMax()
        {
            // In Xy mode the temperatures come out of the coordinate conversion, and their limits
            // span 0 up to LedAbsoluteMaxCorrelatedColorTemperature.
            if (ConfigurationMethod.Value == (Byte)TunableWhiteDefaults.ConfigurationMethod.Xy)
            {
                TcPhysicalCoolest.Min = 0;
                TcPhysicalCoolest.Max = TunableWhiteDefaults.LedAbsoluteMaxCorrelatedColorTemperature;
                TcPhysicalWarmest.Min = 0;
                TcPhysicalWarmest.Max = TunableWhiteDefaults.LedAbsoluteMaxCorrelatedColorTemperature;
                return;
            }

            // Methods other than Xy and ColorTemperature return here and keep whatever limits were
            // set last.
            if (ConfigurationMethod.Value != (Byte)TunableWhiteDefaults.ConfigurationMethod.ColorTemperature)
            {
                return;
            }

            // In ColorTemperature mode the lower limit depends on FlexTuneProperties: the
            // experimental value selects the damped minimum, and any other value selects the
            // FlexTune limit minimum.
            if (FlexTuneProperties.Value == TunableWhiteDefaults.FlexTuneProperties.Experiemental)
            {
                TcPhysicalCoolest.Min = TunableWhiteDefaults.PhysicalMinimumCorrelatedColorTemperature_Damped;
                TcPhysicalWarmest.Min = TunableWhiteDefaults.PhysicalMinimumCorrelatedColorTemperature_Damped;
            }
            else
            {
                TcPhysicalCoolest.Min = TunableWhiteDefaults.FlexTuneProperties_Limits_MinColorTemperature;
                TcPhysicalWarmest.Min = TunableWhiteDefaults.FlexTuneProperties_Limits_MinColorTemperature;
            }
            // The upper limit is the same physical maximum in both FlexTune cases.
            TcPhysicalCoolest.Max = TunableWhiteDefaults.PhysicalMaximumCorrelatedColorTemperature;
            TcPhysicalWarmest.Max = TunableWhiteDefaults.PhysicalMaximumCorrelatedColorTemperature;
        }

        /// <summary>
        /// Recalculates the cool and warm x and y coordinates from the physical color temperatures.
        /// </summary>
        private void CheckConfigurationDevelopment_ChangeConfigurationMethod()
        {
            // Suspending events keeps these four writes from being handled as coordinate edits; in
            // Xy mode such an edit converts x and y back into a new temperature.
            base.SuspendEvents();
            // Each coordinate is the approximated chromaticity times XYMultiplyFactor, rounded,
            // then cast. Example: 0.31274 times 10000 is 3127.4, stored as 3127.
            CoolX.Value = (UInt16)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalCoolest.Value) * XYMultiplyFactor);
            CoolY.Value = (UInt16)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalCoolest.Value) * XYMultiplyFactor);
            WarmX.Value = (UInt16)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalWarmest.Value) * XYMultiplyFactor);
            WarmY.Value = (UInt16)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalWarmest.Value) * XYMultiplyFactor);
            ResumeEvents();
        }

        #endregion sub CheckConfigurationDevelopment_ChangeConfigurationMethod

        #region sub CheckConfigurationDevelopment_XyTc

        /// <summary>
        /// Check_cool configuration development_ Xy Tc.
        /// </summary>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void CheckConfigurationDevelopment_XyConfiguration(System.ComponentModel.PropertyChangedEventArgs e)
        {
            // This branch is reached only when the new method is Xy. It opens the temperature
            // limits and then rewrites all four coordinates from the current physical
            // temperatures.
            if (e.PropertyName == FeatureSet.TunableWhite.ConfigurationMethod)
            {
                CheckConfigurationDevelopment_TcPhysicalMinMax();
                CheckConfigurationDevelopment_ChangeConfigurationMethod();
                return;
            }
            // Either cool coordinate triggers a recalculation from both, because a temperature
            // needs the full x, y pair.
            if (e.PropertyName == FeatureSet.TunableWhite.CoolX || e.PropertyName == FeatureSet.TunableWhite.CoolY)
            {


                // Both coordinates are divided by XYMultiplyFactor. Example: CoolX 3130 gives
                // x 0.313 and CoolY 3290 gives y 0.329. The result is cast to UInt16, so a
                // temperature above 65535 wraps instead of being kept.
                TcPhysicalCoolest.Value = (UInt16)Math.Round(TunableWhiteUtility.ColorTemperatureApproximation((Double)CoolX.Value / XYMultiplyFactor, (Double)CoolY.Value / XYMultiplyFactor));
                // Returning here means one change updates at most one channel.
                return;

            }
            // The warm branch is the last check, so any other property name passes through without
            // effect.
            if (e.PropertyName == FeatureSet.TunableWhite.WarmX || e.PropertyName == FeatureSet.TunableWhite.WarmY)
            {



                // Same conversion as the cool channel: x and y use XYMultiplyFactor, and the
                // UInt16 cast wraps any result above 65535 before it reaches TcPhysicalWarmest.
                TcPhysicalWarmest.Value = (UInt16)Math.Round(TunableWhiteUtility.ColorTemperatureApproximation((Double)WarmX.Value / XYMultiplyFactor, (Double)WarmY.Value / XYMultiplyFactor));


            }
        }

        /// <summary>
        /// Check_cool configuration development_ Tc Xy.
        /// </summary>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void CheckConfigurationDevelopment_TcConfiguration(System.ComponentModel.PropertyChangedEventArgs e)
        {
            // On a switch to ColorTemperature only the limits are reset; the coordinates keep
            // their values until a physical temperature changes.
            if (e.PropertyName == FeatureSet.TunableWhite.ConfigurationMethod)
            {
                CheckConfigurationDevelopment_TcPhysicalMinMax();
                return;
            }
            // A temperature outside its current range fails IsValid and leaves the coordinates
            // untouched, so an invalid entry is never converted.
            if (e.PropertyName == FeatureSet.TunableWhite.TcPhysicalCoolest && TcPhysicalCoolest.IsValid)
            {
                // The result is scaled by XYMultiplyFactor and rounded as in
                // CheckConfigurationDevelopment_ChangeConfigurationMethod. These writes are not
                // wrapped in SuspendEvents.
                CoolX.Value = (UInt16)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalCoolest.Value) * XYMultiplyFactor);


                CoolY.Value = (UInt16)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalCoolest.Value) * XYMultiplyFactor);
                // Returning after the cool pair keeps a cool temperature change from reaching the
                // warm check.
                return;

            }
            // Mirrors the cool case: only a valid TcPhysicalWarmest rewrites WarmX and WarmY.
            if (e.PropertyName == FeatureSet.TunableWhite.TcPhysicalWarmest && TcPhysicalWarmest.IsValid)
            {
                WarmX.Value = (UInt16)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalWarmest.Value) * XYMultiplyFactor);


                // WarmY is written after WarmX, so for a moment the pair holds the new x with the
                // old y.
                WarmY.Value = (UInt16)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalWarmest.Value) * XYMultiplyFactor);


            }
        }

        #endregion

        #endregion validation methods
    }
}
