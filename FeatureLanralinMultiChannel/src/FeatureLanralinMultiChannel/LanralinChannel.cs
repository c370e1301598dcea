/*
 * Wraps a single integer channel parameter in a composite Parameter. The child is kept in a
 * name-keyed dictionary, and Clip and Validate loop over every entry before combining the
 * children's statuses into this object's own status and message. Validity, serialization, copying
 * and equality all defer to the channel value. Any change the child reports is raised again on
 * this object as a Status change.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureLanralinMultiChannel
{
    public class LanralinChannel : Parameter
    {
        /// <summary>
        /// Children keyed by parameter name; Add would throw if the same name were registered
        /// twice.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        private readonly Parameter<int> _channel;

        public Parameter<int> Channel => _channel;

        /// <summary>
        /// The wrapper and its child share the LanralinChannel name, both with an empty readable
        /// name.
        /// </summary>
        public LanralinChannel(int minValue, int maxValue, int value) : base(LanralinMultiChannelParameters.LanralinChannel, "")
        {
            _channel = new Parameter<int>(LanralinMultiChannelParameters.LanralinChannel, "");
            _parameters.Add(LanralinMultiChannelParameters.LanralinChannel, _channel);

            _channel.Value = value;
            _channel.Min = minValue;
            _channel.Max = maxValue;

            SignUpToChildrenParameterChangedEvent();
        }

        public LanralinChannel(LanralinChannel other) : base(other.Name, other.ReadableName)
        {
            UnsignFromChildrenParameterChangedEvent();

            // The child comes from Clone rather than being shared by reference; the cast throws if
            // Clone does not return a Parameter<int>.
            _channel = (Parameter<int>)other.Channel.Clone();

            _parameters.Add(LanralinMultiChannelParameters.LanralinChannel, _channel);

            // Status and message are copied directly, so the clone keeps the original's validation
            // result without running Validate again.
            _status = other.Status;
            _message = other.StatusMessage;

            SignUpToChildrenParameterChangedEvent();
        }

        /// <summary>
        /// Validity depends only on the channel value, not on the stored status.
        /// </summary>
        public override bool IsValid => Channel.IsValid;

        public override object Clone()
        {
            return new LanralinChannel(this);
        }

        public override void Clip()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            // Status is recomputed after clipping, since clipped values can change it; the message
            // is passed by ref so the combined result can rewrite it.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            // The serialized form is the channel's own, with no wrapper data.
            return Channel.Serialize();
        }

        public override void Validate()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Input that is not an LanralinChannel is ignored without error.
        /// </summary>
        public override void Copy(Parameter other)
        {
            LanralinChannel otherLanralinChannel = other as LanralinChannel;

            if (otherLanralinChannel != null)
            {
                // Only the channel is copied; this object's status and message stay as they were.
                Channel.Copy(otherLanralinChannel.Channel);
            }
        }

        /// <summary>
        /// Equality ignores status and message; a null or non-LanralinChannel argument gives false.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            LanralinChannel otherLanralinChannel = other as LanralinChannel;

            if (otherLanralinChannel == null)
            {
                return false;
            }

            return Channel.Equals(otherLanralinChannel.Channel);
        }

        private void SignUpToChildrenParameterChangedEvent()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.ParameterChanged += OnChildrenParameterChanged;
            }
        }

        private void UnsignFromChildrenParameterChangedEvent()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= OnChildrenParameterChanged;
            }
        }

        private void OnChildrenParameterChanged(object sender, ParameterChangedEventArgs parameterChangedEventArgs)
        {
            // Whatever property changed on the child, it is reported upward as a Status change.
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Status);
        }
    }
}
