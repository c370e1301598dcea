/*
 * Event arguments holding one read-only boolean result, set at construction.
 */
using System;

internal class ResultEventArgs : EventArgs
{
    private readonly bool _result;

    internal ResultEventArgs(bool result)
    {
        _result = result;
    }

    internal bool Result => _result;
}
