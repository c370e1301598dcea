/*
 * Groups five 16-bit offset parameters into one composite Parameter that acts for them as a unit.
 * Register stores the children in a dictionary keyed by the same FeatureSet tag names the data
 * handler switches on. Initialize then subscribes to each child's change event, so a change to any
 * child is re-raised by the Offset. Status, validity, equality, clipping, validation and
 * serialization are all derived by walking that dictionary. Copy and the copy constructor detach
 * the handlers while they replace the children, then reattach them.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedLightPwm
{
    public class Offset :Parameter
    {
        /// <summary>
        /// Keys are FeatureSet tag names. Register adds entries with Dictionary.Add, so registering
        /// the same children twice throws ArgumentException.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        private readonly Parameter<short> _minusOne;
        private readonly Parameter<short> _minusH;
        private readonly Parameter<short> _zero;
        private readonly Parameter<short> _plusH;
        private readonly Parameter<short> _plusOne;

        /// <summary>
        /// The ranges in the object initializers are replaced after registration by the same pair
        /// of ConstantTable.sb values for all five parameters. The sb(33) value becomes each Min
        /// and the sb(32) value becomes each Max.
        /// </summary>
        public Offset():base(Strings.OffsetName, string.Empty)
        {
            _minusOne=new Parameter<short>(Strings.Resources.GetString("MinOne", Strings.Culture)) { Min = -64, Max = -4 };
            _minusH = new Parameter<short>(Strings.Resources.GetString("MinH", Strings.Culture)) { Min = -62, Max = -3 };
            _zero = new Parameter<short>(Strings.Resources.GetString("Zero", Strings.Culture)) { Min = -61, Max = 0 };
            _plusH = new Parameter<short>(Strings.Resources.GetString("PlusH", Strings.Culture)) { Min = 0, Max = 62 };
            _plusOne = new Parameter<short>(Strings.Resources.GetString("PlusOne", Strings.Culture)) { Min = 3, Max = 64 };
            // Register must run before Initialize, because Initialize subscribes only to
            // parameters already in the dictionary.
            Register();
            Initialize();
            _minusOne.Min = (short)ConstantTable.sb(33);
            _minusOne.Max = (short)ConstantTable.sb(32);
            _minusH.Min = (short)ConstantTable.sb(33);
            _minusH.Max = (short)ConstantTable.sb(32);
            _zero.Min = (short)ConstantTable.sb(33);
            _zero.Max = (short)ConstantTable.sb(32);
            _plusH.Min = (short)ConstantTable.sb(33);
            _plusH.Max = (short)ConstantTable.sb(32);
            _plusOne.Min = (short)ConstantTable.sb(33);
            _plusOne.Max = (short)ConstantTable.sb(32);
        }

        /// <summary>
        /// Builds the new children from Clone() of the source's children and takes over the
        /// source's status and message. It then registers and subscribes to its own children, so
        /// events go to this instance.
        /// </summary>
        public Offset(Offset offset) : base(offset.Name, string.Empty)
        {
            Uninitialize();

            _minusOne = (Parameter<short>)offset.MinusOne.Clone();
            _minusH = (Parameter<short>)offset.MinusH.Clone();
            _zero = (Parameter<short>)offset.Zero.Clone();
            _plusH = (Parameter<short>)offset.PlusH.Clone();
            _plusOne = (Parameter<short>)offset.PlusOne.Clone();
            _status = offset.Status;
            _message = offset.StatusMessage;
            Register();
            Initialize();
        }

        public Parameter<short> MinusOne
        {
            get { return _minusOne; }
        }

        public Parameter<short> MinusH
        {
            get { return _minusH; }
        }

        public Parameter<short> Zero
        {
            get { return _zero; }
        }

        public Parameter<short> PlusH
        {
            get { return _plusH; }
        }

        public Parameter<short> PlusOne
        {
            get { return _plusOne; }
        }

        public Dictionary<string, Parameter> Parameters
        {
            get { return _parameters; }
        }

        public override string StatusMessage
        {
            // Joins the child messages with no separator, in the dictionary's enumeration order.
            get { return _parameters.Values.Aggregate(string.Empty, (current, parameter) => current + parameter.StatusMessage); }
        }

        public override bool IsValid
        {
            // Uses the non-short-circuit & operator, so every child's IsValid is read. The result
            // is true only if all children are valid.
            get { return _parameters.Values.Aggregate(true, (current, parameter) => current & parameter.IsValid); }
        }

        /// <summary>
        /// Returns false for null or a non-Offset argument. Otherwise it looks up each key in the
        /// other Offset's dictionary, which Register filled with the same five keys.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            var offset = other as Offset;
            if (offset == null)
                return false;
            var isEqual = true;
            foreach (var item in _parameters)
            {
                isEqual &= item.Value.Equals(offset.Parameters[item.Key]);
            }
            return isEqual;
        }

        /// <summary>
        /// Throws InvalidCastException if other is not an Offset. Handlers are detached while the
        /// five children copy their values so that child events are not forwarded one by one. A
        /// single Status change is raised afterwards instead.
        /// </summary>
        public override void Copy(Parameter other)
        {
            var offset = (Offset)other;
            Uninitialize();
            _minusOne.Copy(offset.MinusOne);
            _minusH.Copy(offset.MinusH);
            _zero.Copy(offset.Zero);
            _plusH.Copy(offset.PlusH);
            _plusOne.Copy(offset.PlusOne);
            Initialize();
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Status);
        }

        public override object Clone()
        {
            return new Offset(this);
        }

        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }
            // Recomputes the combined status from the clipped children. GetCombinedStatus also
            // writes the combined message through the ref argument.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override void Validate()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Validate();
            }
            // Validation follows the same pattern as Clip: validate every child first, then
            // rebuild _status and _message from the children's results.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            // Produces one item named by ReadableName and appends each child's serialized data to
            // its ItemValues in dictionary order.
            var returnValue = new SerializedFeatureItemData(ReadableName, string.Empty, string.Empty, null);

            foreach (var i in _parameters.Values)
            {
                returnValue.ItemValues.Add(i.Serialize());
            }
            return returnValue;
        }

        private void Initialize()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged += InitializeParameter;
            }
        }

        private void Uninitialize()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= InitializeParameter;
            }
        }

        private void InitializeParameter(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Re-raises the child's event with the same property name, so listeners on the Offset
            // see which kind of property changed but not which child changed.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        private void Register()
        {
            _parameters.Add(FeatureSet.CodedLightPwm.PwmOffsetMinusOne,_minusOne);
            _parameters.Add(FeatureSet.CodedLightPwm.PwmOffsetMinusH, _minusH);
            _parameters.Add(FeatureSet.CodedLightPwm.PwmOffsetZero, _zero);
            _parameters.Add(FeatureSet.CodedLightPwm.PwmOffsetPlusH, _plusH);
            _parameters.Add(FeatureSet.CodedLightPwm.PwmOffsetPlusOne, _plusOne);
        }
    }
}
