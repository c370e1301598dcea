/// <summary>
/// Mutable wrapper holding one string, set at construction and changeable through Text.
/// </summary>
internal class ValueHolder {
    private string text;

    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            text = value;
        }
    }
    public ValueHolder(string text) {
        this.text = text;
    }
}
