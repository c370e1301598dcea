/*
 * Holds the ActiLume general feature's settings as ten typed parameters in the inherited
 * Parameters dictionary, keyed by the short strings in ParameterKeys. The public constructor
 * builds that dictionary, then bounds each integer parameter from a defaults table or from fixed
 * setpoint limits. The copy constructor and Clone build a fresh dictionary and fill it through
 * base.Copy. Copy takes on another model's values and raises a change notification, and the two
 * equality methods compare with another model. ApplyDeviceDefaults writes one set of
 * device-specific values into every parameter. InitializeParameterDictionary must run before any
 * property is read, because each property casts its entry out of the dictionary.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureActiLume.ViewModelDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;


namespace FeatureActiLume.ViewModel
{
    public class ActiLumeGeneralViewModelData : FeatureViewModelWithFullFunctionality
    {
        //============
        //CONSTRUCTORS
        //============
        public ActiLumeGeneralViewModelData(string featureId, string readableName, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = ConstantTable.arr(0) != 0;

            // Each table is keyed by the integer values its parameter may take, and the smallest
            // and largest key become that parameter's Min and Max. For example, keys 0, 1 and 2
            // give Min 0 and Max 2. An empty table would make Keys.Min() throw
            // InvalidOperationException. The calibrated setpoint is bounded by the two fixed
            // constants instead.
            var regions = ActiLumeGeneralViewModelDefaults.Regions;
            var configs = ActiLumeGeneralViewModelDefaults.Configurations;
            var modes = ActiLumeGeneralViewModelDefaults.Modes;
            var occupancyModes = ActiLumeGeneralViewModelDefaults.OccupancyModes;
            var irChannels = ActiLumeGeneralViewModelDefaults.IrChannels;
            var fadeTimes = ActiLumeGeneralViewModelDefaults.FadeTimes;

            this.FullFunctionality = fullFunctionality;
            // The dictionary must exist before the bound assignments below cast entries out of it.
            // The method is sealed, so this constructor call cannot reach a subclass override.
            this.InitializeParameterDictionary();

            ((Parameter<int>)Parameters[ParameterKeys.RegionKey]).Min = regions.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.RegionKey]).Max = regions.Keys.Max();
            ((Parameter<int>)Parameters[ParameterKeys.ConfigurationKey]).Min = configs.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.ConfigurationKey]).Max = configs.Keys.Max();
            ((Parameter<int>)Parameters[ParameterKeys.Mode]).Min = modes.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.Mode]).Max = modes.Keys.Max();

            ((Parameter<int>)Parameters[ParameterKeys.CalibratedSetpointKey]).Min = ActiLumeGeneralViewModelDefaults.MinCalibratedSetpoint;
            ((Parameter<int>)Parameters[ParameterKeys.CalibratedSetpointKey]).Max = ActiLumeGeneralViewModelDefaults.MaxCalibratedSetpoint;

            ((Parameter<int>)Parameters[ParameterKeys.OccupancySharingKey]).Min = occupancyModes.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.OccupancySharingKey]).Max = occupancyModes.Keys.Max();

            ((Parameter<int>)Parameters[ParameterKeys.IrChannelKey]).Min = irChannels.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.IrChannelKey]).Max = irChannels.Keys.Max();

            ((Parameter<int>)Parameters[ParameterKeys.FadeTimeKey]).Min = fadeTimes.Keys.Min();
            ((Parameter<int>)Parameters[ParameterKeys.FadeTimeKey]).Max = fadeTimes.Keys.Max();
        }

        //Copy constructor
        protected ActiLumeGeneralViewModelData(ActiLumeGeneralViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this.FullFunctionality = model.FullFunctionality;
            // A new dictionary gives the copy its own Parameter objects instead of sharing the
            // source's.
            this.InitializeParameterDictionary();

            // This calls base.Copy rather than this.Copy, so no change notification is raised
            // while the object is being constructed.
            base.Copy(model);
        }

        //========
        //PROPERTY
        //========
        public Parameter<int> Region
        {
            // Every property casts by key. The key and generic type must match the entry made in
            // InitializeParameterDictionary, or the read throws KeyNotFoundException or
            // InvalidCastException.
            get { return (Parameter<int>)Parameters[ParameterKeys.RegionKey]; }
        }
        public Parameter<int> Mode
        {
            get { return (Parameter<int>)Parameters[ParameterKeys.Mode]; }
        }
        public Parameter<int> CalibratedSetpoint
        {
            get { return (Parameter<int>)Parameters[ParameterKeys.CalibratedSetpointKey]; }
        }
        public Parameter<int> Configuration
        {
            get { return (Parameter<int>)Parameters[ParameterKeys.ConfigurationKey]; }
        }
        public Parameter<bool> SendHvacMessages
        {
            get { return (Parameter<bool>)Parameters[ParameterKeys.SendHvacMessagesKey]; }
        }
        public Parameter<int> OccupancySharing
        {
            get { return (Parameter<int>)Parameters[ParameterKeys.OccupancySharingKey]; }
        }
        public Parameter<int> FadeTime
        {
            get { return (Parameter<int>)Parameters[ParameterKeys.FadeTimeKey]; }
        }
        public Parameter<int> IrChannel
        {
            get { return (Parameter<int>)Parameters[ParameterKeys.IrChannelKey]; }
        }
        public Parameter<bool> BurnIn
        {
            get { return (Parameter<bool>)Parameters[ParameterKeys.BurnInKey]; }
        }
        public Parameter<bool> WalkTest
        {
            get { return (Parameter<bool>)Parameters[ParameterKeys.WalkTestKey]; }
        }

        //======
        // CLONE
        //======
        public override object Clone()
        {
            // Clone goes through the copy constructor, so the result holds a separate parameter
            // dictionary.
            return new ActiLumeGeneralViewModelData(this);
        }

        /// <summary>
        /// Compares if the parameters in this instance are equal to the parameter in the passed instance.
        /// It is used to evaluate if the values received from the device is equal to those that currently displayed in the form.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // The as-cast gives null both for a null argument and for a model of another type.
            var otherModel = other as ActiLumeGeneralViewModelData;

            if (otherModel == null)
                return ConstantTable.arr(0) != 0;

            // The &= operator does not short-circuit, so every comparison below runs even after
            // one has already failed.
            bool same = this.HasEnabled == otherModel.HasEnabled;
            same &= (this.FeatureVersion == otherModel.FeatureVersion);
            same &= (this.FullFunctionality == otherModel.FullFunctionality);
            // The caller chooses whether the enabled state counts toward equality.
            if (compareEnable)
            {
                same &= (this.FeatureEnabled == otherModel.FeatureEnabled);
            }
            if (compareConfiguration)
            {
                // Each configuration parameter is compared through Parameter.Equals, in the same
                // set that ApplyDeviceDefaults writes.
                same &= this.Region.Equals(otherModel.Region);
                same &= this.OccupancySharing.Equals(otherModel.OccupancySharing);
                same &= this.BurnIn.Equals(otherModel.BurnIn);
                same &= this.Mode.Equals(otherModel.Mode);
                same &= this.Configuration.Equals(otherModel.Configuration);
                same &= this.WalkTest.Equals(otherModel.WalkTest);
                same &= this.CalibratedSetpoint.Equals(otherModel.CalibratedSetpoint);
                same &= this.IrChannel.Equals(otherModel.IrChannel);
                same &= this.SendHvacMessages.Equals(otherModel.SendHvacMessages);

                // FadeTime counts only for full-functionality models. If both models lack full
                // functionality, different fade times still leave them equal. FullFunctionality
                // was already compared, so when same is still true the other model's flag matches
                // this one.
                if(this.FullFunctionality)
                    same &= this.FadeTime.Equals(otherModel.FadeTime);
            }

            return same;
        }

        /// <summary>
        /// Copies the parameters of another instance of the same type in this instance.
        /// Notify the change of the view model
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var tmpModel = model as ActiLumeGeneralViewModelData;

            // Copy throws ArgumentException for a null model and for any other view model type.
            if (tmpModel == null)
                throw new ArgumentException("Can't Cast");

            // FullFunctionality is copied before base.Copy, so it is already in place when the
            // parameter values arrive.
            this.FullFunctionality = tmpModel.FullFunctionality;
            base.Copy(tmpModel);
            // The notification comes last, so listeners see the copied values.
            this.InvokeViewModelChanged(ConstantTable.arr(0) != 0);
        }

        //======
        //EQUALS
        //======
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var otherModel = other as ActiLumeGeneralViewModelData;

            // A null or differently typed other gives otherModel null, so the lifted comparison yields
            // false; only FullFunctionality is checked here.
            var eq = (this.FullFunctionality == otherModel?.FullFunctionality);

            return eq;
        }

        //=================
        //INITIALIZE METHOD
        //=================
        public sealed override void InitializeParameterDictionary()
        {
            // The dictionary is replaced as a whole, and any earlier Parameter objects are
            // dropped. It holds exactly ten entries, each built with the same flag and size
            // arguments. Only CalibratedSetpoint and FadeTime get a display unit, lux and seconds.
            // The collection initializer calls Add, so a repeated key would throw
            // ArgumentException.
            this.Parameters = new Dictionary<string, Parameter>()
                    {
                        {ParameterKeys.RegionKey, new Parameter<int>(ParameterKeys.RegionKey,  Strings.ViewModel_Region, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), ConstantTable.arr(0) != 0) },
                        {ParameterKeys.Mode, new Parameter<int>(ParameterKeys.Mode,  Strings.ViewModel_Mode, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), ConstantTable.arr(0) != 0) },
                        {ParameterKeys.CalibratedSetpointKey, new Parameter<int>(ParameterKeys.CalibratedSetpointKey, Strings.ViewModel_CalibratedSetpoint, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), ConstantTable.arr(0) != 0){ Unit = FeatureGenericStrings.ViewModel_Lux } },
                        {ParameterKeys.ConfigurationKey, new Parameter<int>(ParameterKeys.ConfigurationKey, Strings.ViewModel_Configuration,  ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), ConstantTable.arr(0) != 0) },
                        {ParameterKeys.SendHvacMessagesKey, new Parameter<bool>(ParameterKeys.SendHvacMessagesKey, Strings.ViewModel_SendsHVACMessages, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), ConstantTable.arr(0) != 0)},
                        {ParameterKeys.OccupancySharingKey, new Parameter<int>(ParameterKeys.OccupancySharingKey, Strings.ViewModel_OccupancySharing, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), ConstantTable.arr(0) != 0)},
                        {ParameterKeys.FadeTimeKey, new Parameter<int>(ParameterKeys.FadeTimeKey, Strings.ViewModel_FadeTime, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), ConstantTable.arr(0) != 0){Unit = FeatureGenericStrings.ViewModel_Seconds}},
                        {ParameterKeys.IrChannelKey, new Parameter<int>(ParameterKeys.IrChannelKey, Strings.ViewModel_IrChannel, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), ConstantTable.arr(0) != 0)},
                        {ParameterKeys.BurnInKey, new Parameter<bool>(ParameterKeys.BurnInKey, Strings.ViewModel_BurnIn, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), ConstantTable.arr(0) != 0)},
                        {ParameterKeys.WalkTestKey, new Parameter<bool>(ParameterKeys.WalkTestKey, Strings.ViewModel_WalkTest, ConstantTable.arr(2) != 0, (ulong)ConstantTable.arr(19), ConstantTable.arr(0) != 0)},
                    };
        }

        /// <summary>
        /// The configurator calls this after looking up defaults by node name and version. It
        /// assigns all ten parameters, one to one, with no defaults skipped. Only Value is set
        /// here; the Min and Max bounds from the constructor are not touched.
        /// </summary>
        internal void ApplyDeviceDefaults(IActiLumeGeneralDeviceSpecificDefaults value)
        {
            this.Region.Value = value.Region;
            this.SendHvacMessages.Value = value.SendHvacMessages;
            this.IrChannel.Value = value.IrChannel;
            this.CalibratedSetpoint.Value = value.CalibratedSetpoint;
            this.WalkTest.Value = value.WalkTest;
            this.BurnIn.Value = value.BurnIn;
            this.OccupancySharing.Value = value.OccupancySharing;
            this.FadeTime.Value = value.FadeTime;
            this.Mode.Value = value.Mode;
            this.Configuration.Value = value.Configuration;
        }

        /// <summary>
        /// Each property returns a fixed literal, used both as the dictionary key and as the
        /// Parameter's own key. The keys must stay unique.
        /// </summary>
        private static class ParameterKeys
        {
            public static string RegionKey => "R";
            public static string Mode => "Mode";
            public static string CalibratedSetpointKey => "CalSP";
            public static string ConfigurationKey => "Config";
            public static string SendHvacMessagesKey => "H";
            public static string OccupancySharingKey => "OccSh";
            public static string FadeTimeKey => "Fade";
            public static string IrChannelKey => "IR";
            public static string BurnInKey => "BurnIn";
            public static string WalkTestKey => "W";
        }
    }
}
