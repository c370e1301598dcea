/*
 * Holds the state of a software update executor and the plumbing for its events. The constructor
 * creates empty collections and a wait object, stores the injected view model, data handler and
 * strategy, and starts in the Initial state. Three events keep their handlers in private delegate
 * fields, updated through lock-free compare-and-swap loops so that concurrent subscriptions are
 * not lost. Assigning the current state, the running update part, the state progress or the
 * actions done triggers a progress notification. Setting the state or the running part also zeroes
 * the per-state progress.
 */
using FeatureSoftwareUpdateArtNet;
using SecurityInterface;
using SoftwareUpdate.UpdateParts;
using SoftwareUpdateInterface;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Schema;
using Utility;
using Message = CommLayerInterface.CommunicationMessage;
using VersionField = SoftwareUpdate.UpdateParts.ArtNetFileFormat.VersionField;
using VersionFieldsDescription = SoftwareUpdate.UpdateParts.ArtNetFileFormat.VersionFieldsDescription;

namespace SoftwareUpdate
{
    public partial class SoftwareUpdateArtNetExecutor : ISoftwareUpdateExecutor
    {
        #region fields
        private const string STREAM_RESOURCE = "SoftwareUpdate.SoftwareUpdateSchema.xsd";
        private readonly WaitPulse _waitPulse;
        private readonly IOrpStrategy _orpStrategy;
        private readonly List<IUpdateDevice> _devicesToInitialize;
        private readonly SoftwareUpdateArtNetDataHandler _dataHandler;
        private readonly List<string> _actionsHandled;
        private CancellationTokenRegistration _cancellationRegistration;
        private CancellationToken _cancellationToken;
        private int _currentRunningUpdatePartId;
        private int _currentUpdatePartHandled;
        private HandlerState _currentState;
        private int _currentProgress;
        private int _stateProgress;
        private IProgress<int> _updateProgress;
        private int _actionsToDo;
        private int _actionsDone;
        private int _startTransferMaxProgress;
        private int _startTransferPacketsMaxProgress;
        private int _startVerifyMaxProgress;
        private int _startSwitchMaxProgress;
        private int _updatePartCount;
        private int _updateModeId;
        private int _updateVersionMajor;
        private int _updateVersionMinor;
        private UuFileFormat _uuFileFormat;
        private byte[] _fileData;
        private bool _isUUFileUpdate;
        private bool _startTransferPacketsCurrentRunningModeIncreased;
        private bool _threadStarted;
        /// <summary>
        /// The three events below store their subscribers in these backing fields. Each field is
        /// null while nothing is subscribed, so code that raises an event must check for null
        /// first.
        /// </summary>
        private EventHandler UpdateStartedHandler;
        private EventHandler UpdateFinishedHandler;
        private EventHandler<ProgressDetailsEventArgs> ProgressChangedHandler;
        private FlashSettings flashSettings;
        private Dictionary<int, FlashPart> flashParts;
        private List<byte> pendingBytes;
        private byte lastByteValue;
        #endregion

        #region constructor
        public SoftwareUpdateArtNetExecutor(ISoftwareUpdateViewModel model, SoftwareUpdateArtNetDataHandler dataHandler, IOrpStrategy orpStrategy, CancellationToken cancellationToken)
        {
            _devicesToInitialize = new List<IUpdateDevice>();
            _actionsHandled = new List<string>();
            // Assigns through the FlashParts property, which writes the flashParts field.
            FlashParts = new Dictionary<int, FlashPart>();
            _waitPulse = new WaitPulse();

            ViewModel = model;
            _dataHandler = dataHandler;
            _orpStrategy = orpStrategy;
            // New executors default to UU file updates, and processing starts from the Initial
            // state.
            _isUUFileUpdate = true;
            _currentState = HandlerState.Initial;
            // The token is only stored here; no callback is registered on it.
            SetCancellationToken(cancellationToken);
        }
        #endregion

        #region events
        public event EventHandler UpdateStarted
        {
            add { CombineHandler(ref UpdateStartedHandler, value); }
            remove { RemoveHandler(ref UpdateStartedHandler, value); }
        }

        public event EventHandler UpdateFinished
        {
            add { CombineHandler(ref UpdateFinishedHandler, value); }
            remove { RemoveHandler(ref UpdateFinishedHandler, value); }
        }

        public event EventHandler<ProgressDetailsEventArgs> ProgressChanged
        {
            add { CombineHandler(ref ProgressChangedHandler, value); }
            remove { RemoveHandler(ref ProgressChangedHandler, value); }
        }

        /// <summary>
        /// Reads the current delegate, builds a new combined delegate from it, and publishes that
        /// only if the field still holds the value that was read. If another thread changed the
        /// field in between, CompareExchange returns the newer value and the loop retries. Because
        /// delegates are immutable, a failed attempt leaves nothing half-applied.
        /// </summary>
        private static void CombineHandler<T>(ref T handler, T value) where T : class
        {
            T current = handler;
            T previous;
            do
            {
                previous = current;
                T combined = (T)(object)Delegate.Combine((Delegate)(object)previous, (Delegate)(object)value);
                current = Interlocked.CompareExchange(ref handler, combined, previous);
            }
            while (current != previous);
        }

        /// <summary>
        /// Uses the same retry loop as CombineHandler. Removing the last subscriber yields null,
        /// which leaves the backing field empty again.
        /// </summary>
        private static void RemoveHandler<T>(ref T handler, T value) where T : class
        {
            T current = handler;
            T previous;
            do
            {
                previous = current;
                T remaining = (T)(object)Delegate.Remove((Delegate)(object)previous, (Delegate)(object)value);
                current = Interlocked.CompareExchange(ref handler, remaining, previous);
            }
            while (current != previous);
        }

        #endregion events

        #region interface methods

        public void SetCancellationToken(CancellationToken token)
        {
            _cancellationToken = token;
        }

        #endregion interface methods

        #region interface properties

        public ISoftwareUpdateViewModel ViewModel { get; }

        /// <summary>
        /// An update counts as in progress only while the state is neither Initial nor Finished and
        /// the stored token has not been cancelled. A cancelled token makes this false even in the
        /// middle of a state.
        /// </summary>
        public bool IsUpdating => CurrentState != HandlerState.Initial && CurrentState != HandlerState.Finished && !IsUpdateCancelled(_cancellationToken);

        public string GetAcceptedFileTypes => Resources.GetResourceValue(ResourceKeys.AcceptedFilesArtNet);

        public int UpdateExecutionTryCount { get; private set; }


        public UuFileFormat UUDetails { get; set; }
        #endregion interface properties

        #region properties

        /// <summary>
        /// The setter writes the _stateProgress field directly rather than the StateProgress
        /// property. As a result, a state change raises a single progress notification with the
        /// state's progress already reset to zero.
        /// </summary>
        public HandlerState CurrentState
        {
            get => _currentState;
            set
            {
                _currentState = value;
                _stateProgress = 0;
                RaiseProgressChanged();
            }
        }

        private int CurrentProgress
        {
            get => _currentProgress;
            set
            {
                _currentProgress = value;
                RaiseProgressChanged();
            }
        }

        internal FlashSettings FlashOptions
        {
            get => flashSettings;
            set => flashSettings = value;
        }

        internal Dictionary<int, FlashPart> FlashParts
        {
            get => flashParts;
            set => flashParts = value;
        }

        private List<byte> PendingByteList
        {
            get => pendingBytes;
            set => pendingBytes = value;
        }

        private byte LastByte
        {
            get => lastByteValue;
            set => lastByteValue = value;
        }

        /// <summary>
        /// Switching to another update part resets both the state progress and the state itself to
        /// Initial. It writes the fields directly, bypassing the CurrentState setter, so only one
        /// notification is raised. Until the state advances again, IsUpdating reports false.
        /// </summary>
        private int RunningUpdatePartId
        {
            get { return this._currentRunningUpdatePartId; }
            set
            {
                this._currentRunningUpdatePartId = value;
                this._stateProgress = 0;
                this._currentState = HandlerState.Initial;
                this.RaiseProgressChanged();
            }
        }
        private int StateProgress
        {
            get => _stateProgress;
            set
            {
                _stateProgress = value;
                RaiseProgressChanged();
            }
        }
        /// <summary>
        /// Progress is reported only when the count actually changes. Assigning the same value
        /// again, for example 3 over 3, reports nothing.
        /// </summary>
        private int ActionsDone
        {
            get => _actionsDone;
            set
            {
                if (_actionsDone != value)
                {
                    _actionsDone = value;
                    ReportProgress();
                }
            }
        }
        #endregion
    }

}
