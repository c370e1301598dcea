/// <summary>
/// Positions shared by the command messages: a message's function code is its first element.
/// </summary>
internal static class CommonConsts
{
    internal const int FunctionCode = 0;
}
