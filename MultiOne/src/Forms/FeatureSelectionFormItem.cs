/*
 * Decides, for one feature group and one action (write, read, save to workbench, reset), which
 * features appear as checkboxes in a selection form and whether the group shows a lock. A feature
 * counts only when its data handler facade allows the action. Under write protection, a group
 * where every feature is protectable lists all of them; otherwise Features lists the unprotectable
 * ones and IndentedFeatures returns the protectable ones. Read protection filters Features the
 * same way but has no indented list. Results are recomputed on each access from the constructor's
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeaturesHandler;
using FeaturesHandler.DataHandler;

namespace MultiOne.Forms
{
    internal class FeatureSelectionFormItem
    {
        private readonly ReadWriteStatus _action;
        private readonly bool _hasWriteProtection;
        private readonly bool _isReadProtected;
        private readonly List<IFeatureInfo> _allFeatures;

        internal FeatureSelectionFormItem(List<IFeatureInfo> allFeatures, bool hasWriteProtection, bool isReadProtected, ReadWriteStatus action, string displayName)
        {
            _allFeatures = allFeatures;
            _hasWriteProtection = hasWriteProtection;
            _isReadProtected = isReadProtected;
            _action = action;
            DisplayName = displayName;
        }

        internal bool HasLock
        {
            // && binds tighter than ||, so this is (write flag and every feature protectable) or
            // (read flag and every feature read-protected); All is true on an empty list, so an
            // empty group with either flag reports a lock.
            get { return _hasWriteProtection && _allFeatures.All(f => f.IsOemWriteProtectable) || (_isReadProtected && _allFeatures.All(f => f.IsOemReadProtected)); }
        }

        internal string DisplayName { get; }

        internal List<IFeatureInfo> Features
        {
            get
            {
                // This facade null check is used only when neither protection flag is set.
                var features = _allFeatures.Where(f => f.DataHandlerFacade != null && FeatureHasCheckbox(f.DataHandlerFacade, _action)).ToList();

                // The view model sets the write flag only for reset, save or write and the read
                // flag only for reading, so at most one branch runs.
                if (_hasWriteProtection)
                {
                    // always show all features if all are write-protectable, or write-unprotectable
                    features = _allFeatures.All(f => f.IsOemWriteProtectable) ? _allFeatures.Where(f => FeatureHasCheckbox(f.DataHandlerFacade, _action)).ToList() :
                                                                               _allFeatures.Where(f => !f.IsOemWriteProtectable && FeatureHasCheckbox(f.DataHandlerFacade, _action)).ToList();
                }
                else if (_isReadProtected)
                {
                    // always show all features if all are read-protectable, or read-unprotectable
                    features = _allFeatures.All(f => f.IsOemReadProtected) ? _allFeatures.Where(f => FeatureHasCheckbox(f.DataHandlerFacade, _action)).ToList() :
                                                                              _allFeatures.Where(f => !f.IsOemReadProtected && FeatureHasCheckbox(f.DataHandlerFacade, _action)).ToList();
                }

                return features;
            }
        }

        internal List<IFeatureInfo> IndentedFeatures
        {
            // All Protectable features must be on top
            get
            {
                // Example: A protectable and writable, B not protectable, action Writing: Features
                // gives [B], this gives [A]; every protectable feature is returned once any one of
                // them has a checkbox.
                if (_hasWriteProtection && 
                    _allFeatures.Any(f => f.IsOemWriteProtectable && FeatureHasCheckbox(f.DataHandlerFacade, _action)) && 
                    !_allFeatures.All(f => f.IsOemWriteProtectable))
                {
                    return _allFeatures.Where(f => f.IsOemWriteProtectable).ToList();
                }

                return new List<IFeatureInfo>();
            }
        }

        private static bool FeatureHasCheckbox(IFeatureDataHandlerFacade facade, ReadWriteStatus action)
        {
            // Any other action yields false, so no feature gets a checkbox.
            switch (action)
            {
                case ReadWriteStatus.Writing:
                    return facade.CanWrite;
                case ReadWriteStatus.Reading:
                    return facade.CanRead;
                case ReadWriteStatus.SavingToWorkbench:
                    return facade.CanSave;
                case ReadWriteStatus.Resetting:
                    return facade.CanReset;
                default:
                    return false;
            }
        }
    }
}
