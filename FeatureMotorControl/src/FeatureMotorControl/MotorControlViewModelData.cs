/*
 * Holds the motor settings for three axes (tilt, pan and zoom) as typed parameters in the base
 * view model's Parameters dictionary, plus one plain RangeMultiplyFactor value. Each axis has an
 * enable flag, a minimum and maximum range, a full-range step count, and minimum, maximum and
 * current speeds. Each typed property looks up its entry by a ParameterKeys string and casts it.
 * Both constructors first build the dictionary and attach the MotorControlValidator delegates; the
 * public one then loads limits and values from ParameterLimitDefinition, while the copy
 * constructor takes them from another instance. Copy throws for any other view model type, and
 * EqualsViewModelFromDevice reports such a model as unequal.
 */
namespace FeatureMotorControl
{
    using System;
    using System.Collections.Generic;
    using FeatureGenerics.ViewModel;
    using FeatureGenerics.Validator;
    using static global::FeatureMotorControl.FeatureMotorControlStrings;
    using static global::FeatureGenerics.FeatureGenericStrings;

    /// <summary>
    /// Set of motor control related viewmodels.
    /// </summary>
    public class MotorControlViewModelData : FeatureViewModel
    {
        /// <summary>
        /// The factor that is used to calculate how much range you will get with one
        /// step.
        /// </summary>
        public double RangeMultiplyFactor { get; private set; }

        /// <summary>
        /// Gets a value indicating whether tilt is enabled or not.
        /// </summary>
        public Parameter<bool> EnableTilt { get { return (Parameter<bool>)Parameters[ParameterKeys.EnableTiltKey]; } }

        /// <summary>
        /// Gets the minimum tilt value.
        /// </summary>
        public Parameter<int> MinTiltRange { get { return (Parameter<int>)Parameters[ParameterKeys.MinTiltRangeKey]; } }

        /// <summary>
        ///  Gets the maximum tilt value.
        /// </summary>
        public Parameter<int> MaxTiltRange { get { return (Parameter<int>)Parameters[ParameterKeys.MaxTiltRangeKey]; } }

        /// <summary>
        /// Gets the number of steps we are allowed to tilt.
        /// </summary>
        public Parameter<int> TiltFullRangeSteps { get { return (Parameter<int>)Parameters[ParameterKeys.TiltFullRangeStepsKey]; } }

        /// <summary>
        /// Gets the minimum tilt speed value.
        /// </summary>
        public Parameter<int> MinTiltSpeed { get { return (Parameter<int>)Parameters[ParameterKeys.MinTiltSpeedKey]; } }

        /// <summary>
        /// Gets the maximum tilt speed value.
        /// </summary>
        public Parameter<int> MaxTiltSpeed { get { return (Parameter<int>)Parameters[ParameterKeys.MaxTiltSpeedKey]; } }

        /// <summary>
        /// Gets the current tilt speed.
        /// </summary>
        public Parameter<int> CurrentTiltSpeed { get { return (Parameter<int>)Parameters[ParameterKeys.CurrentTiltSpeedKey]; } }

        /// <summary>
        /// Gets a value indicating whether pan is enabled or not.
        /// </summary>        
        public Parameter<bool> EnablePan { get { return (Parameter<bool>)Parameters[ParameterKeys.EnablePanKey]; } }

        /// <summary>
        /// Gets the minimum pan range value.
        /// </summary>
        public Parameter<int> MinPanRange { get { return (Parameter<int>)Parameters[ParameterKeys.MinPanRangeKey]; } }

        /// <summary>
        /// Gets the maximum pan range value.
        /// </summary>
        public Parameter<int> MaxPanRange { get { return (Parameter<int>)Parameters[ParameterKeys.MaxPanRangeKey]; } }

        /// <summary>
        /// Gets the number of steps we are allowed to pan.
        /// </summary>
        public Parameter<int> PanFullRangeSteps { get { return (Parameter<int>)Parameters[ParameterKeys.PanFullRangeStepsKey]; } }

        /// <summary>
        /// Gets the minimum pan speed value.
        /// </summary>
        public Parameter<int> MinPanSpeed { get { return (Parameter<int>)Parameters[ParameterKeys.MinPanSpeedKey]; } }

        /// <summary>
        /// Gets the maximum pan speed value.
        /// </summary>
        public Parameter<int> MaxPanSpeed { get { return (Parameter<int>)Parameters[ParameterKeys.MaxPanSpeedKey]; } }

        /// <summary>
        /// Gets the current pan speed.
        /// </summary>
        public Parameter<int> CurrentPanSpeed { get { return (Parameter<int>)Parameters[ParameterKeys.CurrentPanSpeedKey]; } }

        /// <summary>
        /// Gets a value indicating whether zoom is enabled or not.
        /// </summary>        
        public Parameter<bool> EnableZoom { get { return (Parameter<bool>)Parameters[ParameterKeys.EnableZoomKey]; } }

        /// <summary>
        /// Gets the minimum zoom range value.
        /// </summary>
        public Parameter<int> MinZoomRange { get { return (Parameter<int>)Parameters[ParameterKeys.MinZoomRangeKey]; } }

        /// <summary>
        /// Gets the maximum zoom range value.
        /// </summary>
        public Parameter<int> MaxZoomRange { get { return (Parameter<int>)Parameters[ParameterKeys.MaxZoomRangeKey]; } }

        /// <summary>
        /// Gets the number of steps we are allowed to zoom.
        /// </summary>
        public Parameter<int> ZoomFullRangeSteps { get { return (Parameter<int>)Parameters[ParameterKeys.ZoomFullRangeStepsKey]; } }

        /// <summary>
        /// Gets the minimum zoom speed value.
        /// </summary>
        public Parameter<int> MinZoomSpeed { get { return (Parameter<int>)Parameters[ParameterKeys.MinZoomSpeedKey]; } }

        /// <summary>
        /// Gets the maximum zoom speed value.
        /// </summary>
        public Parameter<int> MaxZoomSpeed { get { return (Parameter<int>)Parameters[ParameterKeys.MaxZoomSpeedKey]; } }

        /// <summary>
        /// Gets the current zoom speed.
        /// </summary>
        public Parameter<int> CurrentZoomSpeed { get { return (Parameter<int>)Parameters[ParameterKeys.CurrentZoomSpeedKey]; } }

        /// <summary>
        /// Initializes a new instance of the MotorControlViewModelData viewmodel.
        /// </summary>
        /// <param name="featureId"> Current configuration feature container id. </param>
        /// <param name="readableName"> Current configuration feature readable name. </param>
        /// <param name="featureVersion"> Current configuration feature version. </param>
        /// <param name="featureIdExtension"> The feature id extension. (Used to create multi instance viewmodel. Normally null)</param>
        public MotorControlViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // This must run before anything touches the typed properties, because each of them
            // indexes Parameters by key and SetDefaultValues below writes through them.
            this.InitializeParameterDictionary();

            // Validation and correction for this model both come from MotorControlValidator. The
            // copy constructor assigns the same pair, so clones are validated and corrected in the
            // same way.
            this.ValidateModelDelegate = MotorControlValidator.ValidateViewModel;
            this.CorrectModelDelegate = MotorControlValidator.ClampRanges;
            // Loads limits and starting values. Only the public constructor does this; the copy
            // constructor takes all values from its source instead.
            this.SetDefaultValues();
        }

        /// <summary>
        /// Initializes a new instance of the MotorControlViewModelData class by copying the
        /// supplied instance.
        /// </summary>
        /// <param name="model">An instance of MotorControlViewModelData class.</param>
        private MotorControlViewModelData(MotorControlViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Gives the copy its own dictionary with the same 21 keys before base.Copy is applied
            // to it, so the typed properties resolve on the new instance.
            this.InitializeParameterDictionary();
            this.ValidateModelDelegate = MotorControlValidator.ValidateViewModel;
            this.CorrectModelDelegate = MotorControlValidator.ClampRanges;
            // Calls the base Copy directly rather than this class's override, so the type check
            // and the InvokeViewModelChanged notification in the override are skipped while
            // cloning. SetDefaultValues is not called, so no ParameterLimitDefinition values are
            // loaded here.
            base.Copy(model);
            // RangeMultiplyFactor lives outside the Parameters dictionary, so it is copied by hand
            // after base.Copy.
            this.RangeMultiplyFactor = model.RangeMultiplyFactor;
        }

        /// <summary>
        /// Produces a separate instance through the private copy constructor. The override returns
        /// object, so callers cast the result back to MotorControlViewModelData.
        /// </summary>
        public override object Clone()
        {
            return new MotorControlViewModelData(this);
        }

        /// <summary>
        /// Returns false for null and for a view model of any other type, since the as cast yields
        /// null in both cases. Otherwise the parameter comparison is done by the base
        /// EqualsWithParams.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var viewModel = other as MotorControlViewModelData;
            if (viewModel == null)
            {
                return false;
            }
            else
            {
                // compareEnable and compareConfiguration are handed on unchanged; this class adds
                // no comparison of its own.
                return this.EqualsWithParams(viewModel, compareEnable, compareConfiguration);
            }
        }

        /// <summary>
        /// Copies another motor control view model into this one and then raises a change
        /// notification. A null argument, or one of another FeatureViewModel type, throws
        /// ArgumentException before any state is touched.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var motorControlModel = model as MotorControlViewModelData;

            if (motorControlModel == null)
            {
                // The message comes from the feature's string resources, reached through the
                // static using of FeatureMotorControlStrings.
                throw new ArgumentException(StringNotification.MCTL_Motor_Control_Type_Mismatch);
            }
            // The check above guarantees the base copy only ever receives a
            // MotorControlViewModelData source.
            base.Copy(model);

            // The notification comes after the copy so listeners see the new values; the false
            // argument is passed straight to the base method.
            this.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Replaces Parameters with a new dictionary of 21 entries, seven per axis: one bool enable
        /// flag and six int values. Range parameters carry ViewModel_Degrees as their unit, speed
        /// parameters carry ViewModel_Degrees_sec, and the enable flags and step counts have none.
        /// The method is sealed, so derived classes cannot override it, and calling it again
        /// discards all current values and limits.
        /// </summary>
        public override sealed void InitializeParameterDictionary()
        {
            // The collection initializer calls Add for each entry, so two equal keys would throw
            // ArgumentException here. Each entry's generic type must also match the cast in its
            // property getter, or reading that property throws InvalidCastException.
            this.Parameters = new Dictionary<string, Parameter>()
            {
                { ParameterKeys.EnableTiltKey, new Parameter<bool>(ParameterKeys.EnableTiltKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) },
                { ParameterKeys.MinTiltRangeKey, new Parameter<int>(ParameterKeys.MinTiltRangeKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees } },
                { ParameterKeys.MaxTiltRangeKey, new Parameter<int>(ParameterKeys.MaxTiltRangeKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees } },
                { ParameterKeys.TiltFullRangeStepsKey, new Parameter<int>(ParameterKeys.TiltFullRangeStepsKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) },
                { ParameterKeys.MinTiltSpeedKey, new Parameter<int>(ParameterKeys.MinTiltSpeedKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees_sec } },
                { ParameterKeys.MaxTiltSpeedKey, new Parameter<int>(ParameterKeys.MaxTiltSpeedKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees_sec } },
                { ParameterKeys.CurrentTiltSpeedKey, new Parameter<int>(ParameterKeys.CurrentTiltSpeedKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees_sec } },
                { ParameterKeys.EnablePanKey, new Parameter<bool>(ParameterKeys.EnablePanKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) }, 
                { ParameterKeys.MinPanRangeKey, new Parameter<int>(ParameterKeys.MinPanRangeKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees } },
                { ParameterKeys.MaxPanRangeKey, new Parameter<int>(ParameterKeys.MaxPanRangeKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees } },
                { ParameterKeys.PanFullRangeStepsKey, new Parameter<int>(ParameterKeys.PanFullRangeStepsKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) },
                { ParameterKeys.MinPanSpeedKey, new Parameter<int>(ParameterKeys.MinPanSpeedKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees_sec } },
                { ParameterKeys.MaxPanSpeedKey, new Parameter<int>(ParameterKeys.MaxPanSpeedKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees_sec } },
                { ParameterKeys.CurrentPanSpeedKey, new Parameter<int>(ParameterKeys.CurrentPanSpeedKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees_sec } },
                { ParameterKeys.EnableZoomKey, new Parameter<bool>(ParameterKeys.EnableZoomKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) }, 
                { ParameterKeys.MinZoomRangeKey, new Parameter<int>(ParameterKeys.MinZoomRangeKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees } },
                { ParameterKeys.MaxZoomRangeKey, new Parameter<int>(ParameterKeys.MaxZoomRangeKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees } },
                { ParameterKeys.ZoomFullRangeStepsKey, new Parameter<int>(ParameterKeys.ZoomFullRangeStepsKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) },
                { ParameterKeys.MinZoomSpeedKey, new Parameter<int>(ParameterKeys.MinZoomSpeedKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees_sec } },
                { ParameterKeys.MaxZoomSpeedKey, new Parameter<int>(ParameterKeys.MaxZoomSpeedKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees_sec } },
                { ParameterKeys.CurrentZoomSpeedKey, new Parameter<int>(ParameterKeys.CurrentZoomSpeedKey, "", true, (ulong)ParameterAccessDefinition.SetDefinition, false) { Unit = ViewModel_Degrees_sec } }
            };
        }

        /// <summary>
        /// Applies the ParameterLimitDefinition defaults to every parameter. For each int
        /// parameter, Max is set first, then Min, then Value, so the value is assigned only after
        /// its limits are in place; the three enable flags get only a Value.
        /// </summary>
        private void SetDefaultValues()
        {
            // Called only from the public constructor, after InitializeParameterDictionary, so
            // these values land on the Parameter objects just created.
            this.EnableTilt.Value = ParameterLimitDefinition.EnableTilt;
            // RangeMultiplyFactor has a private setter and is assigned only in this method and the copy constructor.
            this.RangeMultiplyFactor = ParameterLimitDefinition.RangeMultiplyFactor;
            // Tilt block: the minimum and maximum tilt range, the full-range step count and the
            // three speed parameters each get their own separate limits.
            this.MinTiltRange.Max = ParameterLimitDefinition.MinTiltRangeMax;
            this.MinTiltRange.Min = ParameterLimitDefinition.MinTiltRangeMin;
            this.MinTiltRange.Value = ParameterLimitDefinition.MinTiltRangeValue;
            this.MaxTiltRange.Max = ParameterLimitDefinition.MaxTiltRangeMax;
            this.MaxTiltRange.Min = ParameterLimitDefinition.MaxTiltRangeMin;
            this.MaxTiltRange.Value = ParameterLimitDefinition.MaxTiltRangeValue;
            this.TiltFullRangeSteps.Max = ParameterLimitDefinition.TiltFullRangeStepsMax;
            this.TiltFullRangeSteps.Min = ParameterLimitDefinition.TiltFullRangeStepsMin;
            this.TiltFullRangeSteps.Value = ParameterLimitDefinition.TiltFullRangeStepsValue;
            this.MinTiltSpeed.Max = ParameterLimitDefinition.MinTiltSpeedMax;
            this.MinTiltSpeed.Min = ParameterLimitDefinition.MinTiltSpeedMin;
            this.MinTiltSpeed.Value = ParameterLimitDefinition.MinTiltSpeedValue;
            this.MaxTiltSpeed.Max = ParameterLimitDefinition.MaxTiltSpeedMax;
            this.MaxTiltSpeed.Min = ParameterLimitDefinition.MaxTiltSpeedMin;
            this.MaxTiltSpeed.Value = ParameterLimitDefinition.MaxTiltSpeedValue;
            this.CurrentTiltSpeed.Max = ParameterLimitDefinition.CurrentTiltSpeedMax;
            this.CurrentTiltSpeed.Min = ParameterLimitDefinition.CurrentTiltSpeedMin;
            this.CurrentTiltSpeed.Value = ParameterLimitDefinition.CurrentTiltSpeedValue;
            // Pan block, following the same enable, range, steps and speed order as tilt.
            this.EnablePan.Value = ParameterLimitDefinition.EnablePan;
            this.MinPanRange.Max = ParameterLimitDefinition.MinPanRangeMax;
            this.MinPanRange.Min = ParameterLimitDefinition.MinPanRangeMin;
            this.MinPanRange.Value = ParameterLimitDefinition.MinPanRangeValue;
            this.MaxPanRange.Max = ParameterLimitDefinition.MaxPanRangeMax;
            this.MaxPanRange.Min = ParameterLimitDefinition.MaxPanRangeMin;
            this.MaxPanRange.Value = ParameterLimitDefinition.MaxPanRangeValue;
            this.PanFullRangeSteps.Max = ParameterLimitDefinition.PanFullRangeStepsMax;
            this.PanFullRangeSteps.Min = ParameterLimitDefinition.PanFullRangeStepsMin;
            this.PanFullRangeSteps.Value = ParameterLimitDefinition.PanFullRangeStepsValue;
            this.MinPanSpeed.Max = ParameterLimitDefinition.MinPanSpeedMax;
            this.MinPanSpeed.Min = ParameterLimitDefinition.MinPanSpeedMin;
            this.MinPanSpeed.Value = ParameterLimitDefinition.MinPanSpeedValue;
            this.MaxPanSpeed.Max = ParameterLimitDefinition.MaxPanSpeedMax;
            this.MaxPanSpeed.Min = ParameterLimitDefinition.MaxPanSpeedMin;
            this.MaxPanSpeed.Value = ParameterLimitDefinition.MaxPanSpeedValue;
            this.CurrentPanSpeed.Max = ParameterLimitDefinition.CurrentPanSpeedMax;
            this.CurrentPanSpeed.Min = ParameterLimitDefinition.CurrentPanSpeedMin;
            this.CurrentPanSpeed.Value = ParameterLimitDefinition.CurrentPanSpeedValue;
            // Zoom block, with the same pattern; its range parameters still carry
            // ViewModel_Degrees as their unit from the dictionary.
            this.EnableZoom.Value = ParameterLimitDefinition.EnableZoom;
            this.MinZoomRange.Max = ParameterLimitDefinition.MinZoomRangeMax;
            this.MinZoomRange.Min = ParameterLimitDefinition.MinZoomRangeMin;
            this.MinZoomRange.Value = ParameterLimitDefinition.MinZoomRangeValue;
            this.MaxZoomRange.Max = ParameterLimitDefinition.MaxZoomRangeMax;
            this.MaxZoomRange.Min = ParameterLimitDefinition.MaxZoomRangeMin;
            this.MaxZoomRange.Value = ParameterLimitDefinition.MaxZoomRangeValue;
            this.ZoomFullRangeSteps.Max = ParameterLimitDefinition.ZoomFullRangeStepsMax;
            this.ZoomFullRangeSteps.Min = ParameterLimitDefinition.ZoomFullRangeStepsMin;
            this.ZoomFullRangeSteps.Value = ParameterLimitDefinition.ZoomFullRangeStepsValue;
            this.MinZoomSpeed.Max = ParameterLimitDefinition.MinZoomSpeedMax;
            this.MinZoomSpeed.Min = ParameterLimitDefinition.MinZoomSpeedMin;
            this.MinZoomSpeed.Value = ParameterLimitDefinition.MinZoomSpeedValue;
            this.MaxZoomSpeed.Max = ParameterLimitDefinition.MaxZoomSpeedMax;
            this.MaxZoomSpeed.Min = ParameterLimitDefinition.MaxZoomSpeedMin;
            this.MaxZoomSpeed.Value = ParameterLimitDefinition.MaxZoomSpeedValue;
            this.CurrentZoomSpeed.Max = ParameterLimitDefinition.CurrentZoomSpeedMax;
            this.CurrentZoomSpeed.Min = ParameterLimitDefinition.CurrentZoomSpeedMin;
            // This is the final assignment. Any parameter added to the dictionary needs its own
            // lines here, or it keeps whatever its Parameter constructor left.
            this.CurrentZoomSpeed.Value = ParameterLimitDefinition.CurrentZoomSpeedValue;
        }

        /// <summary>
        /// Supplies the string keys that link each typed property to its dictionary entry.
        /// InitializeParameterDictionary and the property getters both read these members, so each
        /// key is spelled in one place only. The keys must stay distinct, and changing one changes
        /// the dictionary key and its lookup together.
        /// </summary>
        private static class ParameterKeys
        {

            /// <summary>
            /// Each getter returns a string literal, so every call yields an equal string and
            /// lookups with it match the entry added under it.
            /// </summary>
            public static string EnableTiltKey { get { return "Enable Tilt"; } }

            public static string MinTiltRangeKey { get { return "Min Tilt Range"; } }

            public static string MaxTiltRangeKey { get { return "Max Tilt Range"; } }

            public static string TiltFullRangeStepsKey { get { return "Tilt Full Range Steps"; } }

            public static string MinTiltSpeedKey { get { return "Min Tilt Speed"; } }

            public static string MaxTiltSpeedKey { get { return "Max Tilt Speed"; } }

            public static string CurrentTiltSpeedKey { get { return "Current Tilt Speed"; } }

            /// <summary>
            /// Pan keys repeat the tilt keys with the axis word swapped.
            /// </summary>
            public static string EnablePanKey { get { return "Enable Pan"; } }

            public static string MinPanRangeKey { get { return "Min Pan Range"; } }

            public static string MaxPanRangeKey { get { return "Max Pan Range"; } }

            public static string PanFullRangeStepsKey { get { return "Pan Full Range Steps"; } }

            public static string MinPanSpeedKey { get { return "Min Pan Speed"; } }

            public static string MaxPanSpeedKey { get { return "Max Pan Speed"; } }

            public static string CurrentPanSpeedKey { get { return "Current Pan Speed"; } }

            /// <summary>
            /// Zoom keys follow the same pattern as tilt and pan.
            /// </summary>
            public static string EnableZoomKey { get { return "Enable Zoom"; } }

            public static string MinZoomRangeKey { get { return "Min Zoom Range"; } }

            public static string MaxZoomRangeKey { get { return "Max Zoom Range"; } }

            public static string ZoomFullRangeStepsKey { get { return "Zoom Full Range Steps"; } }

            public static string MinZoomSpeedKey { get { return "Min Zoom Speed"; } }

            public static string MaxZoomSpeedKey { get { return "Max Zoom Speed"; } }

            /// <summary>
            /// This is the last of the 21 keys, one for each entry built in
            /// InitializeParameterDictionary.
            /// </summary>
            public static string CurrentZoomSpeedKey { get { return "Current Zoom Speed"; } }

        }
    }
}
