using FeatureGenerics.ViewModel;
using System.Windows;
using Utility;

namespace FeatureDali102
{
    /// <summary>
    /// This class is used to read and write DALI parameters from the display view.
    /// </summary>
    public sealed class Dali102ViewModel : Dali102ViewModelData
    {
        public bool IsPartialWrite { get; set; }

        public bool IsReadingDuringPartialWrite { get; set; }

        public Dali102ViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
			SubscribeEvents();
		}

        public override void Copy(FeatureViewModel model)
        {
            // Events are detached while base.Copy replaces the data, so handlers do not fire
            // during the copy.
            UnsubscribeEvents();
            base.Copy(model);
			// They are reattached before InvokeViewModelChanged, so listeners see a single change
			// after the copy.
			SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
