using System;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace SecurityInterface
{
    public class OemProtectionEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the <see cref="OemProtectionStatus"/> code.
        /// </summary>
        /// <value>The status.</value>
        public OemProtectionStatus Status { get; private set; }

        /// <summary>
        /// Gets the message associated with the status.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; private set; }


        public OemProtectionEventArgs(OemProtectionStatus status, string message)
        {
            Status = status;
            Message = message;
        }
    }
}
