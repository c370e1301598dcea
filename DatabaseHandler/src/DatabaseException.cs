using System;

namespace DatabaseHandler
{
    /// <summary>
    /// A local database could not be opened or read; the inner exception tells why.
    /// </summary>
    public class DatabaseException : Exception
    {
        public DatabaseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
