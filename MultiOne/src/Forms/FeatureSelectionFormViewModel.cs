/*
 * Builds the per-group items for the feature selection form from a linked list of feature groups
 * and one action. Each access to FormFeatures creates new items from each group's master handler
 * feature infos and long name, passing protection flags computed across all groups. Write
 * protection applies for reset, save to workbench or write when any feature is OEM
 * write-protectable; read protection applies only when reading and any is read-protected.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeaturesHandler;

namespace MultiOne.Forms
{
    internal class FeatureSelectionFormViewModel
    {
        private readonly ReadWriteStatus _action;
        private readonly LinkedList<MultiOneFeatureInfo> _features;

        internal FeatureSelectionFormViewModel(LinkedList<MultiOneFeatureInfo> features, ReadWriteStatus action)
        {
            _action = action;
            _features = features;
        }

        internal List<FeatureSelectionFormItem> FormFeatures
        {
            get { return _features.Select(feature => new FeatureSelectionFormItem(feature.MasterFeatureHandler.FeatureInfos, HasWriteProtection, IsReadProtected, _action, feature.LongName)).ToList(); }
        }

        internal bool HasWriteProtection
        {
            get
            {
                return _features.Any(f => f.MasterFeatureHandler.FeatureInfos.Any(x => x.IsOemWriteProtectable)) &&
                        (_action == ReadWriteStatus.Resetting || _action == ReadWriteStatus.SavingToWorkbench || _action == ReadWriteStatus.Writing);
            }
        }

        internal bool IsReadProtected
        {
            get { return _features.Any(f => f.MasterFeatureHandler.FeatureInfos.Any(x => x.IsOemReadProtected)) && _action == ReadWriteStatus.Reading; }
        }
    }
}
