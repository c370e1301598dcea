namespace FeatureMotorControl
{
    /// <summary>
    /// Script ids of the motor control feature (written from FeatureMotorControl.GetScript, its only
    /// caller; no file gives the id, so it is the script's class name: README, "Values that no file gives").
    /// </summary>
    internal static class ConstValues
    {
        internal const string PI = "MotorControlScriptV1";
    }
}
