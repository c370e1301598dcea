/*
 * Exposes the border status and status message of the group 3 occupancy-mode combobox, and the
 * selected mode, border status and status message of the group 4 and group 5 comboboxes, as
 * properties of the wired-mode control. Every setter and both mode getters build a fresh helper
 * object, give it this control as Owner (and a value, for setters), check that the control is not
 * disposed, then pass the helper's parameterless method to Utility.Threading.ExecuteAction along
 * with this control. Status and message getters skip the helper and read the combobox or its
 * decorator directly after the same disposal check.
 */
using System;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        #region [ ACTILUME PROPERTIES ]
        /// <summary>
        /// get or set the group3 occpancy mode combobox border status
        /// </summary>
        public BorderStatus Group3OccupancyModeStatus
        {
            // Reads WidgetStatus straight from the combobox; unlike the setter, this read does not
            // go through ExecuteAction.
            get
            {
                EnsureNotDisposed();
                return cboGroup3OccupancyMode.WidgetStatus;
            }
            set
            {
                // The writer carries Owner and the new value so that the parameterless WriteStatus
                // can apply them when ExecuteAction invokes it. The disposal check comes after the
                // writer is built but before ExecuteAction is called.
                var writer = new Group3OccupancyModeStatusWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(writer.WriteStatus), this);
            }
        }

        /// <summary>
        /// get or set the status message for the group3 occupancy mode
        /// </summary>
        public string Group3OccupancyModeStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // The message comes from the decorator tied to this combobox, not from the
                // combobox itself.
                return _group3OccupancyModeDecorator.StatusMessage;
            }
            set
            {
                var writer = new Group3OccupancyModeMessageWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(writer.WriteMessage), this);
            }
        }

        /// <summary>
        /// integer property sets or gets the group4 occupancy mode
        /// </summary>
        public int Group4OccupancyMode
        {
            get
            {
                var reader = new Group4OccupancyModeComboReader();
                reader.Owner = this;
                EnsureNotDisposed();
                // Result is preset from ValueLookup.GetInt32(2) before the read, so this value is
                // returned whenever ReadComboValue leaves Result unchanged.
                reader.Result = ValueLookup.GetInt32(2);
                Utility.Threading.ExecuteAction(new Action(reader.ReadComboValue), this);
                // Result is read only after ExecuteAction returns. If ReadComboValue has not run
                // by then, the caller gets the preset value, not the combobox's value.
                return reader.Result;
            }
            set
            {
                // No default or range check happens here; the integer reaches WriteComboValue
                // exactly as the caller passed it.
                var writer = new Group4OccupancyModeComboWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(writer.WriteComboValue), this);
            }
        }

        /// <summary>
        /// get or set the group4 occpancy mode combobox border status
        /// </summary>
        public BorderStatus Group4OccupancyModeStatus
        {
            get
            {
                EnsureNotDisposed();
                // Like the group 3 status getter, this reads the group 4 combobox without
                // ExecuteAction.
                return cboGroup4OccupancyMode.WidgetStatus;
            }
            set
            {
                var writer = new Group4OccupancyModeStatusWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(writer.WriteStatus), this);
            }
        }

        /// <summary>
        /// get or set the status message for the group4 occupancy mode
        /// </summary>
        public string Group4OccupancyModeStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _group4OccupancyModeDecorator.StatusMessage;
            }
            set
            {
                // Same writer pattern as the group 3 message setter, using the group 4 writer
                // type.
                var writer = new Group4OccupancyModeMessageWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(writer.WriteMessage), this);
            }
        }

        /// <summary>
        /// integer property sets or gets the group5 occupancy mode
        /// </summary>
        public int Group5OccupancyMode
        {
            get
            {
                var reader = new Group5OccupancyModeComboReader();
                reader.Owner = this;
                EnsureNotDisposed();
                // As for group 4, the value from ValueLookup.GetInt32(2) is what the caller
                // receives if the reader does not replace it.
                reader.Result = ValueLookup.GetInt32(2);
                Utility.Threading.ExecuteAction(new Action(reader.ReadComboValue), this);
                return reader.Result;
            }
            set
            {
                var writer = new Group5OccupancyModeComboWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();
                // The disposal check guards the call into ExecuteAction, not the moment
                // WriteComboValue itself runs.
                Utility.Threading.ExecuteAction(new Action(writer.WriteComboValue), this);
            }
        }

        /// <summary>
        /// get or set the group5 occpancy mode combobox border status
        /// </summary>
        public BorderStatus Group5OccupancyModeStatus
        {
            get
            {
                EnsureNotDisposed();
                return cboGroup5OccupancyMode.WidgetStatus;
            }
            set
            {
                var writer = new Group5OccupancyModeStatusWriter();
                writer.Owner = this;
                writer.value = value;
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(writer.WriteStatus), this);
            }
        }

        /// <summary>
        /// get or set the status message for the group5 occupancy mode
        /// </summary>
        public string Group5OccupancyModeStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // Returns the group 5 decorator's StatusMessage, the value the matching setter
                // passes through Group5OccupancyModeMessageWriter.
                return _group5OccupancyModeDecorator.StatusMessage;
            }
            set
            {
                var writer = new Group5OccupancyModeMessageWriter();
                writer.Owner = this;
                writer.value = value;
                // As in the other setters, EnsureNotDisposed runs after the writer is filled in,
                // so a writer object is built even when the check fails.
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new Action(writer.WriteMessage), this);
            }
        }
        #endregion [ ACTILUME PROPERTIES END ]
    }
}
