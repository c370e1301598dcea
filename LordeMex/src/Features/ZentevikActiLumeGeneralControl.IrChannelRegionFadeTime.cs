/*
 * Exposes the IR channel, deployment region and fade time selectors as numeric properties. Each
 * selector is paired with a border status, and the IR channel and deployment region also have a
 * status message held by a decorator. Every accessor first checks for disposal, then reads or
 * writes the widget inside Threading.ExecuteAction with this control; the status and message
 * getters are the exception and read directly. IR channel and fade time are one-based values
 * mapped onto zero-based selection indices, while the region value is the index itself.
 */
using System.Windows.Forms;


using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeGeneralControl : ZentevikActiLumeParentControl
    {
        #region Child Controls

        #region IR Channel

        public int IrChannel
        {
            get
            {
                ThrowIfDisposed();

                var result = 0;
                // The captured local result is filled in by the action, so a SelectedIndex of 2
                // returns channel 3, and an index of -1 would give 0.
                Threading.ExecuteAction(() => result = cboIrChannel.SelectedIndex + 1, this);

                return result;
            }

            set
            {
                ThrowIfDisposed();

                // This is the inverse of the getter: channel 1 selects index 0, so callers pass
                // one-based values.
                Threading.ExecuteAction(() => cboIrChannel.SelectedIndex = value - 1, this);
            }
        }

        public BorderStatus IrChannelStatus
        {
            get { ThrowIfDisposed(); return cboIrChannel.WidgetStatus; }
            set
            {
                ThrowIfDisposed();

                Threading.ExecuteAction(() => cboIrChannel.WidgetStatus = value, this);
            }
        }

        public string IrChannelStatusMessage
        {
            // The status message text lives on the decorator rather than on cboIrChannel itself.
            get { ThrowIfDisposed(); return _irChannelDecorator.StatusMessage; }
            set
            {
                ThrowIfDisposed();

                Threading.ExecuteAction(() => _irChannelDecorator.StatusMessage = value, this);
            }
        }

        #endregion

        #region Deployment Region

        /// <summary>
        /// Gets or sets the deployment region
        /// </summary>
        public int DeploymentRegion
        {
            get
            {
                ThrowIfDisposed();

                var result = 0;
                // Unlike IR channel and fade time, there is no offset here, so the region value
                // equals the selection index.
                Threading.ExecuteAction(() => result = cboRegion.SelectedIndex, this);

                return result;
            }

            set
            {
                ThrowIfDisposed();

                Threading.ExecuteAction(() => cboRegion.SelectedIndex = value, this);
            }
        }

        public BorderStatus DeploymentRegionStatus
        {
            get { ThrowIfDisposed(); return cboRegion.WidgetStatus; }
            set
            {
                ThrowIfDisposed();

                Threading.ExecuteAction(() => cboRegion.WidgetStatus = value, this);
            }
        }

        public string DeploymentRegionStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _deploymentRegionDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();

                Threading.ExecuteAction(() => _deploymentRegionDecorator.StatusMessage = value, this);
            }
        }

        #endregion

        #region Fade time

        public int FadeTime
        {
            get
            {
                ThrowIfDisposed();

                var result = 0;
                // This uses the same one-based mapping as IrChannel, so index 0 reads as fade time
                // 1.
                Threading.ExecuteAction(() => result = cboFadeTime.SelectedIndex + 1, this);

                return result;
            }

            set
            {
                ThrowIfDisposed();

                Threading.ExecuteAction(() => cboFadeTime.SelectedIndex = value - 1, this);
            }
        }

        public BorderStatus FadeTimeStatus
        {
            get { ThrowIfDisposed(); return cboFadeTime.WidgetStatus; }
            set
            {
                ThrowIfDisposed();

                Threading.ExecuteAction(() => cboFadeTime.WidgetStatus = value, this);
            }
        }

        #endregion
        #endregion
    }
}
