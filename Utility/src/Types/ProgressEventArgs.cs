/*
 * Carries one reported progress value to ProgressChanged subscribers; the value is set once, at
 * construction.
 */
using System;

namespace Utility.Types
{
    public class ProgressEventArgs<T> : System.EventArgs
    {
        public ProgressEventArgs(T progress)
        {
            Progress = progress;
        }

        public T Progress { get; private set; }
    }
}
