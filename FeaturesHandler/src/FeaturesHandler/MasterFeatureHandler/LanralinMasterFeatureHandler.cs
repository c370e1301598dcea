/*
 * Runs the current read, write, validate, verify or purge step for each selected feature through
 * its data handler facade, with an extra step before writing the Lanralin feature. Features are
 * filtered and ordered so that BriretecMin is handled first. For Lanralin, the first visit swaps
 * the facade's ReadDone subscription from CommunicationDone to LanralinReadDone and starts a read.
 * When that read finishes, the subscription is restored, LanralinUtility.CalculatePwmWidthValue
 * runs and the feature is written.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureLanralin;
using FeatureGenerics;
using Utility;

namespace FeaturesHandler.MasterFeatureHandler
{
    public class LanralinMasterFeatureHandler : MasterFeatureHandlerBase
    {
        /// <summary>
        /// The Lanralin feature whose ReadDone handler is swapped during its pre-write read;
        /// LanralinReadDone depends on this being set first.
        /// </summary>
        private IFeatureInfo _lanralinFeatureInfo;

        /// <summary>
        /// Written or software-only features are dropped only when the matching flag is true, and
        /// unselected ones are always dropped. Ordering by a bool descending puts BriretecMin
        /// (true) first, and the stable sort keeps the rest in their original order.
        /// </summary>
        protected override IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false)
        {
            return FeatureInfos.Where
                (
                    f =>
                        !(ignoreWrittenFeatures && f.IsWrittenToDevice) &&
                        !(ignoreSoftwareOnlyFeatures && f.IsSoftwareOnlyFeature) &&
                        f.Selected
                )
                .OrderByDescending
                (
                    f => f.FeatureSettings.FeatureId == FeatureSet.BriretecMin.FeatureId
                );
        }

        protected override void HandleNextFeatureInfo(LinkedListNode<IFeatureInfo> feature)
        {
            var featureInfo = feature.Value;

            if (featureInfo == null)
            {
                return;
            }
            CurrentFeatureInfoHandled = featureInfo;
            switch (Status)
            {
                case ReadWriteStatus.Reading:
                    featureInfo.DataHandlerFacade.Read();
                    break;

                case ReadWriteStatus.Writing:
                case ReadWriteStatus.Validating:
                case ReadWriteStatus.Resetting:
                    // While writing, validating or resetting, features other than Lanralin get no
                    // action here.
                    if (featureInfo.FeatureSettings.FeatureId != FeatureSet.Lanralin.FeatureId)
                    {
                        break;
                    }
                    var lanralinViewModel = (LanralinViewModel)CurrentFeatureInfoHandled.ViewModel;
                    // IsLanralinWrite marks whether the pre-write read has already been issued. When it
                    // is false, the read is started and the method returns, and LanralinReadDone does
                    // the write.
                    if (lanralinViewModel.IsLanralinWrite == false)
                    {
                        lanralinViewModel.IsLanralinWrite = true;
                        _lanralinFeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.Lanralin.FeatureId);
                        // Swapping handlers means CommunicationDone is not called for this read,
                        // so LanralinReadDone can carry on to the write.
                        _lanralinFeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;
                        _lanralinFeatureInfo.DataHandlerFacade.ReadDone += LanralinReadDone;
                        _lanralinFeatureInfo.DataHandlerFacade.Read();
                        return;
                    }
                    else
                    {
                        // The flag is already set, so the read is not repeated: the flag is
                        // cleared and the feature is written directly.
                        lanralinViewModel.IsLanralinWrite = false;
                        LanralinUtility.CalculatePwmWidthValue(lanralinViewModel);
                        WriteFeature(CurrentFeatureInfoHandled);
                        return;
                    }

                case ReadWriteStatus.Verifying:
                    featureInfo.DataHandlerFacade.Verify();
                    return;

                case ReadWriteStatus.Purging:
                    featureInfo.DataHandlerFacade.Reset();
                    break;
            }
        }

        protected override void InvokeViewModelChanges()
        {
            base.InvokeViewModelChanges();
        }

        private void LanralinReadDone(object sender, ResultEventArgs e)
        {
            // The usual subscription is restored first, whether or not the read succeeded, so
            // later reads of this feature report to CommunicationDone again.
            _lanralinFeatureInfo.DataHandlerFacade.ReadDone -= LanralinReadDone;
            _lanralinFeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;
            if (e.Success == Success.Ok)
            {
                var lanralinViewModel = (LanralinViewModel)CurrentFeatureInfoHandled.ViewModel;
                lanralinViewModel.IsLanralinWrite = false;
                LanralinUtility.CalculatePwmWidthValue(lanralinViewModel);
                WriteFeature(CurrentFeatureInfoHandled);
            }
            else
            {
                // A failed read issues no write; its result goes to CommunicationDone, which did
                // not receive this read from the facade.
                CommunicationDone(this, e);
            }
        }

        private void WriteFeature(IFeatureInfo featureInfo)
        {
            // Resetting always uses plain Write, even when WriteAndVerify is true; any other
            // status uses WriteAndVerify if WriteAndVerify or RecoveryExecuting is set.
            if (Status != ReadWriteStatus.Resetting && (WriteAndVerify || RecoveryExecuting))
            {
                featureInfo.DataHandlerFacade.WriteAndVerify();
                return;
            }
            featureInfo.DataHandlerFacade.Write();
        }
    }

}
