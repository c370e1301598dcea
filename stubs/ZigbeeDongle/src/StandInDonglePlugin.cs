// Lets a run of the program itself reach the stand-in dongle: copied into the Plugins folder
// beside MultiOne.exe, this assembly is loaded by PluginManager at the program's start, and
// creating the plug-in installs the stand-in (StandInDongle.Install). It has no panel.
using System.Collections.Generic;
using System.Windows.Forms;
using PluginInterface;

namespace ZigbeeDongle
{
    public class StandInDonglePlugin : IMultiOnePlugin
    {
        public StandInDonglePlugin()
        {
            StandInDongle.Install();
        }

        public string Name
        {
            get { return "Stand-in ZigBee dongle"; }
        }

        public string Version
        {
            get { return GetType().Assembly.GetName().Version.ToString(); }
        }

        public bool IsLoaded
        {
            get { return true; }
        }

        public string ErrorMessage { get; set; }

        public IEnumerable<PluginDependency> Dependencies
        {
            get { return new PluginDependency[0]; }
        }

        public UserControl UserControl
        {
            get { return null; }
        }

        public void Initialize(Dictionary<PluginDependency, object> dependencies)
        {
        }
    }
}
