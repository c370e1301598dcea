/// <summary>
/// Holds one mutable string, set at construction and exposed through Text.
/// </summary>
internal class TextHolder
{
    private string _message;

    public string Text
    {
        get { return _message; }
        set { _message = value; }
    }

    public TextHolder(string message)
    {
        this._message = message;
    }
}
