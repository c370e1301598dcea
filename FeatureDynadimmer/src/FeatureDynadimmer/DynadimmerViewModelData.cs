/*
 * Holds the editable state of a dimming schedule feature: capability flags, four typed parameters
 * and a container of scenes, all kept in the base class's Parameters dictionary.
 * InitializeParameterDictionary must build that dictionary before any parameter accessor is used,
 * because each accessor indexes it by a DynadimParameters key and casts the result. The
 * constructors, Clone and Copy carry flags across and then delegate parameter values to base.Copy.
 * The schedule methods edit a clone of Schedule and write it back with Schedule.Copy, except
 * AddScene, which appends to the live list. Two comparison methods decide whether two models
 * match, on device data or on capabilities alone.
 */
using DeviceLayerInterface;

using FeatureGenerics;
using FeatureGenerics.ViewModel;

using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureDynadimmer
{
    public class DynadimmerViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Hour window for a time-based schedule (0 to 24) versus the window used otherwise (15 to
        /// 10, so the end hour is below the start hour); StartHour and EndHour pick a pair from
        /// TimeBased.Value.
        /// </summary>
        public const int TIME_BASED_START_HOUR = 00;
        public const int TIME_BASED_END_HOUR = 24;
        public const int NOT_TIME_BASED_START_HOUR = 15;
        public const int NOT_TIME_BASED_END_HOUR = 10;

        private const int DEFAULT_MAX_NUMBER_OF_SCENES = 10;

        /// <summary>
        /// Upper bound for scenes, defaulting to ten; Copy and the private constructor carry it
        /// over, but nothing here enforces it.
        /// </summary>
        public int MaxNumberOfScenes { get; set; }
        public int NumberOfScenes { get; set; }
        public bool HasFadeTime { get; set; }
        public DynadimExtendedFadeTime HasExtendedFadeTime { get; set; }
        public bool HasCctPower { get; set; }

        public DynadimTimeBased TimeBasedType { get; set; }

        public DynadimTwBased TwBasedType { get; set; }
        public bool HasOverride { get; set; }
        public bool OverrideHandledByInterfaceSelection { get; set; }

        /// <summary>
        /// Capability flags copied by Clone and Copy and compared by the equality methods; they are
        /// not entries in Parameters.
        /// </summary>
        public bool FillStartOfGraph { get; set; }
        public bool ClipToMinDimLevel { get; set; }

        public int StartHour
        {
            get { return (TimeBased.Value ? TIME_BASED_START_HOUR : NOT_TIME_BASED_START_HOUR); }
        }

        public int EndHour
        {
            get { return (TimeBased.Value ? TIME_BASED_END_HOUR : NOT_TIME_BASED_END_HOUR); }
        }

        /// <summary>
        /// Accessors throw KeyNotFoundException if Parameters has not been built, and throw
        /// InvalidCastException if an entry has the wrong type.
        /// </summary>
        public Parameter<int> MidnightOffset
        {
            get { return (Parameter<int>)Parameters[DynadimParameters.MidnightOffset]; }
        }

        public Parameter<bool> OverrideEnabled
        {
            get { return (Parameter<bool>)Parameters[DynadimParameters.Override]; }
        }

        public Parameter<bool> TimeBased
        {
            get { return (Parameter<bool>)Parameters[DynadimParameters.TimeBased]; }
        }

        public Parameter<int> MinDimLevel
        {
            get { return ((Parameter<int>)Parameters[DynadimParameters.MinDimLevel]); }
        }

        public ContainerParameter<DynadimScene> Schedule
        {
            get { return (ContainerParameter<DynadimScene>)Parameters[DynadimParameters.Schedule]; }
        }

        /// <summary>
        /// Carried over only by the private copy constructor; Copy leaves it unchanged.
        /// </summary>
        internal bool CopiedFlag { get; set; }

        #region Constructors

        /// <summary>
        /// Sets the default flags, hooks the schedule validator and normalizer into the base model,
        /// and then builds the parameter dictionary. Ranges and values are assigned only after the
        /// dictionary exists.
        /// </summary>
        public DynadimmerViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            FillStartOfGraph = true;

            TwBasedType = DynadimTwBased.Disable;
            TimeBasedType = DynadimTimeBased.DailyRhythm;
            HasOverride = false;
            OverrideHandledByInterfaceSelection = false;
            ClipToMinDimLevel = false;

            ValidateModelDelegate = ScheduleValidator.ValidateSchedule;
            CorrectModelDelegate = ScheduleValidator.NormalizeSchedule;

            InitializeParameterDictionary();

            _enabled = false;
            MaxNumberOfScenes = DEFAULT_MAX_NUMBER_OF_SCENES;

            MidnightOffset.Min = ChangeFlags.vc(84);
            MidnightOffset.Max = ChangeFlags.vc(85);
            MidnightOffset.Value = 0;

            TimeBased.Value = false;

            MinDimLevel.Min = 0;
            MinDimLevel.Max = 100;
            MinDimLevel.Value = 0;

            OverrideEnabled.Value = false;
        }

        /// <summary>
        /// Backs Clone. It builds a fresh dictionary, copies the flags, and then lets base.Copy
        /// bring over the parameter values. TimeBasedType is assigned last, after base.Copy.
        /// </summary>
        private DynadimmerViewModelData(DynadimmerViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            FillStartOfGraph = model.FillStartOfGraph;

            TwBasedType = model.TwBasedType;

            InitializeParameterDictionary();
            ValidateModelDelegate = ScheduleValidator.ValidateSchedule;
            CorrectModelDelegate = ScheduleValidator.NormalizeSchedule;

            OverrideHandledByInterfaceSelection = model.OverrideHandledByInterfaceSelection;
            CopiedFlag = model.CopiedFlag;

            MaxNumberOfScenes = model.MaxNumberOfScenes;
            NumberOfScenes = model.NumberOfScenes;

            HasOverride = model.HasOverride;

            ClipToMinDimLevel = model.ClipToMinDimLevel;

            base.Copy(model);

            TimeBasedType = model.TimeBasedType;
        }

        #endregion Constructors

        public override object Clone()
        {
            return new DynadimmerViewModelData(this);
        }

        /// <summary>
        /// Maps each catalog record's label to its rank; ToDictionary throws ArgumentException if
        /// two records share a label.
        /// </summary>
        public Dictionary<string, int> GetCountryList()
        {
            List<CatalogRecord> arrayOfCountries = RecordCatalog.BuildRecords();
            return arrayOfCountries.ToDictionary(country => country.Label, country => country.Rank);
        }

        /// <summary>
        /// Puts scene dates in line with the time-based mode so that sorting gives the right
        /// sequence. Any type other than DailyRhythm forces TimeBased off first, which also moves
        /// StartHour to 15.
        /// </summary>
        public void InitTimeBasedValue()
        {
            if (TimeBasedType != DynadimTimeBased.DailyRhythm)
            {
                TimeBased.Value = false;
            }

            // Works on a clone and writes back through Schedule.Copy, so the live schedule changes
            // once, after sorting.
            ContainerParameter<DynadimScene> scheduleCopy = (ContainerParameter<DynadimScene>)Schedule.Clone();

            foreach (DynadimScene scene in scheduleCopy.Parameters) {
                if (TimeBased.Value)
                {
                    // In time-based mode every scene is pulled back onto day 1, keeping only its
                    // hour and minute.
                    scene.Time.Value = new DateTime(1, 1, 1, scene.Time.Value.Hour, scene.Time.Value.Minute, 0);
                }
                // not daily rhythm AND hour before start hour on the first day: belongs to the next day
                else if ((scene.Time.Value.Hour >= TIME_BASED_START_HOUR) && (scene.Time.Value.Hour < StartHour)
                    && (scene.Time.Value.Day == 1))
                {
                    // Example: with StartHour 15, a 07:00 scene on day 1 moves to day 2, while an
                    // 18:00 scene stays on day 1, so the 07:00 scene sorts after it.
                    scene.Time.Value = new DateTime(1, 1, 2, scene.Time.Value.Hour, scene.Time.Value.Minute, 0);
                }
            }

            scheduleCopy.Parameters.Sort();

            Schedule.Copy(scheduleCopy);
        }

        /// <summary>
        /// Appends a scene derived from the last one, or a start scene if the list is empty. The
        /// new scene is added to the live Schedule list, not to a clone.
        /// </summary>
        public void AddScene()
        {
            DynadimScene dynademmerScene = new DynadimScene(TwBasedType, HasExtendedFadeTime);
            int i = Schedule.Parameters.Count;

            if (i > 0)
            {
                DynadimScene lastDynadimUnit;

                // Before appending, each existing scene whose CctPower equals ChangeFlags.vc(5) is
                // rewritten to the same value that new scenes get when tunable white is enabled.
                foreach (var lastScene in Schedule.Parameters)
                {
                    lastDynadimUnit = lastScene;

                    if (lastDynadimUnit.CctPower.Value == ChangeFlags.vc(5))
                    {
                        lastDynadimUnit.CctPower.Value = unchecked((int)0xFFFFFFFF);
                    }
                }

                lastDynadimUnit = Schedule.Parameters.Last();
                // Two hours after the last scene. AddHours rolls past midnight, so 23:00 on day 1
                // becomes 01:00 on day 2.
                dynademmerScene.Time.Value = lastDynadimUnit.Time.Value.AddHours(2);
                // Level steps up by 10 and wraps modulo 100: 70 gives 80, 90 gives 0, and 100
                // gives 10.
                dynademmerScene.DimLevel.Value = Convert.ToInt32(lastDynadimUnit.DimLevel.Value + 10) % 100;
            }
            else
            {
                // The first scene sits at StartHour on day 1 at full level: 00:00 when time-based,
                // 15:00 otherwise.
                dynademmerScene.Time.Value = new DateTime(1, 1, 1, StartHour, 0, 0);
                dynademmerScene.DimLevel.Value = 100;
            }

            dynademmerScene.FadeTime.Value = 0;

            // CctPower is set only when tunable white is enabled; otherwise it keeps whatever
            // DynadimScene gives it.
            if (TwBasedType != DynadimTwBased.Disable)
            {
                dynademmerScene.CctPower.Value = unchecked((int)0xFFFFFFFF);
            }

            Schedule.Parameters.Add(dynademmerScene);
        }

        /// <summary>
        /// Replaces the whole schedule with one scene at 07:00, level 70 and fade 0. The cleared
        /// clone is written back with Schedule.Copy.
        /// </summary>
        public void NewSchedule()
        {
            ContainerParameter<DynadimScene> schedule = (ContainerParameter<DynadimScene>)Schedule.Clone();

            DynadimScene scene;

            scene = new DynadimScene(TwBasedType, HasExtendedFadeTime);
            scene.DimLevel.Value = 70;

            schedule.Parameters.Clear();

            scene.FadeTime.Value = 0;
            scene.Time.Value = new DateTime(1, 1, 1, 7, 0, 0);

            if (TwBasedType != DynadimTwBased.Disable)
            {
                scene.CctPower.Value = unchecked((int)0xFFFFFFFF);
            }

            schedule.Parameters.Add(scene);

            Schedule.Copy(schedule);
        }

        /// <summary>
        /// Returns false for any other model type. The version and HasEnabled are always compared;
        /// enabled state and configuration are compared only when the caller asks for them.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            DynadimmerViewModelData model = other as DynadimmerViewModelData;

            if (model == null)
            {
                return false;
            }
            else
            {
                bool equal = (HasEnabled == model.HasEnabled) && (FeatureVersion == model.FeatureVersion);

                if (compareEnable)
                {
                    equal &= FeatureEnabled == model.FeatureEnabled;
                }

                if (compareConfiguration)
                {
                    // HasCctPower counts only when this model has tunable white enabled; the other
                    // model's TwBasedType is not checked.
                    if (TwBasedType != DynadimTwBased.Disable)
                    {
                        equal &= HasCctPower == model.HasCctPower;
                    }

                    equal &= HasFadeTime == model.HasFadeTime;
                    equal &= EndHour == model.EndHour;
                    equal &= StartHour == model.StartHour;
                    // Parameter values are compared except MinDimLevel, so a differing minimum
                    // level alone does not make the models unequal.
                    equal &= ParametersAreEqualExcept(new List<string> { DynadimParameters.MinDimLevel }, model);
                    equal &= HasOverride == model.HasOverride;
                    equal &= FillStartOfGraph == model.FillStartOfGraph;
                    equal &= TimeBasedType == model.TimeBasedType;
                }

                return equal;
            }
        }

        /// <summary>
        /// Throws ArgumentException for a null or non-dimmer model. The dictionary is rebuilt
        /// before base.Copy, so this instance ends up with new parameter objects. It raises
        /// ViewModelChanged only after all fields are set.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            DynadimmerViewModelData dynadimModel = model as DynadimmerViewModelData;

            if (dynadimModel == null)
            {
                throw new ArgumentException("DynadimModel is empty");
            }

            FillStartOfGraph = dynadimModel.FillStartOfGraph;

            TwBasedType = dynadimModel.TwBasedType;

            OverrideHandledByInterfaceSelection = dynadimModel.OverrideHandledByInterfaceSelection;

            InitializeParameterDictionary();

            ClipToMinDimLevel = dynadimModel.ClipToMinDimLevel;

            HasOverride = dynadimModel.HasOverride;

            MaxNumberOfScenes = dynadimModel.MaxNumberOfScenes;

            _enabled = dynadimModel._enabled;

            base.Copy(dynadimModel);

            // Set after base.Copy, matching the order in the private constructor.
            TimeBasedType = dynadimModel.TimeBasedType;

            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares only capability flags and the derived hour window, not parameter values.
        /// CctPower is ignored when this model has tunable white disabled.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            DynadimmerViewModelData model = other as DynadimmerViewModelData;

            if (model == null)
            {
                return false;
            }
            else
            {
                bool equal = (HasFadeTime == model.HasFadeTime)
                    && ((TwBasedType == DynadimTwBased.Disable) || (HasCctPower == model.HasCctPower))
                    && (TimeBasedType == model.TimeBasedType) && (HasOverride == model.HasOverride);
                equal &= FillStartOfGraph == model.FillStartOfGraph && StartHour == model.StartHour && EndHour == model.EndHour;

                return equal;
            }
        }

        /// <summary>
        /// Replaces Parameters with five fresh entries, discarding any earlier values. The
        /// parameter accessors and Copy depend on these exact keys and types.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                {   DynadimParameters.MidnightOffset, 
                    new Parameter<int>(DynadimParameters.MidnightOffset, Strings.LocalizedString01, true, (ulong)ChangeFlags.vc(5), false) { Unit = FeatureGenericStrings.ViewModel_Minutes } 
                },
                {
                    DynadimParameters.TimeBased, new Parameter<bool>(DynadimParameters.TimeBased, Strings.LocalizedString09, true, (ulong)ChangeFlags.vc(5), false)
                },
                {
                    DynadimParameters.MinDimLevel, new Parameter<int>(DynadimParameters.MinDimLevel, Strings.LocalizedString02, true, (ulong)ChangeFlags.vc(5), false) { Unit = FeatureGenericStrings.ViewModel_Percentage } 
                },
                {   DynadimParameters.Schedule, new ContainerParameter<DynadimScene>(DynadimParameters.Schedule, String.Empty) 
                },
                {   DynadimParameters.Override, new Parameter<bool>(DynadimParameters.Override, Strings.LocalizedString03, true, (ulong)ChangeFlags.vc(5), false) 
                }
            };
        }
    }
}
