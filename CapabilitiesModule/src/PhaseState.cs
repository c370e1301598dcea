/// <summary>
/// Five sequential phases: idle, start, run, stop and done.
/// </summary>
internal enum PhaseState
{
    Idle = 0,
    Start = 1,
    Run = 2,
    Stop = 3,
    Done = 4,
}
