/*
 * Holds one typed view-model value together with its lower and upper limits, and reports whether
 * the value lies within them. The Value, Min and Max setters store the new data, mark the status
 * Unchecked and raise a change event, so a caller must run Validate or Clip before IsValid means
 * anything. Clip changes the value to fit the limits, while Validate only sets the status and
 * message. When T is string, the limits are integer texts that bound the text length. Boolean
 * values always pass. A configurable mask number, and optionally the number one below it, may sit
 * above Max without counting as out of range when clipping is off.
 */
namespace FeatureGenerics.ViewModel
{
    public class Parameter<T> : Parameter where T : System.IComparable, System.IEquatable<T>
    {

        private T _value;
        private T _min;
        private T _max;
        /// <summary>
        /// Special number that the upper-limit checks let through when clipping is off; for string
        /// parameters its decimal text, such as "65535", marks a value that Clip and Validate leave
        /// alone.
        /// </summary>
        private ulong _mask;
        /// <summary>
        /// When true, mask minus one is let through above Max as well as the mask itself.
        /// </summary>
        private bool _checkMaskMinus1;

        /// <summary>
        /// Signature of the callback that Value runs on every assignment.
        /// </summary>
        public delegate void UpdateBoundariesForOtherParameter();
        public Parameter<T>.UpdateBoundariesForOtherParameter UpdateBoundaries { get; set; }
        /// <summary>
        /// Limits keep the default of T until Min and Max are set, so a numeric parameter starts
        /// with both at zero.
        /// </summary>
        public Parameter(string valueName, string readableValueName = "", bool canClip = true, ulong maskValue = 65535, bool checkMaskMinus1 = false) :
            base(valueName, readableValueName)
        {
            _canClip = canClip;
            _mask = maskValue;
            _checkMaskMinus1 = checkMaskMinus1;
        }

        /// <summary>
        /// Takes its limits from min and max.
        /// </summary>
        public Parameter(string valueName, string readableValueName, T min, T max, bool canClip) :
            this(valueName, readableValueName, canClip)
        {
            // Min is set before Max, and both go through the setters, so each fires an event. For
            // int with the default Max of 0, setting Min to 5 first raises Max to 5, and then Max
            // = 10 replaces it.
            Min = min;
            Max = max;
        }

        /// <summary>
        /// Takes its limits from the range; the description is not kept, as a parameter holds no
        /// description.
        /// </summary>
        public Parameter(string valueName, ValidatorInMinAndMaxRange<T> range, string readableValueName, string description) :
            this(valueName, readableValueName)
        {
            // canClip keeps its default of true, and the mask stays 65535.
            Min = range.Min;
            Max = range.Max;
        }

        /// <summary>
        /// Copies value, limits, clip flag, mask, unit, status and message; the boundary callback
        /// is not copied.
        /// </summary>
        private Parameter(Parameter<T> param) : base(param.Name, param.ReadableName)
        {
            _canClip = param._canClip;
            _mask = param._mask;
            _checkMaskMinus1 = param._checkMaskMinus1;
            // The callback is left null, so the clone runs no boundary updates and leaves other
            // parameters alone.
            _value = param.Value;
            _min = param.Min;
            _max = param.Max;
            Unit = param.Unit;
            _status = param.Status;
            _message = param.StatusMessage;
        }

        public virtual T Value
        {
            get { return _value; }

            set
            {
                bool changed = false;
                // The null test covers a reference-type T whose value is still unset. An equal
                // value leaves the status untouched.
                if (_value == null || _value.CompareTo(value) != 0)
                {
                    _status = ParameterStatus.Unchecked;
                    _value = value;
                    changed = true;
                }
                // The callback runs on every assignment, even an unchanged one, and runs before
                // the change event fires.
                if (UpdateBoundaries != null)
                    UpdateBoundaries();
                if (changed)
                    InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
            }
        }

        /// <summary>
        /// Sets the value a new model starts with; it becomes the current value.
        /// </summary>
        public void DefaultValue(T value)
        {
            Value = value;
        }

        public T Min 
        { 
            get { return _min; }
            set
            {
                if (_min == null || _min.CompareTo(value) != 0)
                {
                    _min = value;

                    // For non-string T the limits are ordered directly. For string T they are
                    // parsed as integer lengths, and a null Max simply takes the new Min. For
                    // example, Min "5" with Max "3" raises Max to "5".
                    if (!ValueIsType(Min, typeof(string)))
                    {
                        //automatically check to see if it's invalid and fix the problem
                        if (ValueIsSmaller<T>(Max, _min))
                        {
                            // The field is written, not the property, so Max raises no event of
                            // its own and the stored Max can never stay below Min.
                            _max = Min;
                        }
                    }
                    else if (_max == null || int.Parse(_max.ToString()) < int.Parse(_min.ToString()))
                    {
                        _max = _min;
                    }

                    _status = ParameterStatus.Unchecked;
                    InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Min);
                }
            }
        }
        public T Max 
        { 
            get { return _max; }
            set 
            {
                if (_max == null || _max.CompareTo(value) != 0)
                {
                    _max = value;

                    // The mirror of the Min setter: a Max below Min pulls Min down to it. For
                    // example, Min 10 and then Max 4 leaves both at 4.
                    if (!ValueIsType(Max, typeof(string)))
                    {
                        //automatically check to see if it's invalid and fix the problem
                        if (ValueIsSmaller<T>(Max, Min))
                        {
                            _min = _max;
                        }


                    }
                    else if (_min != null && int.Parse(_min.ToString()) > int.Parse(_max.ToString()))
                    {
                        _min = _max;
                    }

                    _status = ParameterStatus.Unchecked;
                    InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Max);
                }
            }
        }
        public override bool IsValid { get { return _status == ParameterStatus.Valid; } }

        /// <summary>
        /// The explicit cast throws InvalidCastException for a parameter of another T. Fields are
        /// written directly, so no events fire, no callback runs and the limits are not reordered.
        /// The clip flag and the mask settings stay as they were.
        /// </summary>
        public override void Copy(Parameter other)
        {
            Parameter<T> otherParam = (Parameter<T>)other;
            Name = other.Name;
            _value = otherParam.Value;
            _min = otherParam.Min;
            _max = otherParam.Max;
            Unit = other.Unit;
            _status = otherParam.Status;
            _message = otherParam.StatusMessage;
            ReadableName = other.ReadableName;
        }

        public override object Clone()
        {
            return new Parameter<T>(this);
        }

        /// <summary>
        /// Equal when the other is a Parameter&lt;T&gt; holding the same value; limits, status and
        /// names are not compared.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            var otherParam = other as Parameter<T>;
            return otherParam != null && System.Collections.Generic.EqualityComparer<T>.Default.Equals(Value, otherParam.Value);
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        /// <summary>
        /// The status is set to Valid first, so the only case that can end Invalid is a string
        /// shorter than Min.
        /// </summary>
        public override void Clip()
        {
            _status = ParameterStatus.Valid;
            _message = string.Empty;

            if (ValueIsType(Value, typeof(bool)))
                return;

            // String path: a value equal to the mask text is emptied. Otherwise a value longer
            // than Max is cut to Max characters, so Max "4" and "abcdef" give "abcd". A value
            // shorter than Min is flagged but not padded, and a blank value becomes empty.
            if (ValueIsType(Value, typeof(string)))
            {
                if (_mask.ToString().CompareTo(Value) == 0)
                {
                    _value = Convert(string.Empty);
                    return;
                }
                if (ValueIsBigger(Value, Max))
                {
                    _value = (T)(object)Value.ToString().Substring(0, int.Parse(Max.ToString()));
                }
                if (ValueIsSmaller(Value, Min))
                {
                    _status = ParameterStatus.Invalid;
                    _message = string.Format(Strings.TextBelowMinimumLength, Name, Min);
                }

                string text = Value == null ? null : Value.ToString();
                if (string.IsNullOrWhiteSpace(text))
                {
                    _value = (T)System.Convert.ChangeType(string.Empty, typeof(T));
                }

                return;
            }
            // Numeric path: a value below Min is raised to Min first. The Max checks then compare
            // against the raised value.
            if (Value.CompareTo(Min) < 0)
            {
                _value = Min;
            }

            if (_canClip == true && Value.CompareTo(Max) > 0)
            {
                _value = Max;
                return;
            }

            // Without clipping, a value equal to the mask, or to mask minus one when that flag is
            // set, stays above Max. For example, with mask 65535 and Max 100, the value 65535 is
            // kept.
            if (_canClip == false && ValueIsBigger<T>(Value, Max, _mask, _checkMaskMinus1))
            {
                _value = Max;
            }
        }

        public override void Validate()
        {
            if (ValueIsType(Value, typeof(bool)))
            {
                _status = ParameterStatus.Valid;
                _message = string.Empty;
                return;
            }

            if (ValueIsType(Value, typeof(string)))
            {
                // A value equal to the mask text returns early and leaves the previous status and
                // message as they were.
                if (_mask.ToString().CompareTo(Value) == 0)
                    return;

                if (ValueIsBigger(Value, Max))
                {
                    _status = ParameterStatus.Invalid;
                    _message = string.Format(Strings.TextAboveMaximumLength, Name, Max);
                }
                else if (ValueIsSmaller(Value, Min))
                {
                    _status = ParameterStatus.Invalid;
                    _message = string.Format(Strings.TextBelowMinimumLength, Name, Min);
                }
                else
                {
                    _status = ParameterStatus.Valid;
                    _message = string.Empty;
                }
                
            }
            else
            {
                // Checks run in order and the first failure sets the message: an inverted range
                // comes first, then the Min bound, then the Max bound. Any outcome that is not
                // Invalid ends as Valid with an empty message.
                _status = ParameterStatus.Unchecked;
                if (Max.CompareTo(Min) < 0)
                {
                    _status = ParameterStatus.Invalid;
                    _message = string.Format(Strings.MaximumBelowMinimum, Name, Max, Min);
                }
                else if (Value.CompareTo(Min) < 0)
                {
                    _status = ParameterStatus.Invalid;
                    _message = string.Format(Strings.ValueBelowMinimum, Name, Min);
                }
                else if (_canClip && Value.CompareTo(Max) > 0)
                {
                    _status = ParameterStatus.Invalid;
                    _message = string.Format(Strings.ValueAboveMaximum, Name, Max);

                }
                else if (!_canClip && ValueIsBigger<T>(Value, Max, _mask, _checkMaskMinus1))
                {
                    _status = ParameterStatus.Invalid;
                    _message = string.Format(Strings.ValueAboveMaximum, Name, Max);
                }

                if (_status != ParameterStatus.Invalid)
                {
                    _status = ParameterStatus.Valid;
                    _message = string.Empty;
                }
            }


        }
        /// <summary>
        /// Serializes the parameter to a SerializedFeatureItemData, which can be easily converted to a string.
        /// </summary>
        /// <returns>All the information neccessary to create a parameter of the same type with the same value.</returns>
        public override SerializedFeatureItemData Serialize()
        {
            // ReadableName is written rather than Name, and the value goes through ToString.
            return new SerializedFeatureItemData(ReadableName, Value.ToString(), Unit, null);
        }

        private static bool ValueIsBigger<T0>(T0 value, T0 other) where T0 : System.IComparable
        {
            return value.CompareTo(other) > 0;
        }

        /// <summary>
        /// Both sides are compared with CompareTo, but the mask test uses the value converted to
        /// int, and that int is widened to long against the mask. For example, with mask 65535,
        /// checkMaskMinus1 true and Max 100: 65535 and 65534 return false, and 65533 returns true.
        /// </summary>
        private static bool ValueIsBigger<T0>(T0 value, T0 other, ulong maskValue, bool checkMaskMinus1) where T0 : System.IComparable
        {
            int nonGeneric = System.Convert.ToInt32(value);

            if (!checkMaskMinus1)
            {
                if (value.CompareTo(other) > 0)
                {
                    return nonGeneric != (long)maskValue;
                }

                return false;
            }

            if (value.CompareTo(other) > 0)
            {
                if (nonGeneric == (long)maskValue)
                {
                    return false;
                }
                return nonGeneric != (long)maskValue - 1;
            }
            return false;
        }

        private static bool ValueIsSmaller<T0>(T0 value, T0 other) where T0 : System.IComparable
        {
            return value.CompareTo(other) < 0;
        }

        /// <summary>
        /// Length comparison for string parameters: the length of value's text is set against other
        /// parsed as an integer. If either side is null, the result is false, so no length bound
        /// applies.
        /// </summary>
        private static bool ValueIsBigger(T value, T other)
        {
            if (!ValueIsNull(value))
                if (!ValueIsNull(other))
                    return value.ToString().Length > int.Parse(other.ToString());
            return false;
        }
        private static bool ValueIsSmaller(T value, T other)
        {
            if (!ValueIsNull(value))
                if (!ValueIsNull(other))
                    return value.ToString().Length < int.Parse(other.ToString());
            return false;
        }
        /// <summary>
        /// The length helpers use this to skip comparisons when either side is null.
        /// </summary>
        private static bool ValueIsNull(T value)
        {
            return value == null;
        }
        private static bool ValueIsType(T value, System.Type type)
        {
            // Matches the exact runtime type, so a derived type does not count as a match.
            return value.GetType() == type;
        }
        private static T Convert(string value)
        {
            // Turns text into T through Convert.ChangeType; Clip uses it only when T is string.
            return (T)System.Convert.ChangeType(value, typeof(T));
        }
    }
}
