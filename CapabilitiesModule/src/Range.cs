/// <summary>
/// Start and End integer bounds, with nothing here checking their order.
/// </summary>
internal struct Range
{
    public int Start;

    public int End;
}
