/*
 * Keeps ten byte-valued scene settings, from Scene8_3 to Scene11_3, each paired with a private
 * byte field and a ZentevikNumericUpDown spinner. Every property follows one pattern. The getter
 * reads the spinner's current Value. The setter checks the control is not disposed, records the
 * new value in its field, and passes Threading.ExecuteAction a delegate, along with this control,
 * that copies the value into the spinner.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;
using Languages;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : UserControl
    {
	/// <summary>
	/// These fields hold the last value given to each property's setter; the getters read the
	/// spinners instead.
	/// </summary>
	private byte _scene9;
	private byte _scene10;
	private byte _scene11;
	private byte _scene9_2;
	private byte _scene10_2;
	private byte _scene11_2;
	private byte _scene8_3;
	private byte _scene9_3;
	private byte _scene10_3;
	private byte _scene11_3;

	/// <summary>
	/// Each spinner's Value is what its property's getter returns.
	/// </summary>
	private ZentevikNumericUpDown nudScene9;

	private ZentevikNumericUpDown nudScene10;

	private ZentevikNumericUpDown nudScene11;

	private ZentevikNumericUpDown nudScene9_2;

	private ZentevikNumericUpDown nudScene10_2;

	private ZentevikNumericUpDown nudScene11_2;

	private ZentevikNumericUpDown nudScene8_3;

	private ZentevikNumericUpDown nudScene9_3;

	private ZentevikNumericUpDown nudScene10_3;

	private ZentevikNumericUpDown nudScene11_3;

        public byte Scene8_3
        {
            // Converting the decimal Value to byte drops any fraction, so 3.7 gives 3. It throws
            // OverflowException if the Value lies outside 0 to 255.
            get { ThrowIfDisposed();
				return (byte)nudScene8_3.Value;
			}
            set {
			ThrowIfDisposed();
			// The setter compares against the stored field, not the spinner. Setting 5 twice in a
			// row does nothing the second time, even if the spinner now shows something else.
			if (_scene8_3 != value)
			{
				_scene8_3 = value;
				// The delegate captures the value argument, so it writes the number given to this
				// setter whenever ExecuteAction runs it.
				Threading.ExecuteAction(
					delegate() {
						// Compares decimal with byte, so a spinner already showing 7 is not
						// assigned 7 again.
						if (nudScene8_3.Value != value)
							nudScene8_3.Value = value;
					}, this
					);
			}
			}
        }
        public byte Scene9
        {
            get { ThrowIfDisposed();
				return (byte)nudScene9.Value;
			}
            set {
			ThrowIfDisposed();
			if (_scene9 != value)
			{
				_scene9 = value;
				Threading.ExecuteAction(
					delegate() {
						if (nudScene9.Value != value)
							nudScene9.Value = value;
					}, this
					);
			}
			}
        }
        public byte Scene9_2
        {
            get { ThrowIfDisposed();
				return (byte)nudScene9_2.Value;
			}
            set {
			ThrowIfDisposed();
			if (_scene9_2 != value)
			{
				_scene9_2 = value;
				Threading.ExecuteAction(
					delegate() {
						if (nudScene9_2.Value != value)
							nudScene9_2.Value = value;
					}, this
					);
			}
			}
        }
        public byte Scene9_3
        {
            get { ThrowIfDisposed();
				return (byte)nudScene9_3.Value;
			}
            set {
			ThrowIfDisposed();
			if (_scene9_3 != value)
			{
				_scene9_3 = value;
				Threading.ExecuteAction(
					delegate() {
						if (nudScene9_3.Value != value)
							nudScene9_3.Value = value;
					}, this
					);
			}
			}
        }
        public byte Scene10
        {
            // Same pattern as Scene8_3: reads nudScene10, while the setter below compares against
            // _scene10.
            get { ThrowIfDisposed();
				return (byte)nudScene10.Value;
			}
            set {
			ThrowIfDisposed();
			if (_scene10 != value)
			{
				_scene10 = value;
				Threading.ExecuteAction(
					delegate() {
						if (nudScene10.Value != value)
							nudScene10.Value = value;
					}, this
					);
			}
			}
        }
        public byte Scene10_2
        {
            get { ThrowIfDisposed();
				return (byte)nudScene10_2.Value;
			}
            set {
			ThrowIfDisposed();
			if (_scene10_2 != value)
			{
				_scene10_2 = value;
				Threading.ExecuteAction(
					delegate() {
						if (nudScene10_2.Value != value)
							nudScene10_2.Value = value;
					}, this
					);
			}
			}
        }
        public byte Scene10_3
        {
            get { ThrowIfDisposed();
				return (byte)nudScene10_3.Value;
			}
            set {
			ThrowIfDisposed();
			if (_scene10_3 != value)
			{
				_scene10_3 = value;
				Threading.ExecuteAction(
					delegate() {
						if (nudScene10_3.Value != value)
							nudScene10_3.Value = value;
					}, this
					);
			}
			}
        }
        public byte Scene11
        {
            get { ThrowIfDisposed();
				return (byte)nudScene11.Value;
			}
            set {
			ThrowIfDisposed();
			// Only a value different from _scene11 reaches ExecuteAction; an equal value leaves
			// both the field and the spinner alone.
			if (_scene11 != value)
			{
				_scene11 = value;
				Threading.ExecuteAction(
					delegate() {
						if (nudScene11.Value != value)
							nudScene11.Value = value;
					}, this
					);
			}
			}
        }
        public byte Scene11_2
        {
            get { ThrowIfDisposed();
				return (byte)nudScene11_2.Value;
			}
            set {
			ThrowIfDisposed();
			if (_scene11_2 != value)
			{
				_scene11_2 = value;
				Threading.ExecuteAction(
					delegate() {
						if (nudScene11_2.Value != value)
							nudScene11_2.Value = value;
					}, this
					);
			}
			}
        }
        public byte Scene11_3
        {
            get { ThrowIfDisposed();
				return (byte)nudScene11_3.Value;
			}
            set {
			ThrowIfDisposed();
			if (_scene11_3 != value)
			{
				_scene11_3 = value;
				Threading.ExecuteAction(
					delegate() {
						// Writes only when nudScene11_3 differs from the value the setter
						// received.
						if (nudScene11_3.Value != value)
							nudScene11_3.Value = value;
					}, this
					);
			}
			}
        }
    }
}
