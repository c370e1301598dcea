/// <summary>
/// Major and minor integer components of a revision number.
/// </summary>
internal struct Revision
{
    public int Major;

    public int Minor;
}
