/*
 * Holds the seven general settings of an ActiLume Wireless device (region, mode, calibrated
 * setpoint, IR channel, burn-in, setpoint correction factor and occupancy mode override) as
 * entries of the base Parameters dictionary, together with the list of modes the device offers.
 * Both constructors build that dictionary through InitializeParameterDictionary before touching
 * any entry, and the typed properties cast the entries back to Parameter<int> or Parameter<bool>.
 * The public constructor seeds values and ranges from ActiLumeGarraNixeneralViewModelDefaults and
 * the mode list, while the copy constructor, Clone and Copy duplicate the mode list and leave
 * parameter copying to the base class. Validation and correction are delegated to the static
 * ActiLumeGarraNixeneralModel methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using FeaturesHandler.Export.Feature;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.ViewModelDefaults;
using FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults;

namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// Parameter-holding class for the general settings of a ActiLume Wireless device
    /// </summary>
    public class ActiLumeGarraNixeneralViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Each name serves both as the dictionary key and as the name given to its Parameter in
        /// InitializeParameterDictionary, so lookups and display text stay in step.
        /// </summary>
        private static class ParameterNames
        {
            public static string Region => StringsViewModel.ActiLumeWirelessRegion;
            public static string Mode => StringsViewModel.ActiLumeWirelessMode;
            public static string CalibratedSetpoint => StringsViewModel.ActiLumeWirelessCalibratedSetpoint;
            public static string IrChannel => StringsViewModel.ActiLumeWirelessIrChannel;
            public static string BurnIn => StringsViewModel.ActiLumeWirelessBurnIn;
            public static string SetpointCorrectionFactor => StringsViewModel.ActiLumeWirelessSetpointCorrectionFactor;
            public static string OccupancyModeOverride => StringsViewModel.ActiLumeWirelessOccupancyModeOverride;
        }
        /// <summary>
        /// The given availableModes list is stored as passed, not copied, so later changes to that
        /// list by the caller show up in this model.
        /// </summary>
        public ActiLumeGarraNixeneralViewModelData(string featureId, string readableName, List<int> availableModes, int featureVersion = (int) FeatureVersion.FeatureVersion1, int? featureIdExtension = null) 
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The feature has no enable flag, but EqualsViewModelFromDevice still compares this
            // value between two models.
            HasEnabled = false;
            AvailableModes = availableModes;
            
            // The same two delegates are set again in the copy constructor, so a clone validates
            // and corrects in the same way as the original.
            ValidateModelDelegate = ActiLumeGarraNixeneralModel.Validate;
            CorrectModelDelegate = ActiLumeGarraNixeneralModel.Correct;

            // Must run before the seeding below, because every following line indexes Parameters
            // by name. Mode is then seeded from the mode list: for modes {3, 1, 5} its value and
            // min are 1 and its max is 5, while an empty list gives 0 for all three. IR channel
            // and occupancy mode override take the lowest and highest keys of their defaults
            // tables, and the region and calibrated setpoint values start at 0.
            InitializeParameterDictionary();

            ((Parameter<int>) Parameters[ParameterNames.Mode]).Value = AvailableModes.Any() ? AvailableModes.Min() : 0;
            ((Parameter<int>) Parameters[ParameterNames.Mode]).Min = AvailableModes.Any() ? AvailableModes.Min() : 0;
            ((Parameter<int>) Parameters[ParameterNames.Mode]).Max = AvailableModes.Any() ? AvailableModes.Max() : 0;
            ((Parameter<int>) Parameters[ParameterNames.IrChannel]).Value = ActiLumeGarraNixeneralViewModelDefaults.IrChannels.Keys.Min();
            ((Parameter<int>) Parameters[ParameterNames.IrChannel]).Min = ActiLumeGarraNixeneralViewModelDefaults.IrChannels.Keys.Min();
            ((Parameter<int>) Parameters[ParameterNames.IrChannel]).Max = ActiLumeGarraNixeneralViewModelDefaults.IrChannels.Keys.Max();
            ((Parameter<int>) Parameters[ParameterNames.Region]).Value = 0;
            ((Parameter<int>) Parameters[ParameterNames.Region]).Min = ActiLumeGarraNixeneralViewModelDefaults.MinRegion;
            ((Parameter<int>) Parameters[ParameterNames.Region]).Max = ActiLumeGarraNixeneralViewModelDefaults.MaxRegion;
            ((Parameter<int>) Parameters[ParameterNames.CalibratedSetpoint]).Value = 0;
            ((Parameter<int>) Parameters[ParameterNames.CalibratedSetpoint]).Min = ActiLumeGarraNixeneralViewModelDefaults.MinCalibratedSetpoint;
            ((Parameter<int>) Parameters[ParameterNames.CalibratedSetpoint]).Max = ActiLumeGarraNixeneralViewModelDefaults.MaxCalibratedSetpoint;
            ((Parameter<bool>) Parameters[ParameterNames.BurnIn]).Value = false;
            ((Parameter<int>) Parameters[ParameterNames.SetpointCorrectionFactor]).Value = ActiLumeGarraNixeneralViewModelDefaults.MinSetpointCorrectionFactor;
            ((Parameter<int>) Parameters[ParameterNames.SetpointCorrectionFactor]).Min = ActiLumeGarraNixeneralViewModelDefaults.MinSetpointCorrectionFactor;
            ((Parameter<int>) Parameters[ParameterNames.SetpointCorrectionFactor]).Max = ActiLumeGarraNixeneralViewModelDefaults.MaxSetpointCorrectionFactor;
            ((Parameter<int>) Parameters[ParameterNames.OccupancyModeOverride]).Value = ActiLumeGarraNixeneralViewModelDefaults.OccupancyModeOverrideValues.Keys.Min();
            ((Parameter<int>) Parameters[ParameterNames.OccupancyModeOverride]).Min = ActiLumeGarraNixeneralViewModelDefaults.OccupancyModeOverrideValues.Keys.Min();
            ((Parameter<int>) Parameters[ParameterNames.OccupancyModeOverride]).Max = ActiLumeGarraNixeneralViewModelDefaults.OccupancyModeOverrideValues.Keys.Max();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="model"></param>
        protected ActiLumeGarraNixeneralViewModelData(ActiLumeGarraNixeneralViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // A new list is made so that later edits to the source model's modes do not reach this
            // copy.
            AvailableModes = new List<int>(model.AvailableModes);
            ValidateModelDelegate = ActiLumeGarraNixeneralModel.Validate;
            CorrectModelDelegate = ActiLumeGarraNixeneralModel.Correct;
            // Fresh Parameter objects are created first, and base.Copy then fills them from the
            // source. Calling the base implementation directly skips this class's Copy override,
            // so no change event is raised while the object is still being built.
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// List of the modes from the device that can be selected
        /// </summary>
        public List<int> AvailableModes { get; private set; }

        /// <summary>
        /// Each property looks up its entry on every access, so it always reflects the dictionary's
        /// current contents, including after InitializeParameterDictionary replaces it.
        /// </summary>
        public Parameter<int> Region => (Parameter<int>) Parameters[ParameterNames.Region];
        public Parameter<int> Mode => (Parameter<int>) Parameters[ParameterNames.Mode];
        public Parameter<int> CalibratedSetpoint => (Parameter<int>) Parameters[ParameterNames.CalibratedSetpoint];
        public Parameter<int> IrChannel => (Parameter<int>) Parameters[ParameterNames.IrChannel];
        public Parameter<bool> BurnIn => (Parameter<bool>) Parameters[ParameterNames.BurnIn];
        public Parameter<int> SetpointCorrectionFactor => (Parameter<int>) Parameters[ParameterNames.SetpointCorrectionFactor];
        public Parameter<int> OccupancyModeOverride => (Parameter<int>) Parameters[ParameterNames.OccupancyModeOverride];

        /// <summary>
        /// Refresh the model based on the specified device specific defaults
        /// </summary>
        /// <param name="value"></param>
        internal IActiLumeGarraNixeneralDeviceSpecificDefaults DeviceSpecificDefaults
        {
            // Write-only: it sets the seven values from the device defaults and does not change
            // any Min or Max set in the constructor.
            set
            {
                Mode.Value = value.Mode;
                IrChannel.Value = value.IrChannel;
                Region.Value = value.Region;
                CalibratedSetpoint.Value = value.CalibratedSetpoint;
                BurnIn.Value = value.BurnIn;
                SetpointCorrectionFactor.Value = value.SetpointCorrectionFactor;
                OccupancyModeOverride.Value = value.OccupancyModeOverride;
            }
        }

        /// <summary>
        /// Returns a copy of the model
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Goes through the copy constructor, so the clone gets its own mode list and its own
            // Parameter objects.
            return new ActiLumeGarraNixeneralViewModelData(this);
        }
        
        /// <summary>
        /// Checks if the provided model is equal to the current model in terms of export data.
        /// If given enable parameter isn't equal, the method returns false.
        /// </summary>
        /// <returns></returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
            bool compareConfiguration)
        {
            // A model of any other type is never equal.
            if (!(other is ActiLumeGarraNixeneralViewModelData model))
                return false;

            // Version, HasEnabled and the mode list are always compared; the mode list must match
            // in order, so {1, 2} and {2, 1} differ.
            bool equal = FeatureVersion == model.FeatureVersion;
            equal &= HasEnabled == model.HasEnabled;
            equal &= AvailableModes.SequenceEqual(model.AvailableModes);
            // When configuration is compared, calibrated setpoint and region are left out, so two
            // models that differ only in those two values still count as equal.
            if (compareConfiguration)
                equal &= ParametersAreEqualExcept(new List<string>() { ParameterNames.CalibratedSetpoint, ParameterNames.Region}, model);
            return equal;
        }

        /// <summary>
        /// Copies the parameters of the provided model to the current model model
        /// </summary>
        /// <param name="model"></param>
        public override void Copy(FeatureViewModel model)
        {
            // Only the same type can be copied; any other type throws an ArgumentException naming
            // both types.
            if(!(model is ActiLumeGarraNixeneralViewModelData copiedModel))
                throw new ArgumentException($"Type of given model: {model.GetType()}, this model: {GetType()}");
            // The mode list is copied before the base parameter copy, and the change event is
            // raised only after both, so listeners see the finished state.
            AvailableModes = new List<int>(copiedModel.AvailableModes);
            base.Copy(model);
            InvokeViewModelChanged();
        }

        /// <summary>
        /// Checks if the available modes-lists are equal
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            // Compares only the mode lists, element by element in order; parameter values play no
            // part here.
            if (!(other is ActiLumeGarraNixeneralViewModelData model))
                return false;

            // Lists of different length are unequal, for example {1, 2} against {1, 2, 3}, without
            // any element being checked.
            int modeCount = AvailableModes.Count;
            if (modeCount != model.AvailableModes.Count)
                return false;
            
            for (int i = 0; i < AvailableModes.Count; i++)
            {
                if (AvailableModes[i] != model.AvailableModes[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Initializes the parameter dictionary
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Replaces the whole dictionary, so any Parameter object taken from it earlier is no
            // longer part of this model. Sealed so that no derived class can change it, since both
            // constructors call it.
            Parameters = new Dictionary<string, Parameter>
            {
                { ParameterNames.Region, new Parameter<int>(ParameterNames.Region, StringsViewModel.ActiLumeWirelessRegionDescription) },
                { ParameterNames.Mode, new Parameter<int>(ParameterNames.Mode, StringsViewModel.ActiLumeWirelessModeDescription) },
                { ParameterNames.CalibratedSetpoint, new Parameter<int>(ParameterNames.CalibratedSetpoint, StringsViewModel.ActiLumeWirelessCalibratedSetpointDescription) { Unit = StringsViewModel.ActiLumeWirelessCalibratedSetpointUnit} },
                { ParameterNames.IrChannel, new Parameter<int>(ParameterNames.IrChannel, StringsViewModel.ActiLumeWirelessIrChannelDescription) },
                { ParameterNames.BurnIn, new Parameter<bool>(ParameterNames.BurnIn, StringsViewModel.ActiLumeWirelessBurnInDescription) },
                { ParameterNames.SetpointCorrectionFactor, new Parameter<int>(ParameterNames.SetpointCorrectionFactor, StringsViewModel.ActiLumeWirelessSetpointCorrectionFactorDescription) { Unit = StringsViewModel.ActiLumeWirelessSetpointCorrectionFactorUnit} },
                { ParameterNames.OccupancyModeOverride, new Parameter<int>(ParameterNames.OccupancyModeOverride, StringsViewModel.ActiLumeWirelessOccupancyModeOverrideDescription) },
            };
        }
    }
}
