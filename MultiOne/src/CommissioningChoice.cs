namespace MultiOne
{
    /// <summary>
    /// What the user picks in the discovery conflict dialog; None when the dialog is cancelled.
    /// </summary>
    internal enum CommissioningChoice
    {
        None,
        CommissionAll,
        CommissionUncommissioned
    }
}
