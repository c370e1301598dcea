/// <summary>
/// Pairs a duty percentage fixed at construction with a level that starts at zero and stays
/// settable.
/// </summary>
internal class DutyCycle
{
    private readonly byte dutyPercent;
    private ushort level;
    internal DutyCycle(byte percent)
    {
        dutyPercent = percent;
    }

    internal byte DutyPercent { get { return dutyPercent; } }

    internal ushort Level { get { return level; } set { level = value; } }
}
