namespace FeatureMotorControl
{
    /// <summary>
    /// Limits and start values of the motor control parameters, read by SetDefaultValues.
    /// </summary>
    internal static class ParameterLimitDefinition
    {
        // no file gives these limits; each is the full range of its value
        // Ranges travel as unsigned 16-bit values shifted by 32000 (see RANGE_OFFSET); step counts
        // as unsigned 16-bit values; a speed is one of the speed unit codes 0x00..0x0F that
        // MotorControlViewModelDefaults lists. Each start value is its minimum.
        private const int RangeMin = -32000;
        private const int RangeMax = ushort.MaxValue - 32000;
        private const int StepsMin = ushort.MinValue;
        private const int StepsMax = ushort.MaxValue;
        private const int SpeedMin = 0x00;
        private const int SpeedMax = 0x0F;

        internal const bool EnableTilt = false;
        internal const bool EnablePan = false;
        internal const bool EnableZoom = false;

        /// <summary>
        /// One step is one unit of range, the sliders' own factor.
        /// </summary>
        internal const double RangeMultiplyFactor = 1;

        internal const int MinTiltRangeMin = RangeMin, MinTiltRangeMax = RangeMax, MinTiltRangeValue = RangeMin;
        internal const int MaxTiltRangeMin = RangeMin, MaxTiltRangeMax = RangeMax, MaxTiltRangeValue = RangeMin;
        internal const int TiltFullRangeStepsMin = StepsMin, TiltFullRangeStepsMax = StepsMax, TiltFullRangeStepsValue = StepsMin;
        internal const int MinTiltSpeedMin = SpeedMin, MinTiltSpeedMax = SpeedMax, MinTiltSpeedValue = SpeedMin;
        internal const int MaxTiltSpeedMin = SpeedMin, MaxTiltSpeedMax = SpeedMax, MaxTiltSpeedValue = SpeedMin;
        internal const int CurrentTiltSpeedMin = SpeedMin, CurrentTiltSpeedMax = SpeedMax, CurrentTiltSpeedValue = SpeedMin;

        internal const int MinPanRangeMin = RangeMin, MinPanRangeMax = RangeMax, MinPanRangeValue = RangeMin;
        internal const int MaxPanRangeMin = RangeMin, MaxPanRangeMax = RangeMax, MaxPanRangeValue = RangeMin;
        internal const int PanFullRangeStepsMin = StepsMin, PanFullRangeStepsMax = StepsMax, PanFullRangeStepsValue = StepsMin;
        internal const int MinPanSpeedMin = SpeedMin, MinPanSpeedMax = SpeedMax, MinPanSpeedValue = SpeedMin;
        internal const int MaxPanSpeedMin = SpeedMin, MaxPanSpeedMax = SpeedMax, MaxPanSpeedValue = SpeedMin;
        internal const int CurrentPanSpeedMin = SpeedMin, CurrentPanSpeedMax = SpeedMax, CurrentPanSpeedValue = SpeedMin;

        internal const int MinZoomRangeMin = RangeMin, MinZoomRangeMax = RangeMax, MinZoomRangeValue = RangeMin;
        internal const int MaxZoomRangeMin = RangeMin, MaxZoomRangeMax = RangeMax, MaxZoomRangeValue = RangeMin;
        internal const int ZoomFullRangeStepsMin = StepsMin, ZoomFullRangeStepsMax = StepsMax, ZoomFullRangeStepsValue = StepsMin;
        internal const int MinZoomSpeedMin = SpeedMin, MinZoomSpeedMax = SpeedMax, MinZoomSpeedValue = SpeedMin;
        internal const int MaxZoomSpeedMin = SpeedMin, MaxZoomSpeedMax = SpeedMax, MaxZoomSpeedValue = SpeedMin;
        internal const int CurrentZoomSpeedMin = SpeedMin, CurrentZoomSpeedMax = SpeedMax, CurrentZoomSpeedValue = SpeedMin;
    }
}
