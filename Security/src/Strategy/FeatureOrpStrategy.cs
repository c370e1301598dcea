namespace Security
{
    /// <summary>
    /// ORP (Operator Read Protection) for the UART channel. No feature-specific read protection
    /// command is known, so the node is opened through its access level as in
    /// <see cref="DefaultOrpStrategy"/>.
    /// </summary>
    public class FeatureOrpStrategy : DefaultOrpStrategy
    {
    }
}
