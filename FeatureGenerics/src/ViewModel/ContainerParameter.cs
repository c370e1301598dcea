/*
 * Combines an ordered list of child parameters of type T into one parameter whose validity, status
 * message, equality, text and serialized form are all built from its children. The list reports
 * its own edits and its children's ParameterChanged events through CollectionChanged, and this
 * class re-raises each of these as ParameterChanged with PropertyName.Any. Copy, the copying
 * constructor and the Parameters setter each move that subscription so that only the current list
 * is listened to.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace FeatureGenerics.ViewModel
{
    public class ContainerParameter<T> : Parameter where T : Parameter
    {

        #region Members

        /// <summary>
        /// Always subscribed to ParameterCollectionChanged, so any code that swaps or rebuilds this
        /// list must move that subscription with it.
        /// </summary>
        private ParameterList<T> _parameters = new ParameterList<T>();

        #endregion

        #region Constructors

        public ContainerParameter(string name, string readableName="") : base(name, readableName)
        {
            _parameters.CollectionChanged += ParameterCollectionChanged;
        }

        /// <summary>
        /// Used by Clone: each child is cloned so the copy shares no child objects, and the handler
        /// is attached only after filling, so building the copy raises no events.
        /// </summary>
        private ContainerParameter(ContainerParameter<T> containerParameter) : 
            base(containerParameter.Name, containerParameter.ReadableName)
        {
            foreach (var parameter in containerParameter.Parameters)
            {
                _parameters.Add((T)parameter.Clone());
            }
            _parameters.CollectionChanged += ParameterCollectionChanged;

            Unit = containerParameter.Unit;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Joins every child's message with no separator, then appends this container's own
        /// message.
        /// </summary>
        public override string StatusMessage => _parameters.Aggregate(string.Empty, (current, parameter) => current + parameter.StatusMessage) + _message;

        public ParameterList<T> Parameters
        {
            get { return _parameters; }
            set
            {
                // Assigning an equal sequence raises nothing, and a null value makes SequenceEqual
                // throw ArgumentNullException.
                if (!_parameters.SequenceEqual(value))
                {
                    // Detaching from the old list stops its later edits from raising events on
                    // this container.
                    _parameters.CollectionChanged -= ParameterCollectionChanged;
                    _parameters = value;
                    _parameters.CollectionChanged += ParameterCollectionChanged;
                    InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Parameters);
                }
            }
        }

        public override bool IsValid
        {
            get
            {
                // An explicit Invalid status wins; otherwise the result is the AND of all
                // children, so an empty container counts as valid.
                if (_status == ParameterStatus.Invalid)
                    return false;
                else
                {
                    var valid = true;
                    foreach (T parameter in Parameters)
                        valid &= parameter.IsValid;
                    return valid;
                }
            }
        }

        #endregion

        #region Methods (public)

        public override void Copy(Parameter other)
        {
            // Throws InvalidCastException when other is not a ContainerParameter<T>.
            var otherParameter = (ContainerParameter<T>)other;

            // Detached while rebuilding so that Clear and each Add do not raise an event apiece; a
            // single Any event follows at the end.
            _parameters.CollectionChanged -= ParameterCollectionChanged;

            _parameters.Clear();
            foreach (var parameter in otherParameter.Parameters)
            {
                _parameters.Add((T)parameter.Clone());
            }
            _status = otherParameter.Status;
            _message = otherParameter.StatusMessage;

            Unit = other.Unit;

            Name = other.Name;
            ReadableName = other.ReadableName;

            _parameters.CollectionChanged += ParameterCollectionChanged;

            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Any);
        }

        public override object Clone()
        {
            return new ContainerParameter<T>(this);
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            foreach (T parameter in Parameters)
            {
                str.Append(string.Format("{0}{1} = {2}{3}", parameter.Name, "", parameter, Environment.NewLine));
            }
            return str.ToString();
        }

        /// <summary>
        /// Only the child lists are compared, position by position, so the same children in a
        /// different order are unequal; names and units are ignored.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            var otherContainerParameter = other as ContainerParameter<T>;

            if (otherContainerParameter == null)
                return false;

            if (_parameters.Count != otherContainerParameter._parameters.Count)
                return false;

            bool equals = true;
            for (int i = 0; i < _parameters.Count; i++)
            {
                equals &= _parameters[i].Equals(otherContainerParameter._parameters[i]);
            }

            return equals;
        }

        /// <summary>
        /// After clipping the children, the container is marked Valid and its own message cleared
        /// without revalidating them.
        /// </summary>
        public override void Clip()
        {
            foreach (T parameter in Parameters)
                parameter.Clip();
            _status = ParameterStatus.Valid;
            _message = string.Empty;
        }

        public override void Validate()
        {
            _status = ParameterStatus.Valid;
            _message = string.Empty;

            // An empty container stays Valid with an empty message.
            if ((Parameters.Count == 0))
                return;

            var messages = new List<string>();
            foreach (T parameter in Parameters)
            {
                parameter.Validate();
                if (!parameter.IsValid)
                {
                    _status = ParameterStatus.Invalid;
                    if (!string.IsNullOrEmpty(parameter.StatusMessage))
                        messages.Add(parameter.StatusMessage);
                }
            }
            // For example, three children of which two are invalid with messages a and b give
            // Invalid and the text a, newline, b; invalid children with no message add nothing.
            _message = string.Join(Environment.NewLine, messages.ToArray());
        }

        /// <summary>
        /// Builds a node named by ReadableName with an empty value and unit, holding one serialized
        /// entry per child in list order.
        /// </summary>
        public override SerializedFeatureItemData Serialize()
        {
            var serializedData = new SerializedFeatureItemData(ReadableName);
            foreach (var parameter in Parameters)
            {
                serializedData.ItemValues.Add(parameter.Serialize());
            }
            return serializedData;
        }

        #endregion

        #region Methods (private)

        private void ParameterCollectionChanged(object sender, EventArgs eventArgs)
        {
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Any);
        }
        #endregion
    }
}
