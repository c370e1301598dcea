namespace FeatureMotorControl
{
    /// <summary>
    /// Texts of the motor control view model. The part ships no resource file for them, so each
    /// text is the one its name gives.
    /// </summary>
    public static class FeatureMotorControlStrings
    {
        /// <summary>
        /// Unit of the speed parameters, degrees per second.
        /// </summary>
        public static string ViewModel_Degrees_sec => "°/s";

        public static class StringNotification
        {
            public static string MCTL_Motor_Control_Type_Mismatch => "Motor control type mismatch";
        }
    }
}
