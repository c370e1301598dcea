using System;
using System.Runtime.InteropServices;

namespace LordeMex.Features
{
    /// <summary>
    /// contains data for Changed events
    /// </summary>
    [ComVisible(false)]
    public class PropertyEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the name as given, and null or empty is not rejected.
        /// </summary>
        public PropertyEventArgs(string name) { Name = name; }

        public string Name { get; set; }
    }
}
