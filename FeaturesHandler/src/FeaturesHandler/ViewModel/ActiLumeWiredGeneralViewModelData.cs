/*
 * Holds a feature's general settings as named parameters, with numeric bounds taken from default
 * lookup tables and from the list of modes the device supports. The public constructor builds the
 * parameter dictionary, attaches the validator's validate and correct delegates, and then fixes
 * each integer parameter's Min and Max. The protected copy constructor and Copy instead take the
 * modes and values from another instance. Typed accessor properties read the dictionary through
 * the ParameterKeys names, and a write-only setter loads a device's default values. Two
 * comparisons exist: one against a model read from a device, which leaves out the calibrated
 * setpoint, and one that checks only the mode lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FeaturesHandler.ViewModelDefaults;
using FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults;

using FeatureGenerics.ViewModel;

using Languages.Strings;

namespace FeaturesHandler.ViewModel
{
    public partial class ActiLumeWiredGeneralViewModelData : FeatureViewModel
    {
        public ActiLumeWiredGeneralViewModelData(string featureId, string readableName, List<int> availableModes, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;

            AvailableModes = availableModes;
            // An empty list is rejected as well as null, because the mode range set below needs at
            // least one value to take Min and Max from.
            if (AvailableModes == null || !AvailableModes.Any()) { throw new ArgumentNullException(P_AvailableModes); }

            ValidateModelDelegate = ActiLumeWiredGeneralViewModelValidator.ValidateModel;
            CorrectModelDelegate = ActiLumeWiredGeneralViewModelValidator.CorrectModel;

            // The dictionary must exist before the bound assignments below, which index it by key
            // and cast each entry to Parameter<int>; run earlier, those lookups would find no
            // entry.
            InitializeParameterDictionary();

            // Only the keys of these tables matter here: each integer parameter's range runs from
            // the smallest key to the largest, so keys {0, 1, 3} give Min 0 and Max 3 even though
            // 2 is not a key. An empty table would make Keys.Min() throw
            // InvalidOperationException. Mode takes its range from AvailableModes instead, so [2,
            // 5, 3] gives 2 to 5, and CalibratedSetpoint uses the fixed minimum and maximum
            // defaults.
            Dictionary<int, string> configurations = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.Configurations;
            Dictionary<int, string> irChannels = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.IrChannels;
            Dictionary<int, string> nightModeHoldTimes = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.NightModeHoldTimes;
            Dictionary<int, string> nightModeBackgroundLevels = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.NightModeBackgroundLevels;
            Dictionary<int, string> nightModeProlongTimes = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.NightModeProlongTimes;
            Dictionary<int, string> regions = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.Regions;
            Dictionary<int, string> occupancyModes = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.OccupancyModes;
            Dictionary<int, string> presenceSensorSensitivityValues = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.PresenceSensorSensitivityValues;

            ((Parameter<int>)Parameters[ParameterKeys.Configuration]).Min = configurations.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.Configuration]).Max = configurations.Keys.Max();

            ((Parameter<int>)Parameters[ParameterKeys.Mode]).Min = AvailableModes.Min();
            ((Parameter<int>)Parameters[ParameterKeys.Mode]).Max = AvailableModes.Max();

            ((Parameter<int>)Parameters[ParameterKeys.IrChannel]).Min = irChannels.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.IrChannel]).Max = irChannels.Keys.Max();

            ((Parameter<int>)Parameters[ParameterKeys.Region]).Min = regions.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.Region]).Max = regions.Keys.Max();

            ((Parameter<int>)Parameters[ParameterKeys.OccupancySharing]).Min = occupancyModes.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.OccupancySharing]).Max = occupancyModes.Keys.Max();

            ((Parameter<int>)Parameters[ParameterKeys.PresenceSensorSensitivity]).Min = presenceSensorSensitivityValues.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.PresenceSensorSensitivity]).Max = presenceSensorSensitivityValues.Keys.Max();

            ((Parameter<int>)Parameters[ParameterKeys.CalibratedSetpoint]).Min = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.MinCalibratedSetpoint;
            ((Parameter<int>)Parameters[ParameterKeys.CalibratedSetpoint]).Max = ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.MaxCalibratedSetpoint;

            ((Parameter<int>)Parameters[ParameterKeys.NightModeHoldTime]).Min = nightModeHoldTimes.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.NightModeHoldTime]).Max = nightModeHoldTimes.Keys.Max();

            ((Parameter<int>)Parameters[ParameterKeys.NightModeBackgroundLevel]).Min = nightModeBackgroundLevels.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.NightModeBackgroundLevel]).Max = nightModeBackgroundLevels.Keys.Max();

            ((Parameter<int>)Parameters[ParameterKeys.NightModeProlongTime]).Min = nightModeProlongTimes.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.NightModeProlongTime]).Max = nightModeProlongTimes.Keys.Max();
        }

        /// <summary>
        /// Builds a fresh parameter dictionary and a separate copy of the mode list, so the clone
        /// shares neither object with the source, then hands the source to base.Copy.
        /// </summary>
        protected ActiLumeWiredGeneralViewModelData(ActiLumeWiredGeneralViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            AvailableModes = new List<int>(model.AvailableModes);

            ValidateModelDelegate = ActiLumeWiredGeneralViewModelValidator.ValidateModel;
            CorrectModelDelegate = ActiLumeWiredGeneralViewModelValidator.CorrectModel;

            InitializeParameterDictionary();

            // This calls base.Copy rather than the overridden Copy, so the override's
            // InvokeViewModelChanged call is skipped while the clone is still being built.
            base.Copy(model);
        }

        /// <summary>
        /// These are the mode numbers the device supports. The public constructor requires at least
        /// one, and Copy and the copy constructor replace the list with a new one rather than
        /// sharing the source's.
        /// </summary>
        public List<int> AvailableModes { get; private set; }

        /// <summary>
        /// Each accessor looks the entry up on every read, so after InitializeParameterDictionary
        /// replaces Parameters they return the new entries. The cast type must match the Parameter
        /// type created there.
        /// </summary>
        public Parameter<int> Configuration => (Parameter<int>)Parameters[ParameterKeys.Configuration];
        public Parameter<int> Mode => (Parameter<int>)Parameters[ParameterKeys.Mode];
        public Parameter<int> IrChannel => (Parameter<int>)Parameters[ParameterKeys.IrChannel];
        public Parameter<int> Region => (Parameter<int>)Parameters[ParameterKeys.Region];
        public Parameter<int> OccupancySharing => (Parameter<int>)Parameters[ParameterKeys.OccupancySharing];
        public Parameter<bool> LocalDaylightSensing => (Parameter<bool>)Parameters[ParameterKeys.LocalDaylightSensing];
        public Parameter<bool> LocalPresenceSensing => (Parameter<bool>)Parameters[ParameterKeys.LocalPresenceSensing];
        public Parameter<int> PresenceSensorSensitivity => (Parameter<int>)Parameters[ParameterKeys.PresenceSensorSensitivity];
        public Parameter<int> CalibratedSetpoint => (Parameter<int>)Parameters[ParameterKeys.CalibratedSetpoint];
        public Parameter<int> NightModeHoldTime => (Parameter<int>)Parameters[ParameterKeys.NightModeHoldTime];
        public Parameter<int> NightModeBackgroundLevel => (Parameter<int>)Parameters[ParameterKeys.NightModeBackgroundLevel];
        public Parameter<int> NightModeProlongTime => (Parameter<int>)Parameters[ParameterKeys.NightModeProlongTime];
        public Parameter<bool> SendHvacMessages => (Parameter<bool>)Parameters[ParameterKeys.SendHvacMessages];
        public Parameter<bool> DaliOccupancyReporting => (Parameter<bool>)Parameters[ParameterKeys.DaliOccupancyReporting];

        /// <summary>
        /// This property is write-only. Assigning a device's defaults copies each of its fourteen
        /// values into the matching parameter's Value, one parameter at a time in the order below.
        /// </summary>
        internal DeviceSpecificDefaults.IActiLumeWiredGeneralDeviceSpecificDefaults DeviceSpecificDefault
        {
            set
            {
                Configuration.Value = value.Configuration;
                Mode.Value = value.Mode;
                IrChannel.Value = value.IrChannel;
                Region.Value = value.Region;
                OccupancySharing.Value = value.OccupancySharing;
                LocalDaylightSensing.Value = value.LocalDaylightSensing;
                LocalPresenceSensing.Value = value.LocalPresenceSensing;
                PresenceSensorSensitivity.Value = value.PresenceSensorSensitivity;
                CalibratedSetpoint.Value = value.CalibratedSetpoint;
                NightModeHoldTime.Value = value.NightModeHoldTime;
                NightModeBackgroundLevel.Value = value.NightModeBackgroundLevel;
                NightModeProlongTime.Value = value.NightModeProlongTime;
                SendHvacMessages.Value = value.SendHvacMessages;
                DaliOccupancyReporting.Value = value.DaliOccupancyReporting;
            }
        }

        /// <summary>
        /// Clone goes through the protected copy constructor, so the result has its own parameter
        /// dictionary and mode list.
        /// </summary>
        public override object Clone()
        {
            return new ActiLumeWiredGeneralViewModelData(this);
        }

        /// <summary>
        /// Compares against a model read back from a device. Feature version, the mode list in
        /// order, and HasEnabled always count. Parameter values count only when
        /// compareConfiguration is true, and even then CalibratedSetpoint is left out. Any other
        /// model type gives false.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is ActiLumeWiredGeneralViewModelData otherVM)) { return false; }

            bool equalsExceptCalibratedSetpoint = FeatureVersion == otherVM.FeatureVersion;
            // SequenceEqual is order-sensitive, so [1, 2] and [2, 1] count as different.
            equalsExceptCalibratedSetpoint &= AvailableModes.SequenceEqual(otherVM.AvailableModes);
            equalsExceptCalibratedSetpoint &= (HasEnabled == otherVM.HasEnabled);
            if (compareConfiguration) { equalsExceptCalibratedSetpoint &= ParametersAreEqualExcept(new List<string>() { ParameterKeys.CalibratedSetpoint }, otherVM); }

            return equalsExceptCalibratedSetpoint;
        }

        /// <summary>
        /// Rejects any other model type with an ArgumentException. Otherwise it takes a new copy of
        /// the mode list before base.Copy and finally raises a change notification with false.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            if (!(model is ActiLumeWiredGeneralViewModelData modelConcreteType))
            {
                throw new ArgumentException(P_CopyWrongType(GetType().Name, model.GetType().Name));
            }

            AvailableModes = new List<int>(modelConcreteType.AvailableModes);

            base.Copy(modelConcreteType);

            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Checks only the mode lists, element by element in order; parameter values are not
        /// compared. For example, [1, 2, 3] against [1, 2, 4] fails at index 2, while two equal
        /// lists give true.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            ActiLumeWiredGeneralViewModelData concreteViewModel;

            if (!(other is ActiLumeWiredGeneralViewModelData))
            {
                return false;
            }

            concreteViewModel = (ActiLumeWiredGeneralViewModelData)other;

            // Equal counts are checked first so the indexed lookup in the next step cannot run
            // past the end of the other list.
            if (AvailableModes.Count != concreteViewModel?.AvailableModes.Count)
            {
                return false;
            }

            return AvailableModes.Where((t, i) => t != concreteViewModel.AvailableModes[i]).Any() == false;
        }

        /// <summary>
        /// The method is sealed, so no derived class can override a method that both constructors
        /// call. Each call replaces Parameters with new entries keyed by ParameterKeys, each
        /// carrying a StringsViewModel string. The setpoint, hold, background and prolong
        /// parameters also get a unit string.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                {ParameterKeys.Configuration, new Parameter<int>(ParameterKeys.Configuration, StringsViewModel.ccf) },
                {ParameterKeys.Mode, new Parameter<int>(ParameterKeys.Mode, StringsViewModel.cdw) },
                {ParameterKeys.IrChannel, new Parameter<int>(ParameterKeys.IrChannel, StringsViewModel.cch) },
                {ParameterKeys.Region, new Parameter<int>(ParameterKeys.Region, StringsViewModel.ccq) },
                {ParameterKeys.OccupancySharing, new Parameter<int>(ParameterKeys.OccupancySharing, StringsViewModel.cco) },
                {ParameterKeys.LocalDaylightSensing, new Parameter<bool>(ParameterKeys.LocalDaylightSensing, StringsViewModel.cci) },
                {ParameterKeys.LocalPresenceSensing, new Parameter<bool>(ParameterKeys.LocalPresenceSensing, StringsViewModel.ccj) },
                {ParameterKeys.PresenceSensorSensitivity, new Parameter<int>(ParameterKeys.PresenceSensorSensitivity, StringsViewModel.ccp) },
                {ParameterKeys.CalibratedSetpoint, new Parameter<int>(ParameterKeys.CalibratedSetpoint, StringsViewModel.cce) { Unit = StringsViewModel.cfd } },
                {ParameterKeys.NightModeHoldTime, new Parameter<int>(ParameterKeys.NightModeHoldTime, StringsViewModel.ccm) { Unit = StringsViewModel.cfh } },
                {ParameterKeys.NightModeBackgroundLevel, new Parameter<int>(ParameterKeys.NightModeBackgroundLevel, StringsViewModel.ccl) { Unit = StringsViewModel.cfq } },
                {ParameterKeys.NightModeProlongTime, new Parameter<int>(ParameterKeys.NightModeProlongTime, StringsViewModel.ccn) { Unit = StringsViewModel.cfh } },
                {ParameterKeys.SendHvacMessages, new Parameter<bool>(ParameterKeys.SendHvacMessages, StringsViewModel.ccr) },
                {ParameterKeys.DaliOccupancyReporting, new Parameter<bool>(ParameterKeys.DaliOccupancyReporting, StringsViewModel.ccg) },
            };
        }

        /// <summary>
        /// Keys are built with nameof, so each one equals its own property name; for example,
        /// ParameterKeys.Mode is "Mode". Renaming a property here therefore changes the key.
        /// </summary>
        private static class ParameterKeys
        {
            public static string Configuration => nameof(Configuration);
            public static string Mode => nameof(Mode);
            public static string IrChannel => nameof(IrChannel);
            public static string Region => nameof(Region);
            public static string OccupancySharing => nameof(OccupancySharing);
            public static string LocalDaylightSensing => nameof(LocalDaylightSensing);
            public static string LocalPresenceSensing => nameof(LocalPresenceSensing);
            public static string PresenceSensorSensitivity => nameof(PresenceSensorSensitivity);
            public static string CalibratedSetpoint => nameof(CalibratedSetpoint);
            public static string NightModeHoldTime => nameof(NightModeHoldTime);
            public static string NightModeBackgroundLevel => nameof(NightModeBackgroundLevel);
            public static string NightModeProlongTime => nameof(NightModeProlongTime);
            public static string SendHvacMessages => nameof(SendHvacMessages);
            public static string DaliOccupancyReporting => nameof(DaliOccupancyReporting);
        }
    }
}
