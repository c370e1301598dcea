/*
 * Runs reads, writes, verifications and resets over the selected features, with the Dali102
 * feature handled first. HandleNextFeatureInfo chooses the operation from the shared Status and
 * passes it to each feature's data handler. A Dali102 partial write reads the device first, with
 * ReadDone routed to PartialWriteReadDone. The write in HandleNextFeatureInfoAgain follows only if
 * that read succeeds.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureDali102;
using FeatureGenerics;
using Utility;

namespace FeaturesHandler.MasterFeatureHandler
{
    public class Dali102MasterFeatureHandler : MasterFeatureHandlerBase
    {
        IFeatureInfo _dali102FeatureInfo;

        /// <summary>
        /// Keeps selected features that are unwritten, or all of them when ignoreWrittenFeatures is
        /// set, or software-only ones when ignoreSoftwareOnlyFeatures is set. Ordering descending
        /// on a boolean puts true first, so A, Dali102, B becomes Dali102, A, B.
        /// </summary>
        protected override IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false)
        {
            return FeatureInfos.Where(f =>
                (ignoreWrittenFeatures || !f.IsWrittenToDevice || (ignoreSoftwareOnlyFeatures && f.IsSoftwareOnlyFeature)) && f.Selected)
                .OrderByDescending(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102.FeatureId);
        }

        protected override void HandleNextFeatureInfo(System.Collections.Generic.LinkedListNode<IFeatureInfo> feature)
        {
            if (feature.Value == null)
            {
                return;
            }

            var featureInfo = feature.Value;
            // Stored here because PartialWriteReadDone later works on this feature, not on the
            // node.
            CurrentFeatureInfoHandled = featureInfo;

            if (Status == CommLayerInterface.ReadWriteStatus.Reading)
            {
                featureInfo.DataHandlerFacade.Read();
                return;
            }

            if (Status == CommLayerInterface.ReadWriteStatus.Validating ||
                Status == CommLayerInterface.ReadWriteStatus.Writing ||
                Status == CommLayerInterface.ReadWriteStatus.Resetting)
            {
                if (CurrentFeatureInfoHandled.FeatureSettings.FeatureId == FeatureSet.Dali102.FeatureId && FeatureInfos.Any(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102.FeatureId))
                {
                    var data = (Dali102ViewModel)CurrentFeatureInfoHandled.ViewModel;

                    // A partial write reads back first, and the write itself waits until
                    // PartialWriteReadDone sees that read succeed.
                    if (data.IsPartialWrite)
                    {
                        data.IsReadingDuringPartialWrite = true;
                        _dali102FeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102.FeatureId);

                        // Swapping the handlers sends this read's completion to
                        // PartialWriteReadDone instead of CommunicationDone.
                        _dali102FeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;
                        _dali102FeatureInfo.DataHandlerFacade.ReadDone += PartialWriteReadDone;
                        _dali102FeatureInfo.DataHandlerFacade.Read();
                    }
                    else
                    {
                        data.IsPartialWrite = false;
                        HandleNextFeatureInfoAgain(featureInfo);
                    }
                }
                else
                {
                    HandleNextFeatureInfoAgain(featureInfo);
                }
            }
            else if (Status == CommLayerInterface.ReadWriteStatus.Verifying)
            {
                CurrentFeatureInfoHandled.DataHandlerFacade.Verify();
            }
            else if (Status == CommLayerInterface.ReadWriteStatus.Purging)
            {
                // Any status not listed here starts no operation.
                CurrentFeatureInfoHandled.DataHandlerFacade.Reset();
            }
        }

        protected override void InvokeViewModelChanges()
        {
            base.InvokeViewModelChanges();
        }

        void PartialWriteReadDone(object sender, ResultEventArgs e)
        {
            // CommunicationDone is restored first, so later reads report normally even when this
            // read failed.
            _dali102FeatureInfo.DataHandlerFacade.ReadDone -= PartialWriteReadDone;
            _dali102FeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;

            // On failure both flags stay set and no write is issued.
            if (e.Success != Success.Ok)
            {
                CommunicationDone(this, e);
                return;
            }

            var data = (Dali102ViewModel)CurrentFeatureInfoHandled.ViewModel;
            data.IsPartialWrite = false;
            data.IsReadingDuringPartialWrite = false;
            HandleNextFeatureInfoAgain(CurrentFeatureInfoHandled);
        }

        void HandleNextFeatureInfoAgain(IFeatureInfo featureInfo)
        {
            // Verification is added only when WriteAndVerify is on, no recovery is executing and
            // Status is not Resetting, so a reset always uses plain Write.
            if (Status != CommLayerInterface.ReadWriteStatus.Resetting && WriteAndVerify && !RecoveryExecuting)
            {
                featureInfo.DataHandlerFacade.WriteAndVerify();
            }
            else
            {
                featureInfo.DataHandlerFacade.Write();
            }
        }
    }
}
