/// <summary>
/// Mutable holder for one string, read and replaced through the Label property.
/// </summary>
internal class NameHolder
{
    private string name;

    public string Label
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public NameHolder(string name)
    {
        this.name = name;
    }
}
