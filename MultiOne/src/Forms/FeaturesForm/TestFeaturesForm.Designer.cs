using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CapabilitiesModule;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeaturesHandler;
using MultiOne.Forms.Summary;
using MultiOne.Forms.Summary.Views;
using MultiOne.Privileges;
using LordeMex;
using PluginInterface;
using SecurityInterface;
using Traceability;
using Utility;
using DatabaseHandler.EcoFactoryLink;
// ReSharper disable All

namespace MultiOne.Forms.FeaturesForm
{
    internal class TestFeaturesForm : FeaturesForm
    {
        private readonly ICloudDatabaseHandler _cloudDbHandler;
        private readonly PrivilegesController _privilegesController;

        internal TestFeaturesForm(FormData formData, ICloudDatabaseHandler cloudDbHandler,
            PrivilegesController privilegesController, ITraceabilityController traceabilityController)
            : base(formData, Strings.DeviceTestFeaturesTabName, traceabilityController)
        {
            _cloudDbHandler = cloudDbHandler;
            _privilegesController = privilegesController;

            FeatureViewModel = new TestFeaturesDeviceViewModel(formData.DeviceLayer);
            FeatureViewModel.ViewModelReplaced += DevLayerDeviceSelectedEvent;
            FeatureViewModel.DeviceInitialized += DeviceOnDeviceInitializedEvent;

            OnActivePageChanged = TestFeaturesFormOnActivePageChanged;
        }

        public override bool CanRead()
        {
            CheckDisposedStatus();
            return IsNotInitializingAndDeviceSelectedAndIdle()
                   && _devLayer.SelectedDevice != null
                   && FeatureViewModel.Features.Any()
                   && InfoPerDevice[this._commManager.CurrentCommType].ContainsKey(FeatureViewModel.SelectedDevice)
                   && InfoPerDevice[this._commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Any();
        }

        public override bool CanLoad()
        {
            CheckDisposedStatus();
            return false;
        }

        public override bool CanWrite()
        {
            CheckDisposedStatus();
            return IsNotInitializingAndDeviceSelectedAndIdle()
                   && FeatureViewModel.Features.Any()
                   && this.CanWriteFeature();
        }

        public override bool CanSave()
        {
            CheckDisposedStatus();
            return false;
        }

        public override bool CanReset()
        {
            CheckDisposedStatus();
            return false;
        }

        #region -+-+- Private methods -+-+-

        protected override void InitDeviceFeatures(List<IFeatureInfo> features)
        {
            Threading.ExecuteAction(ClearWindow, this);

            this._isInitializing = true;

            var info = this.InitInfoPerDevice(FeatureViewModel.SelectedDevice, features);
            if (info.Features.Any())
            {
                Threading.ExecuteAction(() => ShowFeaturePanels(info.Features), this);
                Threading.ExecuteAction(() => zentevikVerticalTabControl.Visible = true, this);
            }
            else
            {
                Threading.ExecuteAction(() => zentevikVerticalTabControl.Visible = false, this);
            }

            if (this.IsInitializing)
            {
                this.InvokeInitializedEvent();
            }

            this._isInitializing = false;
        }

        protected override DeviceFeatureInfo InitInfoPerDevice(IDevice device, List<IFeatureInfo> features)
        {
            var info = new DeviceFeatureInfo();
            if (InfoPerDevice[this._commManager.CurrentCommType].ContainsKey(device) && InfoPerDevice[this._commManager.CurrentCommType][device].Features.Any())
            {
                info = InfoPerDevice[this._commManager.CurrentCommType][device];
            }

            if (info.Features == null || !info.Features.Any())
            {
                Threading.ExecuteAction(() => info.Features = this.InitializeFeatures(device, features, _cloudDbHandler), this);
            }

            foreach (var f in info.Features)
            {
                if (f.FeaturePage.IsDisposed)
                {
                    f.CreateFeaturePage();
                }
            }

            Threading.ExecuteAction(() => info.Control = this.LoadSummaryPanel(), this);
            Threading.ExecuteAction(() => InitializeSummaryPanel(info.Control, info.Features), this);

            if (!InfoPerDevice[this._commManager.CurrentCommType].ContainsKey(device))
            {
                InfoPerDevice[this._commManager.CurrentCommType].Add(device, info);
            }
            else
            {
                InfoPerDevice[this._commManager.CurrentCommType][device] = info;
            }

            return info;
        }

        [STAThread]
        private SummaryPanel LoadSummaryPanel()
        {
            var summaryPanel = new SummaryPanel();
            return summaryPanel;
        }

        private void InitializeSummaryPanel(Control control, LinkedList<MultiOneFeatureInfo> features)
        {
            var sp = (SummaryPanel)control;
            var disabledFeaturesSummary = new DisabledFeaturesSummary();
            try
            {
                foreach (var featureInfo in features.SelectMany(multiOneFeatureInfo => multiOneFeatureInfo.MasterFeatureHandler.FeatureInfos, (multiOneFeatureInfo, featureInfo) => new { multiOneFeatureInfo, featureInfo }).Where(a => a.featureInfo.ViewModel.HasEnabled).Select(a => a.featureInfo))
                {
                    disabledFeaturesSummary.Add(featureInfo.ViewModel);
                }
            }
            catch(Exception)
            {
                disabledFeaturesSummary.Dispose();
                throw;
            }

            try
            {
                foreach (var f in features)
                {
                    if (f.FeaturePage.UniqueId == FeatureSet.FccRed.FeatureId)
                    {
                        var page = new FccRedSummary((FeatureFccRed.FccRedViewModel)f.MasterFeatureHandler.GetFeatureInfo(f.FeaturePage.UniqueId).ViewModel);
                        sp.AddSummaryItem(FeatureSet.FccRed.FeatureId, page);
                    }
                }

                if (sp.HasAnySummaries && disabledFeaturesSummary.HasEnabled)
                {
                    sp.AddSummaryItem("DisabledFeatures", disabledFeaturesSummary);
                }
                else
                {
                    disabledFeaturesSummary.Dispose();
                }

                sp.CreateLayout();
            }
            catch
            {
                disabledFeaturesSummary.Dispose();
                throw;
            }
        }

        private bool IsNotInitializingAndDeviceSelectedAndIdle()
        {
            return !this._isInitializing && FeatureViewModel.DeviceSelected && this.Status == ReadWriteStatus.Idle;
        }

        private void TestFeaturesFormOnActivePageChanged(object sender, EventArgs e)
        {
            var info = InfoPerDevice[_commManager.CurrentCommType][this._devLayer.SelectedDevice];
            if (info != null)
            {
                info.Features.First(x => x.FeaturePage.UniqueId == zentevikVerticalTabControl.ActivePage.UniqueId).CreateFeatureView(this._privilegesController.Privileges);

                Threading.ExecuteAction(() => this.ClearControl(info), this);
            }
        }

        #endregion

       
        #region -+-+- Windows Form Designer generated code -+-+-

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TestFeaturesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "TestFeaturesForm";
            this.Size = new System.Drawing.Size(734, 471);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
