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
        /// The message is read from the group's decorator. Setting it goes through a message writer
        /// on the interface thread.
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
                // The new value reaches the interface thread in this helper's field because an
                // Action takes no arguments. Owner ties the helper to this panel.
                var temp = new Group3DaylightOverrideMessageWriter();
                temp.Owner = this;
                temp.value = value;
                // The disposal check runs after the helper is filled and before the write is sent
                // to the interface thread.
                EnsureNotDisposed();

                ExecuteAction(new Action(temp.WriteMessage), this);
            }
        }

        /// <summary>
        /// Each group's checkbox property follows one pattern. A reader helper serves get, a writer
        /// helper serves set, and both run through ExecuteAction with this panel.
        /// </summary>
        public bool Group4DaylightOverride
        {
            get
            {
                var temp = new Group4DaylightOverrideCheckReader();
                temp.Owner = this;
                EnsureNotDisposed();
                // The reader's Checked is seeded here before the interface-thread call. Whatever
                // Checked holds when ExecuteAction returns is what this getter gives back.
                temp.Checked = ValueLookup.ltj(2) != 0;

                ExecuteAction(new Action(temp.ReadChecked), this);

                // The result comes from the helper's field because an Action returns nothing.
                return temp.Checked;
            }
            set
            {
                var temp = new Group4DaylightOverrideCheckWriter();
                temp.Owner = this;
                temp.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(temp.WriteChecked), this);
            }
        }

        /// <summary>
        /// The getter returns the checkbox's WidgetStatus, while the setter hands the new status to
        /// a writer helper.
        /// </summary>
        public BorderStatus Group4DaylightOverrideStatus
        {
            get
            {
                EnsureNotDisposed();

                return this.chkGroup4DaylightOverride.WidgetStatus;
            }
            set
            {
                var temp = new Group4DaylightOverrideStatusWriter();
                temp.Owner = this;
                temp.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(temp.WriteStatus), this);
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
                var temp = new Group4DaylightOverrideMessageWriter();
                temp.Owner = this;
                temp.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(temp.WriteMessage), this);
            }
        }

        public bool Group5DaylightOverride
        {
            get
            {
                var temp = new Group5DaylightOverrideCheckReader();
                temp.Owner = this;
                EnsureNotDisposed();
                temp.Checked = ValueLookup.ltj(2) != 0;

                ExecuteAction(new Action(temp.ReadChecked), this);

                return temp.Checked;
            }
            set
            {
                var temp = new Group5DaylightOverrideCheckWriter();
                temp.Owner = this;
                temp.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(temp.WriteChecked), this);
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
                var temp = new Group5DaylightOverrideStatusWriter();
                temp.Owner = this;
                temp.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(temp.WriteStatus), this);
            }
        }

        public string Group5DaylightOverrideStatusMessage
        {
            get
            {
                EnsureNotDisposed();

                return _group5DaylightOverrideDecorator.StatusMessage;
            }
            set
            {
                var temp = new Group5DaylightOverrideMessageWriter();
                temp.Owner = this;
                temp.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(temp.WriteMessage), this);
            }
        }

        public bool Group1DaylightSwitching
        {
            get
            {
                var temp = new Group1DaylightSwitchingCheckReader();
                temp.Owner = this;
                EnsureNotDisposed();
                temp.Checked = ValueLookup.ltj(2) != 0;

                ExecuteAction(new Action(temp.ReadChecked), this);

                return temp.Checked;
            }
            set
            {
                var temp = new Group1DaylightSwitchingCheckWriter();
                temp.Owner = this;
                temp.value = value;
                EnsureNotDisposed();

                ExecuteAction(new Action(temp.WriteChecked), this);
            }
        }

        #endregion
    }

}
