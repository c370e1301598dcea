/*
 * Base dock panel for device feature forms: it defines read, write, reset, save and load
 * operations that do nothing until a derived form overrides them, and shared helpers for logging,
 * status reporting and completion sounds. Auto-read runs as a loop. AutoRead sets a flag and calls
 * Read, and while that flag is set, each status report restarts a timer instead of raising the
 * event. Each tick stops the timer and reads again, until StopAutoReadTimer clears the flag. Focus
 * is passed to a delegate on clicks, on the panel's own focus and, unless docked as a document, on
 * focus of any ancestor control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeaturesHandler;
using Logging;
using MultiOne.Properties;
using PluginManager;
using Traceability;
using Utility;
using WeifenLuo.WinFormsUI.Docking;

namespace MultiOne.Forms
{
    /// <summary>
    ///    Main form of the user control form.
    /// </summary>
    public class ParentUserForm : DockContent, IParentUserForm
    {
        #region #### private fields ####
        /// <summary>
        /// Win32 WM_PARENTNOTIFY, which a parent window receives when a child control gets a mouse
        /// press; the value below is WM_LBUTTONDOWN, the left-button case carried in wParam.
        /// </summary>
        private const int PARENT_NOTIFY = 0x210;
        private const int LEFT_BUTTON_CLICK = 0x201;
        private readonly FocusDelegate _focusDelegate;
        private readonly ILogging _logger;
        protected readonly Preferences _preferences;
        /// <summary>
        /// True between AutoRead and StopAutoReadTimer; while set, InvokeCommunicationStatusEvent
        /// restarts the timer instead of raising CommunicationStatusEvent.
        /// </summary>
        private bool _autoReadEnabled;
        protected ICommunicationManager _commManager;
        protected IDeviceLayer _devLayer;
        /// <summary>
        /// Stopped on every tick, so each start yields at most one tick; its Interval is in
        /// milliseconds.
        /// </summary>
        private Timer _autoReadTimer = new Timer();
        /// <summary>
        /// Every ancestor subscribed to for focus, kept so OnDockStateChanged can detach the
        /// handler from exactly those controls.
        /// </summary>
        private readonly List<Control> _focusParents = new List<Control>();
        private ReadWriteStatus _state;
        #endregion

        public enum ComResult
        {
            Succes,
            Failed,
            Warning
        }

        #region #### events ####
        /// <summary>
        /// These three events are static, so one subscription receives reports from every panel
        /// instance, with the sender identifying the panel.
        /// </summary>
        public static event EventHandler<CommunicationStatusEventArgs> CommunicationStatusEvent;
        public static event EventHandler<HighLevelLoggingEventArgs> HighLevelLoggingEvent;
        public static event EventHandler StateChanged;
        internal event EventHandler InitializedEvent;
        #endregion

        public ReadWriteStatus Status
        {
            get
            {
                CheckDisposedStatus();
                return _state;
            }
            set
            {
                CheckDisposedStatus();
                // StateChanged is raised only on an actual change; setting the same value again
                // does nothing.
                if (value == _state)
                {
                    return;
                }
                _state = value;

                if (StateChanged != null)
                {
                    Threading.ExecuteAction(() => StateChanged.Invoke(this, new EventArgs()), this);
                }
            }
        }

        #region #### virtual properties ####
        internal virtual bool IsInitializing
        {
            get
            {
                CheckDisposedStatus();
                return false;
            }
        }

        #endregion

        #region constructor

        /// <summary>
        ///    empty constructor for designer
        /// </summary>
        public ParentUserForm()
        {
            // Designer path: layers, preferences, logger and focus delegate stay null and the
            // timer tick is never attached, so auto-read does not loop and LogMessage would throw
            // on such an instance.
            InitializeComponent();
        }

        public ParentUserForm(IDeviceLayer deviceLayer, ICommunicationManager commManager, Preferences preferences, FocusDelegate focusDelegate = null, ILogging logger = null)
        {
            InitializeComponent();

            _commManager = commManager;
            _devLayer = deviceLayer;
            _preferences = preferences;
            Status = ReadWriteStatus.Idle;
            // Attached here and detached in Dispose; without it a tick would not trigger a read.
            _autoReadTimer.Tick += AutoReadTimerTick;
            _focusDelegate = focusDelegate;
            _logger = logger;
        }

        #endregion

        public void InvokeFocusDelegate()
        {
            // Checks Disposing as well and returns silently instead of throwing, since it is
            // called from window-message and focus handlers.
            if (!IsDisposed && !Disposing)
            {
                _focusDelegate?.Invoke(this);
            }
        }

        public virtual void Read()
        {
            CheckDisposedStatus();
            //do nothing in base class needs to be overriden in derived class
        }

        /// <summary>
        /// The base capability checks all return false, so a panel that does not override one
        /// reports that operation as unavailable.
        /// </summary>
        public virtual bool CanRead()
        {
            CheckDisposedStatus();
            return false;
        }

        public virtual void AutoRead()
        {
            CheckDisposedStatus();
            // The flag is set before Read so that any status report made during that read already
            // restarts the timer rather than raising the event.
            _autoReadEnabled = true;
            Read();
        }
        
        public virtual void Write()
        {
            CheckDisposedStatus();
            //do nothing in base class needs to be overriden in derived class
        }

        public virtual void WriteNetwork()
        {
            CheckDisposedStatus();
        }
        
        public virtual bool CanWrite()
        {
            CheckDisposedStatus();
            return false;
        }

        public virtual bool CanWriteNetwork()
        {
            CheckDisposedStatus();
            return false;
        }

        public virtual void Reset()
        {
            CheckDisposedStatus();
            //do nothing
        }

        public virtual bool CanReset()
        {
            CheckDisposedStatus();
            return false;
        }

        public virtual bool CanSave()
        {
            CheckDisposedStatus();
            return false;
        }

        public virtual void SaveToFile(bool saveAs)
        {
            CheckDisposedStatus();
        }

        public virtual bool CanLoad()
        {
            CheckDisposedStatus();
            return false;
        }

        public virtual void LoadFromFile()
        {
            CheckDisposedStatus();
        }

        public virtual void SetAccessLevel(int accessLevelId)
        {
            CheckDisposedStatus();
        }

        public void StartAutoReadTimer()
        {
            CheckDisposedStatus();
            Threading.ExecuteAction(() => _autoReadTimer.Start(), this);
        }

        public void SetAutoReadTick(int time)
        {
            CheckDisposedStatus();
            // Leaves the timer stopped; a caller must call StartAutoReadTimer afterwards to resume
            // with the new interval. An interval below 1 makes the WinForms timer throw
            // ArgumentOutOfRangeException.
            _autoReadTimer.Stop();
            _autoReadTimer.Interval = time;
        }

        public void StopAutoReadTimer()
        {
            CheckDisposedStatus();
            // Clearing the flag first matters: otherwise the call below would restart the timer
            // instead of raising a success status with an empty message.
            _autoReadEnabled = false;
            _autoReadTimer.Stop();
            InvokeCommunicationStatusEvent(string.Empty, ComResult.Succes);
        }

        internal TraceabilityProgrammerType UserTypeToTraceabilityProgrammerType()
        {
            CheckDisposedStatus();
            // Maps the application profile to the traceability programmer type: Basic gives BASIC,
            // Expert gives EXPERT, any other profile throws.
            switch (ApplicationState.ApplicationType)
            {
                case ApplicationProfile.Basic:
                    return TraceabilityProgrammerType.BASIC;
                case ApplicationProfile.Expert:
                    return TraceabilityProgrammerType.EXPERT;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        protected void InvokeInitializedEvent()
        {
            InitializedEvent?.Invoke(this, new EventArgs());
        }

        protected void InvokeHighLevelLogging(HighLevelLoggingEventArgs e)
        {
            HighLevelLoggingEvent?.Invoke(this, e);
        }

        protected void InvokeCommunicationStatusEvent(string message, ComResult result)
        {
            // Example: after AutoRead, a call with ("Done", Failed) raises nothing and only
            // restarts the timer; after StopAutoReadTimer the same call raises
            // CommunicationStatusEvent with Message "Done" and Result Failed.
            if (!_autoReadEnabled)
            {
                var communicationStatusEventArgs = new CommunicationStatusEventArgs
                {
                    Message = message,
                    Result = result
                };
                CommunicationStatusEvent?.Invoke(this, communicationStatusEventArgs);
            }
            else
            {
                StartAutoReadTimer();
            }
        }
        protected void LogMessage(string featureName, string message, ComResult result = ComResult.Succes, string sbParameters = null)
        {
            // Builds "<state>... <feature>; Status:<message>; Params:<parameters>"; e.g. Status
            // Writing with WriteAndVerify true, feature "F1", message "OK" and null parameters
            // logs at Info "Writing and Verifying... F1; Status:OK; Params:". Requires a logger
            // and preferences, which the designer constructor does not set.
            var state = Status.ToString();
            if (Status.Equals(ReadWriteStatus.Writing) && _preferences.WriteAndVerify == true)
            {
                state = "Writing and Verifying";
            }
            // A result outside the three ComResult values is not logged.
            if (result.Equals(ComResult.Succes))
            {
                _logger.Info(state + "... " + featureName + "; Status:" + message + "; Params:" + sbParameters);
            }
            else if (result.Equals(ComResult.Failed))
            {
                _logger.Error(state + "... " + featureName + "; Status:" + message + "; Params:" + sbParameters);
            }
            else if (result.Equals(ComResult.Warning))
            {
                _logger.Warning(state + "... " + featureName + "; Status:" + message + "; Params:" + sbParameters);
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            // Document-docked panels skip base.OnEnter, so Enter handlers are not raised and no
            // focus is reported from here.
            if (DockState == DockState.Document)
            {
                return;
            }
            base.OnEnter(e);
            InvokeFocusDelegate();
        }

        protected override void WndProc(ref Message m)
        {
            // Looks like there is no VS default generated event for single click target focus event
            // Apparently this is an alternative way for the event handling
            if (m.Msg == PARENT_NOTIFY)
            {
                // Only the left-button notification counts; other child notifications, such as
                // creation or destruction, go straight to base.WndProc.
                if (m.WParam.ToInt32() == LEFT_BUTTON_CLICK)
                {
                    InvokeFocusDelegate();
                }
            }
            base.WndProc(ref m);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // As in OnEnter, document panels report nothing; base.OnGotFocus is not called in
            // either branch, so the form's own GotFocus handlers do not run.
            if (DockState == DockState.Document)
            {
                return;
            }
            InvokeFocusDelegate();
        }

        /// <summary>
        /// Floating or docked-window panels listen for focus on every ancestor, and document panels
        /// stop listening, so focus is reported exactly once per state. Without a parent no new
        /// subscription is made.
        /// </summary>
        protected override void OnDockStateChanged(EventArgs e)
        {
            // Detaches from every ancestor recorded under the previous state before deciding anew,
            // so moving between containers does not leave handlers on the old container chain.
            foreach (var control in _focusParents)
            {
                control.GotFocus -= ParentOnGotFocus;
            }
            _focusParents.Clear();
            if (Parent != null)
            {
                if (DockState == DockState.Document)
                {
                    // Walks the current chain removing the handler; removing a handler that is not
                    // attached has no effect.
                    UnsubscribeParentFocusEvent(Parent);
                }
                else
                {
                    SubscribeParentFocusEvent(Parent);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Tick is detached before the timer is disposed; after base.Dispose, every member that
            // calls CheckDisposedStatus throws.
            _autoReadTimer.Tick -= AutoReadTimerTick;
            _autoReadTimer.Dispose();
            base.Dispose(disposing);
        }

        protected void PlayCommunicationDoneSound(bool playSuccessSound, ReadWriteStatus statusReadWrite)
        {
            // Sound plays only for Reading or Writing with the matching preference set to true;
            // any other status stays silent.
            if (UserWantsToHearSound(statusReadWrite))
            {
                PlaySound(playSuccessSound);
            }
        }

        private void PlaySound(bool playSuccessSound)
        {
            // A new Sound instance is created per call; the flag selects the success or the
            // failure sound.
            IMakeSound makeSound = new Sound();
            if (playSuccessSound)
            {
                Threading.ExecuteAction(() => makeSound.Success(), this);
            }
            else
            {
                Threading.ExecuteAction(() => makeSound.Failure(), this);
            }
        }
        private bool UserWantsToHearSound(ReadWriteStatus typeofCommunication)
        {
            // E.g. Reading with PlaySoundAfterFeatureRead true gives true even when
            // PlaySoundAfterFeatureWrite is false; Writing checks only the write preference.
            return ((typeofCommunication == ReadWriteStatus.Reading) &&
                (_preferences.PlaySoundAfterFeatureRead == true)) ||
                   ((typeofCommunication == ReadWriteStatus.Writing) &&
                (_preferences.PlaySoundAfterFeatureWrite == true));
        }

        private void CheckDisposedStatus()
        {
            // The exception carries the runtime type name, so a derived panel is named rather than
            // ParentUserForm.
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Designer layout; HideOnClose set to true makes closing the dock panel hide it instead of
        /// disposing it.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ParentUserForm));
            SuspendLayout();
            // 
            // ParentUserForm
            // 
            AutoScaleDimensions = new SizeF(7F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            ClientSize = new Size(292, 273);
            Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            HideOnClose = true;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            Name = "ParentUserForm";
            this.Text = "ParentForm";
            ResumeLayout(false);

        }
        /// <summary>
        /// Recurses up to the top-level control, subscribing each ancestor and recording it so a
        /// later dock-state change can detach it.
        /// </summary>
        private void SubscribeParentFocusEvent(Control parent)
        {
            parent.GotFocus += ParentOnGotFocus;
            _focusParents.Add(parent);

            if (parent.Parent != null)
            {
                SubscribeParentFocusEvent(parent.Parent);
            }
        }

        /// <summary>
        /// Records nothing, since OnDockStateChanged has already cleared the list before calling
        /// this.
        /// </summary>
        private void UnsubscribeParentFocusEvent(Control parent)
        {
            parent.GotFocus -= ParentOnGotFocus;

            if (parent.Parent != null)
            {
                UnsubscribeParentFocusEvent(parent.Parent);
            }
        }

        private void ParentOnGotFocus(object sender, EventArgs eventArgs)
        {
            InvokeFocusDelegate();
        }

        private void AutoReadTimerTick(object sender, EventArgs e)
        {
            // Stopping first makes each tick run a single Read; the next tick comes only after a
            // status report made during auto-read restarts the timer.
            _autoReadTimer.Stop();
            Read();
        }
    }
}
