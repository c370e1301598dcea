/*
 * Byte parameter that can be switched off. While shut-down support is off, reads return the fixed
 * disabled value given to the constructor.
 */
using FeatureGenerics.ViewModel;
namespace FeatureDriverTemperatureProtection {
    public class ShutDownParameter : Parameter<byte> {
        private readonly byte _shutDownDisabledValue;
        private bool _hasShutDown;
        public ShutDownParameter(string valueName, string readableValueName, byte shutDownDisabledValue) : base(valueName, readableValueName) {
            // Shut-down support starts on only when the resolved value is nonzero.
            _hasShutDown = ValueResolver.cj(1) != 0;
            _shutDownDisabledValue = shutDownDisabledValue;
        }
        public override byte Value {
            get {
                if (_hasShutDown) {
                    return base.Value;
                }
                return _shutDownDisabledValue;
            }
            set {
                // Writes are dropped while support is off, so the earlier base value comes back
                // once SetHasShutdown(true) is called.
                if (_hasShutDown) {
                    base.Value = value;
                }
            }
        }
        public void SetHasShutdown(bool hasShutdown) {
            _hasShutDown = hasShutdown;
        }
    }
}
