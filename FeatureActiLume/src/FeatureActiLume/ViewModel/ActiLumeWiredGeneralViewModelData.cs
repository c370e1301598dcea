/*
 * Holds the editable settings of a wired general feature as fourteen typed parameters in the base
 * class's Parameters dictionary. Each parameter is reached through a property that looks it up by
 * key and casts it. The public constructor builds the dictionary, then sets each numeric
 * parameter's Min and Max from the key sets of shared default tables or from the caller's list of
 * allowed modes. Cloning, copying and comparison all carry AvailableModes alongside the
 * parameters. ApplyDeviceDefaults overwrites every parameter value from a device-specific defaults
 * object, and validation and correction go to ActiLumeWiredGeneralValidator through two model
 * delegates.
 */
namespace FeatureActiLume.ViewModel {
    using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
    using FeatureGenerics.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Every parameter property depends on InitializeParameterDictionary having run, so both
    /// constructors call it before any parameter is read or written.
    /// </summary>
    public class ActiLumeWiredGeneralViewModelData : FeatureViewModel {
        #region Parameter names

        /// <summary>
        /// Each key is fetched from StringTable on every access because the members are
        /// expression-bodied properties. The same key is both the dictionary key and the
        /// parameter's own name in InitializeParameterDictionary, so the two must stay identical.
        /// </summary>
        private static class ParameterNames {
            public static string ConfigurationKey => StringTable.aro(27660);

            /// <summary>
            /// Unlike its neighbours this member has no Key suffix, but it is used the same way,
            /// for the Mode parameter.
            /// </summary>
            public static string Mode => StringTable.aro(27678);

            public static string IrChannelKey => StringTable.aro(27675);

            public static string RegionKey => StringTable.aro(27665);

            public static string OccupancySharingKey => StringTable.aro(27688);

            public static string LocalDaylightSensingKey => StringTable.aro(27705);

            public static string LocalPresenceSensingKey => StringTable.aro(27714);

            public static string PresenceSensorSensitivityKey => StringTable.aro(27759);

            /// <summary>
            /// CalibratedSetpoint is the one parameter left out of the configuration comparison in
            /// EqualsViewModelFromDevice.
            /// </summary>
            public static string CalibratedSetpointKey => StringTable.aro(27765); // Parameter Type: Int

            public static string NightModeHoldTimeKey => StringTable.aro(27776);

            public static string NightModeBackgroundLevelKey => StringTable.aro(27822);

            public static string NightModeProlongTimeKey => StringTable.aro(27831);

            public static string SendHvacMessagesKey => StringTable.aro(27840);

            public static string DaliOccupancyReportingKey => StringTable.aro(27857);

        }

        #endregion
        /// <summary>
        /// availableModes lists the mode values this instance accepts and must hold at least one
        /// value; featureVersion defaults to 1 and featureIdExtension may stay null.
        /// </summary>
        public ActiLumeWiredGeneralViewModelData(string featureId, string readableName, List<int> availableModes, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension) {

            // HasEnabled starts false here, and EqualsViewModelFromDevice compares it when
            // compareEnable is set.
            this.HasEnabled = false;

            this.AvailableModes = availableModes;
            // An empty list is rejected with the same exception as null, which also keeps the Min
            // and Max calls on the list below from running on an empty sequence.
            if(this.AvailableModes == null || !this.AvailableModes.Any()) {
                throw new ArgumentNullException(nameof(availableModes));
            }

            // Both constructors assign these same two delegates, so a clone validates and corrects
            // the same way as its source.
            this.ValidateModelDelegate = ActiLumeWiredGeneralValidator.Validate;
            this.CorrectModelDelegate = ActiLumeWiredGeneralValidator.ValidateModel;
            // The dictionary must exist before the range assignments below, since every property
            // indexes Parameters by key.
            this.InitializeParameterDictionary();

            // Each range spans the smallest to the largest key of its default table, so gaps
            // between keys stay inside it: keys {0, 2, 5} give Min 0 and Max 5, and 3 still lies
            // within range.
            var allConfigs = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.Configurations;
            this.Configuration.Min = allConfigs.Keys.Min();
            this.Configuration.Max = allConfigs.Keys.Max();
            // The Mode range comes from the caller's list instead of a table; for [3, 1, 4] Min is
            // 1 and Max is 4, and 2 falls inside that range although it is not in the list.
            this.Mode.Min = this.AvailableModes.Min();
            this.Mode.Max = this.AvailableModes.Max();
            var allIrChannels = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.IrChannels;
            this.IrChannel.Min = allIrChannels.Keys.Min();
            this.IrChannel.Max = allIrChannels.Keys.Max();
            var allRegions = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.Regions;
            this.Region.Min = allRegions.Keys.Min();
            this.Region.Max = allRegions.Keys.Max();
            var allOccupancyModes = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.OccupancyModes;
            this.OccupancySharing.Min = allOccupancyModes.Keys.Min();
            this.OccupancySharing.Max = allOccupancyModes.Keys.Max();
            var allSensitivity = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.PresenceSensorSensitivityValues;
            this.PresenceSensorSensitivity.Min = allSensitivity.Keys.Min();
            this.PresenceSensorSensitivity.Max = allSensitivity.Keys.Max();
            // CalibratedSetpoint has no table and takes its bounds from two constants.
            this.CalibratedSetpoint.Min = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.MinCalibratedSetpoint;
            this.CalibratedSetpoint.Max = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.MaxCalibratedSetpoint;
            var allHoldTimes = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.NightModeHoldTimes;
            this.NightModeHoldTime.Min = allHoldTimes.Keys.Min();
            this.NightModeHoldTime.Max = allHoldTimes.Keys.Max();
            var allBackgroundLevels = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.NightModeBackgroundLevels;
            this.NightModeBackgroundLevel.Min = allBackgroundLevels.Keys.Min();
            this.NightModeBackgroundLevel.Max = allBackgroundLevels.Keys.Max();
            var allProlongTimes = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.NightModeProlongTimes;
            this.NightModeProlongTime.Min = allProlongTimes.Keys.Min();
            // The boolean parameters LocalDaylightSensing, LocalPresenceSensing, SendHvacMessages
            // and DaliOccupancyReporting are given no bounds.
            this.NightModeProlongTime.Max = allProlongTimes.Keys.Max();
        }

        /// <summary>
        /// Used by Clone. It calls base.Copy directly, so unlike the public Copy it does not raise
        /// the changed notification.
        /// </summary>
        protected ActiLumeWiredGeneralViewModelData(ActiLumeWiredGeneralViewModelData model)
            :base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension) {

            // A new list, so later changes to either model's modes do not reach the other.
            this.AvailableModes = new List<int>(model.AvailableModes);

            this.ValidateModelDelegate = ActiLumeWiredGeneralValidator.Validate;

            this.CorrectModelDelegate = ActiLumeWiredGeneralValidator.ValidateModel;

            // This instance gets its own dictionary before base.Copy runs; without it the
            // parameter properties would have nothing to look up.
            this.InitializeParameterDictionary();

            base.Copy(model);
        }

        #region Properties

        /// <summary>
        /// The public constructor keeps the caller's list itself, while Copy and the copy
        /// constructor each store a new List built from the source.
        /// </summary>
        public List<int> AvailableModes { get; private set; }

        /// <summary>
        /// Each property casts to Parameter&lt;int&gt; or Parameter&lt;bool&gt;. That type must
        /// match the one created for the same key in InitializeParameterDictionary, or the cast
        /// throws InvalidCastException.
        /// </summary>
        public FeatureGenerics.ViewModel.Parameter<int> Configuration
            => (FeatureGenerics.ViewModel.Parameter<int>)this.Parameters[ParameterNames.ConfigurationKey];
        public FeatureGenerics.ViewModel.Parameter<int> Mode
            => (FeatureGenerics.ViewModel.Parameter<int>)this.Parameters[ParameterNames.Mode];
        public FeatureGenerics.ViewModel.Parameter<int> IrChannel
            => (FeatureGenerics.ViewModel.Parameter<int>)this.Parameters[ParameterNames.IrChannelKey];
        public FeatureGenerics.ViewModel.Parameter<int> Region
            => (FeatureGenerics.ViewModel.Parameter<int>)this.Parameters[ParameterNames.RegionKey];
        public FeatureGenerics.ViewModel.Parameter<int> OccupancySharing
            => (FeatureGenerics.ViewModel.Parameter<int>)this.Parameters[ParameterNames.OccupancySharingKey];
        public FeatureGenerics.ViewModel.Parameter<bool> LocalDaylightSensing
            => (FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[ParameterNames.LocalDaylightSensingKey];
        public FeatureGenerics.ViewModel.Parameter<bool> LocalPresenceSensing
            => (FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[ParameterNames.LocalPresenceSensingKey];
        public FeatureGenerics.ViewModel.Parameter<int> PresenceSensorSensitivity
            => (FeatureGenerics.ViewModel.Parameter<int>)this.Parameters[ParameterNames.PresenceSensorSensitivityKey];
        public FeatureGenerics.ViewModel.Parameter<int> CalibratedSetpoint
            => (FeatureGenerics.ViewModel.Parameter<int>)this.Parameters[ParameterNames.CalibratedSetpointKey];
        public FeatureGenerics.ViewModel.Parameter<int> NightModeHoldTime
            => (FeatureGenerics.ViewModel.Parameter<int>)this.Parameters[ParameterNames.NightModeHoldTimeKey];
        public FeatureGenerics.ViewModel.Parameter<int> NightModeBackgroundLevel
            => (FeatureGenerics.ViewModel.Parameter<int>)this.Parameters[ParameterNames.NightModeBackgroundLevelKey];
        public FeatureGenerics.ViewModel.Parameter<int> NightModeProlongTime
            => (FeatureGenerics.ViewModel.Parameter<int>)this.Parameters[ParameterNames.NightModeProlongTimeKey];
        public FeatureGenerics.ViewModel.Parameter<bool> SendHvacMessages
            => (FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[ParameterNames.SendHvacMessagesKey];
        public FeatureGenerics.ViewModel.Parameter<bool> DaliOccupancyReporting
            => (FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[ParameterNames.DaliOccupancyReportingKey];
        #endregion

        /// <summary>
        /// Returns an independent copy through the protected copy constructor.
        /// </summary>
        public override object Clone() {
            return new ActiLumeWiredGeneralViewModelData(this);
        }

        /// <summary>
        /// Returns false for null or for another view model type. Otherwise every selected check
        /// runs and is combined with &amp;=, so any single mismatch makes the result false.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration) {

            ActiLumeWiredGeneralViewModelData model = other as ActiLumeWiredGeneralViewModelData;

            if(model == null) return false;

            bool equal = this.FeatureVersion == model.FeatureVersion;
            // Modes must match in the same order: [1, 2] and [2, 1] compare unequal.
            equal &= this.AvailableModes.SequenceEqual(model.AvailableModes);
            if(compareConfiguration) {
                // CalibratedSetpoint is skipped, so two models that differ only in that value
                // still count as equal here.
                equal &= this.ParametersAreEqualExcept(new List<string> { ParameterNames.CalibratedSetpointKey }, model);
            }

            if(compareEnable) {
                equal &= this.HasEnabled == model.HasEnabled;
            }

            return equal;
        }

        /// <summary>
        /// Accepts only this same type; anything else, null included, fails the pattern match and
        /// throws ArgumentException.
        /// </summary>
        public override void Copy(FeatureViewModel model) {
            if(!(model is ActiLumeWiredGeneralViewModelData m)) {
                throw new ArgumentException(nameof(model));
            }
            // Modes are copied before the base parameters, and the changed notification fires only
            // after both are in place.
            this.AvailableModes = new List<int>(m.AvailableModes);
            base.Copy(m);
            this.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares only AvailableModes, element by element and in order. Null or another type
        /// gives false, because comparing Count with a null int? from model?. is false.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other) {

            ActiLumeWiredGeneralViewModelData model = other as ActiLumeWiredGeneralViewModelData;
            // For [1, 2, 3] against [1, 2, 4] the counts match, index 2 differs, so Any is true
            // and the result is false.
            return this.AvailableModes.Count == model?.AvailableModes.Count && !this.AvailableModes.Where((mode, index) => mode != model.AvailableModes[index]).Any();
        }

        /// <summary>
        /// Sealed, so the constructors' calls here always build this exact set of fourteen
        /// parameters. It replaces Parameters outright, so any values held before are dropped.
        /// </summary>
        public sealed override void InitializeParameterDictionary() {
            // Every entry is built with the same flag and number arguments. CalibratedSetpoint,
            // NightModeHoldTime, NightModeBackgroundLevel and NightModeProlongTime also get a
            // Unit: lux, minutes, percentage and minutes.
            this.Parameters = new Dictionary<string, FeatureGenerics.ViewModel.Parameter>() {
                { ParameterNames.ConfigurationKey ,new Parameter<int>(ParameterNames.ConfigurationKey, Strings.awk, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false)},
                { ParameterNames.Mode ,new Parameter<int>(ParameterNames.Mode, Strings.ayb, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false)},
                { ParameterNames.IrChannelKey ,new Parameter<int>(ParameterNames.IrChannelKey, Strings.awm, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false)},
                { ParameterNames.RegionKey ,new Parameter<int>(ParameterNames.RegionKey, Strings.awv, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false)},
                { ParameterNames.OccupancySharingKey ,new Parameter<int>(ParameterNames.OccupancySharingKey, Strings.awt, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false)},
                { ParameterNames.LocalDaylightSensingKey ,new Parameter<bool>(ParameterNames.LocalDaylightSensingKey, Strings.awn, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false)},
                { ParameterNames.LocalPresenceSensingKey ,new Parameter<bool>(ParameterNames.LocalPresenceSensingKey, Strings.awo, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false)},
                { ParameterNames.PresenceSensorSensitivityKey ,new Parameter<int>(ParameterNames.PresenceSensorSensitivityKey, Strings.awu, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false)},
                { ParameterNames.CalibratedSetpointKey ,new Parameter<int>(ParameterNames.CalibratedSetpointKey, Strings.awj, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false){Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Lux}},
                { ParameterNames.NightModeHoldTimeKey ,new Parameter<int>(ParameterNames.NightModeHoldTimeKey, Strings.awr, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false){Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Minutes}},
                { ParameterNames.NightModeBackgroundLevelKey ,new Parameter<int>(ParameterNames.NightModeBackgroundLevelKey, Strings.awq, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false){Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Percentage}},
                { ParameterNames.NightModeProlongTimeKey ,new Parameter<int>(ParameterNames.NightModeProlongTimeKey, Strings.aws, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false){Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Minutes}},
                { ParameterNames.SendHvacMessagesKey ,new Parameter<bool>(ParameterNames.SendHvacMessagesKey, Strings.aww, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false)},
                { ParameterNames.DaliOccupancyReportingKey ,new Parameter<bool>(ParameterNames.DaliOccupancyReportingKey, Strings.awl, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), false)},
            };
        }

        /// <summary>
        /// Writes all fourteen parameter values from the device-specific defaults, in dictionary
        /// order. AvailableModes and the Min and Max bounds are left as they were. Internal, so
        /// only code in this assembly can reset a model this way.
        /// </summary>
        internal void ApplyDeviceDefaults(IActiLumeWiredGeneralDeviceSpecificDefaults deviceDefaults) {
            this.Configuration.Value = deviceDefaults.Configuration;
            this.Mode.Value = deviceDefaults.Mode;
            this.IrChannel.Value = deviceDefaults.IrChannel;
            this.Region.Value = deviceDefaults.Region;
            this.OccupancySharing.Value = deviceDefaults.OccupancySharing;
            this.LocalDaylightSensing.Value = deviceDefaults.LocalDaylightSensing;
            this.LocalPresenceSensing.Value = deviceDefaults.LocalPresenceSensing;
            this.PresenceSensorSensitivity.Value = deviceDefaults.PresenceSensorSensitivity;
            this.CalibratedSetpoint.Value = deviceDefaults.CalibratedSetpoint;
            this.NightModeHoldTime.Value = deviceDefaults.NightModeHoldTime;
            this.NightModeBackgroundLevel.Value = deviceDefaults.NightModeBackgroundLevel;
            this.NightModeProlongTime.Value = deviceDefaults.NightModeProlongTime;
            this.SendHvacMessages.Value = deviceDefaults.SendHvacMessages;
            this.DaliOccupancyReporting.Value = deviceDefaults.DaliOccupancyReporting;
        }
    }
}
