/// <summary>
/// Holds one text label, set at construction and changeable afterwards.
/// </summary>
internal class ValueLabel
{
    public string Label { get; set; }

    public ValueLabel(string label)
    {
        Label = label;
    }
}
