/// <summary>
/// Wraps one mutable string, set by the constructor and replaceable through Text, with no null
/// check.
/// </summary>
internal class StringHolder
{
    private string text;

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    public StringHolder(string text)
    {
        this.text = text;
    }
}
