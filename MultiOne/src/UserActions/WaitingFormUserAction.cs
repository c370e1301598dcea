namespace MultiOne.UserActions
{
    /// <summary>
    /// User actions that run behind a waiting form; WaitingFormUserActionsFactory builds one per value.
    /// </summary>
    internal enum WaitingFormUserAction
    {
        Commissioning,
        Discovery,
        AreaScanning
    }
}
