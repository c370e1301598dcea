/*
 * Holds the energy-meter feature's state for a view: a dictionary of named, typed parameters for
 * energy, power and reset status, plus a list of meter values and two flags. Both constructors
 * build the dictionary first, because every typed property reads its entry from it by key and
 * casts the result. The public constructor then sets ranges and zero start values, while the
 * private one copies state from another instance for Clone. The unit setters turn a signed byte
 * unit code into a unit string and write it to a group of parameters, choosing the group by
 * feature version. Copy and Clone each give the target its own value list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureEnergyMeter
{
    /// <summary>
    /// Feature full qualified view model class
    /// </summary>
    public class EnergyMeterViewModelData : FeatureViewModel
    {
        #region fields

        /// <summary>
        /// Starts as an empty list, so a freshly built instance returns an empty Values rather than
        /// null. The internal setter raises a change notification for Values; the private copy
        /// constructor writes this field directly and raises none.
        /// </summary>
        private IList<EnergyMeterValue> _values = new List<EnergyMeterValue>();

        #endregion

        #region Properties because Serialization

        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        /// <value>The values.</value>
        public IList<EnergyMeterValue> Values { get { return _values; } internal set { _values = value; base.InvokePropertyChanged(PropName.Values); } }

        /// <summary>
        /// Indicates whether the energy counter is reset automatically.
        /// </summary>
        public bool AutoResetEnergy { get; set; }

        #endregion

        #region FeatureSpecific Properties

        /// <summary>
        /// Each typed parameter property looks up its key in Parameters on every read and casts the
        /// entry. The dictionary indexer throws if the key is missing, and the cast throws if the
        /// entry was registered with another value type, so keys and types here must match
        /// InitializeParameterDictionary.
        /// </summary>
        public Parameter<ulong> Energy { get { return (Parameter<ulong>)Parameters[ParameterNames.EnergyName]; } }

        /// <summary>
        /// Total counter; its unit is set only through SetEnergyConsumedTotalUnit, independent of
        /// Energy.
        /// </summary>
        public Parameter<ulong> EnergyTotal { get { return (Parameter<ulong>)Parameters[ParameterNames.EnergyTotalName]; } }

        /// <summary>
        /// Starts with the watt-hour string, and no unit setter in this class changes it;
        /// HasActualPowerConsumption is a separate flag and does not add or remove this entry.
        /// </summary>
        public Parameter<ulong> ActualPowerConsumption { get { return (Parameter<ulong>)Parameters[ParameterNames.ActualPowerConsumptionName]; } }

        /// <summary>
        /// For feature versions below EnergyMeterVersion_4, SetUnitForEnergy writes this unit; from
        /// that version on, SetUnitForEnergyResettable does.
        /// </summary>
        public Parameter<ulong> ActiveEnergyResettableConsumption { get { return (Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyResettableConsumptionName]; } }

        /// <summary>
        /// Unit written by SetUnitForEnergyResettable below EnergyMeterVersion_4 and by
        /// SetUnitForEnergy from that version on.
        /// </summary>
        public Parameter<ulong> ActiveEnergyConsumption { get { return (Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyConsumptionName]; } }

        /// <summary>
        /// Power entries get their unit only from SetUnitForPower, which updates this and the other
        /// two power parameters together.
        /// </summary>
        public Parameter<ulong> ActivePowerConsumption { get { return (Parameter<ulong>)Parameters[ParameterNames.ActivePowerConsumptionName]; } }

        public Parameter<ulong> ApparentEnergyConsumption { get { return (Parameter<ulong>)Parameters[ParameterNames.ApparentEnergyConsumptionName]; } }

        public Parameter<ulong> ApparentEnergyResettableConsumption { get { return (Parameter<ulong>)Parameters[ParameterNames.ApparentEnergyResettableConsumptionName]; } }

        public Parameter<ulong> ApparentPowerConsumption { get { return (Parameter<ulong>)Parameters[ParameterNames.ApparentPowerConsumptionName]; } }

        /// <summary>
        /// Loadside energy entries follow the same version rule as the other energy entries: they
        /// are written only when the feature version is EnergyMeterVersion_4 or above.
        /// </summary>
        public Parameter<ulong> ActiveEnergyLoadsideConsumption { get { return (Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyLoadsideConsumptionName]; } }

        public Parameter<ulong> ActiveEnergyLoadsideResettableConsumption { get { return (Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyLoadsideResettableConsumptionName]; } }

        public Parameter<ulong> ActivePowerLoadsideConsumption { get { return (Parameter<ulong>)Parameters[ParameterNames.ActivePowerLoadsideConsumptionName]; } }

        /// <summary>
        /// This shows if the Resettable Active / Apparent Energy Consumption is available
        /// </summary>
        public Parameter<bool> ResetEnabled { get { return (Parameter<bool>)Parameters[ParameterNames.ResetEnabledName]; } }

        /// <summary>
        /// This shows if the Actual Power Consumption is available
        /// </summary>
        public bool HasActualPowerConsumption { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EnergyMeterViewModelData"/> class.
        /// </summary>
        /// <param name="featureId">The feature identifier.</param>
        /// <param name="readableName">Name of the readable.</param>
        /// <param name="featureVersion">The feature version.</param>
        /// <param name="featureIdExtension">The feature ID Extension.</param>
        public EnergyMeterViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Clears the inherited enable flag before parameters are built;
            // EqualsViewModelFromDevice compares this flag between two models.
            base.HasEnabled = false;
            // The dictionary must exist before InitializeParameterValues runs, since that method
            // reaches every parameter through the typed properties, which index into Parameters.
            InitializeParameterDictionary();
            // Gives every numeric parameter the range 0 to ulong.MaxValue with start value 0, and
            // ResetEnabled the start value false.
            InitializeParameterValues();
        }

        /// <summary>
        /// Within this class only Clone calls this. It passes the source's identity values to the
        /// base, builds its own parameter dictionary, then copies state; unlike the public
        /// constructor it calls neither InitializeParameterValues nor sets HasEnabled itself.
        /// </summary>
        private EnergyMeterViewModelData(EnergyMeterViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {

            // Creates this instance's own dictionary and Parameter objects before base.Copy runs,
            // so the typed properties resolve on the clone.
            InitializeParameterDictionary();

            #region Set Properties

            base.Copy(model);
            HasActualPowerConsumption = model.HasActualPowerConsumption;
            // A new list with the same entries, so adding or removing values on the clone leaves
            // the source's list unchanged. Writing the field skips the Values change notification
            // that the property setter would raise.
            _values = new List<EnergyMeterValue>(model.Values);

            #endregion
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <returns></returns>
        public List<EnergyMeterValue> GetValues()
        {
            // Returns a snapshot: ToList copies the entries into a new List, so callers can add or
            // remove items in the result without touching Values. Throws if Values was set to
            // null.
            return Values.ToList();
        }

        /// <summary>
        /// Sets the (energy) energy consumed unit.
        /// </summary>
        /// <param name="energyConsumedUnit">The energy consumed unit.</param>
        public void SetEnergyConsumedUnit(sbyte energyConsumedUnit)
        {
            // Codes that GetEnergyUnitString does not recognise leave Energy with the
            // no-unit-found string rather than its previous unit.
            Energy.Unit = GetEnergyUnitString(energyConsumedUnit);
        }

        /// <summary>
        /// Sets the unit of the energy values.
        /// </summary>
        /// <param name="energyConsumedUnit">The unit code.</param>
        public void SetUnitForEnergy(sbyte energyConsumedUnit)
        {
            string unit = GetEnergyUnitString(energyConsumedUnit);
            // Version split, for example: a feature whose FeatureVersion is below
            // EnergyMeterVersion_4 gets the decoded unit written to
            // ActiveEnergyResettableConsumption only and returns. At EnergyMeterVersion_4 or
            // above, the three non-resettable energy parameters are updated and
            // ActiveEnergyResettableConsumption is left as it was.
            if (base.FeatureVersion < (int)EnergyMeterFeature.EnergyMeterFeatureVersion.EnergyMeterVersion_4)
            {
                ActiveEnergyResettableConsumption.Unit = unit;
                return;
            }

            ActiveEnergyConsumption.Unit = unit;
            ApparentEnergyConsumption.Unit = unit;
            ActiveEnergyLoadsideConsumption.Unit = unit;
        }

        /// <summary>
        /// Sets the unit of the power values.
        /// </summary>
        /// <param name="energyConsumedUnit">The unit code.</param>
        public void SetUnitForPower(sbyte energyConsumedUnit)
        {
            // Decodes with GetPowerUnitString, then applies one unit to all three power parameters
            // regardless of feature version; ActualPowerConsumption is not among them.
            string unit = GetPowerUnitString(energyConsumedUnit);
            ActivePowerConsumption.Unit = unit;
            ApparentPowerConsumption.Unit = unit;
            ActivePowerLoadsideConsumption.Unit = unit;
        }

        /// <summary>
        /// Sets the energy consumed total unit.
        /// </summary>
        /// <param name="energyConsumedUnit">The energy consumed unit.</param>
        public void SetEnergyConsumedTotalUnit(sbyte energyConsumedUnit)
        {
            // Independent of Energy, so the two counters may carry different units.
            EnergyTotal.Unit = GetEnergyUnitString(energyConsumedUnit);
        }

        /// <summary>
        /// Gets the value of the Parameter
        /// </summary>
        /// <returns>The unit of the parameter</returns>
        public string GetEnergyConsumedUnit()
        {
            // Returns the stored string, which starts as the watt-hour string from
            // InitializeParameterDictionary.
            return Energy.Unit;
        }

        /// <summary>
        /// Gets the value of the Parameter
        /// </summary>
        /// <returns>The unit of the parameter</returns>
        public string GetEnergyConsumedTotalUnit()
        {
            return EnergyTotal.Unit;
        }

        /// <summary>
        /// Counterpart of SetUnitForEnergy for the resettable counters. Below EnergyMeterVersion_4
        /// only ActiveEnergyConsumption is written; from that version on, the three resettable
        /// energy parameters are. On old versions each of the two setters thus writes the parameter
        /// that the other setter writes on new versions.
        /// </summary>
        public void SetUnitForEnergyResettable(sbyte energyConsumedUnit)
        {
            string unit = GetEnergyUnitString(energyConsumedUnit);
            if (base.FeatureVersion < (int)EnergyMeterFeature.EnergyMeterFeatureVersion.EnergyMeterVersion_4)
            {
                ActiveEnergyConsumption.Unit = unit;
                return;
            }

            ActiveEnergyResettableConsumption.Unit = unit;
            ApparentEnergyResettableConsumption.Unit = unit;
            ActiveEnergyLoadsideResettableConsumption.Unit = unit;
        }

        /// <summary>
        /// Gets the value of the Parameter
        /// </summary>
        /// <returns>The unit of the parameter</returns>
        public string GetActiveEnergyResettableUnit()
        {
            // Below EnergyMeterVersion_4 this reflects the last SetUnitForEnergy call, not
            // SetUnitForEnergyResettable.
            return ActiveEnergyResettableConsumption.Unit;
        }
        #region our getters and setters

        /// <summary>
        /// Gets the value of the Parameter
        /// </summary>
        /// <returns>The unit of the parameter</returns>
        public string GetActiveEnergyUnit()
        {
            // Below EnergyMeterVersion_4 this reflects the last SetUnitForEnergyResettable call,
            // not SetUnitForEnergy.
            return ActiveEnergyConsumption.Unit;
        }

        /// <summary>
        /// Gets the value of the Parameter
        /// </summary>
        /// <returns>The unit of the parameter</returns>
        public string GetActivePowerUnit()
        {
            // Changed only through SetUnitForPower, which sets the apparent and loadside power
            // units to the same string, so GetApparentPowerUnit and GetActivePowerLoadsideUnit
            // report the same value after that call.
            return ActivePowerConsumption.Unit;
        }

        /// <summary>
        /// Gets the value of the Parameter
        /// </summary>
        /// <returns>The unit of the parameter</returns>
        public string GetApparentEnergyUnit()
        {
            return ApparentEnergyConsumption.Unit;
        }

        /// <summary>
        /// Gets the value of the Parameter
        /// </summary>
        /// <returns>The unit of the parameter</returns>
        public string GetApparentEnergyResettableUnit()
        {
            return ApparentEnergyResettableConsumption.Unit;
        }

        /// <summary>
        /// Gets the value of the Parameter
        /// </summary>
        /// <returns>The unit of the parameter</returns>
        public string GetApparentPowerUnit()
        {
            return ApparentPowerConsumption.Unit;
        }

        /// <summary>
        /// Gets the value of the Parameter
        /// </summary>
        /// <returns>The unit of the parameter</returns>
        public string GetActiveEnergyLoadsideUnit()
        {
            // Written by SetUnitForEnergy only at EnergyMeterVersion_4 or above; no unit setter in
            // this class changes it on older versions.
            return ActiveEnergyLoadsideConsumption.Unit;
        }

        /// <summary>
        /// Gets the value of the Parameter
        /// </summary>
        /// <returns>The unit of the parameter</returns>
        public string GetActiveEnergyLoadsideResettableUnit()
        {
            // Written by SetUnitForEnergyResettable only at EnergyMeterVersion_4 or above; no unit
            // setter in this class changes it on older versions.
            return ActiveEnergyLoadsideResettableConsumption.Unit;
        }

        /// <summary>
        /// Gets the value of the Parameter
        /// </summary>
        /// <returns>The unit of the parameter</returns>
        public string GetActivePowerLoadsideUnit()
        {
            return ActivePowerLoadsideConsumption.Unit;
        }

        #endregion

        #region FeatureViewModel interface implementation

        /// <summary>
        /// Creates a copy of the current object
        /// </summary>
        /// <returns>
        /// A copy of the current object
        /// </returns>
        public override object Clone()
        {
            // Goes through the private copy constructor, so the clone has its own parameter
            // dictionary and value list.
            return new EnergyMeterViewModelData(this);
        }

        /// <summary>
        /// Two models count as equal here when the other is an EnergyMeterViewModelData with the
        /// same HasEnabled and FeatureVersion. Parameter values, units, Values,
        /// HasActualPowerConsumption and AutoResetEnergy are not compared, and compareEnable and
        /// compareConfiguration do not change the result.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            EnergyMeterViewModelData otherModel = other as EnergyMeterViewModelData;
            // A null argument or another feature type gives false rather than an exception, since
            // the as cast yields null for both.
            if (otherModel == null)
                return false;

            EnergyMeterViewModelData thisWm = this;
            return (thisWm.HasEnabled == otherModel.HasEnabled) &&
                (thisWm.FeatureVersion == otherModel.FeatureVersion);
        }

        /// <summary>
        /// Overwrites this instance from another energy meter model. The order is inherited state
        /// via base.Copy, then the added flag and a fresh copy of the value list, then a
        /// view-model-changed notification, so listeners are notified after all fields are set.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            EnergyMeterViewModelData energyModel = model as EnergyMeterViewModelData;
            // A null argument and a model of another feature type both end here with
            // ArgumentException, since as returns null in either case.
            if (energyModel == null)
                throw new ArgumentException("Unknown Parameter");

            base.Copy(model);

            #region Set Properties

            HasActualPowerConsumption = energyModel.HasActualPowerConsumption;
            // Goes through the property setter, so a Values change notification fires in addition
            // to the InvokeViewModelChanged call below.
            Values = new List<EnergyMeterValue>(energyModel.Values);
            InvokeViewModelChanged(false);

            #endregion
        }

        #region InitializeParameterDictionary

        /// <summary>
        /// Initializes the parameter dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            #region init parameters

            // Replaces any existing dictionary, so calling this again discards earlier Parameter
            // objects and their values. Each key must be added once; Dictionary.Add throws on a
            // duplicate.
            Parameters = new Dictionary<string, Parameter>();
            
            // Energy entries start with the watt-hour unit string and power entries with the watts
            // string; the unit setters overwrite these later.
            Parameters.Add(ParameterNames.EnergyName, new Parameter<ulong>(ParameterNames.EnergyName, Strings.LocalizedText11, true, 0, false) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_WattsPerHour });

            Parameters.Add(ParameterNames.EnergyTotalName, new Parameter<ulong>(ParameterNames.EnergyTotalName, Strings.LocalizedText12, true, 0, false) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_WattsPerHour });

            Parameters.Add(ParameterNames.ActualPowerConsumptionName, new Parameter<ulong>(ParameterNames.ActualPowerConsumptionName, Strings.LocalizedText07, true, 0, false) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_WattsPerHour });

            Parameters.Add(ParameterNames.ActiveEnergyConsumptionName, new Parameter<ulong>(ParameterNames.ActiveEnergyConsumptionName, Strings.LocalizedText03, true, 0, false) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_WattsPerHour });

            Parameters.Add(ParameterNames.ActiveEnergyResettableConsumptionName, new Parameter<ulong>(ParameterNames.ActiveEnergyResettableConsumptionName, Strings.LocalizedText04, true, 0, false) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_WattsPerHour });

            Parameters.Add(ParameterNames.ActivePowerConsumptionName, new Parameter<ulong>(ParameterNames.ActivePowerConsumptionName, Strings.LocalizedText06, true, 0, false) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Watts });

            Parameters.Add(ParameterNames.ApparentEnergyConsumptionName, new Parameter<ulong>(ParameterNames.ApparentEnergyConsumptionName, Strings.LocalizedText08, true, 0, false) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_WattsPerHour });

            Parameters.Add(ParameterNames.ApparentEnergyResettableConsumptionName, new Parameter<ulong>(ParameterNames.ApparentEnergyResettableConsumptionName, Strings.LocalizedText09, true, 0, false) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_WattsPerHour });

            Parameters.Add(ParameterNames.ApparentPowerConsumptionName, new Parameter<ulong>(ParameterNames.ApparentPowerConsumptionName, Strings.LocalizedText10, true, 0, false) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Watts });

            Parameters.Add(ParameterNames.ActiveEnergyLoadsideConsumptionName, new Parameter<ulong>(ParameterNames.ActiveEnergyLoadsideConsumptionName, Strings.LocalizedText01, true, 0, false) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_WattsPerHour });

            Parameters.Add(ParameterNames.ActiveEnergyLoadsideResettableConsumptionName, new Parameter<ulong>(ParameterNames.ActiveEnergyLoadsideResettableConsumptionName, Strings.LocalizedText02, true, 0, false) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_WattsPerHour });

            Parameters.Add(ParameterNames.ActivePowerLoadsideConsumptionName, new Parameter<ulong>(ParameterNames.ActivePowerLoadsideConsumptionName, Strings.LocalizedText05, true, 0, false) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Watts });

            // The only boolean entry; ResetEnabled casts it to Parameter<bool>, so registering it
            // with another value type would make that property throw.
            Parameters.Add(ParameterNames.ResetEnabledName, new Parameter<bool>(ParameterNames.ResetEnabledName, Strings.LocalizedText13, true, 0, false));

            #endregion
        }

        #endregion

        #endregion

        /// <summary>
        /// Sets the limits and the start values of the parameters.
        /// </summary>
        private void InitializeParameterValues()
        {
            // Every counter gets the full ulong range with zero as its start value.
            EnergyTotal.Min = 0;
            EnergyTotal.Value = 0;
            EnergyTotal.Max = ulong.MaxValue;

            Energy.Min = 0;
            Energy.Value = 0;
            Energy.Max = ulong.MaxValue;

            ActualPowerConsumption.Min = 0;
            ActualPowerConsumption.Value = 0;
            ActualPowerConsumption.Max = ulong.MaxValue;

            ActiveEnergyConsumption.Min = 0;
            ActiveEnergyConsumption.Value = 0;
            ActiveEnergyConsumption.Max = ulong.MaxValue;

            ActiveEnergyResettableConsumption.Min = 0;
            ActiveEnergyResettableConsumption.Value = 0;
            ActiveEnergyResettableConsumption.Max = ulong.MaxValue;

            ActivePowerConsumption.Min = 0;
            ActivePowerConsumption.Value = 0;
            ActivePowerConsumption.Max = ulong.MaxValue;

            ApparentEnergyConsumption.Min = 0;
            ApparentEnergyConsumption.Value = 0;
            ApparentEnergyConsumption.Max = ulong.MaxValue;

            ApparentEnergyResettableConsumption.Min = 0;
            ApparentEnergyResettableConsumption.Value = 0;
            ApparentEnergyResettableConsumption.Max = ulong.MaxValue;

            ApparentPowerConsumption.Min = 0;
            ApparentPowerConsumption.Value = 0;
            ApparentPowerConsumption.Max = ulong.MaxValue;

            ActiveEnergyLoadsideConsumption.Min = 0;
            ActiveEnergyLoadsideConsumption.Value = 0;
            ActiveEnergyLoadsideConsumption.Max = ulong.MaxValue;

            ActiveEnergyLoadsideResettableConsumption.Min = 0;
            ActiveEnergyLoadsideResettableConsumption.Value = 0;
            ActiveEnergyLoadsideResettableConsumption.Max = ulong.MaxValue;

            ActivePowerLoadsideConsumption.Min = 0;
            ActivePowerLoadsideConsumption.Value = 0;
            ActivePowerLoadsideConsumption.Max = ulong.MaxValue;

            // Min and Max cover both boolean values, so any bool is in range; the start value is
            // false.
            ResetEnabled.Min = false;
            ResetEnabled.Max = true;
            ResetEnabled.Value = false;

            // Cleared here as well, so a freshly built model reports no actual power consumption
            // until a caller sets the flag.
            HasActualPowerConsumption = false;
        }

        /// <summary>
        /// Gets the unit string for energy values.
        /// </summary>
        /// <param name="energyConsumedUnit">The unit code.</param>
        /// <returns>The unit string</returns>
        private string GetEnergyUnitString(sbyte energyConsumedUnit)
        {
            // Maps the signed byte code through the Local.EnergyConsumedUnits constants. Example:
            // the KiloWattPerHour code returns ViewModel_KiloWattPerHour, while a code matching no
            // case returns ViewModel_NoUnitFound.
            switch (energyConsumedUnit)
            {
                case Local.EnergyConsumedUnits.Watts:
                    return FeatureGenericStrings.ViewModel_Watts;
                case Local.EnergyConsumedUnits.KiloWatt:
                    return FeatureGenericStrings.ViewModel_KiloWatt;
                case Local.EnergyConsumedUnits.MegaWatt:
                    return FeatureGenericStrings.ViewModel_MegaWatt;
                case Local.EnergyConsumedUnits.WattsPerHour:
                    return FeatureGenericStrings.ViewModel_WattsPerHour;
                case Local.EnergyConsumedUnits.KiloWattPerHour:
                    return FeatureGenericStrings.ViewModel_KiloWattPerHour;
                case Local.EnergyConsumedUnits.MegaWattPerHour:
                    return FeatureGenericStrings.ViewModel_MegaWattPerHour;
                default:
                    return FeatureGenericStrings.ViewModel_NoUnitFound;
            }
        }

        /// <summary>
        /// Gets the unit string for power values.
        /// </summary>
        /// <param name="energyConsumedUnit">The unit code.</param>
        /// <returns>The unit string</returns>
        private string GetPowerUnitString(sbyte energyConsumedUnit)
        {
            // Handles the same six codes with the same results as GetEnergyUnitString, so a
            // watt-hour code passed for power yields the watt-hour string; unknown codes again
            // give ViewModel_NoUnitFound.
            switch (energyConsumedUnit)
            {
                case Local.EnergyConsumedUnits.Watts:
                    return FeatureGenericStrings.ViewModel_Watts;
                case Local.EnergyConsumedUnits.KiloWatt:
                    return FeatureGenericStrings.ViewModel_KiloWatt;
                case Local.EnergyConsumedUnits.MegaWatt:
                    return FeatureGenericStrings.ViewModel_MegaWatt;
                case Local.EnergyConsumedUnits.WattsPerHour:
                    return FeatureGenericStrings.ViewModel_WattsPerHour;
                case Local.EnergyConsumedUnits.KiloWattPerHour:
                    return FeatureGenericStrings.ViewModel_KiloWattPerHour;
                case Local.EnergyConsumedUnits.MegaWattPerHour:
                    return FeatureGenericStrings.ViewModel_MegaWattPerHour;
                default:
                    return FeatureGenericStrings.ViewModel_NoUnitFound;
            }
        }


        #endregion

        #region Static member declaration

        /// <summary>
        /// Holds the name string passed to InvokePropertyChanged by the Values setter; it matches
        /// the name of the Values property.
        /// </summary>
        private static class PropName
        {
            public static String Values { get { return "Values"; } }
        }
        /// <summary>
        /// Dictionary keys for Parameters, also passed as each Parameter's name. Each must be
        /// distinct, since InitializeParameterDictionary adds them with Dictionary.Add; renaming
        /// one changes the key stored in every new instance.
        /// </summary>
        private static class ParameterNames
        {
            public static string EnergyTotalName { get { return "EnergyConsumedTotal"; } }
            public static string EnergyName { get { return "EnergyConsumed"; } }
            public static string ActualPowerConsumptionName { get { return "ActualPowerConsumption"; } }
            public static string ActiveEnergyConsumptionName { get { return "ActiveEnergyConsumption"; } }
            public static string ActiveEnergyResettableConsumptionName { get { return "ActiveEnergyResettableConsumption"; } }
            public static string ActivePowerConsumptionName { get { return "ActivePowerConsumption"; } }
            public static string ApparentEnergyConsumptionName { get { return "ApparentEnergyConsumption"; } }
            public static string ApparentEnergyResettableConsumptionName { get { return "ApparentEnergyResettableConsumption"; } }
            public static string ApparentPowerConsumptionName { get { return "ApparentPowerConsumption"; } }
            public static string ResetEnabledName { get { return "ResetEnabled"; } }

            public static string ActiveEnergyLoadsideConsumptionName { get { return "ActiveEnergyLoadsideConsumption"; } }
            public static string ActiveEnergyLoadsideResettableConsumptionName { get { return "ActiveEnergyLoadsideResettableConsumption"; } }
            public static string ActivePowerLoadsideConsumptionName { get { return "ActivePowerLoadsideConsumption"; } }

        }
        #endregion
    }
}
