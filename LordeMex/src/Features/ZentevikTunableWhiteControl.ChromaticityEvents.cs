#region Namespace Include

namespace LordeMex.Features
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// This is ZentevikTunableWhiteControl class.
    /// This class is designed to make the modifications in the Tunable White control
    /// easy.
    /// </summary>
    public partial class ZentevikTunableWhiteControl : UserControl
    {
        /// <summary>
        /// This is Changed warm x.
        /// </summary>
        public event EventHandler ChangedWarmX;

        /// <summary>
        /// This is Changed cool y.
        /// </summary>
        public event EventHandler ChangedCoolY;

        /// <summary>
        /// This is Changed warm y.
        /// </summary>
        public event EventHandler ChangedWarmY;

        /// <summary>
        /// This is Changed cool tc.
        /// </summary>
        public event EventHandler ChangedCoolTc;

        /// <summary>
        /// This is Changed warm tc.
        /// </summary>
        public event EventHandler ChangedWarmTc;
    }
}
#endregion
