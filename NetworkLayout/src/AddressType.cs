namespace NetworkLayout
{
    /// <summary>
    /// The kind of DALI address a command is sent to. None (the default) means the selected node
    /// itself.
    /// </summary>
    public enum AddressType
    {
        None,
        Short,
        Group,
        Broadcast
    }
}
