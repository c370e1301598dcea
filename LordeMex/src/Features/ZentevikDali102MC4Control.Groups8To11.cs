/*
 * Exposes one boolean property per group checkbox on this partial UserControl, and every property
 * follows the same pattern. A getter reads the checkbox itself. A setter keeps a separate backing
 * field, and only when the new value differs from that field does it hand the checkbox update to
 * Threading.ExecuteAction, along with this control.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
	public partial class ZentevikDali102MC4Control : UserControl
	{
		public bool Group8_2
		{
			get
			{
				// Each accessor checks for disposal first, so no access reaches the checkbox after
				// the control is disposed.
				VerifyObjectIsNotDisposed();
				return chkGroup8_2.Checked;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				// The comparison uses the cached field, not the checkbox state. For example, if
				// the field holds false, assigning false does nothing even when the checkbox shows
				// checked.
				if (_group8_2 != value)
				{
					// The field is written before the delegate runs, so a repeated assignment of
					// the same value is skipped even if the checkbox update is still pending.
					_group8_2 = value;
					// The anonymous delegate captures the setter's value, so it applies the value
					// that was assigned.
					Threading.ExecuteAction(delegate
					{
						chkGroup8_2.Checked = value;
					}, this);
				}
			}
		}

		public bool Group8_3
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return chkGroup8_3.Checked;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				// The same rule holds here: only a change relative to _group8_3 triggers a
				// checkbox update.
				if (_group8_3 != value)
				{
					_group8_3 = value;
					Threading.ExecuteAction(delegate
					{
						chkGroup8_3.Checked = value;
					}, this);
				}
			}
		}

		public bool Group9
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return chkGroup9.Checked;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_group9 != value)
				{
					_group9 = value;
					Threading.ExecuteAction(delegate
					{
						chkGroup9.Checked = value;
					}, this);
				}
			}
		}

		public bool Group9_2
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return chkGroup9_2.Checked;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_group9_2 != value)
				{
					_group9_2 = value;
					Threading.ExecuteAction(delegate
					{
						chkGroup9_2.Checked = value;
					}, this);
				}
			}
		}

		public bool Group9_3
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return chkGroup9_3.Checked;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_group9_3 != value)
				{
					_group9_3 = value;
					Threading.ExecuteAction(delegate
					{
						chkGroup9_3.Checked = value;
					}, this);
				}
			}
		}

		public bool Group10
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return chkGroup10.Checked;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_group10 != value)
				{
					_group10 = value;
					Threading.ExecuteAction(delegate
					{
						chkGroup10.Checked = value;
					}, this);
				}
			}
		}

		public bool Group10_2
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return chkGroup10_2.Checked;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_group10_2 != value)
				{
					_group10_2 = value;
					Threading.ExecuteAction(delegate
					{
						chkGroup10_2.Checked = value;
					}, this);
				}
			}
		}

		public bool Group10_3
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return chkGroup10_3.Checked;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_group10_3 != value)
				{
					_group10_3 = value;
					Threading.ExecuteAction(delegate
					{
						chkGroup10_3.Checked = value;
					}, this);
				}
			}
		}

		public bool Group11
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return chkGroup11.Checked;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				if (_group11 != value)
				{
					_group11 = value;
					Threading.ExecuteAction(delegate
					{
						chkGroup11.Checked = value;
					}, this);
				}
			}
		}

		public bool Group11_2
		{
			get
			{
				VerifyObjectIsNotDisposed();
				return chkGroup11_2.Checked;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				// The same rule holds here: only a change relative to _group11_2 triggers a
				// checkbox update.
				if (_group11_2 != value)
				{
					_group11_2 = value;
					Threading.ExecuteAction(delegate
					{
						chkGroup11_2.Checked = value;
					}, this);
				}
			}
		}
	}
}
