using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using Utility;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Base of the feature views: listens to its view model and refreshes the controls when the
    /// model changes or is replaced, and lets the view unhook its controls when it is disposed.
    /// </summary>
    internal abstract class ViewBase : UserControl
    {
        private readonly FeatureViewModel _viewModel;
        private bool _controlsDisposed;

        protected ViewBase(FeatureViewModel viewModel)
        {
            _viewModel = viewModel;
            _viewModel.PropertyChanged += OnPropertyChanged;
            _viewModel.ViewModelReplaced += OnViewModelReplaced;
        }

        /// <summary>
        /// Copies the view model's values into the controls.
        /// </summary>
        protected abstract void PutValuesInView();

        /// <summary>
        /// Detaches the view's own control handlers. Returns false when there was nothing left to
        /// detach, so a later dispose tries again.
        /// </summary>
        protected abstract bool DisposeControls();

        /// <summary>
        /// Changes that arrive before the handle exists are dropped; the constructor has filled
        /// the controls already.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Created)
            {
                Threading.ExecuteAction(PutValuesInView, this);
            }
        }

        /// <summary>
        /// Raised when the view has copied the view model's values into its controls.
        /// </summary>
        public event EventHandler ViewUpdateCompleted;

        /// <summary>
        /// True while the view is copying values into its controls.
        /// </summary>
        protected bool ViewIsUpdating { get; private set; }

        protected void SetUpdateState(bool updating)
        {
            lock (this)
            {
                ViewIsUpdating = updating;
            }
        }

        protected void InvokeViewUpdateCompleted()
        {
            ViewUpdateCompleted?.Invoke(this, new EventArgs());
        }

        protected virtual void OnViewModelReplaced(object sender, EventArgs e)
        {
            if (Created)
            {
                Threading.ExecuteAction(PutValuesInView, this);
            }
        }

        /// <summary>
        /// The position of a key in its table, as its combo box lists it; -1 when it is not there.
        /// </summary>
        protected static int IndexOf(Dictionary<int, string> names, int key)
        {
            return names.Keys.ToList().IndexOf(key);
        }

        /// <summary>
        /// The key at a combo box position; the current value when nothing is selected.
        /// </summary>
        protected static int KeyAt(Dictionary<int, string> names, int index, int current)
        {
            return index >= 0 && index < names.Count ? names.Keys.ElementAt(index) : current;
        }

        /// <summary>
        /// The view model can outlive the view, so its handlers are detached here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _viewModel.PropertyChanged -= OnPropertyChanged;
                _viewModel.ViewModelReplaced -= OnViewModelReplaced;
                if (!_controlsDisposed)
                {
                    _controlsDisposed = DisposeControls();
                }
            }
            base.Dispose(disposing);
        }
    }
}
