using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : System.Windows.Forms.UserControl
    {

        public event EventHandler ChangedShortAddress2;

        public event EventHandler<PropertyEventArgs> ChangedScenes2;

        public event EventHandler<PropertyEventArgs> ChangedGearGroups2;

        public event EventHandler ChangedPowerOnLevel3;

        public event EventHandler ChangedSystemFailureLevel3;
    }
}
