namespace DatabaseHandler.EcoFactoryLink
{
    /// <summary>
    /// The cloud whose data a handler keeps.
    /// </summary>
    public enum DatabaseEnvironment
    {
        EcoFactoryLink,
        Cpp
    }
}
