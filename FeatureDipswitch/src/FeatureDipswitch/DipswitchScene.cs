/*
 * Bundles sixteen integer settings into one composite Parameter, so they can be validated,
 * clipped, compared, copied and serialized as a unit. Each setting is a Parameter<int> held in its
 * own readonly field and also registered in a dictionary keyed by name. The aggregate operations
 * walk the dictionary, while the typed properties and Copy go through the fields. Every
 * constructor creates or clones all sixteen settings before calling RegisterParameters, because
 * the dictionary stores the field references themselves. Validate and Clip pass the work down to
 * each setting, then fold the results into this object's own status and message.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureDipswitch
{
    /// <summary>
    /// Acts as a single Parameter whose readable name comes from Strings.ResourceText01, with an
    /// empty second base argument; its validity, status and serialized form are derived from the
    /// sixteen child settings.
    /// </summary>
    public class DipswitchScene : Parameter
    {
        /// <summary>
        /// Maps each DipswitchParameters key to the same object held in the matching field.
        /// IsValid, Equals, Clip, Validate and Serialize iterate only this map, so a setting left
        /// out of RegisterParameters would be silently ignored by all of them.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        private readonly Parameter<int> _current_Dipswitch_Setting_0;
        private readonly Parameter<int> _current_Dipswitch_Setting_1;
        private readonly Parameter<int> _current_Dipswitch_Setting_2;
        private readonly Parameter<int> _current_Dipswitch_Setting_3;
        private readonly Parameter<int> _current_Dipswitch_Setting_4;
        private readonly Parameter<int> _current_Dipswitch_Setting_5;
        private readonly Parameter<int> _current_Dipswitch_Setting_6;
        private readonly Parameter<int> _current_Dipswitch_Setting_7;
        private readonly Parameter<int> _current_Dipswitch_Setting_8;
        private readonly Parameter<int> _current_Dipswitch_Setting_9;
        private readonly Parameter<int> _current_Dipswitch_Setting_10;
        private readonly Parameter<int> _current_Dipswitch_Setting_11;
        private readonly Parameter<int> _current_Dipswitch_Setting_12;
        private readonly Parameter<int> _current_Dipswitch_Setting_13;
        private readonly Parameter<int> _current_Dipswitch_Setting_14;
        private readonly Parameter<int> _current_Dipswitch_Setting_15;

        /// <summary>
        /// Builds all sixteen settings with a shared range and an individual starting value. For
        /// example, MinValue 0, MaxValue 3 and defCurSet5 2 give setting 5 the range 0 to 3 and the
        /// value 2.
        /// </summary>
        public DipswitchScene(int MinValue, int MaxValue, int defCurSet0, int defCurSet1, int defCurSet2, int defCurSet3, int defCurSet4, int defCurSet5, int defCurSet6, int defCurSet7, int defCurSet8, int defCurSet9, int defCurSet10, int defCurSet11, int defCurSet12, int defCurSet13, int defCurSet14, int defCurSet15) : base(Strings.ResourceText01, "")
        {
            _current_Dipswitch_Setting_0 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_0);
            _current_Dipswitch_Setting_1 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_1);
            _current_Dipswitch_Setting_2 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_2);
            _current_Dipswitch_Setting_3 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_3);
            _current_Dipswitch_Setting_4 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_4);
            _current_Dipswitch_Setting_5 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_5);
            _current_Dipswitch_Setting_6 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_6);
            _current_Dipswitch_Setting_7 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_7);
            _current_Dipswitch_Setting_8 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_8);
            _current_Dipswitch_Setting_9 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_9);
            _current_Dipswitch_Setting_10 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_10);
            _current_Dipswitch_Setting_11 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_11);
            _current_Dipswitch_Setting_12 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_12);
            _current_Dipswitch_Setting_13 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_13);
            _current_Dipswitch_Setting_14 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_14);
            _current_Dipswitch_Setting_15 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_15);
            // Registration happens right after the objects exist and before any value is set. The
            // map holds references, so the Min, Max and Value assignments below are seen through
            // it as well.
            RegisterParameters();

            // On every setting the bounds are assigned before the value, so the range is already
            // in place by the time Value is written.
            _current_Dipswitch_Setting_0.Min = MinValue;
            _current_Dipswitch_Setting_0.Max = MaxValue;
            _current_Dipswitch_Setting_0.Value = defCurSet0;

            _current_Dipswitch_Setting_1.Min = MinValue;
            _current_Dipswitch_Setting_1.Max = MaxValue;
            _current_Dipswitch_Setting_1.Value = defCurSet1;

            _current_Dipswitch_Setting_2.Min = MinValue;
            _current_Dipswitch_Setting_2.Max = MaxValue;
            _current_Dipswitch_Setting_2.Value = defCurSet2;

            _current_Dipswitch_Setting_3.Min = MinValue;
            _current_Dipswitch_Setting_3.Max = MaxValue;
            _current_Dipswitch_Setting_3.Value = defCurSet3;

            _current_Dipswitch_Setting_4.Min = MinValue;
            _current_Dipswitch_Setting_4.Max = MaxValue;
            _current_Dipswitch_Setting_4.Value = defCurSet4;

            _current_Dipswitch_Setting_5.Min = MinValue;
            _current_Dipswitch_Setting_5.Max = MaxValue;
            _current_Dipswitch_Setting_5.Value = defCurSet5;

            _current_Dipswitch_Setting_6.Min = MinValue;
            _current_Dipswitch_Setting_6.Max = MaxValue;
            _current_Dipswitch_Setting_6.Value = defCurSet6;

            _current_Dipswitch_Setting_7.Min = MinValue;
            _current_Dipswitch_Setting_7.Max = MaxValue;
            _current_Dipswitch_Setting_7.Value = defCurSet7;

            _current_Dipswitch_Setting_8.Min = MinValue;
            _current_Dipswitch_Setting_8.Max = MaxValue;
            _current_Dipswitch_Setting_8.Value = defCurSet8;

            _current_Dipswitch_Setting_9.Min = MinValue;
            _current_Dipswitch_Setting_9.Max = MaxValue;
            _current_Dipswitch_Setting_9.Value = defCurSet9;

            _current_Dipswitch_Setting_10.Min = MinValue;
            _current_Dipswitch_Setting_10.Max = MaxValue;
            _current_Dipswitch_Setting_10.Value = defCurSet10;

            _current_Dipswitch_Setting_11.Min = MinValue;
            _current_Dipswitch_Setting_11.Max = MaxValue;
            _current_Dipswitch_Setting_11.Value = defCurSet11;

            _current_Dipswitch_Setting_12.Min = MinValue;
            _current_Dipswitch_Setting_12.Max = MaxValue;
            _current_Dipswitch_Setting_12.Value = defCurSet12;

            _current_Dipswitch_Setting_13.Min = MinValue;
            _current_Dipswitch_Setting_13.Max = MaxValue;
            _current_Dipswitch_Setting_13.Value = defCurSet13;

            _current_Dipswitch_Setting_14.Min = MinValue;
            _current_Dipswitch_Setting_14.Max = MaxValue;
            _current_Dipswitch_Setting_14.Value = defCurSet14;

            _current_Dipswitch_Setting_15.Min = MinValue;
            _current_Dipswitch_Setting_15.Max = MaxValue;
            _current_Dipswitch_Setting_15.Value = defCurSet15;
        }

        /// <summary>
        /// Takes starting values only for settings 0 to 7. Settings 8 to 15 are still created and
        /// registered, so IsValid, Equals, Validate, Clip and Serialize cover all sixteen. Their
        /// Min, Max and Value are left exactly as the Parameter&lt;int&gt; constructor sets them.
        /// </summary>
        public DipswitchScene(int MinValue, int MaxValue, int defCurSet0, int defCurSet1, int defCurSet2, int defCurSet3, int defCurSet4, int defCurSet5, int defCurSet6, int defCurSet7) : base(Strings.ResourceText01, "")
        {
            _current_Dipswitch_Setting_0 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_0);
            _current_Dipswitch_Setting_1 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_1);
            _current_Dipswitch_Setting_2 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_2);
            _current_Dipswitch_Setting_3 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_3);
            _current_Dipswitch_Setting_4 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_4);
            _current_Dipswitch_Setting_5 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_5);
            _current_Dipswitch_Setting_6 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_6);
            _current_Dipswitch_Setting_7 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_7);
            _current_Dipswitch_Setting_8 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_8);
            _current_Dipswitch_Setting_9 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_9);
            _current_Dipswitch_Setting_10 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_10);
            _current_Dipswitch_Setting_11 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_11);
            _current_Dipswitch_Setting_12 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_12);
            _current_Dipswitch_Setting_13 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_13);
            _current_Dipswitch_Setting_14 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_14);
            _current_Dipswitch_Setting_15 = new Parameter<int>(DipswitchParameters.Current_Dipswitch_Setting_15);
            // Must follow the sixteen creations above. Calling it earlier would add null
            // references to the map for the readonly fields that are not yet assigned.
            RegisterParameters();

            _current_Dipswitch_Setting_0.Min = MinValue;
            _current_Dipswitch_Setting_0.Max = MaxValue;
            _current_Dipswitch_Setting_0.Value = defCurSet0;

            _current_Dipswitch_Setting_1.Min = MinValue;
            _current_Dipswitch_Setting_1.Max = MaxValue;
            _current_Dipswitch_Setting_1.Value = defCurSet1;

            _current_Dipswitch_Setting_2.Min = MinValue;
            _current_Dipswitch_Setting_2.Max = MaxValue;
            _current_Dipswitch_Setting_2.Value = defCurSet2;

            _current_Dipswitch_Setting_3.Min = MinValue;
            _current_Dipswitch_Setting_3.Max = MaxValue;
            _current_Dipswitch_Setting_3.Value = defCurSet3;

            _current_Dipswitch_Setting_4.Min = MinValue;
            _current_Dipswitch_Setting_4.Max = MaxValue;
            _current_Dipswitch_Setting_4.Value = defCurSet4;

            _current_Dipswitch_Setting_5.Min = MinValue;
            _current_Dipswitch_Setting_5.Max = MaxValue;
            _current_Dipswitch_Setting_5.Value = defCurSet5;

            _current_Dipswitch_Setting_6.Min = MinValue;
            _current_Dipswitch_Setting_6.Max = MaxValue;
            _current_Dipswitch_Setting_6.Value = defCurSet6;

            _current_Dipswitch_Setting_7.Min = MinValue;
            _current_Dipswitch_Setting_7.Max = MaxValue;
            _current_Dipswitch_Setting_7.Value = defCurSet7;
        }

        /// <summary>
        /// Copy constructor used by Clone. Each child setting is cloned rather than shared, so
        /// edits to the new scene do not reach the source scene's Parameter&lt;int&gt; objects. The
        /// order of the assignments does not matter because each field is independent.
        /// </summary>
        public DipswitchScene(DipswitchScene setting) : base(Strings.ResourceText01, "")
        {
            _current_Dipswitch_Setting_0 = (Parameter<int>)setting.Current_Dipswitch_Setting_0.Clone();
            _current_Dipswitch_Setting_10 = (Parameter<int>)setting.Current_Dipswitch_Setting_10.Clone();
            _current_Dipswitch_Setting_15 = (Parameter<int>)setting.Current_Dipswitch_Setting_15.Clone();
            _current_Dipswitch_Setting_4 = (Parameter<int>)setting.Current_Dipswitch_Setting_4.Clone();
            _current_Dipswitch_Setting_13 = (Parameter<int>)setting.Current_Dipswitch_Setting_13.Clone();
            _current_Dipswitch_Setting_5 = (Parameter<int>)setting.Current_Dipswitch_Setting_5.Clone();
            _current_Dipswitch_Setting_11 = (Parameter<int>)setting.Current_Dipswitch_Setting_11.Clone();
            _current_Dipswitch_Setting_2 = (Parameter<int>)setting.Current_Dipswitch_Setting_2.Clone();
            _current_Dipswitch_Setting_9 = (Parameter<int>)setting.Current_Dipswitch_Setting_9.Clone();
            _current_Dipswitch_Setting_12 = (Parameter<int>)setting.Current_Dipswitch_Setting_12.Clone();
            _current_Dipswitch_Setting_1 = (Parameter<int>)setting.Current_Dipswitch_Setting_1.Clone();
            _current_Dipswitch_Setting_8 = (Parameter<int>)setting.Current_Dipswitch_Setting_8.Clone();
            _current_Dipswitch_Setting_3 = (Parameter<int>)setting.Current_Dipswitch_Setting_3.Clone();
            _current_Dipswitch_Setting_6 = (Parameter<int>)setting.Current_Dipswitch_Setting_6.Clone();
            _current_Dipswitch_Setting_7 = (Parameter<int>)setting.Current_Dipswitch_Setting_7.Clone();
            _current_Dipswitch_Setting_14 = (Parameter<int>)setting.Current_Dipswitch_Setting_14.Clone();
            // Runs only after all sixteen clones are assigned, for the same reason as in the other
            // constructors. Skipping it would leave the map empty: IsValid and Equals would then
            // return true for any DipswitchScene, and Serialize would emit no item values.
            RegisterParameters();
        }

        /// <summary>
        /// Read-only access to the live child settings. Callers change a setting by mutating the
        /// returned object, which is the same instance stored in the map.
        /// </summary>
        public Parameter<int> Current_Dipswitch_Setting_0 => _current_Dipswitch_Setting_0;
        public Parameter<int> Current_Dipswitch_Setting_1 => _current_Dipswitch_Setting_1;
        public Parameter<int> Current_Dipswitch_Setting_2 => _current_Dipswitch_Setting_2;
        public Parameter<int> Current_Dipswitch_Setting_3 => _current_Dipswitch_Setting_3;
        public Parameter<int> Current_Dipswitch_Setting_4 => _current_Dipswitch_Setting_4;
        public Parameter<int> Current_Dipswitch_Setting_5 => _current_Dipswitch_Setting_5;
        public Parameter<int> Current_Dipswitch_Setting_6 => _current_Dipswitch_Setting_6;
        public Parameter<int> Current_Dipswitch_Setting_7 => _current_Dipswitch_Setting_7;
        public Parameter<int> Current_Dipswitch_Setting_8 => _current_Dipswitch_Setting_8;
        public Parameter<int> Current_Dipswitch_Setting_9 => _current_Dipswitch_Setting_9;
        public Parameter<int> Current_Dipswitch_Setting_10 => _current_Dipswitch_Setting_10;
        public Parameter<int> Current_Dipswitch_Setting_11 => _current_Dipswitch_Setting_11;
        public Parameter<int> Current_Dipswitch_Setting_12 => _current_Dipswitch_Setting_12;
        public Parameter<int> Current_Dipswitch_Setting_13 => _current_Dipswitch_Setting_13;
        public Parameter<int> Current_Dipswitch_Setting_14 => _current_Dipswitch_Setting_14;
        public Parameter<int> Current_Dipswitch_Setting_15 => _current_Dipswitch_Setting_15;
        /// <summary>
        /// True only if every registered setting reports valid. An empty map would yield true, but
        /// every constructor registers sixteen entries.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                bool allValid = true;
                foreach (Parameter parameter in _parameters.Values)
                    allValid &= parameter.IsValid;
                return allValid;
            }
        }

        /// <summary>
        /// Exposes the live dictionary inside the assembly. Equals uses it to look up the other
        /// scene's setting by key.
        /// </summary>
        internal Dictionary<string, Parameter> ParameterMap => _parameters;

        /// <summary>
        /// Overwrites this scene's settings in place from another scene. The explicit cast throws
        /// InvalidCastException if other is not a DipswitchScene. Copying into the existing objects
        /// keeps the references stored in _parameters valid, which replacing them could not do
        /// anyway with readonly fields. The copy order is arbitrary since each pair is independent.
        /// </summary>
        public override void Copy(Parameter other)
        {
            var other_Dipswitch_Scene = (DipswitchScene)other;
            _current_Dipswitch_Setting_15.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_15);
            _current_Dipswitch_Setting_4.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_4);
            _current_Dipswitch_Setting_11.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_11);
            _current_Dipswitch_Setting_10.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_10);
            _current_Dipswitch_Setting_9.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_9);
            _current_Dipswitch_Setting_0.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_0);
            _current_Dipswitch_Setting_14.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_14);
            _current_Dipswitch_Setting_3.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_3);
            _current_Dipswitch_Setting_6.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_6);
            _current_Dipswitch_Setting_8.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_8);
            _current_Dipswitch_Setting_13.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_13);
            _current_Dipswitch_Setting_7.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_7);
            _current_Dipswitch_Setting_2.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_2);
            _current_Dipswitch_Setting_5.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_5);
            _current_Dipswitch_Setting_1.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_1);
            _current_Dipswitch_Setting_12.Copy(other_Dipswitch_Scene.Current_Dipswitch_Setting_12);
        }

        /// <summary>
        /// Produces a deep copy at the level of the settings, via the copy constructor, which
        /// clones each child.
        /// </summary>
        public override object Clone() => new DipswitchScene(this);

        /// <summary>
        /// Returns false for any other type. Otherwise it compares settings pairwise by key rather
        /// than by field.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            if (!(other is DipswitchScene otherScene))
                return false;
            bool allEqual = true;
            // Every key in this map is looked up in the other scene's map. The indexer would throw
            // KeyNotFoundException for a missing key, but RegisterParameters adds the same sixteen
            // keys to every instance. If, for example, only setting 3 differs, allEqual turns
            // false on that entry and the &= keeps it false.
            foreach (KeyValuePair<string, Parameter> parameter in _parameters)
                allEqual &= parameter.Value.Equals(otherScene.ParameterMap[parameter.Key]);
            return allEqual;
        }

        public override void Clip()
        {
            // Clip clips every setting, then combines status as Validate does.
            foreach (Parameter parameter in _parameters.Values)
                parameter.Clip();
            // _status and _message are members inherited from Parameter; _message is passed by ref
            // so the helper can write it. The list is a snapshot of the map's values taken after
            // every child has been clipped, so the status reflects the clipped values.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Validates each child first, then derives this scene's status and message from the
        /// children's results. Nothing of its own is checked at the scene level.
        /// </summary>
        public override void Validate()
        {
            foreach (Parameter parameter in _parameters.Values)
                parameter.Validate();
            // Must come after the loop: combining before the children validate would read their
            // earlier state.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Produces one item named by ReadableName, with empty second and third arguments and null
        /// as the fourth. Each setting's own serialized form is nested under it as an item value.
        /// </summary>
        public override SerializedFeatureItemData Serialize()
        {
            var featureItemData = new SerializedFeatureItemData(ReadableName, "", "", null);
            // Children are added in the dictionary's enumeration order. With only Add calls and no
            // removals this follows registration order in practice, though Dictionary does not
            // formally guarantee any order.
            foreach (Parameter parameter in _parameters.Values)
                featureItemData.ItemValues.Add(parameter.Serialize());
            return featureItemData;
        }

        /// <summary>
        /// Must run exactly once per instance and only after all sixteen fields are assigned.
        /// Dictionary.Add throws ArgumentException on a repeated key, so a second call, or two
        /// DipswitchParameters constants with equal strings, would fail. A null key would throw
        /// ArgumentNullException.
        /// </summary>
        private void RegisterParameters()
        {
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_0, _current_Dipswitch_Setting_0);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_1, _current_Dipswitch_Setting_1);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_2, _current_Dipswitch_Setting_2);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_3, _current_Dipswitch_Setting_3);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_4, _current_Dipswitch_Setting_4);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_5, _current_Dipswitch_Setting_5);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_6, _current_Dipswitch_Setting_6);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_7, _current_Dipswitch_Setting_7);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_8, _current_Dipswitch_Setting_8);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_9, _current_Dipswitch_Setting_9);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_10, _current_Dipswitch_Setting_10);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_11, _current_Dipswitch_Setting_11);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_12, _current_Dipswitch_Setting_12);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_13, _current_Dipswitch_Setting_13);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_14, _current_Dipswitch_Setting_14);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_15, _current_Dipswitch_Setting_15);
        }
    }
}
