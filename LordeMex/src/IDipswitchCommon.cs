using System;

using System.Data;

namespace LordeMex
{
    /// <summary>
    /// Provides common methods and properties for the dipswitch and multiple dipswitch UserControl(s).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDipswitchCommon
    {
        /// <summary>
        /// Gets or sets if the configurator should be able to enable or disable this control.
        /// </summary>
        bool EnablingAllowed
        {
            // This governs whether the user may toggle the control, separate from whether it is
            // currently enabled.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if the configurator should be able to configure the setting of this control.
        /// </summary>
        bool ConfiguringAllowed
        {
            // Separate from enabling, so a control can be enabled yet locked against changes to
            // its setting.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if the enabled check box should be shown.
        /// </summary>
        bool ShowEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of programmable dipswitch settings for this widget.
        /// </summary>
        int NrOfProgDipswitchSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value status of the control.
        /// </summary>
        BorderStatus DipswitchStatus
        {
            // Same BorderStatus values the feature controls use to mark a field's validation
            // state.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets dipswitch settings for this widget.
        /// </summary>
        DataTable DipswitchSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets dipswitch unit settings for this widget.
        /// </summary>
        DataTable DipswitchUnitSettings
        {
            get;
            set;
        }

        /// <summary>
        /// event to detect if one of the children has changed
        /// </summary>
        event EventHandler ValuesChanged;
    }
}
