namespace Security.Activity
{
    /// <summary>
    /// The steps of the HandleOwpActivity, passed by name to SetCurrentStep.
    /// </summary>
    public enum HandleOwpActivityStep
    {
        DetermineOemWriteProtectionStatusOverall,
        HandleOwpCommands
    }
}
