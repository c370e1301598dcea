/// <summary>
/// Holds five short arrays of levels tied to one intensity percentage, which is fixed at
/// construction. The constructor gives every array the same length from ConstantTable.sb(13). Each
/// setter can later swap in a different array, so equal lengths hold only until one is replaced.
/// </summary>
internal class CodedLightTables
{
    private readonly byte percent;
    private short[] levels;
    private short[] rampUp;
    private short[] rampDown;
    private short[] holdLevels;
    private short[] fadeLevels;

    internal CodedLightTables(byte percent)
    {
        this.percent = percent;

        // Every array starts filled with zeros, so each needs values written before use.
        Levels = new short[ConstantTable.sb(13)];
        RampUp = new short[ConstantTable.sb(13)];
        RampDown = new short[ConstantTable.sb(13)];
        HoldLevels = new short[ConstantTable.sb(13)];
        FadeLevels = new short[ConstantTable.sb(13)];
    }

    /// <summary>
    /// Intensity percentage
    /// </summary>
    internal byte Percent { get { return percent; } }

    internal short[] Levels
    {
        get { return levels; }
        set { levels = value; }
    }

    internal short[] RampUp
    {
        get { return rampUp; }
        set { rampUp = value; }
    }

    internal short[] RampDown
    {
        get { return rampDown; }
        set { rampDown = value; }
    }

    internal short[] HoldLevels
    {
        get { return holdLevels; }
        set { holdLevels = value; }
    }

    internal short[] FadeLevels
    {
        get { return fadeLevels; }
        set { fadeLevels = value; }
    }
}
