/// <summary>
/// Event data carrying one bool outcome, fixed at construction and exposed read-only.
/// </summary>
internal class BoolResultEventArgs : System.EventArgs
{

    private readonly bool _result;

    internal BoolResultEventArgs(bool result)
    {
        _result = result;
    }

    internal bool Result
    {
        get { return _result; }
    }
}
