/*
 * Runs read, write, verify or reset operations over a list of feature entries one at a time, and
 * raises ActionDone with the collected results when the batch ends. HandleFeatureInfos suspends
 * view-model events, queues the selected entries and starts the first one. Each completion event
 * from a data handler facade reaches CommunicationDone, which records the result and starts the
 * next queued entry. Entries whose view model is a MasterViewModel report through their script
 * handlers instead, and a shared counter holds back the advance until every sub-view-model has
 * answered. The queue only moves on through the handlers that SetDataHandlerFacadeEvents wires up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeaturesHandler.DataHandler;
using FeaturesHandler.ViewModel;

namespace FeaturesHandler.MasterFeatureHandler
{
    public class MasterFeatureHandlerBase : IMasterFeatureHandler
    {
        public MasterFeatureHandlerBase()
        {
            FeatureInfos = new List<IFeatureInfo>();
        }

        public List<IFeatureInfo> FeatureInfos { get; }
        /// <summary>
        /// Holds the entries of the running batch in order. CommunicationDone finds the current
        /// entry here and takes its Next node to continue.
        /// </summary>
        protected LinkedList<IFeatureInfo> FeatureInfosToHandle { get; } = new LinkedList<IFeatureInfo>();

        protected IFeatureInfo CurrentFeatureInfoHandled { get; set; }
        protected ReadWriteStatus Status { get; private set; }
        protected bool RecoveryExecuting { get; private set; }
        protected bool WriteAndVerify { get; private set; }

        /// <summary>
        /// Holds the number of script handler callbacks still awaited for a MasterViewModel entry.
        /// -1 means none are pending. With -1, a stray callback only drives it further negative, so
        /// it never hits zero.
        /// </summary>
        private int _combinedFeaturesCounter = -1;

        /// <summary>
        /// Holds the results of the running batch. It is replaced at the start of each batch and
        /// handed to ActionDone when the batch ends.
        /// </summary>
        private MasterFeatureHandlerResultEventArgs _results;

        public event EventHandler<MasterFeatureHandlerResultEventArgs> ActionDone;
        
        /// <summary>
        /// Null entries are dropped. Duplicates are kept.
        /// </summary>
        public void AddFeatureInfo(IFeatureInfo featureInfo)
        {
            if (featureInfo != null)
                FeatureInfos.Add(featureInfo);
        }

        /// <summary>
        /// Returns the first entry whose Feature.FeatureId matches, or null when none does.
        /// </summary>
        public IFeatureInfo GetFeatureInfo(string featureId)
        {
            return FeatureInfos.Find(x => x.Feature.FeatureId == featureId);
        }

        public void SetDataHandlerFacadeEvents(IFeatureInfo featureInfo, EventHandler<HighLevelLoggingEventArgs> highLevelLoggingHandler = null, EventHandler<ResultEventArgs> errorMessageHandler = null)
        {
            var f = featureInfo;
            var highLevelLoggingHandlerInArguments = highLevelLoggingHandler;
            var errorMessageHandlerInArguments = errorMessageHandler;

            // Removes the same handlers first, so calling this twice for one entry leaves one
            // subscription instead of two. Two subscriptions would advance the queue twice per
            // completion.
            RemoveDataHandlerFacadeEvents(f, highLevelLoggingHandlerInArguments, errorMessageHandlerInArguments);

            // A master entry is driven by its script handlers, so only their per-handler events
            // are counted. Its facade-level completion events are not hooked.
            if (featureInfo.ViewModel is MasterViewModel)
            {
                foreach (IScriptDataHandler item in featureInfo.DataHandlerFacade.ScriptHandlers)
                {
                    item.ReadDone += ScriptHandlerReadDone;
                    item.WriteDone += ScriptHandlerWriteDone;
                }
            }
            else
            {
                featureInfo.DataHandlerFacade.ReadDone += CommunicationDone;
                featureInfo.DataHandlerFacade.WriteDone += CommunicationDone;
                featureInfo.DataHandlerFacade.VerifyDone += CommunicationDone;
            }

            // Adding or removing a null handler leaves the event unchanged, so the optional
            // arguments may be omitted.
            featureInfo.DataHandlerFacade.HighLevelLogging += highLevelLoggingHandler;
            featureInfo.DataHandlerFacade.ErrorMessage += errorMessageHandler;
        }

        public void RemoveDataHandlerFacadeEvents(IFeatureInfo featureInfo, EventHandler<HighLevelLoggingEventArgs> highLevelLoggingHandler = null, EventHandler<ResultEventArgs> errorMessageHandler = null)
        {
            if (featureInfo.ViewModel is MasterViewModel)
            {
                foreach (IScriptDataHandler item in featureInfo.DataHandlerFacade.ScriptHandlers)
                {
                    item.ReadDone -= ScriptHandlerReadDone;
                    item.WriteDone -= ScriptHandlerWriteDone;
                }
            }
            else
            {
                featureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;
                featureInfo.DataHandlerFacade.WriteDone -= CommunicationDone;
                featureInfo.DataHandlerFacade.VerifyDone -= CommunicationDone;
            }

            featureInfo.DataHandlerFacade.HighLevelLogging -= highLevelLoggingHandler;
            featureInfo.DataHandlerFacade.ErrorMessage -= errorMessageHandler;
        }

        public void HandleFeatureInfos(ReadWriteStatus status, bool recoveryExecuting, bool writeAndVerify, bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false)
        {
            // A fresh result list per batch keeps earlier runs out of this ActionDone.
            _results = new MasterFeatureHandlerResultEventArgs(new List<ResultEventArgs>());

            Status = status;
            RecoveryExecuting = recoveryExecuting;
            WriteAndVerify = writeAndVerify;
            
            FeatureInfosToHandle.Clear();

            foreach (IFeatureInfo featureInfo in FeatureInfos)
            {
                // Events stay suspended on every entry, not only the queued ones, until
                // InvokeActionDone resumes them all.
                featureInfo.ViewModel.SuspendEvents();
            }

            foreach (IFeatureInfo f in GetFeatureInfosToHandle(ignoreWrittenFeatures, ignoreSoftwareOnlyFeatures))
                FeatureInfosToHandle.AddLast(f);

            if (FeatureInfosToHandle.Count > 0)
            {
                // The first queued feature with a MasterViewModel is looked up; the counter is
                // set to its number of sub-view-models, so the batch waits for that many script
                // handler callbacks before moving on. Example: 3 sub-view-models need three
                // ReadDone or WriteDone events.
                if (FeatureInfosToHandle.Select(x => x.ViewModel).OfType<MasterViewModel>().FirstOrDefault() is MasterViewModel featureViewModel)
                    _combinedFeaturesCounter = featureViewModel.ViewModels.Count;
            }

            var feature = FeatureInfosToHandle.First;

            if (feature != null)
                HandleNextFeatureInfo(feature);
            else
                InvokeViewModelChanges();
        }

        /// <summary>
        /// An entry without a facade counts as unable. Each of these checks is true when at least
        /// one entry allows the action.
        /// </summary>
        public bool CanRead() => FeatureInfos.Any(f => f.DataHandlerFacade?.CanRead ?? false);

        public bool CanWrite() => FeatureInfos.Any(f => f.DataHandlerFacade?.CanWrite ?? false);

        public bool CanReset() => FeatureInfos.Any(f => f.DataHandlerFacade?.CanReset ?? false);

        public bool CanLoad() => FeatureInfos.Any(f => f.DataHandlerFacade?.CanLoad ?? false);

        public bool CanSave() => FeatureInfos.Any(f => f.DataHandlerFacade?.CanSave ?? false);

        protected virtual IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false)
        {
            // Only entries marked Selected that pass the written and software-only filters are
            // queued.
            return FeatureInfos.Where(f => IncludeFeatureInfo(ignoreWrittenFeatures, ignoreSoftwareOnlyFeatures, f) && f.Selected);
        }

        protected virtual void HandleNextFeatureInfo(LinkedListNode<IFeatureInfo> feature)
        {
            var f = feature.Value;

            CurrentFeatureInfoHandled = f;

            switch (Status)
            {
                case ReadWriteStatus.Reading:
                    f.DataHandlerFacade.Read();

                    break;
                case ReadWriteStatus.Writing:
                case ReadWriteStatus.Validating:
                case ReadWriteStatus.Resetting:
                    // Writing and Validating use WriteAndVerify when either flag is set. Resetting
                    // always uses a plain Write. For example, Resetting with WriteAndVerify true
                    // still calls Write.
                    if (Status != ReadWriteStatus.Resetting && (WriteAndVerify || RecoveryExecuting))
                        f.DataHandlerFacade.WriteAndVerify();
                    else
                        f.DataHandlerFacade.Write();

                    break;
                // Verifying only checks the device data. Purging calls Reset on the facade.
                case ReadWriteStatus.Verifying:
                    f.DataHandlerFacade.Verify();

                    break;
                case ReadWriteStatus.Purging:
                    f.DataHandlerFacade.Reset();

                    break;
            }
        }

        protected virtual void InvokeViewModelChanges()
        {
            // Only the queued entries get a change notification, with true as the argument.
            foreach (IFeatureInfo featureInfo in FeatureInfosToHandle)
            {
                featureInfo.ViewModel.InvokeViewModelChanged(true);
            }

            InvokeActionDone();
        }

        protected void InvokeActionDone()
        {
            foreach (IFeatureInfo featureInfo in FeatureInfos)
            {
                featureInfo.ViewModel.ResumeEvents();
            }

            // Events are resumed before ActionDone, so listeners see live view models.
            ActionDone?.Invoke(this, _results);
        }


        protected void CommunicationDone(object sender, ResultEventArgs e)
        {
            // A completion that arrives before any entry was started is ignored.
            if (CurrentFeatureInfoHandled == null)
                return;

            // A copy of the incoming arguments is stored.
            _results.ResultEventArgs.Add(new ResultEventArgs(e.FeatureName, e.Success, e.Message, e.CommunicationAction));

            // The lookup is by equality, so an entry queued twice is found at its first position.
            LinkedListNode<IFeatureInfo> currentFeatureInfo = FeatureInfosToHandle.Find(CurrentFeatureInfoHandled);
            LinkedListNode<IFeatureInfo> nextFeatureInfo = currentFeatureInfo?.Next;
            
            if (nextFeatureInfo != null)
                HandleNextFeatureInfo(nextFeatureInfo);
            else
                InvokeViewModelChanges();
        }

        private static bool IncludeFeatureInfo(bool ignoreWrittenFeatures, bool ignoreSoftwareOnlyFeatures, IFeatureInfo f)
        {
            // An entry already written to the device is skipped only when ignoreWrittenFeatures is
            // set.
            if (ignoreWrittenFeatures && f.IsWrittenToDevice)
                return false;

            // When ignoreSoftwareOnlyFeatures is set, software-only entries are excluded.
            // Everything else passes.
            if (ignoreSoftwareOnlyFeatures)
                return !f.IsSoftwareOnlyFeature;

            return true;
        }

        private void ScriptHandlerReadDone(object sender, ResultEventArgs e)
        {
            if (sender is IScriptDataHandler)
            {
                _combinedFeaturesCounter--;

                // The queue advances only on the last awaited callback. With a counter of 2, the
                // first ReadDone leaves it at 1, and the second reaches 0 and continues.
                if (_combinedFeaturesCounter == 0)
                {
                    var masterViewModel = FeatureInfosToHandle?.Select(x => x.ViewModel).OfType<MasterViewModel>().FirstOrDefault();

                    // The first master view model in the queue is validated once all its
                    // sub-view-models have been read.
                    if (masterViewModel != null)
                        masterViewModel.Validate();

                    // Resetting to -1 before continuing means later callbacks from this master
                    // cannot reach zero again.
                    _combinedFeaturesCounter = -1;

                    CommunicationDone(sender, e);
                }
            }
        }

        private void ScriptHandlerWriteDone(object sender, ResultEventArgs e)
        {
            if (sender is IScriptDataHandler)
            {
                _combinedFeaturesCounter--;
                
                if (_combinedFeaturesCounter == 0)
                {
                    // The result passed on carries the FeatureId of the first registered entry's
                    // settings, or null when it has no settings. The original event arguments are
                    // changed in place.
                    if(FeatureInfos.Count > 0)
                        e.FeatureName = FeatureInfos[0].FeatureSettings?.FeatureId;

                    _combinedFeaturesCounter = -1;

                    CommunicationDone(sender, e);
                }
            }
        }
    }
}
