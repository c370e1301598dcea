/*
 * Shows the installer-features tab of the features form, using an InstallerDeviceViewModel bound
 * to the device layer. When a device is initialised, InitDeviceFeatures drops the EcoFactoryLink
 * feature and gets that device's feature info through InitInfoPerDevice. InitInfoPerDevice caches
 * the info in InfoPerDevice, keyed first by the current communication type and then by device. The
 * form then shows the feature panels or hides the tab control. Reading and writing depend on the
 * Driver Temperature Limit Unlock feature, whose lock status is kept in the shared
 * FeatureViewModel.ExchangeTags dictionary. After each communication finalisation that is not
 * cancelled, and on each change of active page, the active tab's view is rebuilt with the current
 * privileges.
 */
using FeatureGenerics.ViewModel;
using MultiOne.Privileges;
using CommLayerInterface;
using DatabaseHandler;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using FeaturesHandler;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Traceability;
using Utility;
using NetworkLayout;

namespace MultiOne.Forms.FeaturesForm
{
    internal class InstallerForm : FeaturesForm
    {
        #region attributes

        /// <summary>
        /// Passed into InitializeFeatures when a device's feature list is first built.
        /// </summary>
        private readonly ICloudDatabaseHandler _cloudDbHandler;
        /// <summary>
        /// Supplies the privileges used each time a feature view is recreated in UpdateTabsContent.
        /// </summary>
        private readonly PrivilegesController _privilegesController;

        #endregion

        #region construct/destruct

        internal InstallerForm(FormData formData, ICloudDatabaseHandler cloudDbHandler, PrivilegesController privilegesController, ITraceabilityController traceabilityController) : base(formData, Strings.InstallerFeaturesTabName, traceabilityController)
        {
            _cloudDbHandler = cloudDbHandler;
            _privilegesController = privilegesController;

            // The view model must exist before its events are wired. The handlers keep the form in
            // step with device replacement, device initialisation and completed communication.
            FeatureViewModel = new InstallerDeviceViewModel(formData.DeviceLayer);
            FeatureViewModel.ViewModelReplaced += DevLayerDeviceSelectedEvent;
            FeatureViewModel.DeviceInitialized += new EventHandler(DeviceOnDeviceInitializedEvent);
            FeatureViewModel.CommFinalizationDone += InstallerHandlerActionDone;
            OnActivePageChanged = InstallerFormOnActivePageChanged;
        }

        #endregion

        #region methods

        /// <summary>
        /// Writing needs the form to be idle and not initialising, a selected device, at least one
        /// feature, and CanWriteFeature to agree.
        /// </summary>
        public override bool CanWrite()
        {
            CheckDisposedStatus();

            // Check if buttons should be active
            bool canWrite = !_isInitializing && FeatureViewModel.DeviceSelected && Status == ReadWriteStatus.Idle;
            canWrite = canWrite && FeatureViewModel.Features.Any() && CanWriteFeature();
            
            // The LockStatus tag exists only when the device has the temperature-limit unlock
            // feature, where it starts as false. Writing then stays blocked until something sets
            // the tag to true.
            if (FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags.ContainsKey(FeatureSet.DtlUnlock.LockStatus))
            {
                canWrite &= (bool)FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags[FeatureSet.DtlUnlock.LockStatus];
            }
            return canWrite;
        }

        /// <summary>
        /// Reading is offered only for a real, non-virtual device whose cached feature info for the
        /// current communication type includes the Driver Temperature Limit Unlock feature.
        /// </summary>
        public override bool CanRead()
        {
            CheckDisposedStatus();

            // Check if buttons should be active
            bool canRead = IsNotInitializingAndDeviceSelectedAndIdle() && _devLayer.SelectedDevice != null && !_devLayer.SelectedDevice.IsVirtualDevice && FeatureViewModel.Features.Any() && InfoPerDevice[_commManager.CurrentCommType].ContainsKey(FeatureViewModel.SelectedDevice) 
                    && InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Any(f => f.LongName == "Driver Temperature Limit Unlock");

            return canRead;
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches the finalisation handler so that a disposed form no longer rebuilds tab
            // content.
            FeatureViewModel.CommFinalizationDone -= InstallerHandlerActionDone;
            base.Dispose(disposing);
        }

        protected override void InitDeviceFeatures(List<IFeatureInfo> features)
        {
            // The EcoFactoryLink feature is never shown on this tab, so it is removed before any
            // panels are built.
            List<IFeatureInfo> featuresList = features.Where(x => x.Feature.FeatureId != FeatureSet.EcoFactoryLink.FeatureId).ToList();

            Utility.Threading.ExecuteAction(ClearWindow, this);

            // While this flag is set, CanRead and CanWrite both report false.
            _isInitializing = true;
            // Clearing the shared tags stops a lock status left over from the previously selected
            // device from gating the new one.
            FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags.Clear();

            DeviceFeatureInfo featureInfo = InitInfoPerDevice(FeatureViewModel.SelectedDevice, featuresList);

            if (featureInfo.Features.Any())
            {
                // SingleOrDefault expects at most one feature with this name. If it is absent, no
                // LockStatus tag is added and CanWrite is not gated.
                var dtlLockFeature = featureInfo.Features.SingleOrDefault(x => x.LongName == "Driver Temperature Limit Unlock");

                if (dtlLockFeature != null)
                {
                    if (!FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags.ContainsKey(FeatureSet.DtlUnlock.LockStatus))
                    {
                        FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags.Add(FeatureSet.DtlUnlock.LockStatus, false);
                    }

                }

                Utility.Threading.ExecuteAction(delegate
                {
                    ShowFeaturePanels(featureInfo.Features);
                }, this);

                Utility.Threading.ExecuteAction(delegate
                {
                    zentevikVerticalTabControl.Visible = true;
                }, this);
            }
            else
            {
                // A selected device with no installer features that reports
                // SupportsWriteProtectionError is marked NotSupported on its node, and a message
                // says so.
                if(FeatureViewModel.DeviceSelected && FeatureViewModel.SelectedDevice.DeviceProperties.SupportsWriteProtectionError)
                {
                    FeatureViewModel.SelectedDevice.Node.SupportStatus = SupportStatus.NotSupported;
                    Utility.Threading.ExecuteAction(delegate
                   {
                       lblMessage.Text = Strings.NotSupportedDevice;
                   }, this);                  
                }

                Utility.Threading.ExecuteAction(delegate
                {
                    zentevikVerticalTabControl.Visible = false;
                }, this);
            }

            // The initialised event is raised only when IsInitializing reports true. The flag is
            // cleared afterwards in any case.
            if (IsInitializing)
            {
                InvokeInitializedEvent();
            }

            _isInitializing = false;
        }


        /// <summary>
        /// Returns the cached info for this device and communication type when it already has
        /// features. Otherwise it builds the features through InitializeFeatures. Either way the
        /// result is written back to the cache.
        /// </summary>
        protected override DeviceFeatureInfo InitInfoPerDevice(IDevice device, List<IFeatureInfo> features)
        {
            var featureInfo = new DeviceFeatureInfo();

            if (InfoPerDevice[_commManager.CurrentCommType].ContainsKey(device) && InfoPerDevice[_commManager.CurrentCommType][device].Features.Any())
            {
                featureInfo = InfoPerDevice[_commManager.CurrentCommType][device];
            }

            // This also covers a cached entry that has no features yet. In that case the features
            // are rebuilt rather than reused.
            if (featureInfo.Features == null || !featureInfo.Features.Any())
            {
                Utility.Threading.ExecuteAction(() => featureInfo.Features = InitializeFeatures(device, features, _cloudDbHandler), this);
            }

            // Cached features may hold pages that have been disposed, so those pages are recreated
            // before the info is returned.
            foreach (var featureItem in featureInfo.Features)
            {
                if (featureItem.FeaturePage.IsDisposed)
                {
                    featureItem.CreateFeaturePage();
                }
            }

            // Adds a new cache entry or overwrites the existing one, so each device has exactly
            // one entry per communication type.
            if (!InfoPerDevice[_commManager.CurrentCommType].ContainsKey(device))
            {
                InfoPerDevice[_commManager.CurrentCommType].Add(device, featureInfo);
            }
            else
            {
                InfoPerDevice[_commManager.CurrentCommType][device] = featureInfo;
            }

            return featureInfo;
        }

        private bool IsVirtualDevice()
        {
            return _devLayer.SelectedDevice != null && _devLayer.GetVirtualDevices().Contains(_devLayer.SelectedDevice) && !(_commManager.GetCommunicationHandler(_commManager.CurrentCommType)).GetVirtualDeviceProperties().CanReadInstaller;
        }

        /// <summary>
        /// These are the shared preconditions of CanRead, matching the first three conditions in
        /// CanWrite.
        /// </summary>
        private bool IsNotInitializingAndDeviceSelectedAndIdle()
        {
            return !_isInitializing && FeatureViewModel.DeviceSelected && Status == ReadWriteStatus.Idle;
        }

        private void InstallerHandlerActionDone(object sender, StatusEventArgs e)
        {
            // A cancelled communication leaves the current views untouched.
            if (e.Cancelled) return;

            Utility.Threading.ExecuteAction(UpdateTabsContent, this);
        }

        /// <summary>
        /// Does nothing when no tab is active. Otherwise it clears the controls of the selected
        /// device's cached features and recreates the view of the feature whose page matches the
        /// active page.
        /// </summary>
        private void UpdateTabsContent()
        {
            if (zentevikVerticalTabControl.ActivePage != null)
            {
                var deviceFeatures = InfoPerDevice[_commManager.CurrentCommType][_devLayer.SelectedDevice];
                Utility.Threading.ExecuteAction(() => ClearControl(deviceFeatures), this);

                Utility.Threading.ExecuteAction(delegate
                {
                    // Matches pages by UniqueId to find the feature that owns the tab currently
                    // shown.
                    var featInfo =
                    deviceFeatures.Features.First(
                        x => x.FeaturePage.UniqueId == zentevikVerticalTabControl.ActivePage.UniqueId);

                    featInfo.CreateFeatureView(_privilegesController.Privileges);
                }, this);
            }
        }

        /// <summary>
        /// Switching tabs rebuilds the newly active feature's view, just as a completed
        /// communication does.
        /// </summary>
        private void InstallerFormOnActivePageChanged(object sender, EventArgs e)
        {
            Utility.Threading.ExecuteAction(UpdateTabsContent, this);
        }

        #endregion
    }
}
