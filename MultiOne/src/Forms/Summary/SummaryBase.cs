using System.Windows.Forms;
using FeatureGenerics.ViewModel;

namespace MultiOne.Forms.Summary
{
    /// <summary>
    /// Base of the read-only summary of one feature: fills its labels from the view model once,
    /// and tells the summary panel how it is laid out.
    /// </summary>
    public abstract class SummaryBase : UserControl
    {
        private readonly FeatureViewModel _viewModel;
        private bool _controlsDisposed;

        internal SummaryBase(FeatureViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        internal SummaryViewType ViewType { get; set; }

        /// <summary>
        /// Copies the view model's values into the summary's labels.
        /// </summary>
        protected abstract void InitValues();

        /// <summary>
        /// Refreshes the labels when the feature is switched on or off; a summary attaches it to
        /// its view model's FeatureEnabledChanged.
        /// </summary>
        protected void OnFeatureEnabledChanged(object sender, System.EventArgs e)
        {
            Utility.Threading.ExecuteAction(InitValues, this);
        }

        /// <summary>
        /// Detaches the summary's own handlers. Returns false when there was nothing left to
        /// detach, so a later dispose tries again.
        /// </summary>
        protected virtual bool DisposeControls()
        {
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !_controlsDisposed)
            {
                _controlsDisposed = DisposeControls();
            }
            base.Dispose(disposing);
        }
    }
}
