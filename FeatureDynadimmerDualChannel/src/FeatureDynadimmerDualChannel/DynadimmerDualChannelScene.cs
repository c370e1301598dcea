/*
 * Models one dual-channel dimming schedule entry as a composite parameter that holds a start time,
 * a dim level and a fade time. Each constructor builds or clones the three child parameters and
 * then registers them in a keyed dictionary. Validity, equality, clipping, validation and
 * serialization all iterate that dictionary. Scenes sort by their time value. Clip and Validate
 * fold the children's results into the scene's own status and message.
 */
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureDynadimmerDualChannel
{
    public class DynadimmerDualChannelScene : Parameter, IComparable
    {
        /// <summary>
        /// Keyed by the schedule parameter names. Equals uses these keys to pair children across
        /// two scenes, and only Initialize fills the dictionary.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        private readonly Parameter<DateTime> _time;
        private readonly Parameter<int> _dimLevel;
        private readonly Parameter<int> _fadeTime;

        /// <summary>
        /// The fade time upper bound depends on the extended fade time setting. Any value other
        /// than EXTENDED gets the standard maximum.
        /// </summary>
        public DynadimmerDualChannelScene(DeviceLayerInterface.DynadimExtendedFadeTime exFadeTime = DeviceLayerInterface.DynadimExtendedFadeTime.EXTENDED_FADE_TIME_NOT_AVAILABLE) :
            base(Strings.LocalizedText04, "")
        {
            _time = new Parameter<DateTime>(DynadimmerDualChannelParameters.ScheduleTime);
            _dimLevel = new Parameter<int>(DynadimmerDualChannelParameters.ScheduleLevel);
            _fadeTime = new Parameter<int>(DynadimmerDualChannelParameters.ScheduleFade);
            Initialize();

            _time.Min = new DateTime(2000, 1, 1, 00, 00, 00);
            // The time range starts at midnight on one day and ends at an hour on the following
            // day.
            _time.Max = new DateTime(2000, 1, 2, NumberSource.rn(14), 00, 00);
            _dimLevel.Min = 0;
            _dimLevel.Max = (int)DeviceLayerInterface.DynadimDimLevel.MAX_DIM_LEVEL_PERCENT_DUAL_CHANNEL;

            if (exFadeTime == DeviceLayerInterface.DynadimExtendedFadeTime.EXTENDED_FADE_TIME_EXTENDED)
            {
                _fadeTime.Min = 0;
                _fadeTime.Max = (int)DeviceLayerInterface.DynadimFadeTimeEx.MAX_FADE_TIME_EX;
            }
            else
            {
                _fadeTime.Min = 0;
                _fadeTime.Max = (int)DeviceLayerInterface.DynadimFadeTime.MAX_FADE_TIME;
            }
        }

        /// <summary>
        /// Clones each child instead of sharing it, so editing the copy leaves the source scene
        /// untouched. Status and message carry over. Initialize runs after the clones exist, so the
        /// dictionary holds the new objects.
        /// </summary>
        public DynadimmerDualChannelScene(DynadimmerDualChannelScene scene)
            : base(scene.Name, scene.ReadableName)
        {
            _time = (Parameter<DateTime>)scene.Time.Clone();
            _dimLevel = (Parameter<int>)scene.DimLevel.Clone();
            _fadeTime = (Parameter<int>)scene.FadeTime.Clone();

            _status = scene.Status;
            _message = scene.StatusMessage;
            Initialize();
        }

        public Parameter<DateTime> Time
        {
            get { return _time; }
        }

        public Parameter<int> DimLevel
        {
            get { return _dimLevel; }
        }

        public Parameter<int> FadeTime
        {
            get { return _fadeTime; }
        }

        public override bool IsValid
        {
            get
            {
                var isValid = true;

                // The non-short-circuit &= reads every child's IsValid. The result is true only if
                // all three children are valid.
                foreach (var item in _parameters.Values)
                    isValid &= item.IsValid;

                return isValid;
            }
        }

        internal Dictionary<string, Parameter> Parameters
        {
            get { return _parameters; }
        }

        public override string ToString()
        {
            string scene = string.Empty;

            scene += string.Format(Time.Name + ": " + Time.Value + Environment.NewLine);
            scene += string.Format(DimLevel.Name + ": " + DimLevel.Value + Environment.NewLine);
            scene += string.Format(FadeTime.Name + ": " + FadeTime.Value + Environment.NewLine);

            return scene;
        }

        public override void Copy(Parameter other)
        {
            // This is a direct cast, so any argument that is not a scene throws
            // InvalidCastException. Values are copied into the existing children, so the
            // dictionary entries stay the same objects.
            var scene = (DynadimmerDualChannelScene)other;

            _time.Copy(scene.Time);
            _dimLevel.Copy(scene.DimLevel);
            _fadeTime.Copy(scene.FadeTime);
        }

        public override object Clone()
        {
            return new DynadimmerDualChannelScene(this);
        }

        public override bool Equals(Parameter other)
        {
            var scene = other as DynadimmerDualChannelScene;
            if (scene == null)
                return false;

            bool isSame = true;
            // Both scenes register the same three keys in Initialize, so the indexer finds a
            // partner for each child.
            foreach (KeyValuePair<string, Parameter> entry in _parameters)
                isSame &= entry.Value.Equals(scene.Parameters[entry.Key]);

            return isSame;
        }

        public int CompareTo(object obj)
        {
            var scene = (DynadimmerDualChannelScene)obj;

            // Sorts ascending by time. For example, if this scene is at 01:00 and the other at
            // 02:00, the other's value is larger and -1 is returned. A non-scene argument fails
            // the cast above.
            return scene.Time.Value > this.Time.Value
                ? -1
                : (scene.Time.Value < this.Time.Value ? 1 : 0);
        }
       
        /// <summary>
        /// Clip the scene to the supported ranges.
        /// </summary>
        public override void Clip()
        {
            List<Parameter> status = new List<Parameter>();

            foreach (KeyValuePair<string, Parameter> param in _parameters)
            {
                // Level and fade are forced into range. The time is only validated, never clipped,
                // so an out-of-range time keeps its value and shows up in the combined status.
                if (param.Key != DynadimmerDualChannelParameters.ScheduleTime)
                {
                    param.Value.Clip();
                    status.Add(param.Value);
                    continue;
                }

                param.Value.Validate();
                status.Add(param.Value);
            }

            // The combined status and message replace the scene's previous ones.
            _status = ViewModelUtility.GetCombinedStatus(status, ref _message);
        }

        /// <summary>
        /// Validates if scene data is in range
        /// </summary>
        public override void Validate()
        {
            foreach (Parameter param in _parameters.Values)
                param.Validate();

            // Unlike Clip, this changes no values. It only reports each child's range check
            // through the scene's status.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Serialize scene data.
        /// </summary>
        /// <returns>serialized data of the scene.</returns>
        public override SerializedFeatureItemData Serialize()
        {
            // Each child's serialized form is appended to the scene's item values in dictionary
            // enumeration order.
            SerializedFeatureItemData serializedItemData = new SerializedFeatureItemData(ReadableName, "", "", null);

            foreach (var parameter in _parameters.Values)
                serializedItemData.ItemValues.Add(parameter.Serialize());

            return serializedItemData;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so this must run only once per instance. Each
        /// constructor calls it exactly once.
        /// </summary>
        private void Initialize()
        {
            _parameters.Add(DynadimmerDualChannelParameters.ScheduleTime, _time);
            _parameters.Add(DynadimmerDualChannelParameters.ScheduleLevel, _dimLevel);
            _parameters.Add(DynadimmerDualChannelParameters.ScheduleFade, _fadeTime);
        }
    }
}
