/*
 * Holds the settings of a two-channel dimming schedule as typed parameters in one dictionary keyed
 * by parameter name, with properties that cast each entry back to its type. Both constructors
 * build that dictionary before touching any parameter; the public one then sets defaults, and the
 * private one, used by Clone, copies plain properties and then parameter values. Each channel's
 * schedule is a container of scenes edited by AddScene, NewSchedule and their channel-two twins.
 * InitTimeBasedValue re-dates and re-sorts scenes when the time-based mode changes. The equality
 * methods compare configuration flags and the derived hour window, and schedule validation and
 * correction go to SceneScheduleValidator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureDynadimmerDualChannel
{
    public class DynadimmerDualChannelViewModelData : FeatureViewModel
    {
        /// <summary>
        /// In time-based mode the window is the whole day, 0 to 24; otherwise it starts at 15 and
        /// ends at 10, an end below the start, so the window crosses midnight into a second day.
        /// </summary>
        public const int TIME_BASED_START_HOUR = 0;
        public const int TIME_BASED_END_HOUR = 24;
        public const int NOT_TIME_BASED_START_HOUR = 15;
        public const int NOT_TIME_BASED_END_HOUR = 10;
        /// <summary>
        /// Default scene cap, applied only by the public constructor.
        /// </summary>
        private const int DEFAULT_MAX_NUMBER_OF_SCENES = 5;

        public DynadimmerDualChannelViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            FillStartOfGraph = true;
            TimeBasedType = DynadimTimeBased.TimeBased;
            HasOverride = false;
            OverrideHandledByInterfaceSelection = false;
            ClipToMinDimLevel = false;

            // Both constructors set these delegates, so clones validate and correct scenes the
            // same way as the original.
            ValidateModelDelegate = SceneScheduleValidator.ValidateScenes;
            CorrectModelDelegate = SceneScheduleValidator.NormalizeScenes;

            // The parameter properties used below look up this dictionary, so it must exist before
            // any default value is set.
            InitializeParameterDictionary();

            _enabled = false;
            MaxNumberOfScenes = DEFAULT_MAX_NUMBER_OF_SCENES;
            MidnightOffset.Min = NumberSource.rn(84);
            MidnightOffset.Max = NumberSource.rn(83);
            MidnightOffset.Value = 0;
            TimeBased.Value = false;
            MinDimLevel.Min = 0;
            MinDimLevel.Max = NumberSource.rn(92);
            MinDimLevel.Value = 0;
            OverrideEnabled.Value = false;
        }

        /**
         * <summary>Copy constructor.</summary>
         */
        private DynadimmerDualChannelViewModelData(DynadimmerDualChannelViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Plain properties live outside the parameter dictionary, so base.Copy cannot carry
            // them and they are copied one by one here.
            FillStartOfGraph = model.FillStartOfGraph;
            HasFadeTime = model.HasFadeTime;
            HasExtendedFadeTime = model.HasExtendedFadeTime;
            TimeBasedType = model.TimeBasedType;
            HasOverride = model.HasOverride;
            OverrideHandledByInterfaceSelection = model.OverrideHandledByInterfaceSelection;
            NumberOfScenes = model.NumberOfScenes;
            MaxNumberOfScenes = model.MaxNumberOfScenes;
            FlagOne = model.FlagOne;
            FlagTwo = model.FlagTwo;

            ValidateModelDelegate = SceneScheduleValidator.ValidateScenes;
            CorrectModelDelegate = SceneScheduleValidator.NormalizeScenes;

            // The clone gets its own Parameter objects before base.Copy fills them, so edits to
            // the clone do not reach the source's parameters.
            InitializeParameterDictionary();

            // Calls base.Copy rather than the override, so no view-model-changed event is raised
            // while the clone is being built.
            base.Copy(model);
        }

        public int MaxNumberOfScenes { get; set; }
        public int NumberOfScenes { get; set; }
        public bool HasFadeTime { get; set; }
        public DynadimExtendedFadeTime HasExtendedFadeTime { get; set; }
        public DynadimTimeBased TimeBasedType { get; set; }
        public bool HasOverride { get; set; }
        public bool OverrideHandledByInterfaceSelection { get; set; }
        public bool FillStartOfGraph { get; set; }
        public bool ClipToMinDimLevel { get; set; }

        /// <summary>
        /// Derived from the TimeBased parameter, not stored: TimeBased false gives 15 here and 10
        /// for EndHour.
        /// </summary>
        public int StartHour => TimeBased.Value ? TIME_BASED_START_HOUR : NOT_TIME_BASED_START_HOUR;

        public int EndHour => TimeBased.Value ? TIME_BASED_END_HOUR : NOT_TIME_BASED_END_HOUR;

        /// <summary>
        /// Each accessor casts the dictionary entry; replacing an entry with a parameter of another
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        public Parameter<int> MidnightOffset => (Parameter<int>)Parameters[DynadimmerDualChannelParameters.MidnightOffset];

        public Parameter<bool> OverrideEnabled => (Parameter<bool>)Parameters[DynadimmerDualChannelParameters.Override];

        public Parameter<bool> TimeBased => (Parameter<bool>)Parameters[DynadimmerDualChannelParameters.TimeBased];
        public Parameter<int> MinDimLevel => (Parameter<int>)Parameters[DynadimmerDualChannelParameters.MinDimLevel];
        /// <summary>
        /// Schedule is channel one's scene list and ScheduleTwo is channel two's.
        /// </summary>
        public ContainerParameter<DynadimmerDualChannelScene> Schedule => (ContainerParameter<DynadimmerDualChannelScene>)Parameters[DynadimmerDualChannelParameters.ChannelOneSchedule];
        public ContainerParameter<DynadimmerDualChannelScene> ScheduleTwo => (ContainerParameter<DynadimmerDualChannelScene>)Parameters[DynadimmerDualChannelParameters.ChannelTwoSchedule];

        internal bool FlagOne { get; set; }
        internal bool FlagTwo { get; set; }

        /**
         * <summary>Create a copy of the view-model.</summary>
         * <returns>Copy of the view-model.</returns>
         */
        public override object Clone()
        {
            return new DynadimmerDualChannelViewModelData(this);
        }

        public Dictionary<string, int> GetCountryList()
        {
            var countries = CountryCatalog.ds();
            // ToDictionary throws ArgumentException if two catalog entries share the same key.
            return countries.ToDictionary((country) => country.us, (country) => country.ut);
        }

        public void InitTimeBasedValue()
        {
            // A model whose TimeBasedType is not TimeBased can never stay in time-based mode, so
            // the flag is forced off first.
            if (TimeBasedType != DynadimTimeBased.TimeBased)
            {
                TimeBased.Value = false;
            }

            // Scenes are edited on a clone, sorted, and written back with a single Copy, so
            // Schedule never holds a half-updated list.
            ContainerParameter<DynadimmerDualChannelScene> tempSchedule = (ContainerParameter<DynadimmerDualChannelScene>)Schedule.Clone();

            foreach (var scene in tempSchedule.Parameters)
            {
                // Time-based mode uses a single day, so every scene is moved to day 1 with its
                // hour and minute kept and its seconds dropped.
                if (TimeBased.Value) { scene.Time.Value = new DateTime(1, 1, 1, scene.Time.Value.Hour, scene.Time.Value.Minute, 0); continue; }

                DateTime dateTime = scene.Time.Value;
                // In the evening-to-morning window, scenes before StartHour belong after midnight:
                // 03:30 on day 1 becomes 03:30 on day 2 and so sorts after 22:00 on day 1. Scenes
                // at or after 15:00, or already on another day, are left alone.
                if (dateTime.Hour >= StartHour) { continue; }
                if (dateTime.Day != 1) { continue; }
                scene.Time.Value = new DateTime(1, 1, 2, dateTime.Hour, dateTime.Minute, 0);
            }

            // Sort uses the scenes' own default ordering, which puts the re-dated scenes in order.
            tempSchedule.Parameters.Sort();
            Schedule.Copy(tempSchedule);

            ContainerParameter<DynadimmerDualChannelScene> tempScheduleTwo = (ContainerParameter<DynadimmerDualChannelScene>)ScheduleTwo.Clone();

            // Same re-dating and sorting for channel two.
            foreach (var scene in tempScheduleTwo.Parameters)
            {
                if (TimeBased.Value) { scene.Time.Value = new DateTime(1, 1, 1, scene.Time.Value.Hour, scene.Time.Value.Minute, 0); continue; }

                DateTime dateTime = scene.Time.Value;
                if (dateTime.Hour >= StartHour) { continue; }
                if (dateTime.Day != 1) { continue; }
                scene.Time.Value = new DateTime(1, 1, 2, dateTime.Hour, dateTime.Minute, 0);
            }

            tempScheduleTwo.Parameters.Sort();
            ScheduleTwo.Copy(tempScheduleTwo);
        }

        /**
         * <summary>Add a scene to the schedule.</summary>
         */
        public void AddScene()
        {
            DynadimmerDualChannelScene temp;
            DynadimmerDualChannelScene newScene = new DynadimmerDualChannelScene(HasExtendedFadeTime);
            // The new scene follows the last scene in list order, one hour later. AddHours can
            // roll into the next day, so a last scene at 23:00 on day 1 gives 00:00 on day 2.
            if (Schedule.Parameters.Count > 0)
            {
                temp = Schedule.Parameters.Last();
                newScene.Time.Value = temp.Time.Value.AddHours(1);
                // The level steps up from the previous scene's level and wraps around through the
                // modulo instead of growing past the upper bound.
                newScene.DimLevel.Value = Convert.ToInt32(temp.DimLevel.Value + NumberSource.rn(14)) % NumberSource.rn(92);
            }
            else
            {
                // With an empty schedule the first scene starts at the window start on day 1,
                // 15:00 when not time-based.
                newScene.Time.Value = new DateTime(1, 1, 1, this.StartHour, 0, 0);
                newScene.DimLevel.Value = NumberSource.rn(92);
            }

            // Every added scene starts with no fade.
            newScene.FadeTime.Value = 0;
            Schedule.Parameters.Add(newScene);
        }

        /**
         * <summary>Add a scene to the second schedule.</summary>
         */
        public void AddSceneTwo()
        {
            DynadimmerDualChannelScene temp;
            DynadimmerDualChannelScene newScene = new DynadimmerDualChannelScene(HasExtendedFadeTime);
            // Same rules as AddScene, applied to the second channel's schedule.
            if (ScheduleTwo.Parameters.Count > 0)
            {
                temp = ScheduleTwo.Parameters.Last();
                newScene.Time.Value = temp.Time.Value.AddHours(1);
                newScene.DimLevel.Value = Convert.ToInt32(temp.DimLevel.Value + NumberSource.rn(14)) % NumberSource.rn(92);
            }
            else
            {
                newScene.Time.Value = new DateTime(1, 1, 1, this.StartHour, 0, 0);
                newScene.DimLevel.Value = NumberSource.rn(92);
            }

            newScene.FadeTime.Value = 0;
            ScheduleTwo.Parameters.Add(newScene);
        }

        /**
         * <summary>Create a new schedule.</summary>
         */
        public void NewSchedule()
        {
            // Cloning and clearing keeps the container itself but drops every scene, then one
            // default scene is written back through Copy.
            ContainerParameter<DynadimmerDualChannelScene> copiedSchedule = (ContainerParameter<DynadimmerDualChannelScene>)Schedule.Clone();
            copiedSchedule.Parameters.Clear();
            DynadimmerDualChannelScene defaultScene = new DynadimmerDualChannelScene(HasExtendedFadeTime);
            // The default 09:00 is before the non-time-based start hour of 15, so it stays on day
            // 1 until InitTimeBasedValue moves it to day 2.
            defaultScene.Time.Value = new DateTime(1, 1, 1, 9, 0, 0);
            defaultScene.DimLevel.Value = 50;
            defaultScene.FadeTime.Value = 0;
            copiedSchedule.Parameters.Add(defaultScene);
            Schedule.Copy(copiedSchedule);
        }

        public void NewScheduleTwo()
        {
            // Same reset as NewSchedule for the second channel.
            ContainerParameter<DynadimmerDualChannelScene> copiedSchedule = (ContainerParameter<DynadimmerDualChannelScene>)ScheduleTwo.Clone();
            copiedSchedule.Parameters.Clear();
            DynadimmerDualChannelScene defaultScene = new DynadimmerDualChannelScene(HasExtendedFadeTime);
            defaultScene.Time.Value = new DateTime(1, 1, 1, 9, 0, 0);
            defaultScene.DimLevel.Value = 50;
            defaultScene.FadeTime.Value = 0;
            copiedSchedule.Parameters.Add(defaultScene);
            ScheduleTwo.Copy(copiedSchedule);
        }

        /**
         * <summary>Checks the parameters are equal, except from enabled which is compared according to the flags.</summary>
         * <param name="other">FeatureViewModel to compare to.</param>
         * <param name="compareEnable">Compares enable.</param>
         * <param name="compareConfiguration">Compares configuration values.</param>
         * <returns>True if parameters are equal.</returns>
         */
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Another view-model type is never equal. The &= chain runs every comparison and gives
            // false if any one fails.
            if (!(other is DynadimmerDualChannelViewModelData otherObject)) { return false; }
            bool equals = HasEnabled == otherObject.HasEnabled;
            equals &= FeatureVersion == otherObject.FeatureVersion;
            if (compareEnable)
            {
                equals &= FeatureEnabled == otherObject.FeatureEnabled;
            }

            if (compareConfiguration)
            {
                equals &= HasFadeTime == otherObject.HasFadeTime;
                // StartHour and EndHour both come from TimeBased.Value, so these two checks differ
                // only when the TimeBased flags differ.
                equals &= StartHour == otherObject.StartHour;
                equals &= HasOverride == otherObject.HasOverride;
                equals &= TimeBasedType == otherObject.TimeBasedType;
                equals &= FillStartOfGraph == otherObject.FillStartOfGraph;
                equals &= EndHour == otherObject.EndHour;
                // MinDimLevel is left out of the parameter comparison, so a model that differs
                // only in minimum dim level still counts as equal.
                equals &= ParametersAreEqualExcept(new List<string> { DynadimmerDualChannelParameters.MinDimLevel }, otherObject);
            }

            return equals;
        }

        /**
         * <summary>Copies data from another DynadimmerDualChannelViewModelData instance into this one.</summary>
         * <param name="model">Model to copy from.</param>
         * <exception cref="ArgumentException">If the other model is not of the same type.</exception>
         */
        public override void Copy(FeatureViewModel model)
        {
            // Rejects other view-model types with ArgumentException before any field is touched.
            if (!(model is DynadimmerDualChannelViewModelData dynadimmerDualChannelViewModel))
            {
                throw new ArgumentException(String.Format(Strings.WrongViewModelType, nameof(DynadimmerDualChannelViewModelData)));
            }
            // Only these three plain properties travel with Copy; others such as HasFadeTime and
            // NumberOfScenes keep this instance's values.
            FillStartOfGraph = dynadimmerDualChannelViewModel.FillStartOfGraph;
            TimeBasedType = dynadimmerDualChannelViewModel.TimeBasedType;
            HasOverride = dynadimmerDualChannelViewModel.HasOverride;

            base.Copy(model);
            // The change notification comes after base.Copy, so listeners see the copied parameter
            // values.
            InvokeViewModelChanged(false);
        }

        /**
         * <summary>Compare if all view model properties are equal.</summary>
         * <param name="other">Other view model.</param>
         * <returns>True if the view models are equal.</returns>
         */
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            if (!(other is DynadimmerDualChannelViewModelData dualOther)) { return false; }

            bool equals = HasFadeTime == dualOther.HasFadeTime;
            // A differing TimeBasedType makes the result false; when the types match, HasOverride
            // is compared instead.
            equals &= TimeBasedType == dualOther.TimeBasedType ? HasOverride == dualOther.HasOverride : false;
            equals &= FillStartOfGraph == dualOther.FillStartOfGraph;
            equals &= StartHour == dualOther.StartHour;
            equals &= EndHour == dualOther.EndHour;
            return equals;
        }

        /**
         * <summary>Initialize parameter dictionary.</summary>
         */
        public sealed override void InitializeParameterDictionary()
        {
            // Each call replaces the whole dictionary with new, empty-valued parameters, dropping
            // any values held before. The method is sealed, so subclasses cannot change what the
            // constructors build. Both schedules start as empty containers with an empty label.
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    DynadimmerDualChannelParameters.MidnightOffset,
                    new Parameter<int>(DynadimmerDualChannelParameters.MidnightOffset, Strings.LocalizedText01, true, (ulong)NumberSource.rn(93), false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Minutes
                    }
                },
                {DynadimmerDualChannelParameters.TimeBased, new Parameter<bool>(DynadimmerDualChannelParameters.TimeBased, Strings.LocalizedText08, true, (ulong)NumberSource.rn(93), false) },
                {
                    DynadimmerDualChannelParameters.MinDimLevel,
                    new Parameter<int>(DynadimmerDualChannelParameters.MinDimLevel, Strings.LocalizedText02, true, (ulong)NumberSource.rn(93), false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Percentage
                    }
                },
                {DynadimmerDualChannelParameters.ChannelOneSchedule, new ContainerParameter<DynadimmerDualChannelScene>(DynadimmerDualChannelParameters.ChannelOneSchedule, "") },
                {DynadimmerDualChannelParameters.ChannelTwoSchedule, new ContainerParameter<DynadimmerDualChannelScene>(DynadimmerDualChannelParameters.ChannelTwoSchedule, "") },
                {DynadimmerDualChannelParameters.Override, new Parameter<bool>(DynadimmerDualChannelParameters.Override, Strings.LocalizedText03, true, (ulong)NumberSource.rn(93), false)}
            };
        }
    }
}
