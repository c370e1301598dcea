/*
 * Wraps two feature objects behind three asynchronous traceability operations (start a session,
 * read the log, verify a session), each reporting a bool outcome through its own event. Every
 * operation subscribes a one-shot handler to the feature's FeatureWritten or FeatureReceived
 * event, then issues the request; the handler removes itself before raising the facade event.
 * Verification chains two requests: a search by timestamp, then a read of the record at the found
 * index. The expected record and target node are kept in fields between these steps, so a second
 * VerifySession before the first completes overwrites them.
 */
using System;
using CommLayer;
using CommLayerInterface;
using FeaturesHandler.Scripts.Traceability;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeaturesHandler
{
    public class TraceabilityFacade
    {
        readonly TraceabilityScript _traceabilityScript;
        readonly TraceabilityFeatureBase _traceabilityVerification;
        private NetworkNode _node;
        private TraceabilityRecordData _writtenRecordData;

        /// <summary>
        /// Only CommType.Tcp is accepted; any other type throws ArgumentException, so both feature
        /// fields are always set after construction.
        /// </summary>
        public TraceabilityFacade(ICommunicationManager commManager)
        {
            switch (commManager.CurrentCommType)
            {
                case CommType.Tcp:
                    this._traceabilityScript = new TraceabilityFeature(commManager);
                    this._traceabilityVerification = new TraceabilityFeature2(commManager);
                    break;
                default:
                    throw new ArgumentException(string.Format(Strings.ResourceText19, commManager.CurrentCommType));
            }
        }

        public event EventHandler<TraceabilityEventArgs> SessionStarted;

        public event EventHandler<TraceabilityEventArgs> TraceabilityLogRead;

        public event EventHandler<TraceabilityEventArgs> SessionDataVerified;

        /// <summary>
        /// Returned straight from the script object, so it reflects whatever that object holds at
        /// the time of the call.
        /// </summary>
        public TraceabilityData TraceabilityData
        {
            get { return this._traceabilityScript.Traceability; }
        }

        public void StartSession(int programmerType, int interfaceType, long userId, SimpleVersion programmerVersion, int timeStamp, NetworkNode node)
        {
            // Subscribed before the request is sent so the completion is caught even if the event
            // fires during the call.
            this._traceabilityScript.FeatureWritten += this.OnTraceabilitySessionStarted;
            this._traceabilityScript.RecordTraceability(programmerType, interfaceType, userId, programmerVersion, timeStamp, node);
        }

        public void VerifySession(int programmerType, int interfaceType, long userId, SimpleVersion programmerVersion, int timeStamp, NetworkNode node, bool reversedSearch)
        {
            // Only the ids and the four version parts form the expected record; timeStamp is used
            // just to search, and node only to address the requests.
            this._writtenRecordData = new TraceabilityRecordData
            {
                ProgrammerId = programmerType,
                InterfaceId = interfaceType,
                UserId = userId,
                ProgrammerVersionMajor = programmerVersion.Major,
                ProgrammerVersionMinor = programmerVersion.Minor,
                ProgrammerVersionMicro = programmerVersion.Micro,
                ProgrammerVersionUpdate = programmerVersion.Update,
            };
            this._node = node;
            this._traceabilityVerification.FeatureReceived += this.OnTraceabilityCountReceived;
            this._traceabilityVerification.SearchRecords(timeStamp, reversedSearch, this._node);
        }

        public void ReadTraceabilityLog(NetworkNode node)
        {
            this._traceabilityScript.FeatureReceived += this.OnTraceabilityLogRead;
            this._traceabilityScript.ReadTraceabilityData(node);
        }

        void OnTraceabilityLogRead(object sender, FeatureEventArgs featureEventArgs)
        {
            // Removing the handler first keeps it one-shot; left attached, later receives on the
            // shared script would raise TraceabilityLogRead again and repeated calls would stack
            // handlers.
            this._traceabilityScript.FeatureReceived -= this.OnTraceabilityLogRead;
            this.OnTraceabilityLogRead(featureEventArgs.Result);
        }

        void OnTraceabilitySessionStarted(object sender, FeatureEventArgs featureEventArgs)
        {
            this._traceabilityScript.FeatureWritten -= this.OnTraceabilitySessionStarted;
            this.OnTraceabilitySessionStarted(featureEventArgs.Result);
        }

        void OnTraceabilityCountReceived(object sender, FeatureEventArgs featureEventArgs)
        {
            this._traceabilityVerification.FeatureReceived -= this.OnTraceabilityCountReceived;
            // A null index means the search yielded no record, so verification reports false
            // without issuing a read.
            var count = this._traceabilityVerification.DeterminedRecordIndex;
            if (count != null)
            {
                // The count handler has already detached, so the read's completion on the same
                // event reaches only the item handler.
                this._traceabilityVerification.FeatureReceived += this.OnTraceabilityItemReceived;
                this._traceabilityVerification.ReadRecord(count.Value, this._node);
            }
            else
            {
                this.OnSessionDataVerified(false);
            }
        }

        void OnTraceabilityItemReceived(object sender, FeatureEventArgs featureEventArgs)
        {
            this._traceabilityVerification.FeatureReceived -= this.OnTraceabilityItemReceived;
            var itemData = this._traceabilityVerification.RecordData;
            // The event's Result is not consulted here; the outcome is solely whether the read
            // record equals the stored expectation.
            this.OnSessionDataVerified(itemData.Equals(this._writtenRecordData));
        }

        void OnTraceabilitySessionStarted(bool success)
        {
            // Copying the delegate to a local means a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            var handler = this.SessionStarted;
            if (handler == null)
            {
                return;
            }

            handler(this, new TraceabilityEventArgs(success));
        }

        void OnTraceabilityLogRead(bool success)
        {
            var handler = this.TraceabilityLogRead;
            if (handler == null)
            {
                return;
            }

            handler(this, new TraceabilityEventArgs(success));
        }

        void OnSessionDataVerified(bool success)
        {
            var handler = this.SessionDataVerified;
            if (handler == null)
            {
                return;
            }

            handler(this, new TraceabilityEventArgs(success));
        }
    }

    /// <summary>
    /// Carries only the bool outcome; callers get no detail on why an operation failed.
    /// </summary>
    public class TraceabilityEventArgs : EventArgs
    {
        public TraceabilityEventArgs(bool success)
        {
            this.Success = success;
        }

        public bool Success { get; private set; }
    }
}
