namespace LordeMex
{
    /// <summary>
    /// Where a status decorator places its status image beside its control.
    /// </summary>
    public enum ImagePosition
    {
        Top
    }
}
