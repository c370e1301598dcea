using FeatureClo;
using Utility;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator.ViewModelValidator;
using static Utility.Conversion;
using System.Collections.Generic;
using System;
using FeatureGenerics.Validator;
using static Utility.FeatureSet;

namespace FeatureCloDualChannel
{
    public class CloDualChannelViewModelData : FeatureViewModel
    {
        #region constants
        private const int MIN_NUMBER_CHANNELS_SUPPORTED = 1;
        private const int MAX_NUMBER_CHANNELS_SUPPORTED = 2;
        private const int DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS = 2;
        private const int MAX_NR_OF_SCENES = 16;
        #endregion
        #region Construction/Destruction
        /// <summary>
        /// Constructor for DualChannelClo
        /// </summary>
        /// <param name="featureId">GUID featureId</param>
        /// <param name="readableName">readable featurename used for logging</param>
        /// <param name="featureVersion">version of the featureviewmodel</param>
        /// <param name="featureIdExtension">optional extension of the featureId</param>
        public CloDualChannelViewModelData(String featureId, String readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The enum value is tested against zero, so this is true only while
            // USER_CONFIGURABLE is nonzero.
            _enabled = FeatureSupportedEnabled.USER_CONFIGURABLE != 0; // Always supported and user configurable
            // Both delegates are set before any schedule exists; ValidateAndCorrect calls in the
            // scene methods depend on them.
            this.ValidateModelDelegate = ScheduleValidator.ValidateSchedules;
            this.CorrectModelDelegate = ScheduleValidator.NormalizeSchedules;
            InitializeParameterDictionary();

            // Defaults are used by every schedule builder below, so they must be set before any
            // schedule is created.
            StepValue = CloUtility.MIN_STEP_VALUE; // default
            MaxDimLevel = CloUtility.MAX_DIM_LEVEL; // default
            MaxBurningHours = CloUtility.MIN_BURNING_HOURS; // default
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="model">Model to clone</param>
        private CloDualChannelViewModelData(CloDualChannelViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The copy constructor sets delegates and limits itself, then rebuilds empty
            // containers before base.Copy fills them, so the clone owns its own dictionary.
            ValidateModelDelegate = ScheduleValidator.ValidateSchedules;
            CorrectModelDelegate = ScheduleValidator.NormalizeSchedules;
            StepValue = model.StepValue;
            MaxDimLevel = model.MaxDimLevel;
            MaxBurningHours = model.MaxBurningHours;
            InitializeParameterDictionary();
            base.Copy(model);
        }
        #endregion

        #region public Methods
        public int StepValue { get; set; }
        public int MaxBurningHours { get; set; } 

        public int MaxDimLevel { get; set; }

        public ContainerParameter<CLOScene> ChannelOneSchedule
        {
            get { return (ContainerParameter<CLOScene>)Parameters[FeatureSet.CloDualChannel.ChannelOneSettings]; }
        }
        public ContainerParameter<CLOScene> ChannelTwoSchedule
        {
            get { return (ContainerParameter<CLOScene>)Parameters[FeatureSet.CloDualChannel.ChannelTwoSettings]; }
        }

        /// <summary>
        /// Create new dual channel CLO model that is partial copy of this model.
        /// </summary>
        /// <returns>Clone of the DualChannelCloModel</returns>
        public override object Clone()
        {
            // Clone goes through the copy constructor, not Copy, so no change notification is
            // raised.
            return new CloDualChannelViewModelData(this);
        }

        /// <summary>
        /// Add a scene to the current channel schedule at location selectedScene
        /// </summary>
        /// <param name="selectedScene">position in the schedule where to add a new scene</param>
        public void AddScene(int selectedScene)
        {
            // A full schedule of 16 scenes is left untouched with no notification.
            if (ChannelOneSchedule.Parameters.Count >= MAX_NR_OF_SCENES)
            {
                return;
            }
            // An empty schedule is replaced by a one-scene linear schedule at the maximum dim
            // level and nothing is inserted; selectedScene is ignored in this case.
            if (ChannelOneSchedule.Parameters.Count == 0)
            {
                // default when no scenes are available
                ContainerParameter<CLOScene> defaultSchedule = CloUtility.GetLineairSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel, 1,
                    CloUtility.MAX_DIM_LEVEL, CloUtility.MAX_DIM_LEVEL, MaxBurningHours);
                // Replaces the list itself rather than adding to it, so any earlier reference to
                // the old list no longer reflects this schedule.
                ChannelOneSchedule.Parameters = defaultSchedule.Parameters; // Overwrite the list reference 
                return;
            }
            if (ChannelOneSchedule.Parameters.Count < MAX_NR_OF_SCENES)
            {
                // Just duplicate the selected attribute and change it slightly
                CLOScene tempCLO = new CLOScene(this.StepValue, this.MaxBurningHours, this.MaxDimLevel);

                int dim, workHours;
                // Selected scene is the last scene or the last is not yet selected
                if (ChannelOneSchedule.Parameters.Count < selectedScene + 2)
                {
                    // Use one scene back
                    tempCLO.DimLevel.Value = ChannelOneSchedule.Parameters[selectedScene].DimLevel.Value;
                    // The new scene keeps the selected dim level and moves its working hours on by
                    // the smallest allowed step, so it sorts after the selected one.
                    tempCLO.WorkingHours.Value = ChannelOneSchedule.Parameters[selectedScene].WorkingHours.Value + CloUtility.MIN_WORKING_HOURS_CHANGE;
                }
                else
                {
                    // Take average of 2 values
                    dim = (ChannelOneSchedule.Parameters[selectedScene].DimLevel.Value + ChannelOneSchedule.Parameters[selectedScene + 1].DimLevel.Value) / 2;
                    workHours = (ChannelOneSchedule.Parameters[selectedScene].WorkingHours.Value + ChannelOneSchedule.Parameters[selectedScene + 1].WorkingHours.Value) / 2;

                    tempCLO.DimLevel.Value = dim;
                    tempCLO.WorkingHours.Value = workHours;
                }
                // Inserted directly after the selected scene, so the average lands between its two
                // neighbours.
                ChannelOneSchedule.Parameters.Insert(selectedScene + 1, tempCLO);
                // Validation runs after insertion so the new scene is normalized together with the
                // rest of the schedule.
                this.ValidateAndCorrect();
                InvokeViewModelChanged(false); // Inform view of the changes
            }
        }


        /// <summary>
        /// Add a scene to the current channel 2 schedule at location selectedScene
        /// </summary>
        /// <param name="selectedScene">position in the schedule where to add a new scene</param>
        public void Add2Scene(int selectedScene)
        {
            if (ChannelTwoSchedule.Parameters.Count >= MAX_NR_OF_SCENES)
            {
                return;
            }
            // Same as channel one: an empty schedule gets a one-scene linear default and returns
            // without validation or change notification.
            if (ChannelTwoSchedule.Parameters.Count == 0)
            {
                // default when no scenes are available
                ContainerParameter<CLOScene> defaultSchedule = CloUtility.GetLineairSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel, 1,
                    CloUtility.MAX_DIM_LEVEL, CloUtility.MAX_DIM_LEVEL, MaxBurningHours);
                ChannelTwoSchedule.Parameters = defaultSchedule.Parameters; // Overwrite the list reference 
                return;
            }
            if (ChannelTwoSchedule.Parameters.Count < MAX_NR_OF_SCENES)
            {
                // Just duplicate the selected attribute and change it slightly
                CLOScene tempCLO = new CLOScene(this.StepValue, this.MaxBurningHours, this.MaxDimLevel);

                int dim, workHours;
                // Selected scene is the last scene or the last is not yet selected
                if (ChannelTwoSchedule.Parameters.Count < selectedScene + 2)
                {
                    // Use one scene back
                    tempCLO.DimLevel.Value = ChannelTwoSchedule.Parameters[selectedScene].DimLevel.Value;
                    tempCLO.WorkingHours.Value = ChannelTwoSchedule.Parameters[selectedScene].WorkingHours.Value + CloUtility.MIN_WORKING_HOURS_CHANGE;
                }
                else
                {
                    // Take average of 2 values
                    dim = (ChannelTwoSchedule.Parameters[selectedScene].DimLevel.Value + ChannelTwoSchedule.Parameters[selectedScene + 1].DimLevel.Value) / 2;
                    workHours = (ChannelTwoSchedule.Parameters[selectedScene].WorkingHours.Value + ChannelTwoSchedule.Parameters[selectedScene + 1].WorkingHours.Value) / 2;

                    tempCLO.DimLevel.Value = dim;
                    tempCLO.WorkingHours.Value = workHours;
                }
                // Inserted after the selected scene; ValidateAndCorrect then normalizes channel
                // two.
                ChannelTwoSchedule.Parameters.Insert(selectedScene + 1, tempCLO);
                this.ValidateAndCorrect();
                InvokeViewModelChanged(false); // Inform view of the changes
            }
        }



        /// <summary>
        /// Replaces channel one with a linear schedule built from the current step, burning-hour
        /// and dim limits, then validates.
        /// </summary>
        public void NewSchedule(int numberOfScenes, int startLevel, int stopLevel, int maxWorkHours)
        {
            ContainerParameter<CLOScene> defaultSchedule = CloUtility.GetLineairSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel, numberOfScenes, startLevel, stopLevel, maxWorkHours);
            ChannelOneSchedule.Parameters = defaultSchedule.Parameters; // Overwrite the list reference 
            ValidateAndCorrect();
        }
        /// <summary>
        /// Channel two counterpart of NewSchedule.
        /// </summary>
        public void NewSchedule2(int numberOfScenes, int startLevel, int stopLevel, int maxWorkHours)
        {
            ContainerParameter<CLOScene> defaultSchedule = CloUtility.GetLineairSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel, numberOfScenes, startLevel, stopLevel, maxWorkHours);
            ChannelTwoSchedule.Parameters = defaultSchedule.Parameters; // Overwrite the list reference 
            ValidateAndCorrect();
        }

        /// <summary>
        /// Replaces channel one with the default schedule for the current limits, then validates.
        /// </summary>
        public void DefaultSchedule()
        {

            ContainerParameter<CLOScene> defaultSchedule = CloUtility.GetDefaultSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel);
            ChannelOneSchedule.Parameters = defaultSchedule.Parameters; // Overwrite the list reference 
            ValidateAndCorrect();
        }

        /// <summary>
        /// Channel two counterpart of DefaultSchedule.
        /// </summary>
        public void DefaultSchedule2()
        {

            ContainerParameter<CLOScene> defaultSchedule = CloUtility.GetDefaultSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel);
            ChannelTwoSchedule.Parameters = defaultSchedule.Parameters; // Overwrite the list reference 
            ValidateAndCorrect();
        }

        /// <summary>
        /// Check attribute compatibility of the model. Returns true for equal attributes
        /// </summary>
        /// <param name="other">ViewModel to compare with this model</param>
        /// <param name="compareEnable">When set to true the enabled attributes will also be checked.</param>
        /// <param name="compareConfiguration">When set to true the configuration attributes will also be checked.</param>
        /// <returns></returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            CloDualChannelViewModelData model = other as CloDualChannelViewModelData;
            if (model == null)
            {
                return false;
            }
            // Only enable state, version and the three limit values are compared; the schedules of
            // both channels are not part of this check.
            bool result = (base.HasEnabled == model.HasEnabled) && (base.FeatureVersion == model.FeatureVersion);
            if (compareEnable)
            {
                result &= (this.FeatureEnabled == model.FeatureEnabled);
            }
            if (compareConfiguration)
            {
                result &= (this.StepValue == model.StepValue)
                    && (this.MaxBurningHours == model.MaxBurningHours)
                    && (this.MaxDimLevel == model.MaxDimLevel);
            }

            return result;
        }

        /// <summary>
        /// Copy attributes from ViewModel into this object
        /// </summary>
        /// <param name="model">viewmodel to copy</param>
        public override void Copy(FeatureViewModel model)
        {
            CloDualChannelViewModelData cloModel = model as CloDualChannelViewModelData;
            if (cloModel == null)
            {
                // Only a model of this same type can be copied.
                throw new ArgumentException(Resource.ARGUMENTNOTANNOBJECT);
            }
            this.StepValue = cloModel.StepValue;
            this.MaxDimLevel = cloModel.MaxDimLevel;
            this.MaxBurningHours = cloModel.MaxBurningHours;
            // The limit properties are copied before base.Copy so they are in place when the
            // parameters arrive, and subscribers are notified only after both are done.
            base.Copy(cloModel);
            this.InvokeViewModelChanged(false); // Inform Subscribers that the model has changed.
        }
        #endregion

        /// <summary>
        /// Creates fresh, empty containers for both channel schedules; calling it again discards
        /// any existing scenes.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                { FeatureSet.CloDualChannel.ChannelOneSettings, new ContainerParameter<CLOScene>(FeatureSet.CloDualChannel.ChannelOneSettings)},
                { FeatureSet.CloDualChannel.ChannelTwoSettings, new ContainerParameter<CLOScene>(FeatureSet.CloDualChannel.ChannelTwoSettings)},
            };
        }
    }
}
