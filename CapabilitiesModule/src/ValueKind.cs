/// <summary>
/// Tags a value as none, primary, secondary or tertiary.
/// </summary>
internal enum ValueKind
{
    None = 0,
    Primary = 1,
    Secondary = 2,
    Tertiary = 3
}
