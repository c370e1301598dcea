/// <summary>
/// Limits of the BRIRETEC value, a percentage: the same 0 to 100 that BriretecFeatureBase.QueueWrite
/// accepts.
/// </summary>
internal static class Globals
{
    internal const int BRIRETEC_MIN_VALUE = 0;
    internal const int BRIRETEC_MAX_VALUE = 100;
}
