/*
 * Bundles a command DataTable with a LightControl and a ControlDevice, both created new whenever a
 * Commands object is built.
 */
using System.Data;

namespace CommLayerInterface
{
    public class Commands
    {
        public Commands()
        {
            CommandsTable = new DataTable();

            #region LightControl
            LightControl = new LightControl();
            #endregion
            #region ControlDevice
            ControlDevice = new ControlDevice();
            #endregion
        }

        /// <summary>
        /// Same as the default constructor, but with the given command table.
        /// </summary>
        public Commands(DataTable commands) : this()
        {
            // This runs after the default constructor through this(), so the empty table made
            // there is replaced by the given one, while the two device objects stay new.
            CommandsTable = commands;
        }


        public DataTable CommandsTable { get; set; }

        public LightControl LightControl { get; set; }

        public ControlDevice ControlDevice { get; set; }
    }
}
