/// <summary>
/// Holds one mutable string that the constructor sets and that Text both reads and replaces.
/// </summary>
internal class StringHolder
{
    private string _text;

    public string Text
    {
        get { return _text; }
        set { _text = value; }
    }

    public StringHolder(string text)
    {
        _text = text;
    }
}
