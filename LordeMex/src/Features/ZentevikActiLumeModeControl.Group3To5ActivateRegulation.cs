/*
 * Exposes the regulation-activation widgets for groups 2 to 5 of the mode control as properties:
 * each group's checkbox checked state, its border status, and a status message kept on a per-group
 * decorator. Every accessor first calls ThrowIfDisposed, so any use after disposal fails before a
 * widget is touched. Setters and the checked-state getters pass their widget access as a lambda to
 * Utility.Threading.ExecuteAction, along with this control. The border-status and message getters
 * read the widget or decorator directly.
 */
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Forms;
using System.Drawing.Design;

namespace LordeMex.Features
{
    public partial class
    ZentevikActiLumeModeControl:
        ZentevikActiLumeParentControl
    {
        /// <summary>
        /// The message is read straight from the group 2 decorator, not through ExecuteAction,
        /// unlike the setter below.
        /// </summary>
        public string Group2ActivateRegulationStatusMessage {get {this.ThrowIfDisposed ();
                    return
                            this._group2ActivateRegulationDecorator.StatusMessage;}
                                                        set {
                        this.ThrowIfDisposed ();
                        {
                            // The assignment is wrapped in a lambda and handed, with this control,
                            // to ExecuteAction instead of being written in place.
                            Utility.Threading.ExecuteAction(() =>
                            {
                                this._group2ActivateRegulationDecorator.StatusMessage = value;
                            }, this);
                        };

        }}

        /// <summary>
            /// Toggle state
            /// </summary>
public bool Group3ActivateRegulation {get {
                        this.ThrowIfDisposed ();
                // Starts as false, so the property returns false unless the lambda stores the
                // checkbox state before ExecuteAction returns.
                bool isChecked = false;
                        Utility.Threading.ExecuteAction(() =>
                {
                        // The checkbox is read inside the action and copied out through the
                        // captured local, which the getter then returns.
                        isChecked = this.chkGroup3Activate.Checked;
                }, this);
                                return isChecked;
}
set {this.ThrowIfDisposed ();
                    Utility.Threading.ExecuteAction(() =>

                {
                    // Writing Checked goes through the same ExecuteAction call as the read, so
                    // both directions take one path.
                    this.chkGroup3Activate.Checked = value;
                }, this);}
}public BorderStatus Group3ActivateRegulationStatus {get {this.ThrowIfDisposed ();
                    // WidgetStatus is returned directly from chkGroup3Activate; only the setter
                    // goes through ExecuteAction.
                    return
                            this.chkGroup3Activate.WidgetStatus;}
                                                        set {
                        this.ThrowIfDisposed ();
                        {
                            Utility.Threading.ExecuteAction(() =>
                            {
                                this.chkGroup3Activate.WidgetStatus = value;
                            }, this);
                        };

        }}
/// <summary>
            /// Status Message
            /// </summary>
public string Group3ActivateRegulationStatusMessage {get {this.ThrowIfDisposed ();
                    return
                            this._group3ActivateRegulationDecorator.StatusMessage;}
                                                        set {
                        this.ThrowIfDisposed ();
                        {
                            Utility.Threading.ExecuteAction(() =>
                            {
                                // The group 3 message lives on its own decorator, and writes to it
                                // are routed through ExecuteAction as for group 2.
                                this._group3ActivateRegulationDecorator.StatusMessage = value;
                            }, this);
                        };

        }}
/// <summary>
            /// Toggle state
            /// </summary>
public bool Group4ActivateRegulation {get {
                        this.ThrowIfDisposed ();
                // Same read-through-local pattern as group 3: the result stays false unless the
                // lambda stores chkGroup4Activate's state.
                bool isChecked = false;
                        Utility.Threading.ExecuteAction(() =>
                {
	                isChecked = this.chkGroup4Activate.Checked;
                }, this);
                                return isChecked;
}
set {this.ThrowIfDisposed ();
                    Utility.Threading.ExecuteAction(() =>

                {
                    this.chkGroup4Activate.Checked = value;
                }, this);}
}public BorderStatus Group4ActivateRegulationStatus {get {this.ThrowIfDisposed ();
                    return
                            this.chkGroup4Activate.WidgetStatus;}
                                                        set {
                        this.ThrowIfDisposed ();
                        {
                            Utility.Threading.ExecuteAction(() =>
                            {
                                // Border status for group 4 is stored on the checkbox itself,
                                // while the separate decorator carries only the message.
                                this.chkGroup4Activate.WidgetStatus = value;
                            }, this);
                        };

        }}
/// <summary>
            /// Status Message
            /// </summary>
public string Group4ActivateRegulationStatusMessage {get {this.ThrowIfDisposed ();
                    return
                            this._group4ActivateRegulationDecorator.StatusMessage;}
                                                        set {
                        this.ThrowIfDisposed ();
                        {
                            Utility.Threading.ExecuteAction(() =>
                            {
                                this._group4ActivateRegulationDecorator.StatusMessage = value;
                            }, this);
                        };

        }}
/// <summary>
            /// Toggle state
            /// </summary>
public bool Group5ActivateRegulation {get {
                        this.ThrowIfDisposed ();
                // Group 5 uses the same checked-state pattern on chkGroup5Activate, defaulting to
                // false until the lambda assigns.
                bool isChecked = false;
                        Utility.Threading.ExecuteAction(() =>
                {
                        isChecked = this.chkGroup5Activate.Checked;
                }, this);
                                return isChecked;
}
set {this.ThrowIfDisposed ();
                    Utility.Threading.ExecuteAction(() =>

                {
                    // The new value reaches the checkbox only after the disposal check, inside the
                    // ExecuteAction call.
                    this.chkGroup5Activate.Checked = value;
                }, this);}
}}

}
