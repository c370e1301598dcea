/*
 * When the write device's node supports dirty bytes, this activity works out which Dynadimmer
 * memory banks to write and sends them to the device. Otherwise it reports success at once.
 * RunActivity creates a DirtyBytesProxy, asks it whether the node supports dirty bytes, and then
 * uses GetFromFeatureMemoryBanks to build two lists. Banks that previously failed dirty-bit checks
 * are compared with those lists, and a conflict stops the activity with a mismatch code. Each
 * failure path records a step name and exit code in the shared activity content before finishing
 * unsuccessfully.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayerInterface;
using FeaturesHandler.DataHandler;
using FeaturesHandler.MasterFeatureHandler;

namespace FeaturesHandler.Activity
{
    public class SetFeatureWriteFlagsActivity : ActivitiesInterface.Activity
    {
        #region Variables
        private readonly ISetFeatureWriteFlagsActivityContent _activityContent;
        private DirtyBytesProxy _proxy;
        #endregion
        #region Constructors
        public SetFeatureWriteFlagsActivity(ISetFeatureWriteFlagsActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }
        #endregion

        #region Properties
        public override string Name
        {
            get { return Strings.ResourceText18; }
        }
        #endregion

        #region Methods
        protected override void ResetActivity()
        {
            // Resetting stores the step as the enum member's name string, Unknown, rather than the
            // enum value.
            _activityContent.SetCurrentStep(Enum.GetName(typeof(SetFeatureWriteFlagsActivityStep), SetFeatureWriteFlagsActivityStep.Unknown));
        }

        protected override void RunActivity()
        {
            _proxy = new DirtyBytesProxy(_activityContent.CommunicationManager);
            var isDirtyBytesSupported = _proxy.DirtyBytesSupported(_activityContent.WriteDevice.Node);

            // An unsupported node skips all bank handling and reaches InvokeDone directly.
            if (isDirtyBytesSupported)
            {
                var invalidDirtyMemoryBanks = _activityContent.InvalidDirtyBitsMemoryBanks;
                List<ushort> writableMemoryBanks;
                List<ushort> featMemoryBanks;
                GetFromFeatureMemoryBanks(out writableMemoryBanks, out featMemoryBanks);

                var tmpList = invalidDirtyMemoryBanks;
                // The cross join keeps each failed bank once per equal writable bank, so
                // duplicates multiply: failed [3,5] with writable [3,3,7] gives [3,3].
                var previouslyFailedMemoryBanks = tmpList.SelectMany(previouslyFailedMemoryBank => writableMemoryBanks,
                        (previouslyFailedMemoryBank, writableMemoryBank) => new { previouslyFailedMemoryBank, writableMemoryBank })
                    .Where(b => b.previouslyFailedMemoryBank.Equals(b.writableMemoryBank))
                    .Select(b => b.previouslyFailedMemoryBank)
                    .ToList();

                // Except yields distinct items, and the query runs lazily when Any is called
                // below: [3,3] against selected [7] gives {3}.
                var failedOutsideFeatureBanks = previouslyFailedMemoryBanks.Except(featMemoryBanks.Distinct());

                var uniqueMembanks = new HashSet<ushort>(writableMemoryBanks.ToList());

                // Both conditions must hold. If the writable set equals the selected set, ignoring
                // order and duplicates, earlier failures never block the write. With no features
                // at all, both lists are empty, the sets are equal, and the proxy call still runs
                // with empty lists.
                if (!uniqueMembanks.SetEquals(featMemoryBanks) && failedOutsideFeatureBanks.Any())
                {
                    const ActivitiesInterface.ExitCode errorExitCode = ActivitiesInterface.ExitCode.SetFeatureWriteFlag_MemoryBankMismatch;
                    // The log message is just the numeric exit code as text.
                    var errorMessage = ((int)errorExitCode).ToString();
                    ExitActivity(SetFeatureWriteFlagsActivityStep.GetFeatureMemoryBanks, errorExitCode, errorMessage);
                    return;
                }

                // The selected banks are passed together with the full Dynadimmer bank list.
                var result = _proxy.SetMemorybanksToWrite(_activityContent.WriteDevice.Node, featMemoryBanks, writableMemoryBanks);
                if (result != Result.Success)
                {
                    ExitActivity(result);
                    return;
                }
            }
            InvokeDone(new ActivitiesInterface.SuccessPurpose());
        }

        /// <summary>
        /// Reads only the first DeviceFeatures entry and walks every script handler of every
        /// feature info. Only Dynadimmer features add banks. writableMemoryBanks gets banks from
        /// all of them, and featMemBanks gets banks only from selected ones, so every bank in
        /// featMemBanks also appears in writableMemoryBanks.
        /// </summary>
        private void GetFromFeatureMemoryBanks(out List<ushort> writableMemoryBanks, out List<ushort> featMemBanks)
        {
            writableMemoryBanks = new List<ushort>();
            featMemBanks = new List<ushort>();

            if (_activityContent.DeviceFeatures.Any())
            {
                var deviceFea = _activityContent.DeviceFeatures.First();
                using (var enumerator = deviceFea.Value.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var featureHandler = enumerator.Current;
                        foreach (var featureInfo in featureHandler.FeatureInfos)
                        {
                            using (var e = featureInfo.DataHandlerFacade.ScriptHandlers.GetEnumerator())
                            {
                                while (e.MoveNext())
                                {
                                    var current = e.Current;
                                    // Feature types other than Dynadimmer fall through and add
                                    // nothing.
                                    switch (featureInfo.FeatureType)
                                    {
                                        case Utility.FeatureType.Dynadimmer:
                                        writableMemoryBanks.AddRange(current.FeatureMemoryBanks);
                                        break;
                                    }

                                    if (featureInfo.Selected && featureInfo.FeatureType == Utility.FeatureType.Dynadimmer)
                                    {
                                        featMemBanks.AddRange(current.FeatureMemoryBanks);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void ExitActivity(CommLayerInterface.Result result)
        {
            // Maps the raw result value to a step and exit code: 0 gives the GetFeatureMemoryBanks
            // step with Failed, 2 gives WriteFeatureWriteFlags with Unsupported, 1 gives
            // VerifyWriteFeatureFlags with WriteBankMismatch, and any other value gives Unknown
            // with Failed.
            switch ((int)result)
            {
                case 0:
                    ExitActivity(SetFeatureWriteFlagsActivityStep.GetFeatureMemoryBanks, ActivitiesInterface.ExitCode.SetFeatureWriteFlag_Failed, ((int)ActivitiesInterface.ExitCode.SetFeatureWriteFlag_Failed).ToString());
                    break;
                case 2:
                    ExitActivity(SetFeatureWriteFlagsActivityStep.WriteFeatureWriteFlags, ActivitiesInterface.ExitCode.SetFeatureWriteFlag_Unsupported, ((int)ActivitiesInterface.ExitCode.SetFeatureWriteFlag_Unsupported).ToString());
                    break;
                case 1:
                    ExitActivity(SetFeatureWriteFlagsActivityStep.VerifyWriteFeatureFlags, ActivitiesInterface.ExitCode.SetFeatureWriteFlag_WriteBankMismatch, ((int)ActivitiesInterface.ExitCode.SetFeatureWriteFlag_WriteBankMismatch).ToString());
                    break;
                default:
                    ExitActivity(SetFeatureWriteFlagsActivityStep.Unknown, ActivitiesInterface.ExitCode.SetFeatureWriteFlag_Failed, ((int)ActivitiesInterface.ExitCode.SetFeatureWriteFlag_Failed).ToString());
                    break;
            }
        }

        private void ExitActivity(SetFeatureWriteFlagsActivityStep step, ActivitiesInterface.ExitCode code, string logMessage)
        {
            // The exit code and the step and message tuple are set before FinishAsUnsuccessful, so
            // they are already in the content when the activity finishes.
            _activityContent.LastExitCode = code;
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(SetFeatureWriteFlagsActivityStep), step), logMessage);
            FinishAsUnsuccessful();
        }
        #endregion
    }
}
