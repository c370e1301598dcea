using System;

namespace PluginInterface
{
    /// <summary>
    /// A plug-in panel that reads from the selected device.
    /// </summary>
    public interface IPluginOperation
    {
        /// <summary>
        /// Raised when a read started by <see cref="Read"/> has finished.
        /// </summary>
        event EventHandler ReadDone;

        bool CanRead();

        void Read();
    }
}
