/*
 * Exception thrown when the update handler meets a state it has no step for.
 */
using System;

namespace FeatureSoftwareUpdateDali
{
    public class DaliStateException : Exception
    {
        public DaliStateException(string message)
            : base(message)
        {
        }
    }
}
