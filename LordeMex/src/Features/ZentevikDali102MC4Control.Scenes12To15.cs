/*
 * Exposes ten scene values as byte properties, each tied to a numeric control named nud plus the
 * property name and a private field named _scene plus the same suffix. A read returns the
 * control's current Value cast to byte, so it shows whatever the control holds at that moment. A
 * write first compares against the private field and stores the new value there. Only then does it
 * pass the assignment to the control through Threading.ExecuteAction, together with this control.
 * Every accessor calls AssertNotDisposed before it touches a field or control.
 */
using System.Windows.Forms;
using LordeMex;
using Utility;

namespace LordeMex.Features
{
	public partial class ZentevikDali102MC4Control : UserControl
	{
		/// <summary>
		/// Scene12_2 sets the pattern that every scene property in this part repeats: the control's
		/// Value is the source for reads, and the field is the source for change detection.
		/// </summary>
		public byte Scene12_2
		{
			get
			{
                AssertNotDisposed();
                // The explicit decimal-to-byte cast drops any fraction and throws
                // OverflowException if Value lies outside 0 to 255.
                return (byte)nudScene12_2.Value;
			}
			set
			{
                AssertNotDisposed();
                // The check uses the cached field rather than the control, so setting the same
                // byte twice in a row, for example 7 then 7, reaches the control only once.
                if (_scene12_2 != value)
                {
                    _scene12_2 = value;
                    // The lambda captures value, so the control receives the same byte that was
                    // stored in the field, whenever the action runs.
                    Threading.ExecuteAction(() => {
                        // The byte widens implicitly to the decimal type of Value.
                        nudScene12_2.Value = value;
                    }, this);
                }
			}
		}

		public byte Scene12_3
		{
			get
			{
                AssertNotDisposed();
                return (byte)nudScene12_3.Value;
            }
			set
			{
                AssertNotDisposed();
                if (_scene12_3 != value)
                {
                    _scene12_3 = value;
                    Threading.ExecuteAction(() => {
                        nudScene12_3.Value = value;
                    }, this);
                }
			}
		}

		public byte Scene13
		{
			get
			{
                AssertNotDisposed();
                return (byte)nudScene13.Value;
			}
			set
			{
                AssertNotDisposed();
                if (_scene13 != value)
                {
                    _scene13 = value;
                    Threading.ExecuteAction(() => {
                        nudScene13.Value = value;
                    }, this);
                }
			}
		}

		public byte Scene13_2
		{
			get
			{
                AssertNotDisposed();
                return (byte)nudScene13_2.Value;
			}
			set
			{
                AssertNotDisposed();
                if (_scene13_2 != value)
                {
                    _scene13_2 = value;
                    Threading.ExecuteAction(() => {
                        nudScene13_2.Value = value;
                    }, this);
                }
			}
		}

		public byte Scene13_3
		{
			get
			{
                AssertNotDisposed();
                return (byte)nudScene13_3.Value;
			}
			set
			{
                AssertNotDisposed();
                if (_scene13_3 != value)
                {
                    _scene13_3 = value;
                    Threading.ExecuteAction(() => {
                        nudScene13_3.Value = value;
                    }, this);
                }
			}
		}

		public byte Scene14
		{
			get
			{
                AssertNotDisposed();
                return (byte)nudScene14.Value;
			}
			set
			{
                AssertNotDisposed();
                if (_scene14 != value)
                {
                    _scene14 = value;
                    Threading.ExecuteAction(() => {
                        nudScene14.Value = value;
                    }, this);
                }
			}
		}

		public byte Scene14_2
		{
			get
			{
                AssertNotDisposed();
                return (byte)nudScene14_2.Value;
			}
			set
			{
                AssertNotDisposed();
                if (_scene14_2 != value)
                {
                    _scene14_2 = value;
                    Threading.ExecuteAction(() => {
                        nudScene14_2.Value = value;
                    }, this);
                }
			}
		}

		public byte Scene14_3
		{
			get
			{
                AssertNotDisposed();
                return (byte)nudScene14_3.Value;
			}
			set
			{
                AssertNotDisposed();
                if (_scene14_3 != value)
                {
                    _scene14_3 = value;
                    Threading.ExecuteAction(() => {
                        nudScene14_3.Value = value;
                    }, this);
                }
			}
		}

		public byte Scene15
		{
			get
			{
                AssertNotDisposed();
                return (byte)nudScene15.Value;
			}
			set
			{
                AssertNotDisposed();
                if (_scene15 != value)
                {
                    _scene15 = value;
                    Threading.ExecuteAction(() => {
                        nudScene15.Value = value;
                    }, this);
                }
			}
		}

		/// <summary>
		/// Scene15_2 ends this group and keeps the same order: the field is updated before the
		/// control, so a later set compares against the new value even before the control shows it.
		/// </summary>
		public byte Scene15_2
		{
			get
			{
                AssertNotDisposed();
                return (byte)nudScene15_2.Value;
			}
			set
			{
                AssertNotDisposed();
                if (_scene15_2 != value)
                {
                    _scene15_2 = value;
                    Threading.ExecuteAction(() =>
                    {
                        nudScene15_2.Value = value;
                    }, this);
                }
			}
		}
	}
}
