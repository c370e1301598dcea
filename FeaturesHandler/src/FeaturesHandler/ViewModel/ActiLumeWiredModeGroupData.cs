/*
 * Groups six occupancy and daylight settings for one mode into a single composite parameter. Each
 * setting is a child parameter held in a field and also registered in a name-keyed dictionary.
 * Validity, equality, clipping, validation and serialization all loop over that dictionary, so a
 * new setting must be both a field and a dictionary entry. The group listens to every child's
 * change event and re-raises it as its own. Copy pauses that listening while it overwrites the
 * children, then raises a single change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using FeaturesHandler.ViewModelDefaults;

namespace FeaturesHandler.ViewModel {

    public class ActiLumeWiredModeGroupData : Parameter {
        /// <summary>
        /// Keys are the same strings passed as each child's first constructor argument. Equals uses
        /// these keys to find the matching child in another group.
        /// </summary>
        readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter> ();
        readonly Parameter<int> _occupancyMode = new Parameter<int> ( "Occupancy Mode", StringsViewModel.mode );
        readonly Parameter<bool> _daylightOverride = new Parameter<bool> ( "Daylight Override", StringsViewModel.daylightOverride );
        readonly Parameter<bool> _daylightSwitching = new Parameter<bool> ( "Daylight Switching", StringsViewModel.daylightSwitching );
        readonly Parameter<bool> _daylightRegulation = new Parameter<bool> ( "Daylight Regulation", StringsViewModel.daylightRegulation );
        readonly Parameter<int> _daylightOffset = new Parameter<int> ( "Daylight Regulation Offset", StringsViewModel.daylightOffset ) {
            Unit = StringsViewModel.LevelUnitPercent
        };

        readonly Parameter<int> _switchOnLevel = new Parameter<int> ( "Switch On Level", StringsViewModel.switchOnLevel ) {
            Unit = StringsViewModel.LevelUnitPercent
        };

        public ActiLumeWiredModeGroupData(string name, string readableName = "")
            : base(name, readableName) {
            // Children must be in the dictionary before SubscribeChildParameterChanged runs,
            // because subscription only walks the dictionary.
            AddParameters();

            // The allowed range is the smallest to largest key of the defaults table. For keys 0,
            // 1 and 2, Min becomes 0 and Max becomes 2. An empty table would make Keys.Max or
            // Keys.Min throw.
            Dictionary<int, string> modes = ActiLumeWiredModeViewModelDefaults.OccupancyModes;
            _occupancyMode.Max = modes.Keys.Max();
            _occupancyMode.Min = modes.Keys.Min();

            Dictionary<int, string> regulationOffsets = ActiLumeWiredModeViewModelDefaults.DaylightRegulationOffsets;
            _daylightOffset.Max = regulationOffsets.Keys.Max();
            _daylightOffset.Min = regulationOffsets.Keys.Min();

            // The switch-on level range comes from fixed bounds rather than from a table's keys.
            _switchOnLevel.Max = ActiLumeWiredModeViewModelDefaults.MaxSwitchOnLevel;
            _switchOnLevel.Min = ActiLumeWiredModeViewModelDefaults.MinSwitchOnLevel;

            SubscribeChildParameterChanged();
        }

        /// <summary>
        /// The field initializers still run first, but each field is then replaced by a clone of
        /// the source's child before the dictionary is filled, so the dictionary holds the clones.
        /// Min and Max are not set again here, so the copy keeps whatever range the clones carry.
        /// </summary>
        public ActiLumeWiredModeGroupData(ActiLumeWiredModeGroupData data)
            : base(data.Name, data.ReadableName) {
            _occupancyMode = (Parameter<int>) data.OccupancyMode.Clone();
            _daylightOverride = (Parameter<bool>) data.DaylightOverride.Clone();
            _daylightSwitching = (Parameter<bool>) data.DaylightSwitching.Clone();
            _daylightRegulation = (Parameter<bool>) data.DaylightRegulation.Clone();
            _daylightOffset = (Parameter<int>) data.DaylightOffset.Clone();
            _switchOnLevel = (Parameter<int>) data.SwitchOnLevel.Clone();

            AddParameters();
            SubscribeChildParameterChanged();
        }

        public Parameter<int> OccupancyMode {
            get { return _occupancyMode; }
        }

        public Parameter<bool> DaylightOverride {
            get { return _daylightOverride; }
        }

        public Parameter<bool> DaylightSwitching {
            get { return _daylightSwitching; }
        }

        public Parameter<bool> DaylightRegulation {
            get { return _daylightRegulation; }
        }

        public Parameter<int> DaylightOffset {
            get { return _daylightOffset; }
        }

        public Parameter<int> SwitchOnLevel {
            get { return _switchOnLevel; }
        }

        public override bool IsValid {
            get {
                // &= is used instead of an early return, so every child's IsValid is read. The
                // result is true only when all six children are valid.
                bool isValid = true;
                foreach (Parameter parameter in _parameters.Values)
                    isValid &= parameter.IsValid;
                return isValid;
            }
        }

        /// <summary>
        /// Internal access lets Equals look up another group's children by key.
        /// </summary>
        internal Dictionary<string, Parameter> Parameters {
            get { return _parameters; }
        }

        public override void Copy(Parameter other) {
            // The cast throws if other is not this type. Child events are unhooked while the six
            // child copies run, so their changes are not forwarded one at a time. One group-level
            // change is raised afterwards.
            var data = (ActiLumeWiredModeGroupData) other;
            UnSubscribeChildParameterChanged();
            _occupancyMode.Copy(data.OccupancyMode);
            _daylightOverride.Copy(data.DaylightOverride);
            _daylightSwitching.Copy(data.DaylightSwitching);
            _daylightRegulation.Copy(data.DaylightRegulation);
            _daylightOffset.Copy(data.DaylightOffset);
            _switchOnLevel.Copy(data.SwitchOnLevel);
            SubscribeChildParameterChanged();
            InvokeParameterChanged();
        }

        public override bool Equals(Parameter other) {
            // Input that is not a group returns false.
            var data = other as ActiLumeWiredModeGroupData;

            if (data == null)
                return false;

            // Both groups fill their keys through AddParameters, so the key lookup finds the
            // matching child. All six children are compared with no early exit.
            bool equals = true;
            foreach (KeyValuePair<string, Parameter> parameter in _parameters)
                equals &= parameter.Value.Equals(data.Parameters[parameter.Key]);

            return equals;
        }

        public override string ToString() {
            // Lines come in a fixed order that lists switching before override. Each line is the
            // child's Name, a tab, ": ", its Value and a newline.
            string text = string.Empty;
            text += String.Format("{0}" + "\t" + ": " + "{1}" + Environment.NewLine, OccupancyMode.Name, OccupancyMode.Value);
            text += String.Format("{0}" + "\t" + ": " + "{1}" + Environment.NewLine, DaylightSwitching.Name, DaylightSwitching.Value);
            text += String.Format("{0}" + "\t" + ": " + "{1}" + Environment.NewLine, DaylightOverride.Name, DaylightOverride.Value);
            text += String.Format("{0}" + "\t" + ": " + "{1}" + Environment.NewLine, DaylightRegulation.Name, DaylightRegulation.Value);
            text += String.Format("{0}" + "\t" + ": " + "{1}" + Environment.NewLine, DaylightOffset.Name, DaylightOffset.Value);
            text += String.Format("{0}" + "\t" + ": " + "{1}" + Environment.NewLine, SwitchOnLevel.Name, SwitchOnLevel.Value);
            return text;
        }

        public override object Clone() {
            return new ActiLumeWiredModeGroupData(this);
        }

        public override void Clip() {
            // Each child clips first, then the children's statuses are merged into this group's
            // status and message, so the group status reflects the clipped values.
            foreach (Parameter parameter in _parameters.Values)
                parameter.Clip();
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override void Validate() {
            // Works like Clip: every child validates before the statuses are combined.
            foreach (Parameter parameter in _parameters.Values)
                parameter.Validate();
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize() {
            // The group entry carries its readable name plus one serialized item per child, in
            // dictionary enumeration order.
            var serializedData = new SerializedFeatureItemData(ReadableName, "", "", null);
            foreach (Parameter parameter in _parameters.Values)
                serializedData.ItemValues.Add(parameter.Serialize());
            return serializedData;
        }

        void AddParameters() {
            // Dictionary.Add throws on a repeated key, so this must run exactly once per instance;
            // each constructor calls it once.
            _parameters.Add("Occupancy Mode", _occupancyMode);
            _parameters.Add("Daylight Override", _daylightOverride);
            _parameters.Add("Daylight Switching", _daylightSwitching);
            _parameters.Add("Daylight Regulation", _daylightRegulation);
            _parameters.Add("Daylight Regulation Offset", _daylightOffset);
            _parameters.Add("Switch On Level", _switchOnLevel);
        }

        void Parameter_ParameterChanged(object sender, ParameterChangedEventArgs eventArgs) {
            // Re-raises a child's change on the group and passes on the child's
            // PropertyThatChanged value.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }


        void SubscribeChildParameterChanged() {
            // Only children already in the dictionary get the handler, so this must follow
            // AddParameters.
            foreach (Parameter parameter in _parameters.Values)
                parameter.ParameterChanged += Parameter_ParameterChanged;
        }

        void UnSubscribeChildParameterChanged() {
            // Removes the same handler that the subscribe method adds. Copy uses this to silence
            // children during its bulk update.
            foreach (Parameter parameter in _parameters.Values)
                parameter.ParameterChanged -= Parameter_ParameterChanged;
        }
    }
}
