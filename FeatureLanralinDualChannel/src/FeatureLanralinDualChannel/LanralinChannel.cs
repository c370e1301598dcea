using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureLanralinDualChannel
{
    /// <summary>
    /// Parameter wrapping the current of one channel. Validity, serialization, copying and
    /// equality all go through that one child.
    /// </summary>
    public class LanralinChannel : Parameter
    {
        public Parameter<int> Channel { get; }

        public LanralinChannel(int minValue, int maxValue, int value) : base(LanralinDualChannelParameters.LanralinChannel, "")
        {
            Channel = new Parameter<int>(LanralinDualChannelParameters.LanralinChannel, "");
            Channel.Value = value;
            Channel.Min = minValue;
            Channel.Max = maxValue;
            Channel.ParameterChanged += OnChannelChanged;
        }

        /// <summary>
        /// Copy constructor: clones the child and carries over status and message.
        /// </summary>
        private LanralinChannel(LanralinChannel other) : base(other.Name, other.ReadableName)
        {
            Channel = (Parameter<int>)other.Channel.Clone();
            _status = other.Status;
            _message = other.StatusMessage;
            Channel.ParameterChanged += OnChannelChanged;
        }

        public override bool IsValid => Channel.IsValid;

        public override object Clone()
        {
            return new LanralinChannel(this);
        }

        public override void Clip()
        {
            Channel.Clip();
            _status = ViewModelUtility.GetCombinedStatus(new List<Parameter> { Channel }, ref _message);
        }

        public override void Validate()
        {
            Channel.Validate();
            _status = ViewModelUtility.GetCombinedStatus(new List<Parameter> { Channel }, ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            return Channel.Serialize();
        }

        /// <summary>
        /// Input that is not a LanralinChannel is ignored.
        /// </summary>
        public override void Copy(Parameter other)
        {
            if (other is LanralinChannel otherChannel)
            {
                Channel.Copy(otherChannel.Channel);
            }
        }

        /// <summary>
        /// Only the channel values are compared; status and message are not.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            return other is LanralinChannel otherChannel && Channel.Equals(otherChannel.Channel);
        }

        /// <summary>
        /// A change of the channel is reported as a status change of this parameter.
        /// </summary>
        private void OnChannelChanged(object sender, ParameterChangedEventArgs e)
        {
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Status);
        }
    }
}
