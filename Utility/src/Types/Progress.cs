/*
 * Implements IProgress by passing each reported value first to an optional handler and then to
 * ProgressChanged subscribers, synchronously on the caller's thread.
 */
using System;

namespace Utility.Types
{
    public class Progress<T> : IProgress<T>
    {
        private readonly Action<T> _progressHandler;

        public event EventHandler<ProgressEventArgs<T>> ProgressChanged;

        public Progress()
        {
        }

        /// <summary>
        /// A null handler throws ArgumentException; use the parameterless constructor when only the
        /// event is needed.
        /// </summary>
        public Progress(Action<T> handler)
        {
            if (handler == null)
            {
                throw new ArgumentException();
            }

            _progressHandler = handler;
        }

        public void Report(T progress)
        {
            OnReport(progress);
        }

        private void OnReport(T progress)
        {
            Action<T> handler = _progressHandler;

            if (handler != null)
            {
                _progressHandler(progress);
            }

            // With no handler and no subscribers Report does nothing; otherwise a new
            // ProgressEventArgs is created for each raise.
            if (ProgressChanged != null)
            {
                ProgressChanged(this, new ProgressEventArgs<T>(progress));
            }
        }
    }
}
