namespace FeatureMotorControl
{
    /// <summary>
    /// Mask handed to each motor control parameter; no file gives the member's value, so it
    /// counts from 0.
    /// </summary>
    public enum ParameterAccessDefinition : ulong
    {
        SetDefinition
    }
}
