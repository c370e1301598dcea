/*
 * Wraps a parameter so it can be hidden: while hidden it reads as a fixed disabled value and
 * ignores writes. SetHasParameter makes it visible again with its earlier stored value intact.
 */
using System;
using FeatureGenerics.ViewModel;

namespace FeatureDriverTemperatureProtection
{
    public class DynamicVisibilityParameter<T> : Parameter<T> where T : IComparable, IEquatable<T>
    {
        private readonly T _disabledValue;
        private bool _hasParameter;

        public DynamicVisibilityParameter(string valueName, string readableValueName, T disabledValue) : base(valueName, readableValueName)
        {
            // Starts out available, as ShutDownParameter does; SetHasParameter switches it off.
            _hasParameter = true;
            _disabledValue = disabledValue;
        }

        public override T Value
        {
            // While hidden, reads return the disabled value instead of the stored one.
            get => _hasParameter ? base.Value : _disabledValue;
            set
            {
                // Writes made while hidden are dropped, not kept for later.
                if (_hasParameter)
                {
                    base.Value = value;
                }
            }
        }

        public void SetHasParameter(bool hasParameter)
        {
            _hasParameter = hasParameter;
        }
    }
}
