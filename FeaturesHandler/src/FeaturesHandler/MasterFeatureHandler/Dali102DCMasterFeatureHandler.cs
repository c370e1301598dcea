/*
 * Runs the read, write, verify and reset steps one feature at a time, and handles the Dali102 DC
 * feature first. When that feature is written while its view model marks a partial write, it is
 * read back before the write starts. For that read, the facade's ReadDone event is pointed at
 * Dali102DCReadDone instead of CommunicationDone. The write goes ahead only if the read succeeds,
 * and the callback restores the usual subscription.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDali102DC;
using FeatureGenerics;
using FeatureInterfaceSelection;
using NetworkLayout;
using Utility;

namespace FeaturesHandler.MasterFeatureHandler
{
    public class Dali102DCMasterFeatureHandler : MasterFeatureHandlerBase
    {
        /// <summary>
        /// Feature whose ReadDone subscription was swapped, kept so Dali102DCReadDone can unhook
        /// itself from that same facade.
        /// </summary>
        private IFeatureInfo _dali102DCFeatureInfo;

        /// <summary>
        /// Keeps selected features, optionally dropping written or software-only ones, then sorts
        /// on a bool key descending so matches come first: [A, DC, B] becomes [DC, A, B], the
        /// others keeping their order.
        /// </summary>
        protected override IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false)
            => FeatureInfos
                .Where(f => (!ignoreWrittenFeatures || !f.IsWrittenToDevice) && (!ignoreSoftwareOnlyFeatures || !f.IsSoftwareOnlyFeature) && f.Selected)
                .OrderByDescending(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102DC.FeatureId);

        protected override void HandleNextFeatureInfo(LinkedListNode<IFeatureInfo> feature)
        {
            // A node without a value ends this step without starting any communication.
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
                    if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dali102DC.FeatureId)
                    {
                        if (FeatureInfos.Any(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102DC.FeatureId))
                        {
                            var dali102DCViewModel = (Dali102DCViewModel)CurrentFeatureInfoHandled.ViewModel;

                            // Partial write: the device state is read first and the write is
                            // deferred to Dali102DCReadDone; the return below stops it from
                            // starting here.
                            if (dali102DCViewModel.IsPartialWrite)
                            {
                                dali102DCViewModel.IsReadingDuringPartialWrite = true;
                                _dali102DCFeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102DC.FeatureId);
                                _dali102DCFeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;
                                _dali102DCFeatureInfo.DataHandlerFacade.ReadDone += Dali102DCReadDone;
                                _dali102DCFeatureInfo.DataHandlerFacade.Read();
                            }
                            else
                            {
                                dali102DCViewModel.IsPartialWrite = false;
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

        private void Dali102DCReadDone(object sender, ResultEventArgs e)
        {
            // Restores the normal ReadDone wiring before anything else, so later reads report
            // straight to CommunicationDone.
            _dali102DCFeatureInfo.DataHandlerFacade.ReadDone -= Dali102DCReadDone;
            _dali102DCFeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;

            // On a failed read the result goes to CommunicationDone, no write starts and both
            // partial-write flags stay set.
            if (e.Success != Success.Ok)
                CommunicationDone(this, e);
            else
            {
                var dali102DCViewModel = (Dali102DCViewModel)CurrentFeatureInfoHandled.ViewModel;
                dali102DCViewModel.IsPartialWrite = false;
                dali102DCViewModel.IsReadingDuringPartialWrite = false;
                ProceedWriteAndVerify(CurrentFeatureInfoHandled);
            }
        }

        /// <summary>
        /// In WritingAndVerifying status this calls plain Write; otherwise it calls WriteAndVerify
        /// when the WriteAndVerify or RecoveryExecuting flag is set. E.g. Status Writing with
        /// WriteAndVerify true calls WriteAndVerify, and with both flags false calls Write.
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
