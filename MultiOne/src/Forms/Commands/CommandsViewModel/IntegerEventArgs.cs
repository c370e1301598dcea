using System;

namespace MultiOne.Forms.Commands.CommandsViewModel
{
    /// <summary>
    /// Carries one integer value, such as a light level, with an event.
    /// </summary>
    internal class IntegerEventArgs : EventArgs
    {
        internal IntegerEventArgs(int message)
        {
            Message = message;
        }

        internal int Message { get; }
    }
}
