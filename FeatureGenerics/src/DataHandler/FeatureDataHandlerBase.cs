/*
 * Abstract base for feature data handlers. It holds a view model that is validated on construction
 * and records a feature's id and name. It keeps a shared list of pending item names and a result
 * flag with a status message. It re-raises a feature script's received, written and reset events
 * through its own events, and derived classes supply read/write/reset behaviour and script hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Scripts;
using FeatureGenerics.Interfaces;
using Utility;

namespace FeatureGenerics.DataHandler
{
    public abstract class FeatureDataHandlerBase : IFeatureDataHandler
    {
        /// <summary>
        /// Shared between callers; additions go through a lock on this list in
        /// ExecuteReadWriteFunction.
        /// </summary>
        private List<string> _featuresPending = new List<string>(); //THIS needs to be exposed so can be removed from pending after each feature has been written

        public List<string> FeaturesPending
        {
            get { return _featuresPending; }
        }

        private bool actionResult;

        public bool ActionResult
        {
            get { return actionResult; }
            set { actionResult = value; }
        }

        private string statusMessage = String.Empty;

        public string StatusMessage
        {
            get { return statusMessage; }
            set { statusMessage = value; }
        }

        /// <summary>
        /// Validate runs before anything else is set; with a null feature, FeatureId and
        /// FeatureLongName stay null.
        /// </summary>
        protected FeatureDataHandlerBase(FeatureViewModel viewModel, IFeatures feature)
        {
            Model = viewModel;
            Model.Validate();

            if (feature != null)
            {
                FeatureId = feature.FeatureId;
                FeatureLongName = feature.LongName;
            }
        }

        public event EventHandler<ResultEventArgs> ErrorMessage;

        public event EventHandler<FeatureEventArgs> FeatureDataReceived;
        public event EventHandler<FeatureEventArgs> FeatureDataReset;
        public event EventHandler<FeatureEventArgs> FeatureDataWritten;

        public void SetActionResultStatus(bool result, string message)
        {
            ActionResult = result;
            StatusMessage = message;
        }

        /// <summary>
        /// Raised only when there are subscribers; a null or empty title falls back to
        /// Strings.Error, and the args carry this handler's FeatureId.
        /// </summary>
        public void InvokeErrorMessage(string message, string title = null)
        {
            if (ErrorMessage != null)
                ErrorMessage(this, new ResultEventArgs(FeatureId, Success.Error, message, CommunicationAction.Error, string.IsNullOrEmpty(title) ? Strings.Error : title));
        }


        public string FeatureId { get; private set; }
        public string FeatureLongName { get; private set; }

        public NetworkNode ReadNode { get; set; }
        public NetworkNode WriteNode { get; set; }
        public bool RecoverableErrorDetectedDuringRead { get; set; }

        public FeatureViewModel Model { get; private set; }

        public List<UInt16> FeatureMemoryBanks //Used to know which banks to used when writing
        {
            // Recomputed on every read, so it reflects whichever script is assigned at that
            // moment.
            get { return UsedMemoryBanks(); }
        }
        private FeatureGenerics.Interfaces.IFeatureScript _script;

        public FeatureGenerics.Interfaces.IFeatureScript Script
        {
            get { return _script; }
            set
            {
                if (_script != null)
                {
                    _script.FeatureReceived -= FeatureDataReceived;
                    _script.FeatureWritten -= FeatureDataWritten;
                    _script.FeatureReset -= FeatureDataReset;
                }

                if (value != null)
                {
                    // Runs while _script still refers to the previous script, so derived classes
                    // can act on the outgoing one.
                    BeforeDataHandlerSciptChange();

                    _script = value;

                    // The event's current delegate is copied here, so handlers subscribed to this
                    // class's events after Script is assigned are not forwarded; with no
                    // subscribers, nothing is attached.
                    _script.FeatureReceived += FeatureDataReceived;
                    _script.FeatureWritten += FeatureDataWritten;
                    _script.FeatureReset += FeatureDataReset;

                    // Runs after the new script is stored and wired, so overrides can rely on
                    // Script being the new value.
                    SetAdditionalScriptRequirements();
                }               
            }
        }

        public CommLayerInterface.ReadWriteStatus State { get; set; }

        public FeatureViewModel TempModel { get; set; }

        public abstract void HandleFeatureDataReceived(string featureName);

        public virtual void ReadEnabled() { }

        public virtual void ReadConfiguration() { }

        public virtual void WriteEnabled() { }

        public virtual void WriteConfiguration() { }

        public virtual void ResetConfiguration() { }

        public bool ReadWriteResult { get; set; } //used for read/write signaling

        protected void ExecuteReadWriteFunction(System.Action functionToExecute, string featureItemName)
        {
            // The lock covers only the add; the action then runs synchronously outside it, so the
            // item name is already listed as pending before the work starts.
            lock (FeaturesPending)
            {
                FeaturesPending.Add(featureItemName);
            }
            
            functionToExecute();
        }

        protected virtual List<UInt16> UsedMemoryBanks()
        {
            // With no script this returns a new empty list rather than null.
            if (Script != null)
                return Script.UsedMemoryBanks();
            else
                return new List<UInt16>();
        }

        protected virtual void SetAdditionalScriptRequirements()
        { }

        protected virtual void BeforeDataHandlerSciptChange()
        { }
    }
}
