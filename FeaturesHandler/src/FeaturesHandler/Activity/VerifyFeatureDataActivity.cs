/*
 * Checks device features after a write: it picks the master feature handlers whose features were
 * written, reads them back one at a time, logs progress and errors, and then sets the exit code
 * and step from the collected results. RunActivity goes to VerifyFeaturesWrittenToDevices, which
 * subscribes handler events and starts VerifyFeatureHandler on the first handler in the list.
 * FinishVerification unsubscribes those events and chooses the outcome. The activity content
 * carries both the inputs (WriteAndVerify, the written and device feature sets) and the outputs
 * (LastExitCode, StepAndGuiMessage).
 */
using ActivitiesInterface;
using CommLayerInterface;
using DatabaseHandler;
using DeviceLayerInterface;
using FeatureGenerics;
using FeaturesHandler.DataHandler;
using FeaturesHandler.MasterFeatureHandler;
using Languages;
using Languages.Resources;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
using MasterFeatureHandlerResult = FeatureGenerics.Success;

namespace FeaturesHandler.Activity
{
    public partial class VerifyFeatureDataActivity : ActivitiesInterface.Activity
    {
        private readonly IVerifyFeatureDataActivityContent _activityContent;

        /// <summary>
        /// Handlers to verify, in the order they were found in DeviceFeatures; both
        /// GetNetworkDevices and FinishVerification walk this list.
        /// </summary>
        private LinkedList<IMasterFeatureHandler> _featuresWrittenToDevicesHandlers;
        /// <summary>
        /// The node now being verified; keeping a node rather than a value gives access to its Next
        /// neighbour.
        /// </summary>
        private LinkedListNode<IMasterFeatureHandler> _currentFeatureHandler;

        /// <summary>
        /// Read by FinishVerification; while it is null the verification counts as fully
        /// successful.
        /// </summary>
        private List<ResultEventArgs> _results;

        public VerifyFeatureDataActivity(IVerifyFeatureDataActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name
        {
            get { return Strings.ResourceText22; }
        }

        protected override void ResetActivity()
        {
            // Stores the step as its enum name string, here the name of Unknown.
            _activityContent.SetCurrentStep(Enum.GetName(typeof(VerifyFeatureDataActivityStep), VerifyFeatureDataActivityStep.Unknown));
        }

        protected override void RunActivity()
        {
            // Verification needs both a written feature and a device feature; if either set is
            // empty while WriteAndVerify is set, the run ends as FalseAlarm without reading
            // anything.
            if (_activityContent.WriteAndVerify
                && (!_activityContent.FeaturesWrittenToDevice.Any() || !_activityContent.DeviceFeatures.Any()))
            {
                _activityContent.LastExitCode = ActivitiesInterface.ExitCode.FalseAlarm;
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource("DevicesFalseAlarm"), LoggableEventArgs.Levels.Warning);
                SetStepAndFinish(VerifyFeatureDataActivityStep.Unknown, ExitCode.FalseAlarm, "DevicesFalseAlarm");
                return;
            }
            else if (_activityContent.WriteAndVerify)
                VerifyFeaturesWrittenToDevices();
            else
                CompleteActivity();
        }

        private void OnDataHandlerErrorMessage(object sender, FeatureGenerics.ResultEventArgs resultEventArgs)
        {
            // The LampSelection feature id is replaced with its localized display name; any other
            // feature name is logged unchanged.
            InvokeLoggableEvent(string.Format(Strings.ResourceText20,
                                              resultEventArgs.Message,
                                              resultEventArgs.CommunicationAction,
                                              (resultEventArgs.FeatureName == Utility.FeatureSet.LampSelection.FeatureId) ? ComponentStrings.FeatureNames_LampSelection : resultEventArgs.FeatureName),
                                              LoggableEventArgs.Levels.Info);
        }

        private void VerifyFeaturesWrittenToDevices()
        {
            _featuresWrittenToDevicesHandlers = new LinkedList<IMasterFeatureHandler>(); 
            
            foreach (var pair in _activityContent.DeviceFeatures)
            {
                // Each DeviceFeatures value is itself a linked list of handlers, so it is walked
                // node by node through Next.
                var masterFeatureHandler = pair.Value.First;

                while (masterFeatureHandler != null)
                {
                    var v = masterFeatureHandler.Value;

                    // A handler matches only on its first FeatureInfo's feature id. First() throws
                    // on an empty FeatureInfos; the ?. only guards against a null first element.
                    if (_activityContent.FeaturesWrittenToDevice.Any(fi => fi.Feature.FeatureId.Equals(v.FeatureInfos.First()?.Feature.FeatureId)))
                        _featuresWrittenToDevicesHandlers.AddLast(v);

                    masterFeatureHandler = masterFeatureHandler.Next;
                }
            }

            // Subscriptions are made for every selected handler before the first read starts.
            foreach (var masterFeatureHandler in _featuresWrittenToDevicesHandlers)
                foreach (var featureInfo in masterFeatureHandler.FeatureInfos)
                    SubscribeFeatureHandlerEvents(masterFeatureHandler, featureInfo);
            
            var first = _featuresWrittenToDevicesHandlers.First;

            // If nothing matched, the activity goes straight to the final outcome, which is
            // success because there are no results.
            if (first != null)
                VerifyFeatureHandler(first);
            else
                FinishVerification();
        }

        private void SubscribeFeatureHandlerEvents(IMasterFeatureHandler masterFeatureHandler, IFeatureInfo featureInfo)
        {
            // Removing before adding keeps exactly one OnActionDone subscription, even though this
            // runs once for each FeatureInfo of the same handler.
            masterFeatureHandler.ActionDone -= OnActionDone;
            masterFeatureHandler.ActionDone += OnActionDone;
            masterFeatureHandler.SetDataHandlerFacadeEvents(featureInfo, null, OnDataHandlerResult);
        }

        private void VerifyFeatureHandler(LinkedListNode<IMasterFeatureHandler> featureHandler)
        {
            var loggedFeatureExtensionString = " and " + Languages.Strings.FeaturesHandler_MasterFeatureHandler_ExtensionFeaturesString + " ";

            // Only selected hardware features are logged, each as its feature id plus its
            // extension; for example ids A and B with empty extensions give "A and <extension
            // text> B".
            var loggedFeatures = string.Join(loggedFeatureExtensionString, featureHandler.Value.FeatureInfos
                .Where(fi => !fi.IsSoftwareOnlyFeature && fi.Selected)
                .Select(fi => string.Format("{0}{1}", fi.Feature.FeatureId, fi.FeatureSettings.FeatureIdExtension)).ToArray());

            // Any() on a string tests for at least one character. With no selected hardware
            // features, the progress log and the ErrorMessage subscriptions are skipped, but the
            // handler is still read.
            if (loggedFeatures.Any())
            {
                // Rebuilt on every call, so the "of N" count always covers the distinct devices of
                // all handlers being verified.
                var networkDevices = GetNetworkDevices();

                if (loggedFeatures == "featureless")
                    loggedFeatures = "device data";

                InvokeLoggableEvent("Reading "
                                    + loggedFeatures
                                    + " of device "
                                    + GetDeviceName(featureHandler.Value)
                                        + " Containing "
                                        + string.Format("{0} of {1}", GetDeviceIndex(featureHandler.Value, networkDevices), networkDevices.Count)
                    + " device(s).", LoggableEventArgs.Levels.Info);

                // These subscriptions stay in place until FinishVerification removes them.
                foreach (IFeatureInfo featureInfo in featureHandler.Value.FeatureInfos)
                    featureInfo.DataHandlerFacade.ErrorMessage += OnDataHandlerErrorMessage;
            }

            _currentFeatureHandler = featureHandler;

            // WriteAndVerify is always true on this path, because RunActivity only starts
            // verification when it is set.
            _currentFeatureHandler.Value.HandleFeatureInfos(ReadWriteStatus.Verifying, false,
                _activityContent.WriteAndVerify, false, true);
        }

        private void FinishVerification()
        {
            // The null check allows for FeatureInfos that have no DataHandlerFacade.
            foreach (var masterFeatureHandler in _featuresWrittenToDevicesHandlers)
            {
                foreach (var featureInfo in masterFeatureHandler.FeatureInfos)
                    if (featureInfo.DataHandlerFacade != null)
                        featureInfo.DataHandlerFacade.ErrorMessage -= OnDataHandlerErrorMessage;

                masterFeatureHandler.ActionDone -= OnActionDone;
            }

            InvokeLoggableEvent(Strings.ResourceText21, LoggableEventArgs.Levels.Info);

            // Any Failure, BatchVersionsMismatch or BatchHardwareTypeMismatch result sets Affected
            // here; the two branches below then replace it with Failure through SetStepAndFinish.
            _activityContent.LastExitCode = _results != null
                                                && (_results.Any(r => r.Success == MasterFeatureHandlerResult.Failure)
                                                 || _results.Any(r => r.Success == MasterFeatureHandlerResult.BatchVersionsMismatch)
                                                 || _results.Any(r => r.Success == MasterFeatureHandlerResult.BatchHardwareTypeMismatch))
                                                ? ExitCode.Affected
                                                : ExitCode.Success;

            // A hardware type mismatch takes precedence over every other failure. The message
            // comes from the first such result, or the step's enum name if that message is empty.
            if (_results != null && _results.Any(r => r.Success == MasterFeatureHandlerResult.BatchHardwareTypeMismatch))
            {
                var message = _results.First(r => r.Success == MasterFeatureHandlerResult.BatchHardwareTypeMismatch).Message;

                SetStepAndFinish(VerifyFeatureDataActivityStep.BatchHardwareTypeMismatch, ExitCode.Failure,
                    (string.IsNullOrEmpty(message)) ? VerifyFeatureDataActivityStepGuiMessage.BatchHardwareTypeMismatch.ToString() : message);
                return;
            }

            if (_results != null && (_results.Any(r => r.Success == MasterFeatureHandlerResult.Failure) || _results.Any(r => r.Success == MasterFeatureHandlerResult.BatchVersionsMismatch)))
            {
                // Failed feature names are joined with "; ": results Failure on "A" and
                // BatchVersionsMismatch on "B" give "A; B". LampSelection is shown as the
                // extension features string.
                var messages = string.Join("; ", _results.Where(r => r.Success == MasterFeatureHandlerResult.Failure || r.Success == MasterFeatureHandlerResult.BatchVersionsMismatch)
                                                        .Select(r => (r.FeatureName == Utility.FeatureSet.LampSelection.FeatureId) ? Languages.Strings.FeaturesHandler_MasterFeatureHandler_ExtensionFeaturesString : r.FeatureName).ToList());

                InvokeLoggableEvent(ComponentStrings.FeaturesHandler_Activity_VerifyFeatureDataActivity_VerifyFailure + " " + messages, LoggableEventArgs.Levels.Info);
                SetStepAndFinish(VerifyFeatureDataActivityStep.Failed, ExitCode.Failure, VerifyFeatureDataActivityStepGuiMessage.Failed.ToString());
                return;
            }

            CompleteActivity();
        }

        private void OnDataHandlerResult(object sender, ResultEventArgs e)
        {
            InvokeLoggableEvent(e.Message, LoggableEventArgs.Levels.Warning);
        }

        private void CompleteActivity()
        {
            InvokeDone(new SuccessPurpose());
        }

        /// <summary>
        /// Records the exit code and a (step name, message) pair on the content, then ends the
        /// activity as unsuccessful; the FalseAlarm and failure paths all end here.
        /// </summary>
        private void SetStepAndFinish(VerifyFeatureDataActivityStep step, ActivitiesInterface.ExitCode code, string logMessage)
        {
            _activityContent.LastExitCode = code;
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(VerifyFeatureDataActivityStep), step), logMessage);
            FinishAsUnsuccessful();
        }

        private string GetDeviceName(IMasterFeatureHandler featureHandler)
        {
            // FttOsdh devices take their read node from the first script handler of the
            // DataHandlerFacade and append the node name after the formatted text. Other features
            // pass both address and name from the FeatureInfo's own ScriptHandler into the format.
            return (featureHandler.FeatureInfos.First().Feature.FeatureId == Utility.FeatureSet.FttOsdh.FeatureId)
                       ? string.Format(ComponentStrings.FeaturesHandler_Activity_VerifyFeatureData_DeviceNameOfFeaturelessDevice,
                                       featureHandler.FeatureInfos.First().DataHandlerFacade.ScriptHandlers.First().ReadNode.Address)
                         + " " + featureHandler.FeatureInfos.First().DataHandlerFacade.ScriptHandlers.First().ReadNode.Name
                       : string.Format(ComponentStrings.FeaturesHandler_Activity_VerifyFeatureData_DeviceName,
                                       featureHandler.FeatureInfos.First().ScriptHandler.ReadNode.Address,
                                       featureHandler.FeatureInfos.First().ScriptHandler.ReadNode.Name);
        }

        private HashSet<NetworkAddress> GetNetworkDevices()
        {
            var networkDevices = new HashSet<NetworkAddress>();

            // Uses the same FttOsdh/other rule as GetDeviceName to choose the read node. The set
            // collapses handlers that share an address: three handlers on addresses X, Y, X give a
            // count of 2.
            foreach (var v in _featuresWrittenToDevicesHandlers)
                networkDevices.Add((v.FeatureInfos.First().Feature.FeatureId == Utility.FeatureSet.FttOsdh.FeatureId)
                                       ? v.FeatureInfos.First().DataHandlerFacade.ScriptHandlers.First().ReadNode
                                             .Address
                                       : v.FeatureInfos.First().ScriptHandler.ReadNode.Address);

            return networkDevices;
        }

        private int GetDeviceIndex(IMasterFeatureHandler featureHandler, HashSet<NetworkAddress> networkDevices)
        {
            // Returns a 1-based position in the set's enumeration order, so for a set {X, Y} a
            // handler on Y gets 2 and is logged as "2 of 2". First() throws if the address is not
            // found, but the set is built from the same handlers.
            if (featureHandler.FeatureInfos.First().Feature.FeatureId == Utility.FeatureSet.FttOsdh.FeatureId)
                return (networkDevices.Select((item, idx) => new {Item = item, Index = idx})
                                      .First(x => x.Item == featureHandler.FeatureInfos.First().DataHandlerFacade.ScriptHandlers.First().ReadNode.Address).Index + 1);

            return (networkDevices.Select((item, idx) => new { Item = item, Index = idx })
                                  .First(x => x.Item == featureHandler.FeatureInfos.First().ScriptHandler.ReadNode.Address).Index + 1);
        }
    }
}
