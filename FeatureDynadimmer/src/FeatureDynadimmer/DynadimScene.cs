/*
 * Models one dynadimmer schedule point as a composite parameter made of a time, a dim level, a
 * fade time and, when twBased is not Disable, a CCT power. The constructors build or clone these
 * parameters and then register them in a keyed dictionary. IsValid, Clip, Validate, Equals and
 * Serialize all iterate that dictionary, so a CCT power left out of it plays no part in them. A
 * CCT value of -1 marks that parameter as unused, and the validity, clipping and validation logic
 * skips it. Scenes sort by their time value.
 */
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureDynadimmer
{
	/// <summary>
	/// Model for dynadimmer scene
	/// <seealso cref="FeatureGenerics.ViewModel.Parameter" />
	/// </summary>
	public class DynadimScene : Parameter, IComparable
	{
		/// <summary>
		/// Registered parameters keyed by name. InitializeParameters fills it, and the validity,
		/// clipping, validation, equality and serialization methods iterate it.
		/// </summary>
		private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
		private readonly Parameter<DateTime> _time;
		private readonly Parameter<int> _dimLevel;
        private readonly Parameter<int> _fadeTime;
        private readonly Parameter<int> _cctPower;
        /// <summary>
        /// Decides whether CCT power is registered, printed and copied. It is set per instance, and
        /// Clone passes it on.
        /// </summary>
        private readonly DynadimTwBased _twBased;

        /// <summary>
        /// Initializes a new instance of the <see cref="DynadimScene"/> class.
        /// </summary>
        public DynadimScene(DynadimTwBased twBased = DynadimTwBased.Disable, DynadimExtendedFadeTime exfadetime = DynadimExtendedFadeTime.Disable) 
			: base(Strings.LocalizedString04, "")
		{
            _twBased = twBased;
			// The allowed time range covers one day, from midnight of year 1, day 1 to midnight of
			// the next day.
			_time = new Parameter<DateTime>(DynadimParameters.ScheduleTime)
			{
				Min = new DateTime(1, 1, 1, 0, 0, 0),
				Max = new DateTime(1, 1, 2, 0, 0, 0)
			};

			_dimLevel = new Parameter<int>(DynadimParameters.ScheduleLevel)
			{
				Min = 0,
				Max = 100
            };

            _fadeTime = new Parameter<int>(DynadimParameters.ScheduleFade)
            {
                Min = 0,
                Max = 90
            };
            _cctPower = new Parameter<int>(DynadimParameters.ScheduleCct)
			{
				Min = 0,
                Max = 100
            };
            if (_twBased == DynadimTwBased.Disable)
            {
                // -1 marks CCT power as unused. IsValid, Clip and Validate skip the parameter at
                // this value.
                _cctPower.Value = -1;
            }
            if (exfadetime == DynadimExtendedFadeTime.Disable)
            {
                _fadeTime.Min = 0;
                _fadeTime.Max = 100;
            }
            else
            {
                _fadeTime.Min = 0;
                _fadeTime.Max = 90;
            }

			// This must run after all parameters are created, because it adds them to the
			// dictionary.
			InitializeParameters();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DynadimScene"/> class.
		/// </summary>
		public DynadimScene(DynadimScene scene, DynadimTwBased twBased = DynadimTwBased.Disable)
			: base(scene.Name, scene.ReadableName)
		{
            // twBased comes from the caller, not from the source scene, so a copy can differ in
            // whether CCT power is registered.
            _twBased = twBased;
			_time = (Parameter<DateTime>)scene.Time.Clone();
			_dimLevel = (Parameter<int>)scene.DimLevel.Clone();
            _fadeTime = (Parameter<int>)scene.FadeTime.Clone();
            _cctPower = (Parameter<int>)scene.CctPower.Clone();
            // The message and, after registration, the status are carried over from the source
            // scene along with the cloned parameters.
            _message = scene.StatusMessage;
			InitializeParameters();
			_status = scene.Status;
		}

		/// <summary>
		/// Gets the schedule - time.
		/// </summary>
		public Parameter<DateTime> Time => _time;

		/// <summary>
		/// Gets the schedule - dim level.
		/// </summary>
		public Parameter<int> DimLevel => _dimLevel;

        /// <summary>
        /// Gets the fade time for the scene
        /// </summary>
        public Parameter<int> FadeTime => _fadeTime;

        /// <summary>
        /// Gets the Cct Power for the scene
        /// </summary>
        public Parameter<int> CctPower => _cctPower;

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        public override bool IsValid
		{
			get
			{
				var valid = true;
				foreach (var parameter in _parameters.Values)
				{
					// CCT power counts toward validity only when it is set. At -1, or at the
					// integer value of DynadimTwBased.Disable, it is skipped.
					if (parameter.Name == DynadimParameters.ScheduleCct.ToString())
					{
						if (((Parameter<int>)parameter).Value == -1)
							continue;
                        if (((Parameter<int>) parameter).Value == (int) DynadimTwBased.Disable)
                            continue;
					}

                    // A single invalid parameter makes the whole scene invalid.
                    valid &= parameter.IsValid;
				}

				return valid;
			}
		}

		/// <summary>
		/// Gets the parameters of the scene by key.
		/// </summary>
		internal Dictionary<string, Parameter> Parameters => _parameters;

		/// <summary>
		/// Gets the string representation of the dynadim scene.
		/// </summary>
		public override string ToString()
		{
			// Builds one "Name: Value" line per parameter. CCT power is appended only when twBased
			// is not Disable.
			var retVal = string.Empty;

			retVal += string.Format(Time.Name + ": " + Time.Value + Environment.NewLine);
			retVal += string.Format(DimLevel.Name + ": " + DimLevel.Value + Environment.NewLine);
            retVal += string.Format(FadeTime.Name + ": " + FadeTime.Value + Environment.NewLine);
            
            if (_twBased != DynadimTwBased.Disable)
            {
                retVal += string.Format(CctPower.Name + ": " + CctPower.Value + Environment.NewLine);
            }

            return retVal;
		}

		/// <summary>
		/// Copies the specified other.
		/// </summary>
		public override void Copy(Parameter other)
		{
			// An argument that is not a DynadimScene throws InvalidCastException here.
			var scene = (DynadimScene) other;
            Time.Copy(scene.Time);
            DimLevel.Copy(scene.DimLevel);
            FadeTime.Copy(scene.FadeTime);
            // CCT power is copied only when this scene has it enabled. Otherwise this scene's
            // value stays as it was.
            if (_twBased != DynadimTwBased.Disable)
            {
                CctPower.Copy(scene.CctPower);
            }
        }

		/// <summary>
		/// Clones this instance.
		/// </summary>
		public override object Clone()
		{
			return new DynadimScene(this, _twBased);
		}

		/// <summary>
		/// Equalses the specified other.
		/// </summary>
		public override bool Equals(Parameter other)
		{
			var otherScene = other as DynadimScene;

			if (otherScene == null)
				return false;

			var retVal = true;

			// Only this scene's keys are iterated. If this scene registers CCT power and the other
			// does not, the indexer throws KeyNotFoundException.
			foreach (var param in _parameters)
				retVal &= param.Value.Equals(otherScene.Parameters[param.Key]);

			return retVal;
		}

		/// <summary>
		/// Orders scenes by ascending time. For example, a 06:00 scene compared with an 18:00 scene
		/// returns -1, and equal times return 0. A non-scene argument throws on the cast.
		/// </summary>
		public int CompareTo(object obj)
		{
            DynadimScene scene = (DynadimScene)obj;

            if (scene.Time.Value > Time.Value)
                return -1;
            else
            {
                if (scene.Time.Value < Time.Value)
                    return 1;
                else
                    return 0;
            }
		}

        public override void Clip()
        {
            var issues = new List<Parameter>();
            foreach (var param in _parameters)
            {
                // Time is validated but not clipped, and its result still goes into the combined
                // status.
                if (param.Key == DynadimParameters.ScheduleTime)
                {
                    param.Value.Validate();
                    issues.Add(param.Value);
                    continue;
                }
                if (param.Key == DynadimParameters.ScheduleCct)
                {
                    // Unused CCT power (-1) is left out of the combined status entirely.
                    if (((Parameter<int>)param.Value).Value == -1)
                    {
                        continue;
                    }
                    else
                    {
                        param.Value.Validate();
                        param.Value.Clip();
                        issues.Add(param.Value);
                        continue;
                    }
                }
                // Dim level and fade time go through Clip only, with no separate Validate call.
                param.Value.Clip();
                issues.Add(param.Value);
            }
            // Status and message are recomputed from the results gathered in issues.
            _status = ViewModelUtility.GetCombinedStatus(issues, ref _message);
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        public override void Validate()
		{
			foreach (var parameter in _parameters.Values)
			{
				if (parameter is Parameter<int> param)
				{
					// CCT power at -1 is not revalidated, yet it is still included in the combined
					// status below.
					if (param.Name != DynadimParameters.ScheduleCct.ToString())
						param.Validate();
					else if (param.Value != -1)
						param.Validate();
				}
				else
					parameter.Validate();
			}

			_status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
		}

		public override SerializedFeatureItemData Serialize()
		{
			// Produces one item per registered parameter, so the CCT entry appears only when
			// twBased is not Disable.
			var retVal = new SerializedFeatureItemData(ReadableName, "");
			foreach (var parameter in _parameters.Values)
				retVal.ItemValues.Add(parameter.Serialize());

			return retVal;
		}

		private void InitializeParameters()
		{
			_parameters.Add(DynadimParameters.ScheduleTime, _time);
			_parameters.Add(DynadimParameters.ScheduleLevel, _dimLevel);
            _parameters.Add(DynadimParameters.ScheduleFade, _fadeTime);
            // CCT power is registered only here, and every dictionary-based method follows this
            // choice.
            if (_twBased != DynadimTwBased.Disable)
                _parameters.Add(DynadimParameters.ScheduleCct, _cctPower);
        }
	}
}
