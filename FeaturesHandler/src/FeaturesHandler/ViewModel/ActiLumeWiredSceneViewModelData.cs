/*
 * Holds one lighting scene's settings as five group entries, each with a dim behavior and a dim
 * level. The view model keeps a single container of these groups in its parameter dictionary.
 * Device-specific defaults fill each group from the scene number and the group index. Copy and
 * Clone both go through base.Copy. A comparison against a device reads only the first group unless
 * full functionality is on. Each group forwards change events from its two inner parameters, and a
 * group copy stops that forwarding while it runs so that it raises one combined notification
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using FeatureGenerics.ViewModel;
using FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults;
using ValuesViewModel = FeaturesHandler.ViewModelDefaults.ActiLumeWiredSceneViewModelDefaults;

namespace FeaturesHandler.ViewModel
{
    public class ActiLumeWiredSceneViewModelData : FeatureViewModelWithFullFunctionality
    {
        /// <summary>
        /// Sets the number of groups built in InitializeParameterDictionary, filled by
        /// DeviceSpecificDefaults and compared when full functionality is on.
        /// </summary>
        protected const int NUMBER_OF_GROUPS = 5;

        /// <summary>
        /// Scene index passed to the defaults provider and compared in both equality methods; only
        /// the constructors and Copy assign it.
        /// </summary>
        private int _Scene;
        public int Scene
        {
            get { return _Scene; }
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public ContainerParameter<ActiLumeWiredSceneGroupData> GroupData
        {
            // The cast relies on InitializeParameterDictionary having stored the container under
            // this key.
            get { return (ContainerParameter<ActiLumeWiredSceneGroupData>) Parameters[Strings.GroupParameter]; }
        }

        public ActiLumeWiredSceneViewModelData(String featureId, String readableName, int scene,
                                               bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            _Scene = scene;

            InitializeParameterDictionary();
            // FullFunctionality is set only after the parameter dictionary exists.
            FullFunctionality = fullFunctionality;
        }

        private ActiLumeWiredSceneViewModelData(ActiLumeWiredSceneViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            _Scene = model.Scene;

            // The dictionary must exist before base.Copy, so the source's group values land in the
            // clone's own fresh groups.
            InitializeParameterDictionary();
            base.Copy(model);
            FullFunctionality = model.FullFunctionality;
        }
        /// <summary>
        /// Write-only: for each of the five groups, asks the provider for level and behavior by
        /// scene and group index, so scene 2 and group 3 call GetDimLevel(2, 3). It overwrites any
        /// current group values.
        /// </summary>
        public IActiLumeWiredSceneDeviceSpecificDefaults DeviceSpecificDefaults
        {
            set
            {
                for (var i = 0; i < NUMBER_OF_GROUPS; i++)
                {
                    GroupData.Parameters[i].DimLevel.Value = value.GetDimLevel(_Scene, i);
                    GroupData.Parameters[i].DimBehavior.Value = value.GetDimBehavior(_Scene, i);
                }
            }
        }

        public override object Clone()
        {
            return new ActiLumeWiredSceneViewModelData(this);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var viewModel = other as ActiLumeWiredSceneViewModelData;
            if (viewModel == null) return false;

            // Begins from version and extension equality; later checks are AND-ed in, so any
            // single mismatch leaves the result false.
            var equals = FeatureVersion == viewModel.FeatureVersion &&
                FeatureIdExtension == viewModel.FeatureIdExtension;

            if (compareEnable)
            {
                equals &= HasEnabled == viewModel.HasEnabled;
                equals &= Scene == viewModel.Scene;
                equals &= FullFunctionality == viewModel.FullFunctionality;
            }

            // Without configuration comparison the result covers only the header fields and, if
            // requested, the enable-related fields.
            if (!compareConfiguration) return equals;

            if (GroupData.Parameters.Count != viewModel.GroupData.Parameters.Count) return false;

            // With FullFunctionality false, groupDataCount is 1, so groups 1 to 4 are ignored; the
            // next guard returns false if fewer groups exist than will be read.
            var groupDataCount = FullFunctionality ? NUMBER_OF_GROUPS : 1;
            if (GroupData.Parameters.Count < groupDataCount) return false;

            for (var i = 0; i < groupDataCount; i++)
            {
                var compareData = GroupData.Parameters[i];
                var deviceData = viewModel.GroupData.Parameters[i];

                equals &= compareData.DimBehavior.Equals(deviceData.DimBehavior);
                // The level is compared only when this instance's behavior is the manual value;
                // under any other behavior, level differences do not affect the result.
                if (compareData.DimBehavior.Value == ValuesViewModel.ManualDimLevelValue)
                {
                    equals &= compareData.DimLevel.Equals(deviceData.DimLevel);
                }
            }
            return equals;
        }

        public override void Copy(FeatureViewModel model)
        {
            // Throws ArgumentException for any other view model type; the scene is taken before
            // base.Copy, and FullFunctionality after it.
            var m = model as ActiLumeWiredSceneViewModelData;
            if (m == null) throw new ArgumentException(Strings.TypeDoesNotMatchMessage);
            _Scene = m.Scene;
            base.Copy(m);
            FullFunctionality = m.FullFunctionality;
            InvokeViewModelChanged(false);
        }

        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var other1 = other as ActiLumeWiredSceneViewModelData;
            if (other1 == null) return false;
            // Looks only at FullFunctionality and Scene; group values are not compared here.
            return FullFunctionality == other1.FullFunctionality && Scene == other1.Scene;
        }

        /// <summary>
        /// Sealed, so the constructors that call it always run this version. It replaces the whole
        /// Parameters dictionary with one holding a container of five new default groups, dropping
        /// any earlier group objects.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Initialize Container
            var groupData = new ContainerParameter<ActiLumeWiredSceneGroupData>(Strings.GroupParameter, "");
            for (var i = 0; i < NUMBER_OF_GROUPS; i++)
            {
                groupData.Parameters.Add(new ActiLumeWiredSceneGroupData());
            }

            // Add Parameters to list

            Parameters = new Dictionary<string, Parameter> { { Strings.GroupParameter, groupData } };
        }
    }

    /// <summary>
    /// One group's settings: two int parameters registered in _parameters, which IsValid, Clip,
    /// Validate, Serialize and Equals all iterate.
    /// </summary>
    public class ActiLumeWiredSceneGroupData : Parameter
    {
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
       
        /// <summary>
        /// Every instance gets the same name, the tab label followed by 0.
        /// </summary>
        public ActiLumeWiredSceneGroupData() : base(Strings.GroupsTabLabel + 0, "")
        {

            _dimBehavior = new Parameter<int>(Strings.DimBehaviorParameter, ViewModelCaptions.DimMode);
            _dimLevel = new Parameter<int>(Strings.DimLevelParameter, ViewModelCaptions.Level) {Unit = ViewModelCaptions.PercentUnit};

            var dimBehaviorValues = ValuesViewModel.DimBehaviors;
            // The behavior range spans the smallest to the largest key of the DimBehaviors map.
            _dimBehavior.Min = dimBehaviorValues.Keys.Min();
            _dimBehavior.Max = dimBehaviorValues.Keys.Max();

            _dimLevel.Min = ValuesViewModel.MinDimLevel;
            _dimLevel.Max = ValuesViewModel.MaxDimLevel;

            InitializeParameterDictionary();
        }

        /// <summary>
        /// Clones both inner parameters so the copy shares no objects with the source, then
        /// registers the clones and subscribes to their events.
        /// </summary>
        private ActiLumeWiredSceneGroupData(ActiLumeWiredSceneGroupData data) : base(data.Name, "")
        {
            _dimBehavior = (Parameter<int>) data.DimBehavior.Clone();
            _dimLevel = (Parameter<int>)data.DimLevel.Clone();
            InitializeParameterDictionary();
        }

        public Parameter<int> DimBehavior
        {
            get
            {
                return _dimBehavior;
            }
        }

        public Parameter<int> DimLevel
        {
            get
            {
                return _dimLevel;
            }
        }

        public override bool IsValid
        {
            get
            {
                // True only when every inner parameter is valid.
                var isValid = true;
                foreach (var v in _parameters.Values)
                {
                    isValid &= v.IsValid;
                }
                return isValid;
            }
        }

        public override void Copy(Parameter other)
        {
            // A direct cast, so a parameter of another type throws InvalidCastException.
            var o = (ActiLumeWiredSceneGroupData) other;
            // Detaching first stops each inner Copy from being forwarded as its own change; one
            // event is raised afterwards instead.
            UnsubscribeEvents();
            _dimBehavior.Copy(o.DimBehavior);
            _dimLevel.Copy(o.DimLevel);
            SubscribeEvents();
            // Invoke ParameterChanged since there are cases where the Copy method is used as a substitute for Clone
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.ParameterValue);
        }

        public override bool Equals(Parameter other)
        {
            var o = other as ActiLumeWiredSceneGroupData;
            if (o == null) return false;
            var equals = true;
            foreach (var p in _parameters)
            {
                // Looks up the other group's parameter under the same key; both dictionaries are
                // built by InitializeParameterDictionary with the same two keys.
                equals &= p.Value.Equals(o.InnerParameters[p.Key]);
            }
            return equals;
        }

        public override string ToString()
        {
            var ret = string.Empty;
            ret += string.Format("{0}: {1}", _dimBehavior.Name, _dimBehavior.Value) + Environment.NewLine;
            ret += string.Format("{0}: {1}", _dimLevel.Name, _dimLevel.Value) + Environment.NewLine;
            return ret;
        }

        public override object Clone()
        {
            return new ActiLumeWiredSceneGroupData(this);
        }

        public override void Clip()
        {
            foreach (var v in _parameters.Values)
            {
                v.Clip();
            }
            // After clipping, the group's status and message are rebuilt from both inner
            // parameters.
            _status = _parameters.Values.ToList().GetCombinedStatus(ref _message);
        }

        public override void Validate()
        {
            foreach (var v in _parameters.Values)
            {
                v.Validate();
            }
            _status = _parameters.Values.ToList().GetCombinedStatus(ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            // The serialized item carries ReadableName and one entry per inner parameter.
            var data = new SerializedFeatureItemData(ReadableName, "", "");

            foreach (var p in _parameters.Values)
            {
                data.ItemValues.Add(p.Serialize());
            }
            return data;
        }

        internal Dictionary<string, Parameter> InnerParameters
        {
            get
            {
                return _parameters;
            }
        }

        /// <summary>
        /// Must run after both fields are assigned and only once per instance, since Dictionary.Add
        /// throws on a duplicate key.
        /// </summary>
        private void InitializeParameterDictionary()
        {
            _parameters.Add(Strings.DimBehaviorParameter, _dimBehavior);
            _parameters.Add(Strings.DimLevelParameter, _dimLevel);
            SubscribeEvents();
        }

        /// <summary>
        /// Readonly and set only in the constructors; Copy changes their values in place, so the
        /// dictionary entries and event subscriptions stay valid.
        /// </summary>
        private readonly Parameter<int> _dimBehavior;
        private readonly Parameter<int> _dimLevel;

        private void SubscribeEvents()
        {
            foreach (var v in _parameters.Values)
            {
                v.ParameterChanged += OnParameterChanged;
            }
        }

        private void UnsubscribeEvents()
        {
            foreach (var v in _parameters.Values)
            {
                v.ParameterChanged -= OnParameterChanged;
            }
        }

        private void OnParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Re-raises a child's change as this group's change, keeping the name of the property
            // that changed.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }
    }
}
