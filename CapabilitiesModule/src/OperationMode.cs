/// <summary>
/// Output operation modes numbered zero, one, two and four.
/// </summary>
internal enum OperationMode
{
    Off = 0,
    On = 1,
    Pulse = 2,
    Hold = 4
}
