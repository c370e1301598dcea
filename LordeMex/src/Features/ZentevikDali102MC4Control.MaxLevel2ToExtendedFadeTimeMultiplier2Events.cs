/*
 * Declares events on this partial control for changes to max level, fade time, fade rate and
 * extended fade time values suffixed 2.
 */
using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {

        public event EventHandler ChangedMaxLevel2;
        public event EventHandler ChangedFadeTime2;
        public event EventHandler ChangedFadeRate2;

        /// <summary>
        /// Extended fade time has separate events for its base and its multiplier.
        /// </summary>
        public event EventHandler ChangedExtendedFadeTimeBase2;
        public event EventHandler ChangedExtendedFadeTimeMultiplier2;

    }
}
