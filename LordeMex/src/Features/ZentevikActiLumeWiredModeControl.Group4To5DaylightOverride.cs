/*
 * Exposes the daylight override state of lighting groups 3 to 5, and group 1 daylight switching,
 * as properties for UI automation: a checked flag, a border status and a status message. Status
 * and message getters read the checkbox widget or decorator directly on the calling thread.
 * Setters and checked getters pack Owner and the value into a small helper object and pass its
 * method to ExecuteAction along with this control. Each accessor calls EnsureNotDisposed before it
 * reads anything or calls ExecuteAction.
 */
#region
using System;
using static Utility.Threading;

#endregion

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        #region UI Elements Automation Data...

        /// <summary>
        /// Reads the message straight from the group 3 decorator, while the setter sends its change
        /// through ExecuteAction instead.
        /// </summary>
        public string Group3DaylightOverrideStatusMessage
        {
            get
            {
                EnsureNotDisposed();

                return _group3DaylightOverrideDecorator.StatusMessage;
            }
            set
            {
                // The writer carries Owner and the new value so WriteMessage has them when
                // ExecuteAction invokes it as a parameterless Action.
                var writer = new Group3DaylightOverrideMessageWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(writer.WriteMessage), this);
            }
        }

        public bool Group4DaylightOverride
        {
            get
            {
                var reader = new Group4DaylightOverrideCheckReader();
                reader.Owner = this;
                EnsureNotDisposed();
                // Seeds Checked from ValueLookup.ltj(2) before ReadChecked runs; if ReadChecked
                // leaves Checked alone, this seed is what the getter returns.
                reader.Checked = ValueLookup.ltj(2) != 0;

                ExecuteAction(new Action(reader.ReadChecked), this);

                // Checked is read only after ExecuteAction returns, so it reflects ReadChecked
                // only if ExecuteAction has run it by then.
                return reader.Checked;
            }
            set
            {
                var writer = new Group4DaylightOverrideCheckWriter();
                writer.Owner = this;
                writer.value = value;
                // The disposal check comes after the writer is built but before anything is handed
                // to ExecuteAction.
                EnsureNotDisposed();

                ExecuteAction(new Action(writer.WriteChecked), this);
            }
        }

        public BorderStatus Group4DaylightOverrideStatus
        {
            get
            {
                EnsureNotDisposed();

                // Status comes from the checkbox's WidgetStatus, not from a decorator as the
                // message does.
                return this.chkGroup4DaylightOverride.WidgetStatus;
            }
            set
            {
                var writer = new Group4DaylightOverrideStatusWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(writer.WriteStatus), this);
            }
        }

        public string Group4DaylightOverrideStatusMessage
        {
            get
            {
                EnsureNotDisposed();

                return _group4DaylightOverrideDecorator.StatusMessage;
            }
            set
            {
                var writer = new Group4DaylightOverrideMessageWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(writer.WriteMessage), this);
            }
        }

        /// <summary>
        /// Uses the same pattern as Group4DaylightOverride, with the group 5 reader and writer and
        /// the same ltj(2) seed.
        /// </summary>
        public bool Group5DaylightOverride
        {
            get
            {
                var reader = new Group5DaylightOverrideCheckReader();
                reader.Owner = this;
                EnsureNotDisposed();
                reader.Checked = ValueLookup.ltj(2) != 0;

                ExecuteAction(new Action(reader.ReadChecked), this);

                return reader.Checked;
            }
            set
            {
                var writer = new Group5DaylightOverrideCheckWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(writer.WriteChecked), this);
            }
        }

        public BorderStatus Group5DaylightOverrideStatus
        {
            get
            {
                EnsureNotDisposed();

                return chkGroup5DaylightOverride.WidgetStatus;
            }
            set
            {
                var writer = new Group5DaylightOverrideStatusWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(writer.WriteStatus), this);
            }
        }

        /// <summary>
        /// Each group's message comes from its own decorator field, as for groups 3 and 4.
        /// </summary>
        public string Group5DaylightOverrideStatusMessage
        {
            get
            {
                EnsureNotDisposed();

                return _group5DaylightOverrideDecorator.StatusMessage;
            }
            set
            {
                var writer = new Group5DaylightOverrideMessageWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(writer.WriteMessage), this);
            }
        }

        /// <summary>
        /// Group 1 daylight switching follows the same reader and writer pattern, and the same
        /// seed, as the override flags.
        /// </summary>
        public bool Group1DaylightSwitching
        {
            get
            {
                var reader = new Group1DaylightSwitchingCheckReader();
                reader.Owner = this;
                EnsureNotDisposed();
                reader.Checked = ValueLookup.ltj(2) != 0;

                ExecuteAction(new Action(reader.ReadChecked), this);

                return reader.Checked;
            }
            set
            {
                var writer = new Group1DaylightSwitchingCheckWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(writer.WriteChecked), this);
            }
        }

        #endregion
    }

}
