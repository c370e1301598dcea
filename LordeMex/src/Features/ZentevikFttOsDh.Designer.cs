using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikFttOsDh : UserControl
    {
        #region Events
        public event EventHandler FieldTaskLevelChanged
        {
            add { fieldTaskLevelHandler += value; }
            remove { fieldTaskLevelHandler -= value; }
        }

        public event EventHandler EcoOnLevelChanged
        {
            add { ecoOnLevelHandler += value; }
            remove { ecoOnLevelHandler -= value; }
        }

        public event EventHandler BackgroundLightLevelChanged
        {
            add { backgroundLightLevelHandler += value; }
            remove { backgroundLightLevelHandler -= value; }
        }

        public event EventHandler HoldTimeChanged
        {
            add { holdTimeHandler += value; }
            remove { holdTimeHandler -= value; }
        }

        public event EventHandler ProlongTimeChanged
        {
            add { prolongTimeHandler += value; }
            remove { prolongTimeHandler -= value; }
        }
        #endregion
    }
}
