/*
 * Declares a progress reporter: callers pass values to Report, and subscribers listen on
 * ProgressChanged.
 */
using System;

namespace Utility.Types
{
    public interface IProgress<T>
    {
        event EventHandler<ProgressEventArgs<T>> ProgressChanged;

        void Report(T progress);
    }
}
