/*
 * Exposes the group checkboxes from 10_2 through 15 as bool properties, each built the same way.
 * The getter checks disposal, then reads the checkbox's Checked state directly. The setter checks
 * disposal and compares the new value with a private cached field. Only when they differ does it
 * store the value and hand the checkbox write to Threading.ExecuteAction together with this
 * control. Reads therefore come from the checkbox, while change detection comes from the last
 * value set through the property.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
	public partial class ZentevikDali102DCControl : UserControl
	{
		public bool Group10_2
		{
			get
			{
				EnsureNotDisposed();
				// Reads the live checkbox rather than _group10_2, so a change made on the checkbox
				// itself shows up here.
				return this.chkGroup10_2.Checked;
			}
			set
			{
				EnsureNotDisposed();
				// Compares with the cached field, not the checkbox: if the checkbox was unchecked
				// without _group10_2 changing, setting true again finds the field already true and
				// writes nothing.
				if (this._group10_2 != value)
				{
					// The field is updated before the checkbox write is handed off, so the next
					// set of the same value is skipped.
					this._group10_2 = value;
					// The checkbox write goes through Threading.ExecuteAction with this control
					// passed along, rather than setting Checked here directly.
					Threading.ExecuteAction(() => { this.chkGroup10_2.Checked = value; }, this);
				}
			}
		}

		public bool Group11
		{
			get
			{
				EnsureNotDisposed();
				return this.chkGroup11.Checked;
			}
			set
			{
				EnsureNotDisposed();
				if (this._group11 != value)
				{
					this._group11 = value;
					Threading.ExecuteAction(() => { this.chkGroup11.Checked = value; }, this);
				}
			}
		}

		public bool Group11_2
		{
			get
			{
				EnsureNotDisposed();
				return this.chkGroup11_2.Checked;
			}
			set
			{
				EnsureNotDisposed();
				if (this._group11_2 != value)
				{
					this._group11_2 = value;
					Threading.ExecuteAction(() => { this.chkGroup11_2.Checked = value; }, this);
				}
			}
		}

		public bool Group12
		{
			get
			{
				EnsureNotDisposed();
				return this.chkGroup12.Checked;
			}
			set
			{
				EnsureNotDisposed();
				if (this._group12 != value)
				{
					this._group12 = value;
					Threading.ExecuteAction(() => { this.chkGroup12.Checked = value; }, this);
				}
			}
		}

		public bool Group12_2
		{
			get
			{
				EnsureNotDisposed();
				return this.chkGroup12_2.Checked;
			}
			set
			{
				EnsureNotDisposed();
				if (this._group12_2 != value)
				{
					this._group12_2 = value;
					Threading.ExecuteAction(() => { this.chkGroup12_2.Checked = value; }, this);
				}
			}
		}

		public bool Group13
		{
			get
			{
				EnsureNotDisposed();
				return this.chkGroup13.Checked;
			}
			set
			{
				EnsureNotDisposed();
				if (this._group13 != value)
				{
					this._group13 = value;
					Threading.ExecuteAction(() => { this.chkGroup13.Checked = value; }, this);
				}
			}
		}

		public bool Group13_2
		{
			get
			{
				EnsureNotDisposed();
				return this.chkGroup13_2.Checked;
			}
			set
			{
				EnsureNotDisposed();
				if (this._group13_2 != value)
				{
					this._group13_2 = value;
					Threading.ExecuteAction(() => { this.chkGroup13_2.Checked = value; }, this);
				}
			}
		}

		public bool Group14
		{
			get
			{
				EnsureNotDisposed();
				return this.chkGroup14.Checked;
			}
			set
			{
				EnsureNotDisposed();
				if (this._group14 != value)
				{
					this._group14 = value;
					Threading.ExecuteAction(() => { this.chkGroup14.Checked = value; }, this);
				}
			}
		}

		public bool Group14_2
		{
			get
			{
				EnsureNotDisposed();
				return this.chkGroup14_2.Checked;
			}
			set
			{
				EnsureNotDisposed();
				if (this._group14_2 != value)
				{
					this._group14_2 = value;
					Threading.ExecuteAction(() => { this.chkGroup14_2.Checked = value; }, this);
				}
			}
		}

		public bool Group15
		{
			get
			{
				EnsureNotDisposed();
				return this.chkGroup15.Checked;
			}
			set
			{
				EnsureNotDisposed();
				// As with every group above, a value equal to _group15 skips the checkbox write
				// entirely, leaving only the disposal check.
				if (this._group15 != value)
				{
					this._group15 = value;
					Threading.ExecuteAction(() => { this.chkGroup15.Checked = value; }, this);
				}
			}
		}
	}
}
