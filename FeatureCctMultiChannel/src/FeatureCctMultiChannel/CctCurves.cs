using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace FeatureCctMultiChannel
{
    /// <summary>
    /// A CCT curve record made of three child parameters (curve value, warm share, cold share); its
    /// validity, status, clipping, copying, comparison and serialization all come from those
    /// children.
    /// </summary>
    public class CctCurves : Parameter
    {
        /// <summary>
        /// The dictionary holds the same instances as the three typed fields, so a change made
        /// through either one is seen by the other; the constructors rebuild it after assigning the
        /// fields to keep the two in step.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        private readonly Parameter<int> _cctCurveValue = new Parameter<int>(CctMultiChannelParameters.CctCurveValue, string.Empty);
        private readonly Parameter<byte> _warmPercentage = new Parameter<byte>(CctMultiChannelParameters.WarmPercentage, string.Empty);
        private readonly Parameter<byte> _coldPercentage = new Parameter<byte>(CctMultiChannelParameters.ColdPercentage, string.Empty);

        /// <summary>
        /// Constructor of the Cct parameter.
        /// </summary>
        public CctCurves() : base(CctMultiChannelParameters.CctCurves, string.Empty)
        {
            // The dictionary must be filled before listeners are attached, because
            // AddParameterChangedListener subscribes only to what the dictionary holds.
            _parameters = new Dictionary<string, Parameter>() {
                                                                { CctMultiChannelParameters.CctCurveValue, _cctCurveValue },
                                                                { CctMultiChannelParameters.ColdPercentage, _coldPercentage },
                                                                { CctMultiChannelParameters.WarmPercentage, _warmPercentage }
                                                              };
            AddParameterChangedListener();
        }

        /// <summary>
        /// Copy constructor of the Cct parameter.
        /// </summary>
        /// <param name="other">Other Cct parameter, from wich the parameters are copied.</param>
        public CctCurves(CctCurves other) : base(other.Name, other.ReadableName)
        {
            // At this point the dictionary is still the empty field initializer, so this call
            // loops over nothing and unsubscribes nothing.
            RemoveParameterChangedListener();
            // The children are cloned rather than shared, so later edits to the copy do not change
            // the source record.
            _cctCurveValue = (Parameter<int>)other.CctCurveValueParameter.Clone();
            _warmPercentage = (Parameter<byte>)other.WarmPercentageParameter.Clone();
            _coldPercentage = (Parameter<byte>)other.ColdPercentageParameter.Clone();
            _parameters = new Dictionary<string, Parameter>()
            {
                { CctMultiChannelParameters.CctCurveValue, _cctCurveValue },
                { CctMultiChannelParameters.ColdPercentage, _coldPercentage },
                { CctMultiChannelParameters.WarmPercentage, _warmPercentage }
            };
            // Listeners go on the cloned children, never on the source's, so a change in one
            // record never raises the other's event.
            AddParameterChangedListener();
        }

        #region publicMethods

        /// <summary>
        /// Member to access the Cct curve parameter.
        /// </summary>
        public Parameter<int> CctCurveValueParameter { get { return _cctCurveValue; } }

        /// <summary>
        /// Member to access the Warm parameter.
        /// </summary>
        public Parameter<byte> WarmPercentageParameter { get { return _warmPercentage; } }

        /// <summary>
        /// Member to access the Cold parameter.
        /// </summary>
        public Parameter<byte> ColdPercentageParameter { get { return _coldPercentage; } }

        /// <summary>
        /// Returns the validity of this CCT parameter depending of the validity of the child parameters.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Non-short-circuit AND: every child's IsValid is read, even after one has
                // returned false.
                return _parameters.Values.Aggregate(true, (current, parameter) => current & parameter.IsValid);
            }
        }


        /// <summary>
        /// Returns a string representation of the CCT data.
        /// </summary>
        /// <returns>String representation.</returns>
        public override string ToString()
        {
            var info = string.Empty;
            // Invariant culture keeps the number format independent of the user's locale.
            info += string.Format(CctCurveValueParameter.Name + Constants.COLON + CctCurveValueParameter.Value.ToString(CultureInfo.InvariantCulture) + Environment.NewLine);
            info += string.Format(WarmPercentageParameter.Name + Constants.COLON + WarmPercentageParameter.Value.ToString(CultureInfo.InvariantCulture) + Environment.NewLine);
            info += string.Format(ColdPercentageParameter.Name + Constants.COLON + ColdPercentageParameter.Value.ToString(CultureInfo.InvariantCulture) + Environment.NewLine);
            return info;
        }

        /// <summary>
        /// Clone method.
        /// </summary>
        /// <returns>Clone of the CCT multichannel parameter.</returns>
        public override object Clone()
        {
            return new CctCurves(this);
        }

        /// <summary>
        /// This methods clips all the parameters and
        /// updates the status depending the most significant 
        /// error in the child parameters.
        /// </summary>
        public override void Clip()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Clip();
            }
            // Status must be combined after all children are clipped, so it reflects the clipped
            // values.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Serializes the Cct parameter.
        /// </summary>
        /// <returns>SerializedFeatureItemData Serialized data.</returns>
        public override SerializedFeatureItemData Serialize()
        {
            // Child order in the output follows dictionary enumeration: curve value, cold, then
            // warm, not the field order.
            var serializedFeatureItemData = new SerializedFeatureItemData(ReadableName, string.Empty, string.Empty, null);
            foreach (Parameter parameter in _parameters.Values)
            {
                serializedFeatureItemData.ItemValues.Add(parameter.Serialize());
            }
            return serializedFeatureItemData;
        }

        /// <summary>
        /// Validates all parameters of the Cct parameter and
        /// updates the status depending the most significant 
        /// error in the child parameters.
        /// </summary>
        public override void Validate()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Validate();
            }
            // Same ordering rule as Clip: combine the status only after every child has validated.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// This method copies the specified CCT parameter into an existing CCT parameter
        /// without creating a new instance.
        /// </summary>
        /// <param name="other">CCT parameter, that has to be copied into the existing CCT parameter.</param>
        public override void Copy(Parameter other)
        {
            // A null or non-CctCurves argument is ignored silently, leaving this record unchanged.
            var parameter = other as CctCurves;
            if (parameter != null)
            {
                // Copying goes into the existing child instances, so listeners stay attached and
                // each change raises ParameterChanged.
                CctCurveValueParameter.Copy(parameter.CctCurveValueParameter);
                WarmPercentageParameter.Copy(parameter.WarmPercentageParameter);
                ColdPercentageParameter.Copy(parameter.ColdPercentageParameter);
            }
        }

        /// <summary>
        /// This method compares two CctParameter
        /// and checks if they are equal.
        /// </summary>
        /// <param name="other">Other CctParameter that will be compared to the current CctParameter.</param>
        /// <returns>True, if the two parameters are equal; otherwise false.</returns>
        public override bool Equals(Parameter other)
        {
            var parameter = other as CctCurves;
            // Null or a different type compares unequal; otherwise all three children must be
            // equal.
            var ret = parameter != null;
            if (ret)
            {
                foreach (var pair in _parameters)
                {
                    // Both records build the dictionary with the same three keys, so this lookup
                    // does not throw.
                    ret &= pair.Value.Equals(parameter._parameters[pair.Key]);
                }
            }
            return ret;
        }

        #endregion publicMethods

        #region privatePublicMethods
        /// <summary>
        /// Eventhandler for parameterchanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="parameterChangedEventArgs"></param>
        void OnParameterChanged(object sender, ParameterChangedEventArgs parameterChangedEventArgs)
        {
            //Always notify of change in the cctcurvesrecord
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Parameters);
        }

        /// <summary>
        /// Add parameterchanged listener to all members
        /// </summary>
        void AddParameterChangedListener()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.ParameterChanged += OnParameterChanged;
            }
        }

        /// <summary>
        /// remove parameterchanged listener from all members
        /// </summary>
        void RemoveParameterChangedListener()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= OnParameterChanged;
            }
        }
        #endregion


    }
}
