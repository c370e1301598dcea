/*
 * Declares the control's change events, one each for fade time base, fade time multiplier,
 * operating mode, short address and scenes.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel.Design;


namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : UserControl
    {
        public event EventHandler ChangedExtendedFadeTimeBase;

        public event EventHandler ChangedExtendedFadeTimeMultiplier;

        public event EventHandler ChangedOperatingMode;

        public event EventHandler ChangedShortAddress;

        /// <summary>
        /// Unlike the others, handlers for this event receive PropertyEventArgs rather than plain
        /// EventArgs.
        /// </summary>
        public event EventHandler<PropertyEventArgs> ChangedScenes;
    }
}
