using System;

namespace PluginInterface
{
    /// <summary>
    /// Thrown by a plug-in that cannot be set up; the program shows its message.
    /// </summary>
    public class PluginException : Exception
    {
        public PluginException(string message) : base(message)
        {
        }
    }
}
