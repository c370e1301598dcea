/// <summary>
/// Holds one settable string in a class instance, so every reference to that instance sees the same
/// current Text.
/// </summary>
internal class StringValueHolder
{
    public string Text { get; set; }

    public StringValueHolder(string value)
    {
        Text = value;
    }
}
