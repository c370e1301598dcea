/*
 * Holds one configurable byte value, the relay behavior, in a named parameter dictionary of a
 * feature view model. The public constructor builds the dictionary, then turns on the enabled flag
 * and takes the value's range from the keys of the defaults table. The private constructor builds
 * the dictionary, then copies the source model into it, and Clone uses it. Building the dictionary
 * must come first in both constructors, because the RelayBehavior property looks its entry up by
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureSrBridgeRelaySwitchedOutput
{
    public class SrBridgeRelaySwitchedOutputViewModelData : FeatureGenerics.ViewModel.FeatureViewModel
    {
        public SrBridgeRelaySwitchedOutputViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();

            StaticConstructor();
        }

        private SrBridgeRelaySwitchedOutputViewModelData(SrBridgeRelaySwitchedOutputViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();

            // This calls the base Copy rather than the override, so cloning raises no change
            // notification.
            base.Copy(model);
        }

        public FeatureGenerics.ViewModel.Parameter<byte> RelayBehavior
        {
            get
            {
                // The cast holds because InitializeParameterDictionary registers this key with a
                // Parameter<byte>.
                return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Utility.FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior];
            }
        }

        public override object Clone()
        {
            return new SrBridgeRelaySwitchedOutputViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureGenerics.ViewModel.FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var model = other as SrBridgeRelaySwitchedOutputViewModelData;
            // A null argument or another view model type is rejected, so the comparison only runs
            // between two relay models.
            if (model == null)
            {
                throw new ArgumentException(Strings.LocalizedMessage);
            }

            // The checked model is not used past this point; the base compares parameters by the
            // same flags.
            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            base.Copy(model);

            // Listeners are only told about the change after every copied value is in place.
            base.InvokeViewModelChanged(true);
        }

        private void StaticConstructor()
        {
            this.HasEnabled = true;

            // The range spans the smallest to largest key in the defaults table. For example, keys
            // 0, 1 and 3 give Min 0 and Max 3, and gaps are not excluded. The table needs at least
            // one key for Min and Max to succeed.
            this.RelayBehavior.Min = SrBridgeRelaySwitchedOutputViewModelDefaults.RelayBehavior.Keys.Min();
            this.RelayBehavior.Max = SrBridgeRelaySwitchedOutputViewModelDefaults.RelayBehavior.Keys.Max();
            this.RelayBehavior.Value = 0;
        }

        public override sealed void InitializeParameterDictionary()
        {
            // Replacing the whole dictionary drops any earlier entries, so only this one parameter
            // exists afterwards.
            base.Parameters = new Dictionary<string, FeatureGenerics.ViewModel.Parameter>
            {
                {Utility.FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, new FeatureGenerics.ViewModel.Parameter<byte>(Utility.FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, Strings.LocalizedLabel, false, 5, true)}
            };
        }
    }
}
