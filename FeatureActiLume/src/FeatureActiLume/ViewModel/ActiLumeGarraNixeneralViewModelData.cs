using System;
using System.Collections.Generic;
using System.Linq;

using FeatureActiLume.ViewModelDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator.ViewModelValidator;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// General ActiLume wireless ViewModel class.
    /// </summary>
    public class ActiLumeGarraNixeneralViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Available Modes for this particular instance based on
        /// device device type and version, or driver type.
        /// </summary>
        public List<int> AvailableModes { get; private set; }

        /// <summary>
        /// Constructs a default data model that acts as the factory default settings
        /// </summary>
        public ActiLumeGarraNixeneralViewModelData(
            string featureId, 
            string readableName, 
            List<int> availableModes,
            int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // HasEnabled is set before the parameter dictionary is built; every Parameters lookup
            // below depends on InitializeParameterDictionary having run first.
            HasEnabled = ActiLumeGarraNixeneralViewModelDefaults.HasEnabled;
            InitializeParameterDictionary();

            // The correct and validate delegates are wired here and again in the copy constructor,
            // so a clone validates with the same rules as a factory model.
            CorrectModelDelegate = ActiLumeGarraNixeneralValidator.ValidateModel;
            ValidateModelDelegate = ActiLumeGarraNixeneralValidator.Validate;

            // available modes based on device
            AvailableModes = availableModes;

            ((Parameter<int>)Parameters[ParameterNames.Mode]).Value = AvailableModes.Any() ? AvailableModes.Min() : 0;
            ((Parameter<int>)Parameters[ParameterNames.Mode]).Min = AvailableModes.Any() ? AvailableModes.Min() : 0;
            ((Parameter<int>)Parameters[ParameterNames.Mode]).Max = AvailableModes.Any() ? AvailableModes.Max() : 0;
            ((Parameter<int>)Parameters[ParameterNames.RegionKey]).Value = ActiLumeGarraNixeneralViewModelDefaults.MinRegion;
            ((Parameter<int>)Parameters[ParameterNames.RegionKey]).Max = ActiLumeGarraNixeneralViewModelDefaults.MaxRegion;
            // Limits and the starting value come from the keys of the IR channel table, so that
            // table must hold at least one entry or Max and Min throw on an empty sequence.
            var irChannels = ActiLumeGarraNixeneralViewModelDefaults.IrChannels;
            ((Parameter<int>)Parameters[ParameterNames.RegionKey]).Min = ActiLumeGarraNixeneralViewModelDefaults.MinRegion;
            ((Parameter<int>)Parameters[ParameterNames.CalibratedSetpointKey]).Min = ActiLumeGarraNixeneralViewModelDefaults.MinCalibratedSetpoint;
            ((Parameter<int>)Parameters[ParameterNames.CalibratedSetpointKey]).Max = ActiLumeGarraNixeneralViewModelDefaults.MaxCalibratedSetpoint;
            ((Parameter<int>)Parameters[ParameterNames.CalibratedSetpointKey]).Value = ActiLumeGarraNixeneralViewModelDefaults.MinCalibratedSetpoint;
            ((Parameter<int>)Parameters[ParameterNames.IrChannelKey]).Max = irChannels.Keys.Max();
            ((Parameter<int>)Parameters[ParameterNames.IrChannelKey]).Min = irChannels.Keys.Min();
            ((Parameter<int>)Parameters[ParameterNames.IrChannelKey]).Value = irChannels.Keys.Min();
            ((Parameter<int>)Parameters[ParameterNames.SetpointCorrectionFactorKey]).Min = ActiLumeGarraNixeneralViewModelDefaults.MinSetpointCorrectionFactor;
            ((Parameter<int>)Parameters[ParameterNames.SetpointCorrectionFactorKey]).Max = ActiLumeGarraNixeneralViewModelDefaults.MaxSetpointCorrectionFactor;
            ((Parameter<int>)Parameters[ParameterNames.SetpointCorrectionFactorKey]).Value = ActiLumeGarraNixeneralViewModelDefaults.MinSetpointCorrectionFactor;
            // As with the IR channels, the override range and default are the smallest and largest
            // keys of this table, which must not be empty.
            var occupancyModeOverrideValues = ActiLumeGarraNixeneralViewModelDefaults.OccupancyModeOverrideValues;
            ((Parameter<int>)Parameters[ParameterNames.OccupancyModeOverrideKey]).Max = occupancyModeOverrideValues.Keys.Max();
            ((Parameter<int>)Parameters[ParameterNames.OccupancyModeOverrideKey]).Min = occupancyModeOverrideValues.Keys.Min();
            ((Parameter<int>)Parameters[ParameterNames.OccupancyModeOverrideKey]).Value = occupancyModeOverrideValues.Keys.Min();
            ((Parameter<bool>)Parameters[ParameterNames.BurnInKey]).Value = ActiLumeGarraNixeneralViewModelDefaults.BurnIn;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected ActiLumeGarraNixeneralViewModelData(ActiLumeGarraNixeneralViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The list is copied rather than shared, so later changes to the source model's modes
            // do not reach the clone.
            AvailableModes = new List<int>(model.AvailableModes);
            // The parameters must exist before Copy runs, because base.Copy writes into this
            // model's own parameter set.
            InitializeParameterDictionary();
            ValidateModelDelegate = ActiLumeGarraNixeneralValidator.Validate;
            CorrectModelDelegate = ActiLumeGarraNixeneralValidator.ValidateModel;
            // Copy also raises the view model changed notification, so a freshly cloned model
            // reports a change once.
            Copy(model);
        }

        /// <summary>
        /// Region parameter.
        /// </summary>
        public Parameter<int> Region
        {
            // Every accessor casts the dictionary entry to a fixed type; changing a parameter's
            // type in InitializeParameterDictionary without changing it here throws
            // InvalidCastException.
            get
            {
                return (Parameter<int>)Parameters[ParameterNames.RegionKey];
            }
        }

        /// <summary>
        /// Mode parameter.
        /// </summary>
        public Parameter<int> Mode
        {
            get
            {
                return (Parameter<int>)Parameters[ParameterNames.Mode];
            }
        }

        /// <summary>
        /// Setpoint parameter.
        /// </summary>
        public Parameter<int> CalibratedSetpoint
        {
            get
            {
                return (Parameter<int>)Parameters[ParameterNames.CalibratedSetpointKey];
            }
        }

        /// <summary>
        /// Ir Channel parameter.
        /// </summary>
        public Parameter<int> IrChannel
        {
            get
            {
                return (Parameter<int>)Parameters[ParameterNames.IrChannelKey];
            }
        }

        /// <summary>
        /// Burn In parameter.
        /// </summary>
        public Parameter<bool> BurnIn
        {
            get
            {
                return (Parameter<bool>)Parameters[ParameterNames.BurnInKey];
            }
        }

        /// <summary>
        /// Setpoint Correction Factor parameter.
        /// </summary>
        public Parameter<int> SetpointCorrectionFactor
        {
            get
            {
                return (Parameter<int>)Parameters[ParameterNames.SetpointCorrectionFactorKey];
            }
        }

        /// <summary>
        /// Occupancy Mode Override parameter.
        /// </summary>
        public Parameter<int> OccupancyModeOverride
        {
            get
            {
                return (Parameter<int>)Parameters[ParameterNames.OccupancyModeOverrideKey];
            }
        }

        /// <summary>
        /// Clone method; Used in commands to clone a viewmodel.
        /// </summary>
        public override object Clone()
        {
            // Goes through the copy constructor, so the clone gets its own parameter set and its
            // own list of modes.
            return new ActiLumeGarraNixeneralViewModelData(this);
        }

        /// <summary>
        /// Method to compare 'this' ViewModel to another ViewModel to determine if they are the same.
        /// Should only return false if can read data back off device.  Do not include values that
        /// cannot be read back off the device.
        /// Use enable boolean flag to determine if enable should be compared
        /// Also use a configuration flag to determine if configuration should be compared.  
        /// 
        /// It is important to note that this compare is not meant to be symmetric, as this
        /// method is called in the NeedsRepair computation.  If you want a symmetric compare,
        /// use the Equals method, which calls this one.
        /// </summary>
        public override bool EqualsViewModelFromDevice(
            FeatureViewModel other, 
            bool compareEnable, 
            bool compareConfiguration)
        {
            // NOTE: otherModel can be null
            var otherModel = other as ActiLumeGarraNixeneralViewModelData;
            // A null or other model type is never equal, so a mismatched read-back always counts
            // as different.
            if (otherModel == null)
            {
                return false;
            }

            // The feature version is always compared; the enable flag and the configuration are
            // compared only when their flags ask for it.
            bool isEqual = FeatureVersion == otherModel.FeatureVersion;

            if (compareEnable)
            {
                isEqual &= HasEnabled == otherModel.HasEnabled;
            }

            // How to compare object not type Parameter 
            isEqual &= AvailableModes.SequenceEqual(otherModel.AvailableModes);

            // Calibrated setpoint and region are left out of the device comparison, so a
            // difference in either alone never makes this return false.
            if (compareConfiguration)
            {
                isEqual &= ParametersAreEqualExcept(
                    new List<string>()
                    {
                        ActiLumeGarraNixeneralViewModelData.ParameterNames.CalibratedSetpointKey,
                        ActiLumeGarraNixeneralViewModelData.ParameterNames.RegionKey
                    },
                    otherModel);
            }

            return isEqual;
        }

        /// <summary>
        /// Copy the configuration paramters of the passed in model to this one.  ONLY COPIES THOSE
        /// PARAMETERS THAT ARE SHOWABLE!!!  NOT PARAMETERS THAT THE USER CANNOT SEE.  
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // Only this exact model type (or a subclass) can be copied; anything else, including
            // null, throws rather than copying part of it.
            var otherModel = model as ActiLumeGarraNixeneralViewModelData;
            if (otherModel == null)
            {
                throw new ArgumentException("Cannot Copy " + ReadableName);
            }
            // The modes are replaced before base.Copy so that listeners notified afterwards see
            // the new mode list.
            AvailableModes = new List<int>(otherModel.AvailableModes);
            base.Copy(otherModel);
            // The change is raised after all values are in place, so handlers never see a
            // half-copied model.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Overridden method which Extended Equals is called by this classes Equals(obj) method of this FeatureViewModel.
        /// Derived classes must override this ExtendedEquals method and apply the same sense of what is being compared
        /// for its one level, as its base to compare the entire data structure.
        /// Returns Equals(FeatureViewModel) symmetric compare.
        /// </summary>
        /// <returns></returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            // NOTE: otherModel can be null
            var otherModel = other as ActiLumeGarraNixeneralViewModelData;
            // Only the available modes are compared at this level; parameters and version are left
            // to the base Equals that calls this.
            if (otherModel == null)
            {
                return false;
            }

            // check that available modes are the same
            if (AvailableModes.Count != otherModel.AvailableModes.Count)
            {
                return false;
            }

            // The counts already match here, so indexing otherModel by i stays in range; the order
            // of modes matters, so the same modes in another order are not equal.
            for (int i = 0; i < AvailableModes.Count; i++)
            {
                if (AvailableModes[i] != otherModel.AvailableModes[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Initializes the mapping between property IDs and FeatureViewModel.Parameters.
        /// Don't forget to call InvokeViewModelChanged whenever you create a new Parameter.
        /// </summary>
        public override sealed void InitializeParameterDictionary()
        {
            // Building a new dictionary drops every previous value, so callers set limits and
            // values only after this call. The method is sealed because constructors call it.
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    ParameterNames.RegionKey, 
                    new Parameter<int>(
                        ParameterNames.RegionKey,
                        "Region",
                        true,
                        unchecked((ulong)ActiLumeWirelessPropertyID.Region),
                        false)
                },
                {
                    ParameterNames.Mode, 
                    new Parameter<int>(
                        ParameterNames.Mode,
                        "Mode",
                        true,
                        unchecked((ulong)ActiLumeWirelessPropertyID.Mode),
                        false)
                },
                {
                    ParameterNames.CalibratedSetpointKey, 
                    new Parameter<int>(
                        ParameterNames.CalibratedSetpointKey,
                        "Setpoint",
                        true,
                        unchecked((ulong)ActiLumeWirelessPropertyID.CalibratedSetpoint),
                        false){ Unit = FeatureGenericStrings.ViewModel_Lux }
                },
                {
                    ParameterNames.IrChannelKey,
                    new Parameter<int>(
                        ParameterNames.IrChannelKey,
                        "IR Channel",
                        true,
                        unchecked((ulong)ActiLumeWirelessPropertyID.IrChannel),
                        false)
                },
                {
                    ParameterNames.BurnInKey, 
                    new Parameter<bool>(
                        ParameterNames.BurnInKey,
                        "Burn In",
                        true,
                        unchecked((ulong)ActiLumeWirelessPropertyID.BurnIn),
                        false)
                },
                {
                    ParameterNames.SetpointCorrectionFactorKey, 
                    new Parameter<int>(
                        ParameterNames.SetpointCorrectionFactorKey,
                        "Setpoint Correction",
                        true,
                        unchecked((ulong)ActiLumeWirelessPropertyID.SetpointCorrectionFactor),
                        false){ Unit = FeatureGenericStrings.ViewModel_Percentage }
                },
                {
                    ParameterNames.OccupancyModeOverrideKey, 
                    new Parameter<int>(
                        ParameterNames.OccupancyModeOverrideKey,
                        "Occupancy Mode Override",
                        true,
                        unchecked((ulong)ActiLumeWirelessPropertyID.OccupancyModeOverride),
                        false)
                }
            };
        }

        #region Parameter Names

        /// <summary>
        /// These strings key the Parameters dictionary and are compared by name in
        /// ParametersAreEqualExcept, so renaming one changes which parameter is excluded or looked
        /// up.
        /// </summary>
        private static class ParameterNames
        {
            public static string RegionKey { get { return "Region"; } }
            public static string Mode { get { return "Mode"; } }
            public static string CalibratedSetpointKey { get { return "CalibratedSetpoint"; } }
            public static string IrChannelKey { get { return "IrChannel"; } }
            public static string BurnInKey { get { return "BurnIn"; } }
            public static string SetpointCorrectionFactorKey { get { return "SetpointCorrectionFactor"; } }
            public static string OccupancyModeOverrideKey { get { return "OccupancyModeOverride"; } }
        }
        #endregion

        /// <summary>
        /// Sets only the values and leaves Min and Max as the constructor set them, so a device
        /// default outside those limits is stored as given.
        /// </summary>
        internal void ApplyDeviceDefaults(IActiLumeGarraNixeneralDeviceSpecificDefaults deviceDefaults)
        {
            this.Region.Value = deviceDefaults.Region;
            this.Mode.Value = deviceDefaults.Mode;
            this.CalibratedSetpoint.Value = deviceDefaults.CalibratedSetpoint;
            this.IrChannel.Value = deviceDefaults.IrChannel;
            this.BurnIn.Value = deviceDefaults.BurnIn;
            this.SetpointCorrectionFactor.Value = deviceDefaults.SetpointCorrectionFactor;
            this.OccupancyModeOverride.Value = deviceDefaults.OccupancyModeOverride;
        }
    }
}
