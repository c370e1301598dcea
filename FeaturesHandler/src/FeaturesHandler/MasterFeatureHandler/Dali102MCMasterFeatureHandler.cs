/*
 * Steps through the selected features to read, write, verify or reset each one, with the Dali102
 * MC feature sorted to the front. If that feature is written while its view model flags a partial
 * write, the handler first reads it. During that read, the facade's ReadDone event is routed to
 * Dali102MCReadDone instead of CommunicationDone. The write starts only after a successful read,
 * and the callback then puts the normal subscription back.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDali102MC;
using FeatureGenerics;
using FeatureInterfaceSelection;
using NetworkLayout;
using Utility;

namespace FeaturesHandler.MasterFeatureHandler
{
    public class Dali102MCMasterFeatureHandler : MasterFeatureHandlerBase
    {
        /// <summary>
        /// Holds the feature whose ReadDone handler was swapped, so Dali102MCReadDone detaches from
        /// the same facade it was attached to.
        /// </summary>
        private IFeatureInfo _dali102MCFeatureInfo;

        /// <summary>
        /// Filters to selected features, optionally skipping written or software-only ones, and
        /// orders by a bool key descending so the MC feature leads: [A, MC, B] gives [MC, A, B].
        /// </summary>
        protected override IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false) 
            => FeatureInfos
                .Where(f => (!ignoreWrittenFeatures || !f.IsWrittenToDevice) && (!ignoreSoftwareOnlyFeatures || !f.IsSoftwareOnlyFeature) && f.Selected)
                .OrderByDescending(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102MC.FeatureId);

        protected override void HandleNextFeatureInfo(LinkedListNode<IFeatureInfo> feature)
        {
            // With no value on the node, nothing is started for this step.
            if (feature.Value == null)
                return;

            var featureInfo = feature.Value;
            CurrentFeatureInfoHandled = featureInfo;

            switch (Status)
            {
                case ReadWriteStatus.Reading:
                    featureInfo.DataHandlerFacade.Read();
                    break;
                case ReadWriteStatus.Writing:
                case ReadWriteStatus.Recovering:
                case ReadWriteStatus.WritingAndVerifying:
                    if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dali102MC.FeatureId)
                    {
                        if (FeatureInfos.Any(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102MC.FeatureId))
                        {
                            var dali102MCViewModel = (Dali102MCViewModel)CurrentFeatureInfoHandled.ViewModel;

                            // A partial write needs the current device data first, so only a read
                            // starts here; Dali102MCReadDone begins the write, and the return
                            // prevents a second start.
                            if (dali102MCViewModel.IsPartialWrite)
                            {
                                dali102MCViewModel.IsReadingDuringPartialWrite = true;
                                _dali102MCFeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102MC.FeatureId);
                                _dali102MCFeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;
                                _dali102MCFeatureInfo.DataHandlerFacade.ReadDone += Dali102MCReadDone;
                                _dali102MCFeatureInfo.DataHandlerFacade.Read();
                            }
                            else
                            {
                                dali102MCViewModel.IsPartialWrite = false;
                                ProceedWriteAndVerify(featureInfo);
                            }

                            return;
                        }
                    }

                    ProceedWriteAndVerify(featureInfo);
                    break;
                case ReadWriteStatus.Verifying:
                    featureInfo.DataHandlerFacade.Verify();
                    break;
                case ReadWriteStatus.Resetting:
                    featureInfo.DataHandlerFacade.Reset();
                    break;
            }
        }

        protected override void InvokeViewModelChanges()
        {
            base.InvokeViewModelChanges();
        }

        private void Dali102MCReadDone(object sender, ResultEventArgs e)
        {
            // Undoes the temporary subscription first, so the facade again reports reads to
            // CommunicationDone.
            _dali102MCFeatureInfo.DataHandlerFacade.ReadDone -= Dali102MCReadDone;
            _dali102MCFeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;

            // Any result other than ResultCodes.Success goes to CommunicationDone without writing,
            // and the partial-write flags are left set.
            if (e.Success != ResultCodes.Success)
                CommunicationDone(this, e);
            else
            {
                var dali102MCViewModel = (Dali102MCViewModel)CurrentFeatureInfoHandled.ViewModel;
                dali102MCViewModel.IsPartialWrite = false;
                dali102MCViewModel.IsReadingDuringPartialWrite = false;
                ProceedWriteAndVerify(CurrentFeatureInfoHandled);
            }
        }

        /// <summary>
        /// WritingAndVerifying status gives a plain Write; otherwise WriteAndVerify runs if either
        /// the WriteAndVerify or RecoveryExecuting flag is true. E.g. Status Recovering with
        /// RecoveryExecuting true calls WriteAndVerify, and with both flags false calls Write.
        /// </summary>
        private void ProceedWriteAndVerify(IFeatureInfo featureInfo)
        {
            if (Status == ReadWriteStatus.WritingAndVerifying || (!WriteAndVerify && !RecoveryExecuting))
                featureInfo.DataHandlerFacade.Write();
            else
                featureInfo.DataHandlerFacade.WriteAndVerify();
        }
    }
}
