/*
 * Holds the readings of an energy-meter feature as a set of typed Parameter objects, along with
 * the display unit of each one. All twelve ulong readings and the bool reset flag live in the
 * inherited Parameters dictionary. The keys are the Names strings, and each property reads its
 * entry back by that key and casts it. Construction must build the dictionary before anything
 * touches a parameter. A raw sbyte unit code from the device is turned into a unit string and
 * written onto the matching parameters, and which parameters receive it can depend on
 * FeatureVersion. Cloning, copying and comparison are layered over the base FeatureViewModel, and
 * GetValues hands the whole model to a version-specific exporter.
 */
using FeatureGenerics.ViewModel;
using FeaturesHandler.ViewModel.Export.Energy;
using System.Collections.Generic;

namespace FeaturesHandler.ViewModel
{
    public class EnergyMeterViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Builds a fresh model: the dictionary comes first, then ranges and zero values, so every
        /// parameter starts in a known state.
        /// </summary>
        public EnergyMeterViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.HasEnabled = false;

            this.InitializeParameterDictionary();
            // Must run after InitializeParameterDictionary, because every accessor it uses indexes
            // the dictionary by its Names key.
            this.InitializeMinMaxValues();
        }

        /// <summary>
        /// Used only by Clone. It calls base.Copy directly rather than the override below, so no
        /// InvokeViewModelChanged is raised while cloning. InitializeMinMaxValues is not called
        /// here.
        /// </summary>
        private EnergyMeterViewModelData(EnergyMeterViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Builds a new dictionary of new Parameter objects before base.Copy runs, so the clone
            // never shares Parameter instances with the source.
            this.InitializeParameterDictionary();
            base.Copy(model);

            // HasActualPowerConsumption is outside the dictionary, so it is copied by hand.
            // AutoResetEnergy is not copied, so a clone starts with it false.
            this.HasActualPowerConsumption = model.HasActualPowerConsumption;
        }

        #region Properties

        /// <summary>
        /// A plain flag that is not in the Parameters dictionary. Nothing in this class reads or
        /// copies it.
        /// </summary>
        public bool AutoResetEnergy { get; set; }

        /// <summary>
        /// Each accessor looks its entry up on every call, so after the dictionary is rebuilt it
        /// returns the new Parameter. If an entry has a different generic type, the cast throws
        /// InvalidCastException.
        /// </summary>
        public Parameter<ulong> Energy { get { return (Parameter<ulong>)this.Parameters[Names.Energy]; } }
        public Parameter<ulong> EnergyTotal { get { return (Parameter<ulong>)this.Parameters[Names.EnergyTotal]; } }
        public Parameter<ulong> ActualPowerConsumption { get { return (Parameter<ulong>)this.Parameters[Names.ActualPowerConsumption]; } }
        public Parameter<ulong> ActiveEnergyResettableConsumption { get { return (Parameter<ulong>)this.Parameters[Names.ActiveEnergyResettableConsumption]; } }
        public Parameter<ulong> ActiveEnergyConsumption { get { return (Parameter<ulong>)this.Parameters[Names.ActiveEnergyConsumption]; } }
        public Parameter<ulong> ActivePowerConsumption { get { return (Parameter<ulong>)this.Parameters[Names.ActivePowerConsumption]; } }
        public Parameter<ulong> ApparentEnergyConsumption { get { return (Parameter<ulong>)this.Parameters[Names.ApparentEnergyConsumption]; } }
        public Parameter<ulong> ApparentEnergyResettableConsumption { get { return (Parameter<ulong>)this.Parameters[Names.ApparentEnergyResettableConsumption]; } }
        public Parameter<ulong> ApparentPowerConsumption { get { return (Parameter<ulong>)this.Parameters[Names.ApparentPowerConsumption]; } }
        public Parameter<ulong> ActiveEnergyLoadsideConsumption { get { return (Parameter<ulong>)this.Parameters[Names.ActiveEnergyLoadsideConsumption]; } }
        public Parameter<ulong> ActiveEnergyLoadsideResettableConsumption { get { return (Parameter<ulong>)this.Parameters[Names.ActiveEnergyLoadsideResettableConsumption]; } }
        public Parameter<ulong> ActivePowerLoadsideConsumption { get { return (Parameter<ulong>)this.Parameters[Names.ActivePowerLoadsideConsumption]; } }
        public Parameter<bool> ResetEnabled { get { return (Parameter<bool>)this.Parameters[Names.ResetEnabled]; } }

        /// <summary>
        /// Plain bool outside the dictionary. InitializeMinMaxValues resets it to false, and both
        /// copy paths carry it over.
        /// </summary>
        public bool HasActualPowerConsumption { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Sets only the Energy unit, regardless of FeatureVersion, using the energy mapping in
        /// GetEnergyConsumedUnitString.
        /// </summary>
        public void SetEnergyConsumedUnit(sbyte energyConsumedUnit)
        {
            this.Energy.Unit = this.GetEnergyConsumedUnitString(energyConsumedUnit);
        }

        /// <summary>
        /// Where the unit goes depends on FeatureVersion. At version 1 it lands only on
        /// ActiveEnergyResettableConsumption. At version 2 or higher it goes to
        /// ActiveEnergyConsumption, ApparentEnergyConsumption and ActiveEnergyLoadsideConsumption,
        /// and the resettable ones are left alone.
        /// </summary>
        public void SetUnitForEnergy(sbyte energyConsumedUnit)
        {
            string unit = this.GetEnergyConsumedUnitString(energyConsumedUnit);

            if (this.FeatureVersion < 2)
            {
                this.ActiveEnergyResettableConsumption.Unit = unit;
                return;
            }

            this.ActiveEnergyConsumption.Unit = unit;
            this.ApparentEnergyConsumption.Unit = unit;
            this.ActiveEnergyLoadsideConsumption.Unit = unit;
        }

        /// <summary>
        /// Applies the same unit to all three power parameters at any FeatureVersion. It uses the
        /// power mapping, so one code yields a different string than SetUnitForEnergy gives.
        /// </summary>
        public void SetUnitForPower(sbyte energyConsumedUnit)
        {
            string unit = this.GetEnergyPowerUnitString(energyConsumedUnit);

            this.ActivePowerConsumption.Unit = unit;
            this.ApparentPowerConsumption.Unit = unit;
            this.ActivePowerLoadsideConsumption.Unit = unit;
        }

        /// <summary>
        /// Like SetEnergyConsumedUnit, but for EnergyTotal.
        /// </summary>
        public void SetEnergyConsumedTotalUnit(sbyte energyConsumedUnit)
        {
            this.EnergyTotal.Unit = this.GetEnergyConsumedUnitString(energyConsumedUnit);
        }

        public string GetEnergyConsumedUnit()
        {
            return this.Energy.Unit;
        }

        public string GetEnergyConsumedTotalUnit()
        {
            return this.EnergyTotal.Unit;
        }

        /// <summary>
        /// Mirrors SetUnitForEnergy with the targets swapped. At version 1 only
        /// ActiveEnergyConsumption is set. From version 2 on, the three resettable parameters are
        /// set.
        /// </summary>
        public void SetUnitForEnergyResettable(sbyte energyConsumedUnit)
        {
            string unit = this.GetEnergyConsumedUnitString(energyConsumedUnit);

            if (this.FeatureVersion < 2)
            {
                this.ActiveEnergyConsumption.Unit = unit;
                return;
            }

            this.ActiveEnergyResettableConsumption.Unit = unit;
            this.ApparentEnergyResettableConsumption.Unit = unit;
            this.ActiveEnergyLoadsideResettableConsumption.Unit = unit;
        }

        /// <summary>
        /// These getters return whatever unit is stored right now. That is the default from
        /// InitializeParameterDictionary until one of the setters above overwrites it.
        /// </summary>
        public string GetActiveEnergyResettableUnit()
        {
            return this.ActiveEnergyResettableConsumption.Unit;
        }

        public string GetActiveEnergyUnit()
        {
            return this.ActiveEnergyConsumption.Unit;
        }

        public string GetActivePowerUnit()
        {
            return this.ActivePowerConsumption.Unit;
        }

        public string GetApparentEnergyUnit()
        {
            return this.ApparentEnergyConsumption.Unit;
        }

        public string GetApparentEnergyResettableUnit()
        {
            return this.ApparentEnergyResettableConsumption.Unit;
        }

        public string GetApparentPowerUnit()
        {
            return this.ApparentPowerConsumption.Unit;
        }

        public string GetActiveEnergyLoadsideUnit()
        {
            return this.ActiveEnergyLoadsideConsumption.Unit;
        }

        public string GetActiveEnergyLoadsideResettableUnit()
        {
            return this.ActiveEnergyLoadsideResettableConsumption.Unit;
        }

        public string GetActivePowerLoadsideUnit()
        {
            return this.ActivePowerLoadsideConsumption.Unit;
        }

        public override object Clone()
        {
            return new EnergyMeterViewModelData(this);
        }

        /// <summary>
        /// Returns false when other is null or of another type. Otherwise only HasEnabled and
        /// FeatureVersion are compared. compareEnable, compareConfiguration and every parameter
        /// value are ignored, so two models with different readings still count as equal.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            EnergyMeterViewModelData model = other as EnergyMeterViewModelData;

            if (model == null)
            {
                return false;
            }

            bool equal = this.HasEnabled == model.HasEnabled;

            equal &= this.FeatureVersion == model.FeatureVersion;

            return equal;
        }

        /// <summary>
        /// Unlike the copy constructor, this keeps the existing Parameter objects. A null model
        /// also fails the as-cast and throws the ArgumentException.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            EnergyMeterViewModelData mymodel = model as EnergyMeterViewModelData;

            if (mymodel == null)
            {
                throw new System.ArgumentException("Type of model is not correct!");
            }

            base.Copy(model);

            this.HasActualPowerConsumption = mymodel.HasActualPowerConsumption;

            // Raised only after both base and local state are copied, so listeners see a complete
            // model.
            this.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Sealed because the constructors call it, so no further subclass can override it and run
        /// before its own fields are set. Each call replaces the whole dictionary, so earlier
        /// Parameter objects, with their values and units, are dropped. Power entries default to
        /// UnitForPower, and all other ulong entries (ActualPowerConsumption included) default to
        /// UnitForConsumption.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            base.Parameters = new Dictionary<string, Parameter>()
            {
                { Names.Energy, new Parameter<ulong>(Names.Energy, StringsViewModel.EnergyConsumed) { Unit = StringsViewModel.UnitForConsumption } },
                { Names.EnergyTotal, new Parameter<ulong>(Names.EnergyTotal, StringsViewModel.EnergyConsumedTotal) { Unit = StringsViewModel.UnitForConsumption } },
                { Names.ActualPowerConsumption, new Parameter<ulong>(Names.ActualPowerConsumption, StringsViewModel.PowerConsumption) { Unit = StringsViewModel.UnitForConsumption } },
                { Names.ActiveEnergyConsumption, new Parameter<ulong>(Names.ActiveEnergyConsumption, StringsViewModel.ActiveEnergyConsumed) { Unit = StringsViewModel.UnitForConsumption } },
                { Names.ActiveEnergyResettableConsumption, new Parameter<ulong>(Names.ActiveEnergyResettableConsumption, StringsViewModel.ActiveEnergyConsumedResettable) { Unit = StringsViewModel.UnitForConsumption } },
                { Names.ActivePowerConsumption, new Parameter<ulong>(Names.ActivePowerConsumption, StringsViewModel.ActivePowerConsumed) { Unit = StringsViewModel.UnitForPower } },
                { Names.ApparentEnergyConsumption, new Parameter<ulong>(Names.ApparentEnergyConsumption, StringsViewModel.ApparentEnergyConsumed) { Unit = StringsViewModel.UnitForConsumption } },
                { Names.ApparentEnergyResettableConsumption, new Parameter<ulong>(Names.ApparentEnergyResettableConsumption, StringsViewModel.ApparentEnergyConsumedResettable) { Unit = StringsViewModel.UnitForConsumption } },
                { Names.ApparentPowerConsumption, new Parameter<ulong>(Names.ApparentPowerConsumption, StringsViewModel.ApparentPowerConsumed) { Unit = StringsViewModel.UnitForPower } },
                { Names.ActiveEnergyLoadsideConsumption, new Parameter<ulong>(Names.ActiveEnergyLoadsideConsumption, StringsViewModel.ActiveEnergyLoadsideConsumed) { Unit = StringsViewModel.UnitForConsumption } },
                { Names.ActiveEnergyLoadsideResettableConsumption, new Parameter<ulong>(Names.ActiveEnergyLoadsideResettableConsumption, StringsViewModel.ActiveEnergyLoadsideConsumedResettable) { Unit = StringsViewModel.UnitForConsumption } },
                { Names.ActivePowerLoadsideConsumption, new Parameter<ulong>(Names.ActivePowerLoadsideConsumption, StringsViewModel.ActivePowerLoadsideConsumed) { Unit = StringsViewModel.UnitForPower } },
                { Names.ResetEnabled, new Parameter<bool>(Names.ResetEnabled, StringsViewModel.ResetEnabled) { } }
            };
        }

        /// <summary>
        /// The exporter is picked by FeatureVersion alone, and it receives the whole model. What it
        /// reads is decided inside the exporter.
        /// </summary>
        public List<EnergyMeterValue> GetValues()
        {
            var exporter = EnergyMeterViewModelExporter.GetExporter(this.FeatureVersion);
            return exporter.GetValues(this);
        }

        #endregion

        #region Internal Helper Methods

        /// <summary>
        /// Each ulong reading gets the full range 0 to ulong.MaxValue and starts at 0, and
        /// ResetEnabled gets false..true and starts at false. Any parameter added to the dictionary
        /// needs matching lines here, or it keeps whatever defaults Parameter gives it.
        /// </summary>
        private void InitializeMinMaxValues()
        {
            this.EnergyTotal.Min = 0;
            this.EnergyTotal.Value = 0;
            this.EnergyTotal.Max = ulong.MaxValue;

            this.Energy.Min = 0;
            this.Energy.Value = 0;
            this.Energy.Max = ulong.MaxValue;

            this.ActualPowerConsumption.Min = 0;
            this.ActualPowerConsumption.Value = 0;
            this.ActualPowerConsumption.Max = ulong.MaxValue;

            this.ActiveEnergyConsumption.Min = 0;
            this.ActiveEnergyConsumption.Value = 0;
            this.ActiveEnergyConsumption.Max = ulong.MaxValue;

            this.ActiveEnergyResettableConsumption.Min = 0;
            this.ActiveEnergyResettableConsumption.Value = 0;
            this.ActiveEnergyResettableConsumption.Max = ulong.MaxValue;

            this.ActivePowerConsumption.Min = 0;
            this.ActivePowerConsumption.Value = 0;
            this.ActivePowerConsumption.Max = ulong.MaxValue;

            this.ApparentEnergyConsumption.Min = 0;
            this.ApparentEnergyConsumption.Value = 0;
            this.ApparentEnergyConsumption.Max = ulong.MaxValue;

            this.ApparentEnergyResettableConsumption.Min = 0;
            this.ApparentEnergyResettableConsumption.Value = 0;
            this.ApparentEnergyResettableConsumption.Max = ulong.MaxValue;

            this.ApparentPowerConsumption.Min = 0;
            this.ApparentPowerConsumption.Value = 0;
            this.ApparentPowerConsumption.Max = ulong.MaxValue;

            this.ActiveEnergyLoadsideConsumption.Min = 0;
            this.ActiveEnergyLoadsideConsumption.Value = 0;
            this.ActiveEnergyLoadsideConsumption.Max = ulong.MaxValue;

            this.ActiveEnergyLoadsideResettableConsumption.Min = 0;
            this.ActiveEnergyLoadsideResettableConsumption.Value = 0;
            this.ActiveEnergyLoadsideResettableConsumption.Max = ulong.MaxValue;

            this.ActivePowerLoadsideConsumption.Min = 0;
            this.ActivePowerLoadsideConsumption.Value = 0;
            this.ActivePowerLoadsideConsumption.Max = ulong.MaxValue;

            this.ResetEnabled.Min = false;
            this.ResetEnabled.Max = true;
            this.ResetEnabled.Value = false;

            this.HasActualPowerConsumption = false;
        }

        /// <summary>
        /// The sbyte is cast to byte before the enum cast. In the default unchecked context, -1
        /// becomes 255. Any value that matches none of the five named members falls to the default
        /// string.
        /// </summary>
        private string GetEnergyConsumedUnitString(sbyte energyConsumedUnit)
        {
            switch ((EnergyConsumedUnit)((byte)energyConsumedUnit))
            {
                default:
                    return StringsViewModel.UnitForEnergyMeter1;

                case EnergyConsumedUnit.Wh:
                    return StringsViewModel.UnitForEnergyMeter2;

                case EnergyConsumedUnit.kWh:
                    return StringsViewModel.UnitForEnergyMeter3;

                case EnergyConsumedUnit.MWh:
                    return StringsViewModel.UnitForEnergyMeter4;

                case EnergyConsumedUnit.GWh:
                    return StringsViewModel.UnitForEnergyMeter5;

                case EnergyConsumedUnit.WhHr:
                    return StringsViewModel.UnitForEnergyMeter6;
            }
        }

        private string GetEnergyPowerUnitString(sbyte energyConsumedUnit)
        {
            // Same cases as GetEnergyConsumedUnitString, but each returns the power-unit string of
            // the same index. For example, EnergyConsumedUnit.kWh gives UnitForPowerConsumed3
            // instead of UnitForEnergyMeter3.
            switch ((EnergyConsumedUnit)((byte)energyConsumedUnit))
            {
                default:
                    return StringsViewModel.UnitForPowerConsumed1;

                case EnergyConsumedUnit.Wh:
                    return StringsViewModel.UnitForPowerConsumed2;

                case EnergyConsumedUnit.kWh:
                    return StringsViewModel.UnitForPowerConsumed3;

                case EnergyConsumedUnit.MWh:
                    return StringsViewModel.UnitForPowerConsumed4;

                case EnergyConsumedUnit.GWh:
                    return StringsViewModel.UnitForPowerConsumed5;

                case EnergyConsumedUnit.WhHr:
                    return StringsViewModel.UnitForPowerConsumed6;
            }
        }

        #endregion

        #region Names

        /// <summary>
        /// Each key is the nameof of its property, so a dictionary key always equals the name of
        /// the property that reads it, and renaming a property renames its key with it.
        /// </summary>
        private static class Names
        {
            public static string EnergyTotal
            {
                get { return nameof(EnergyMeterViewModelData.EnergyTotal); }
            }

            public static string Energy
            {
                get { return nameof(EnergyMeterViewModelData.Energy); }
            }

            public static string ActualPowerConsumption
            {
                get { return nameof(EnergyMeterViewModelData.ActualPowerConsumption); }
            }

            public static string ActiveEnergyConsumption
            {
                get { return nameof(EnergyMeterViewModelData.ActiveEnergyConsumption); }
            }

            public static string ActiveEnergyResettableConsumption
            {
                get { return nameof(EnergyMeterViewModelData.ActiveEnergyResettableConsumption); }
            }

            public static string ResetEnabled
            {
                get { return nameof(EnergyMeterViewModelData.ResetEnabled); }
            }

            public static string ActivePowerConsumption
            {
                get { return nameof(EnergyMeterViewModelData.ActivePowerConsumption); }
            }

            public static string ApparentEnergyConsumption
            {
                get { return nameof(EnergyMeterViewModelData.ApparentEnergyConsumption); }
            }

            public static string ApparentEnergyResettableConsumption
            {
                get { return nameof(EnergyMeterViewModelData.ApparentEnergyResettableConsumption); }
            }

            public static string ApparentPowerConsumption
            {
                get { return nameof(EnergyMeterViewModelData.ApparentPowerConsumption); }
            }

            public static string ActiveEnergyLoadsideConsumption
            {
                get { return nameof(EnergyMeterViewModelData.ActiveEnergyLoadsideConsumption); }
            }

            public static string ActiveEnergyLoadsideResettableConsumption
            {
                get { return nameof(EnergyMeterViewModelData.ActiveEnergyLoadsideResettableConsumption); }
            }

            public static string ActivePowerLoadsideConsumption
            {
                get { return nameof(EnergyMeterViewModelData.ActivePowerLoadsideConsumption); }
            }
        }

        #endregion
    }
}
