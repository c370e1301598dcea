/*
 * Declares the events the partial control exposes when its second channel's fade, extended fade
 * and operating-mode settings change.
 */
using System;
using System.Windows.Forms;
using LordeMex;
using LordeMex.Languages;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Each event is a plain EventHandler, so subscribers get no typed new value with it.
        /// </summary>
        public event EventHandler ChangedFadeTime2;
        public event EventHandler ChangedFadeRate2;
        public event EventHandler ChangedExtendedFadeTimeBase2;
        public event EventHandler ChangedExtendedFadeTimeMultiplier2;
        public event EventHandler ChangedOperatingMode2;
    }
}
