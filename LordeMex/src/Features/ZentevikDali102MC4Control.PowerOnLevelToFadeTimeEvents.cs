/*
 * Declares five EventHandler events that other code can subscribe to for changes to the control's
 * levels and fade time.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        /// <summary>
        /// Each event field stays null until a handler attaches, so any code raising it must check
        /// for null first.
        /// </summary>
        public event EventHandler ChangedPowerOnLevel;
        public event EventHandler ChangedSystemFailureLevel;
        public event EventHandler ChangedMinLevel;
        public event EventHandler ChangedMaxLevel;
        public event EventHandler ChangedFadeTime;
    }
}
