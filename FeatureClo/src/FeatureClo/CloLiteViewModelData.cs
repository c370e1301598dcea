/*
 * Holds a view model with two integer parameters, maximum working hours and initial power level,
 * kept in the Parameters dictionary under string keys. GenerateSchedule turns the two current
 * values into a clipped linear schedule of 16 scenes through CloUtility. SetSchedule goes the
 * other way: it reads both values back from a schedule, then marks both parameters valid or in
 * error depending on whether the schedule matches the one those values would produce. The typed
 * properties read from the dictionary, so InitializeParameterDictionary has to run before they are
 * used. Clone and Copy carry StepValue alongside the base copy.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureClo
{
    public class CloLiteViewModelData : FeatureViewModel
    {
        private const int STEP_VALUE = 1000;
        private const int NUMBER_OF_SCENES = 16;

        private const int MIN_MAX_WORKING_HOURS = 0;
        private const int MAX_MAX_WORKING_HOURS = 120000;
        private const int DEFAULT_MAX_WORKING_HOURS = 64000;

        private const int MIN_INITIAL_POWER_LEVEL = 1;
        private const int MAX_INITIAL_POWER_LEVEL = 100;
        private const int DEFAULT_INITIAL_POWER_LEVEL = 80;

        public CloLiteViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            FeatureEnabled = true;

            StepValue = STEP_VALUE;

            // This has to run before the Min/Max/Value assignments below, because
            // MaximumWorkingHours and InitialPowerLevel look their entries up in Parameters.
            InitializeParameterDictionary();

            MaximumWorkingHours.Min = MIN_MAX_WORKING_HOURS;
            MaximumWorkingHours.Max = MAX_MAX_WORKING_HOURS;
            MaximumWorkingHours.Value = DEFAULT_MAX_WORKING_HOURS;

            InitialPowerLevel.Min = MIN_INITIAL_POWER_LEVEL;
            InitialPowerLevel.Max = MAX_INITIAL_POWER_LEVEL;
            InitialPowerLevel.Value = DEFAULT_INITIAL_POWER_LEVEL;
        }

        /// <summary>
        /// This is used by Clone. It builds a new parameter dictionary first and then copies the
        /// source's values into this instance.
        /// </summary>
        private CloLiteViewModelData(CloLiteViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            StepValue = model.StepValue;

            InitializeParameterDictionary();

            Copy(model);
        }

        public int StepValue { get; set; }

        /// <summary>
        /// The cast lookup throws if the key is missing or if the entry is not a
        /// Parameter&lt;int&gt;.
        /// </summary>
        public Parameter<int> MaximumWorkingHours => (Parameter<int>)Parameters[ParameterKeys.MaximumWorkingHoursKey];
        public Parameter<int> InitialPowerLevel => (Parameter<int>)Parameters[ParameterKeys.InitialPowerLevelKey];

        public ContainerParameter<CLOScene> GenerateSchedule()
        {
            // The schedule is built from StepValue, both parameters' Max bounds and the current
            // InitialPowerLevel and MaximumWorkingHours values.
            var schedule = CloUtility.GetLineairSchedule(
                        StepValue,
                        MaximumWorkingHours.Max,
                        InitialPowerLevel.Max,
                        NUMBER_OF_SCENES,
                        InitialPowerLevel.Value,
                        InitialPowerLevel.Max,
                        MaximumWorkingHours.Value);

            schedule.Clip();

            return schedule;
        }

        public void SetSchedule(ContainerParameter<CLOScene> schedule)
        {
            if (schedule.Parameters.Any())
            {
                // The first scene's dim level and the last scene's working hours are taken as the
                // two inputs, so a schedule is read as starting at the power level and ending at
                // the working hours.
                MaximumWorkingHours.Value = schedule.Parameters.Last().WorkingHours.Value;
                InitialPowerLevel.Value = schedule.Parameters.First().DimLevel.Value;
            }
            else
            {
                // On an empty schedule both values drop to 1, and both parameters are flagged as
                // errors without any comparison.
                MaximumWorkingHours.Value = 1;
                InitialPowerLevel.Value = 1;

                SetParametersIncorrect();
                return;
            }

            // The literals 1000, 120000 and 100 equal STEP_VALUE, MAX_MAX_WORKING_HOURS and
            // MAX_INITIAL_POWER_LEVEL. This reference uses them directly rather than StepValue or
            // the parameters' current Max values.
            var linairSchedule = CloUtility.GetLineairSchedule(1000, 120000, 100, NUMBER_OF_SCENES, InitialPowerLevel.Value, 100, MaximumWorkingHours.Value);
            linairSchedule.Clip();
            // Removing duplicates means an input schedule only matches if it has no repeated
            // scenes.
            var removedSchedule = CloUtility.RemoveDuplicateScenes(linairSchedule);

            //A schedule is only accepted when it matches the clipped linear schedule without duplicate scenes.
            if (schedule.Equals(removedSchedule))
            {
                SetParametersCorrect();
            }
            else
            {
                SetParametersIncorrect();
            }
        }

        public override object Clone()
        {
            return new CloLiteViewModelData(this);
        }

        /// <summary>
        /// Returns false for null or for any other view model type; otherwise EqualsWithParams
        /// decides.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherViewModel = other as CloLiteViewModelData;

            if (otherViewModel == null)
            {
                return false;
            }

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            var modelData = model as CloLiteViewModelData;

            if (modelData == null)
            {
                // Copy throws for null as well as for any other FeatureViewModel type.
                throw new ArgumentException();
            }

            StepValue = modelData.StepValue;

            base.Copy(modelData);

            // The change notification is raised only after both StepValue and the base values are
            // in place.
            InvokeViewModelChanged(true);
        }

        /// <summary>
        /// This is called from both constructors, and each call replaces Parameters with a new
        /// dictionary holding two new Parameter&lt;int&gt; entries.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { ParameterKeys.MaximumWorkingHoursKey, new Parameter<int>(ParameterKeys.MaximumWorkingHoursKey, Strings.CloLiteMaximumWorkingHoursReadableName,
                            false, 32, true)
                        {Unit = FeatureGenericStrings.ViewModel_Hours} },

                { ParameterKeys.InitialPowerLevelKey, new Parameter<int>(ParameterKeys.InitialPowerLevelKey, Strings.CloLiteInitialPowerLevelReadableName, false, 32, true)
                {Unit = FeatureGenericStrings.ViewModel_Percentage} }
            };
        }

        private void SetParametersCorrect()
        {
            MaximumWorkingHours.Status = ParameterStatus.Valid;
            MaximumWorkingHours.StatusMessage = string.Empty;

            InitialPowerLevel.Status = ParameterStatus.Valid;
            InitialPowerLevel.StatusMessage = string.Empty;
        }

        /// <summary>
        /// Both parameters are flagged together with the same message, even when only one value
        /// disagrees with the schedule.
        /// </summary>
        private void SetParametersIncorrect()
        {
            MaximumWorkingHours.Status = ParameterStatus.Error;
            MaximumWorkingHours.StatusMessage = Strings.CLOLiteIncorrectSchedule;

            InitialPowerLevel.Status = ParameterStatus.Error;
            InitialPowerLevel.StatusMessage = Strings.CLOLiteIncorrectSchedule;
        }
    }
}

internal static partial class ParameterKeys
{
    /// <summary>
    /// These strings serve as both the dictionary keys and the parameter keys, so changing one
    /// changes how the typed properties find their entries.
    /// </summary>
    public static string MaximumWorkingHoursKey => "Maximum Working Hours";
    public static string InitialPowerLevelKey => "Initial Power Level";
}
