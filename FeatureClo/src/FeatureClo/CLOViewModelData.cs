/*
 * Holds the editable state of a CLO schedule: a list of scenes kept under the schedule key of the
 * parameter dictionary, plus three configuration numbers (step, maximum burning hours, maximum dim
 * level) that every generated scene is built from. Both constructors set up the same validate and
 * correct delegates and rebuild the dictionary, so a clone never shares the original's dictionary.
 * Schedule edits (AddScene, NewSchedule, DefaultSchedule) replace or insert scenes and then run
 * ValidateAndCorrect. Copy and ExtendedEquals carry or compare only the three numbers themselves
 * and leave the rest to the base class.
 */
namespace FeatureClo
{
    using System;
    using System.Collections.Generic;

    using DeviceLayerInterface.FeatureProperties;
    using FeatureGenerics.ViewModel;
    using FeatureGenerics.Validator;

    public class CLOViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Upper bound on scenes; AddScene stops adding once the schedule holds this many, and
        /// MaxNumberOfScenes reports it.
        /// </summary>
        private const int MAX_NR_OF_SCENES = 16;

        /// <summary>
        /// Starts disabled and reads the step, maximum burning hours and maximum dim level from
        /// configuration entries 11, 9 and 10 before creating the empty schedule slot.
        /// </summary>
        public CLOViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            _enabled = false;
            this.ValidateModelDelegate = SceneScheduleValidator.EnforceSceneLimit;
            this.CorrectModelDelegate = SceneScheduleValidator.NormalizeSchedule;
            this.StepValue = ConfigurationValues.Get(11);
            this.MaxBurningHours = ConfigurationValues.Get(9);
            this.MaxDimLevel = ConfigurationValues.Get(10);
            this.InitializeParameterDictionary();
        }

        /// <summary>
        /// Used only by Clone. The dictionary is rebuilt before base.Copy runs, so the clone gets
        /// its own parameter set rather than the source's.
        /// </summary>
        private CLOViewModelData(CLOViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this.StepValue = model.StepValue;
            this.ValidateModelDelegate = SceneScheduleValidator.EnforceSceneLimit;
            this.CorrectModelDelegate = SceneScheduleValidator.NormalizeSchedule;
            this.InitializeParameterDictionary();
            this.MaxBurningHours = model.MaxBurningHours;
            this.MaxDimLevel = model.MaxDimLevel;
            base.Copy(model);
        }


        public int StepValue { get; set; }

        public int MaxBurningHours { get; set; }

        public int MaxDimLevel { get; set; }

        public int MaxNumberOfScenes
        {
            get
            {
                return MAX_NR_OF_SCENES;
            }
        }

        public ContainerParameter<CLOScene> Schedule
        {
            get
            {
                // Cast is valid because InitializeParameterDictionary always stores a
                // ContainerParameter<CLOScene> under this key.
                return (ContainerParameter<CLOScene>)base.Parameters[ParameterKeys.ScheduleParameterKey];
            }

        }

        public CloScheduleGraphLine ScheduleGraphLine
        {
            get
            {
                // Version 1 devices plot intensity; every other version plots current level.
                if (base.FeatureVersion.Equals(1))
                {
                    return CloScheduleGraphLine.CLOIntensity;
                }

                return CloScheduleGraphLine.CLOCurrentLevel;
            }
        }




        public override object Clone()
        {
            return new CLOViewModelData(this);
        }


        /// <summary>
        /// Inserts a scene right after selectedScene, which must be a valid index once the schedule
        /// is not empty.
        /// </summary>
        public void AddScene(int selectedScene)
        {
            int dimLevel;
            int workingHours;
            int count = this.Schedule.Parameters.Count;

            // A full schedule (16 scenes) is left unchanged and no change event is raised.
            if (count >= MAX_NR_OF_SCENES)
            {
                return;
            }

            // An empty schedule becomes a one-scene linear schedule whose start and stop both use
            // configuration entry 10. This path returns before ValidateAndCorrect and the change
            // event.
            if (count == 0)
            {
                this.Schedule.Parameters = CloUtility.GetLineairSchedule(StepValue, MaxBurningHours, MaxDimLevel, 1, ConfigurationValues.Get(10), ConfigurationValues.Get(10), MaxBurningHours).Parameters;
                return;
            }

            CLOScene newScene = new CLOScene(this.StepValue, this.MaxBurningHours, this.MaxDimLevel);
            var scheduleCount = this.Schedule.Parameters.Count;
            // Between two scenes the new one takes the integer average of its neighbours: dim
            // levels 80 and 51 give (80 + 51) / 2 = 65.
            if (scheduleCount > selectedScene + 1)
            {
                dimLevel = (this.Schedule.Parameters[selectedScene].DimLevel.Value + this.Schedule.Parameters[selectedScene + 1].DimLevel.Value) / 2;
                workingHours = (this.Schedule.Parameters[selectedScene].WorkingHours.Value + this.Schedule.Parameters[selectedScene + 1].WorkingHours.Value) / 2;
            }
            else
            {
                // After the last scene the new one keeps its dim level and moves later by the
                // hours in configuration entry 21.
                dimLevel = this.Schedule.Parameters[selectedScene].DimLevel.Value;
                workingHours = this.Schedule.Parameters[selectedScene].WorkingHours.Value + ConfigurationValues.Get(21);
            }

            newScene.DimLevel.Value = dimLevel;
            newScene.WorkingHours.Value = workingHours;
            this.Schedule.Parameters.Insert(selectedScene + 1, newScene);
            // Validation and correction run on the whole list after the insert, so they may still
            // adjust the averaged or shifted values.
            this.ValidateAndCorrect();

            this.InvokeViewModelChanged(false);
        }



        /// <summary>
        /// Replaces all scenes with a linear ramp from startLevel to stopLevel over numberOfScenes,
        /// built from the current step and limits.
        /// </summary>
        public void NewSchedule(int numberOfScenes, int startLevel, int stopLevel, int maxWorkHours)
        {
            ContainerParameter<CLOScene> newSchedule = CloUtility.GetLineairSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel, numberOfScenes, startLevel, stopLevel, maxWorkHours);
            this.Schedule.Parameters = newSchedule.Parameters;
            this.ValidateAndCorrect();
        }


        public void DefaultSchedule()
        {
            ContainerParameter<CLOScene> defaultSchedule = CloUtility.GetDefaultSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel);
            this.Schedule.Parameters = defaultSchedule.Parameters;
            this.ValidateAndCorrect();
        }


        /// <summary>
        /// Compares against a clone whose schedule has duplicate scenes removed, so this model's
        /// own schedule is never altered. Any other type gives false.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            CLOViewModelData otherCLOModel = other as CLOViewModelData;
            if (otherCLOModel == null)
            {
                return false;
            }

            CLOViewModelData thisCopy = (CLOViewModelData)this.Clone();
            thisCopy.Parameters[ParameterKeys.ScheduleParameterKey] = CloUtility.RemoveDuplicateScenes(this.Schedule);
            return otherCLOModel.EqualsWithParams(thisCopy, compareEnable, compareConfiguration);
        }



        /// <summary>
        /// Copies the three configuration numbers, then the base data, then raises the change
        /// event. A null or non-CLO model throws ArgumentException.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            CLOViewModelData cloModel = model as CLOViewModelData;
            if (cloModel == null)
            {
                throw new ArgumentException(DeviceLayerInterfaceStrings.ValidateViewModelError);
            }

            this.StepValue = cloModel.StepValue;
            this.MaxBurningHours = cloModel.MaxBurningHours;
            this.MaxDimLevel = cloModel.MaxDimLevel;
            base.Copy(cloModel);
            this.InvokeViewModelChanged(false);
        }



        /// <summary>
        /// Checks only the step, maximum burning hours and maximum dim level; a null or non-CLO
        /// model is never equal.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            CLOViewModelData otherCLOModel = other as CLOViewModelData;
            if (otherCLOModel == null)
            {
                return false;
            }

            if (this.StepValue != otherCLOModel.StepValue)
            {
                return false;
            }

            if (this.MaxBurningHours != otherCLOModel.MaxBurningHours)
            {
                return false;
            }

            return this.MaxDimLevel == otherCLOModel.MaxDimLevel;
        }


        /// <summary>
        /// Replaces the whole dictionary with a single empty schedule container, dropping any
        /// earlier parameters.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            this.Parameters = new Dictionary<string, Parameter>()
                              {
                                  { ParameterKeys.ScheduleParameterKey, new ContainerParameter<CLOScene>(ParameterKeys.ScheduleParameterKey, string.Empty) }
                              };
        }
    }
}
