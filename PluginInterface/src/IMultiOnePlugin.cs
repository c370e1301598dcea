using System.Collections.Generic;
using System.Windows.Forms;

namespace PluginInterface
{
    /// <summary>
    /// A plug-in that the program loads at start-up and shows in its own panel.
    /// </summary>
    public interface IMultiOnePlugin
    {
        string Name { get; }

        string Version { get; }

        /// <summary>
        /// False when the plug-in could not be loaded; <see cref="ErrorMessage"/> then says why.
        /// </summary>
        bool IsLoaded { get; }

        string ErrorMessage { get; set; }

        /// <summary>
        /// What the plug-in needs from the program; the program hands each one to
        /// <see cref="Initialize"/>.
        /// </summary>
        IEnumerable<PluginDependency> Dependencies { get; }

        /// <summary>
        /// The plug-in's panel content; null for a plug-in without one.
        /// </summary>
        UserControl UserControl { get; }

        void Initialize(Dictionary<PluginDependency, object> dependencies);
    }
}
