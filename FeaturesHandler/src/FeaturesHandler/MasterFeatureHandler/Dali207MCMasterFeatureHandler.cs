/*
 * Sequences feature reads, writes, verifications and resets, handling the Dali207MC feature before
 * the others. For each feature, HandleNextFeatureInfo picks the data handler call from the shared
 * Status. When the Dali207MC view model asks for a partial write, the device is read first. That
 * read's ReadDone goes to PartialWriteReadDone, which issues the write only after a successful
 * result.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureDali207MC;
using Utility;
using FeatureGenerics;

namespace FeaturesHandler.MasterFeatureHandler
{
    public class Dali207MCMasterFeatureHandler : MasterFeatureHandlerBase
    {
        /// <summary>
        /// Remembers which feature had its ReadDone handler swapped, so PartialWriteReadDone
        /// detaches and reattaches on that same instance.
        /// </summary>
        IFeatureInfo _dali207MCFeatureInfo;

        /// <summary>
        /// Selected features pass when they are unwritten, when ignoreWrittenFeatures is set, or
        /// when they are software-only and ignoreSoftwareOnlyFeatures is set. The boolean key sorts
        /// descending with true first, so B, Dali207MC, C comes out as Dali207MC, B, C.
        /// </summary>
        protected override IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false)
        {
            return FeatureInfos.Where(f =>
                (ignoreWrittenFeatures || !f.IsWrittenToDevice || (ignoreSoftwareOnlyFeatures && f.IsSoftwareOnlyFeature)) && f.Selected)
                .OrderByDescending(f => f.FeatureSettings.FeatureId == FeatureSet.Dali207MC.FeatureId);
        }

        protected override void HandleNextFeatureInfo(System.Collections.Generic.LinkedListNode<IFeatureInfo> feature)
        {
            if (feature.Value == null)
            {
                // A node without a value starts no device operation.
                return;
            }

            var featureInfo = feature.Value;
            // Kept in the shared property because PartialWriteReadDone reads this feature after
            // the read completes.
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
                // The partial-write path is taken when the handled feature is the Dali207MC
                // feature and a Dali207MC feature exists; First below relies on that Any.
                if (CurrentFeatureInfoHandled.FeatureSettings.FeatureId == FeatureSet.Dali207MC.FeatureId && FeatureInfos.Any(f => f.FeatureSettings.FeatureId == FeatureSet.Dali207MC.FeatureId))
                {
                    var data = (Dali207MCViewModel)CurrentFeatureInfoHandled.ViewModel;

                    // With a partial write pending, the device is read before anything is written,
                    // and the write is issued from PartialWriteReadDone.
                    if (data.IsPartialWrite)
                    {
                        _dali207MCFeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.Dali207MC.FeatureId);

                        // The read's completion goes to PartialWriteReadDone rather than
                        // CommunicationDone until that handler swaps them back.
                        _dali207MCFeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;
                        _dali207MCFeatureInfo.DataHandlerFacade.ReadDone += PartialWriteReadDone;
                        _dali207MCFeatureInfo.DataHandlerFacade.Read();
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
                // Other status values fall through without starting an operation.
                CurrentFeatureInfoHandled.DataHandlerFacade.Reset();
            }
        }

        protected override void InvokeViewModelChanges()
        {
            base.InvokeViewModelChanges();
        }

        void PartialWriteReadDone(object sender, ResultEventArgs e)
        {
            // The original handler is reattached before the result is checked, so a failed read
            // still leaves later reads reporting to CommunicationDone.
            _dali207MCFeatureInfo.DataHandlerFacade.ReadDone -= PartialWriteReadDone;
            _dali207MCFeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;

            // A failed read is forwarded unchanged, IsPartialWrite stays set and nothing is
            // written.
            if (e.Success != Success.Ok)
            {
                CommunicationDone(this, e);
                return;
            }

            var data = (Dali207MCViewModel)CurrentFeatureInfoHandled.ViewModel;
            // Clearing the flag makes a later pass through HandleNextFeatureInfo take the ordinary
            // write path.
            data.IsPartialWrite = false;
            HandleNextFeatureInfoAgain(CurrentFeatureInfoHandled);
        }

        void HandleNextFeatureInfoAgain(IFeatureInfo featureInfo)
        {
            // Write plus verify is chosen only with WriteAndVerify on, no recovery executing and a
            // status other than Resetting, otherwise plain Write is used.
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
