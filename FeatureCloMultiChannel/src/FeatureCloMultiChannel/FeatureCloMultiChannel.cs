/*
 * Holds the settings model for a multi-channel feature and supplies it to the host through a
 * plugin. The model keeps a count of active channels and six per-channel schedule containers in a
 * string-keyed parameter dictionary, plus step, burning-hours and dim-level values. The
 * initializer reads device properties into these values and then fills every channel with the same
 * run of scenes. The plugin maps script ids to script classes, creates the view model and data
 * handler, and routes initialization to the initializer.
 */
using System;
using System.Collections.Generic;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureClo;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;
using CommLayer;
using FeatureGenerics.Scripts;

namespace FeatureCloMultiChannel
{
    /// <summary>
    /// Channel count and schedules live only in Parameters; each typed property casts its
    /// dictionary entry back, so the dictionary keys and types must match
    /// InitializeParameterDictionary.
    /// </summary>
    public class CloMultiChannelViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Bounds and default applied to NumberOfActiveChannels; the initializer may later replace
        /// them with device-reported limits.
        /// </summary>
        private const int MIN_NUMBER_CHANNELS_SUPPORTED = 1;
        private const int MAX_NUMBER_CHANNELS_SUPPORTED = 6;
        private const int DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS = 2;

        public CloMultiChannelViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            _enabled = false;

            // Must run before anything reads NumberOfActiveChannels or a schedule property,
            // because those index Parameters and would throw KeyNotFoundException on an empty
            // dictionary.
            InitializeParameterDictionary();

            CorrectModelDelegate = ChannelScheduleValidator.ResetChannelSchedules;
            ValidateModelDelegate = ChannelScheduleValidator.ValidateChannelSchedules;

            StepValue = AddressTable.le(14);
            MaxBurningHours = AddressTable.le(15);
            MaxDimLevel = AddressTable.le(16);
        }

        /// <summary>
        /// Used by Clone: builds a fresh dictionary, so the copy does not share the source's
        /// dictionary, then copies the channel count before base.Copy.
        /// </summary>
        private CloMultiChannelViewModelData(CloMultiChannelViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            StepValue = model.StepValue;

            MaxBurningHours = model.MaxBurningHours;
            MaxDimLevel = model.MaxDimLevel;

            ValidateModelDelegate = ChannelScheduleValidator.ValidateChannelSchedules;
            CorrectModelDelegate = ChannelScheduleValidator.ResetChannelSchedules;

            InitializeParameterDictionary();

            NumberOfActiveChannels.Copy(model.NumberOfActiveChannels);

            base.Copy(model);
        }

        public int StepValue { get; set; }

        public int MaxBurningHours { get; set; }

        public int MaxDimLevel { get; set; }

        /// <summary>
        /// No storage of its own; reads and writes the Max of NumberOfActiveChannels, so setting
        /// either one changes both.
        /// </summary>
        public int MaxNumberOfChannels
        {
            get { return NumberOfActiveChannels.Max; }
            set { NumberOfActiveChannels.Max = value; }
        }

        public int MinNumberOfChannels
        {
            get { return NumberOfActiveChannels.Min; }
            set { NumberOfActiveChannels.Min = value; }
        }

        public Parameter<int> NumberOfActiveChannels
        {
            get { return (Parameter<int>)Parameters[CLOMultiChannelParameters.NumberOfActiveChannels]; }
        }

        public ContainerParameter<CLOScene> ChannelOneSchedule
        {
            get { return (ContainerParameter<CLOScene>)Parameters[FeatureSet.CloMultiChannel.ChannelOneSettings]; }
        }

        public ContainerParameter<CLOScene> ChannelTwoSchedule
        {
            get { return (ContainerParameter<CLOScene>)Parameters[FeatureSet.CloMultiChannel.ChannelTwoSettings]; }
        }

        public ContainerParameter<CLOScene> ChannelThreeSchedule
        {
            get { return (ContainerParameter<CLOScene>)Parameters[FeatureSet.CloMultiChannel.ChannelThreeSettings]; }
        }

        public ContainerParameter<CLOScene> ChannelFourSchedule
        {
            get { return (ContainerParameter<CLOScene>)Parameters[FeatureSet.CloMultiChannel.ChannelFourSettings]; }
        }

        public ContainerParameter<CLOScene> ChannelFiveSchedule
        {
            get { return (ContainerParameter<CLOScene>)Parameters[FeatureSet.CloMultiChannel.ChannelFiveSettings]; }
        }

        public ContainerParameter<CLOScene> ChannelSixSchedule
        {
            get { return (ContainerParameter<CLOScene>)Parameters[FeatureSet.CloMultiChannel.ChannelSixSettings]; }
        }

        /// <summary>
        /// Goes through the private copy constructor rather than Copy, so no ViewModelChanged event
        /// is raised.
        /// </summary>
        public override object Clone()
        {
            return new CloMultiChannelViewModelData(this);
        }

        /// <summary>
        /// Returns false for any other model type. HasEnabled and FeatureVersion are always
        /// compared, the enabled flag only with compareEnable, and the three scalar settings only
        /// with compareConfiguration; parameter comparison is left to EqualsWithParams.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            CloMultiChannelViewModelData otherModel = other as CloMultiChannelViewModelData;
            if (otherModel == null)
                return false;

            bool retval = HasEnabled == otherModel.HasEnabled &&
                          FeatureVersion == otherModel.FeatureVersion;

            if (compareEnable)
                retval &= FeatureEnabled == otherModel.FeatureEnabled;

            if (compareConfiguration)
            {
                retval &= StepValue == otherModel.StepValue;
                retval &= MaxBurningHours == otherModel.MaxBurningHours;
                retval &= MaxDimLevel == otherModel.MaxDimLevel;
            }

            retval &= base.EqualsWithParams(otherModel, compareEnable, compareConfiguration);
            return retval;
        }

        /// <summary>
        /// Throws ArgumentException for null or a different model type; copies the scalars, then
        /// base state, then raises the change event with false.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            CloMultiChannelViewModelData typedModel = model as CloMultiChannelViewModelData;
            if (typedModel == null)
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

            StepValue = typedModel.StepValue;
            MaxBurningHours = typedModel.MaxBurningHours;
            MaxDimLevel = typedModel.MaxDimLevel;

            base.Copy(typedModel);

            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Sealed because both constructors call it, so a derived type cannot replace it while
        /// construction runs. Each call replaces the whole dictionary and drops earlier values.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { CLOMultiChannelParameters.NumberOfActiveChannels, new Parameter<int>(CLOMultiChannelParameters.NumberOfActiveChannels, "", true, (ulong)AddressTable.le(17), false) },
                { FeatureSet.CloMultiChannel.ChannelOneSettings, new ContainerParameter<CLOScene>(FeatureSet.CloMultiChannel.ChannelOneSettings, "") },
                { FeatureSet.CloMultiChannel.ChannelTwoSettings, new ContainerParameter<CLOScene>(FeatureSet.CloMultiChannel.ChannelTwoSettings, "") },
                { FeatureSet.CloMultiChannel.ChannelThreeSettings, new ContainerParameter<CLOScene>(FeatureSet.CloMultiChannel.ChannelThreeSettings, "") },
                { FeatureSet.CloMultiChannel.ChannelFourSettings, new ContainerParameter<CLOScene>(FeatureSet.CloMultiChannel.ChannelFourSettings, "") },
                { FeatureSet.CloMultiChannel.ChannelFiveSettings, new ContainerParameter<CLOScene>(FeatureSet.CloMultiChannel.ChannelFiveSettings, "") },
                { FeatureSet.CloMultiChannel.ChannelSixSettings, new ContainerParameter<CLOScene>(FeatureSet.CloMultiChannel.ChannelSixSettings, "") }
            };

            // Min and Max are set before Value so the default of 2 falls inside the 1 to 6 range.
            NumberOfActiveChannels.Min = MIN_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveChannels.Max = MAX_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveChannels.Value = DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS;
        }
    }

    public static class CLOMultiChannelParameters
    {
        /// <summary>
        /// Dictionary key for the active channel count parameter.
        /// </summary>
        public static string NumberOfActiveChannels => "Feature/CloMultiChannel/NumberOfActiveChannels";
    }

    public static class CloMultiChannelViewModelInitializer
    {
        internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
                throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
            if (model as CloMultiChannelViewModelData == null)
                throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));

            // A properties object of another type becomes null here, and the overload then leaves
            // the property-driven settings untouched and builds scenes from default values.
            Initialize(properties as IPropertiesCloMultiChannel, model as CloMultiChannelViewModelData);
        }

        private static void Initialize(IPropertiesCloMultiChannel properties, CloMultiChannelViewModelData model)
        {
            // Fallback dim level for the scenes when properties are null or report no
            // MaxPowerLevel.
            int dimLevel = AddressTable.le(16);

            if (properties != null)
            {
                if (properties.BurninHoursClipInterval != null)
                {
                    model.StepValue = properties.BurninHoursClipInterval.Value;
                    // Scene working hours are StepValue times the scene index, so a zero step
                    // would give every scene zero hours.
                    if (model.StepValue == 0)
                        throw new InvalidOperationException(FeatureCloMultiChannelStrings.MultiChannelModel_StepMissing);
                }
                else
                    model.StepValue = AddressTable.le(14);

                if (properties.MaxPowerLevel != null)
                    model.MaxDimLevel = properties.MaxPowerLevel.Value;

                if (properties.MultiChannelMaxNumberOfChannels != null)
                {
                    // Max and MaxNumberOfChannels write the same bound; Value is also set to it,
                    // so a device reporting 4 starts with Max 4 and 4 active channels.
                    model.NumberOfActiveChannels.Max = properties.MultiChannelMaxNumberOfChannels.Value;
                    model.NumberOfActiveChannels.Value = properties.MultiChannelMaxNumberOfChannels.Value;
                    model.MaxNumberOfChannels = properties.MultiChannelMaxNumberOfChannels.Value;
                }

                if (properties.MultiChannelMinNumberOfChannels != null)
                {
                    // Min and MinNumberOfChannels also write the same bound; the default active
                    // count is not checked against it.
                    model.NumberOfActiveChannels.Min = properties.MultiChannelMinNumberOfChannels.Value;
                    model.MinNumberOfChannels = properties.MultiChannelMinNumberOfChannels.Value;
                }

                // Only MaxDimLevel reported by the device is used as the scene dim limit;
                // otherwise the default applies.
                dimLevel = (properties.MaxPowerLevel != null) ? model.MaxDimLevel : AddressTable.le(16);
            }

            // Scenes are appended to whatever the containers already hold, so initializing the
            // same model twice gives each channel twice as many scenes.
            int sceneIndex = 0;

            // Builds AddressTable.le(4) scenes; with a step of 500 their working hours would be 0,
            // 500, 1000 and so on.
            while (sceneIndex < AddressTable.le(4))
            {
                CLOScene scene = new CLOScene(model.StepValue, AddressTable.le(15), dimLevel);

                scene.WorkingHours.Value = model.StepValue*sceneIndex;
                // Every scene's dim level value is the default from AddressTable.le(16), whatever
                // dimLevel was passed to the scene constructor.
                scene.DimLevel.Value = AddressTable.le(16);

                // Channel one gets the built scene itself; channels two to six get Clone()
                // results, not the same instance.
                model.ChannelOneSchedule.Parameters.Add(scene);
                model.ChannelTwoSchedule.Parameters.Add((CLOScene)scene.Clone());
                model.ChannelThreeSchedule.Parameters.Add((CLOScene)scene.Clone());
                model.ChannelFourSchedule.Parameters.Add((CLOScene)scene.Clone());
                model.ChannelFiveSchedule.Parameters.Add((CLOScene)scene.Clone());
                model.ChannelSixSchedule.Parameters.Add((CLOScene)scene.Clone());

                sceneIndex++;
            }
        }
    }

    public class FeatureCloMultiChannel : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.CloMultiChannel.FeatureId; }
        }

        /// <summary>
        /// Maps the two known script ids to the legacy and V2 script classes; any other id yields
        /// null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == FeatureSet.CloMultiChannel.GetScriptStoreBurnin)
            {
                return new CloMultiChannelScriptLegacy(commManager);
            } 
            else if (scriptId == FeatureSet.CloMultiChannel.SetScriptSetDevice)
            {
                return new CloMultiChannelScriptV2(commManager);
            }
            return null;
        }

        /// <summary>
        /// featureId, readableName and specialParametersObject are ignored; id and name always come
        /// from FeatureSet.CloMultiChannel.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null,
            string readableName = null, object specialParametersObject = null)
        {
            return new CloMultiChannelViewModel(FeatureSet.CloMultiChannel.FeatureId, FeatureSet.CloMultiChannel.ShortName,
                featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            CloMultiChannelViewModelInitializer.Initialize(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as cast gives null when viewModel is of another type, and that null is passed on
            // to the handler.
            return new CloMultiChannelDataHandler(viewModel as CloMultiChannelViewModel);
        }
    }
}
