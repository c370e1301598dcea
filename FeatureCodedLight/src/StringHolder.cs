/// <summary>
/// Holds one settable string in a class instance, initialized from the constructor argument.
/// </summary>
internal class StringHolder
{
    public string Value { get; set; }
    public StringHolder(string value)
    {
        Value = value;
    }
}
