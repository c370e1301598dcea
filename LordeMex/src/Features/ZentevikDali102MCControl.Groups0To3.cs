/*
 * Exposes ten boolean group flags, each backed by one checkbox and one _group field. Reads come
 * straight from the checkbox. Writes update the field and pass the checkbox change to
 * Threading.ExecuteAction. The field and the checkbox are therefore two separate copies of each
 * flag's state.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
	public partial class ZentevikDali102MCControl : UserControl
	{
		/// <summary>
		/// Every GroupN property below follows this pattern. The getter calls ThrowIfDisposed() and then reads
		/// its checkbox. The setter stores the value in its _group field and hands a delegate to
		/// Threading.ExecuteAction only when the value changes.
		/// </summary>
		public bool Group0_3
		{
			get
			{
				this.ThrowIfDisposed();
				// The getter returns the checkbox state, not _group0_3, so a read after a set
				// shows the new value only once the handed-over delegate has run.
				return this.chkGroup0_3.Checked;
			}
			set
			{
				this.ThrowIfDisposed();
				// Setting the value that is already stored queues nothing, so repeated sets cost
				// only the ThrowIfDisposed() call.
				if (this._group0_3 != value)
				{
					this._group0_3 = value;
					Threading.ExecuteAction(delegate
					{
						// The anonymous method captures the setter's value parameter, so it writes
						// the value from this call even if a later set changes _group0_3 first.
						this.chkGroup0_3.Checked = value;
					}, this);
				}
			}
		}

		public bool Group1
		{
			get
			{
				this.ThrowIfDisposed();
				return this.chkGroup1.Checked;
			}
			set
			{
				this.ThrowIfDisposed();
				// The comparison is against _group1, not chkGroup1.Checked. If the box was changed
				// some other way, setting the field's current value still queues nothing.
				if (this._group1 != value)
				{
					this._group1 = value;
					Threading.ExecuteAction(delegate
					{
						this.chkGroup1.Checked = value;
					}, this);
				}
			}
		}

		public bool Group1_2
		{
			get
			{
				this.ThrowIfDisposed();
				return this.chkGroup1_2.Checked;
			}
			set
			{
				this.ThrowIfDisposed();
				if (this._group1_2 != value)
				{
					this._group1_2 = value;
					Threading.ExecuteAction(delegate
					{
						this.chkGroup1_2.Checked = value;
					}, this);
				}
			}
		}

		public bool Group1_3
		{
			get
			{
				this.ThrowIfDisposed();
				return this.chkGroup1_3.Checked;
			}
			set
			{
				this.ThrowIfDisposed();
				if (this._group1_3 != value)
				{
					this._group1_3 = value;
					Threading.ExecuteAction(delegate
					{
						this.chkGroup1_3.Checked = value;
					}, this);
				}
			}
		}

		public bool Group2
		{
			get
			{
				this.ThrowIfDisposed();
				return this.chkGroup2.Checked;
			}
			set
			{
				this.ThrowIfDisposed();
				// Example: with _group2 false, setting Group2 to true stores true and queues one
				// delegate. Setting it to true again finds the field equal and queues none.
				if (this._group2 != value)
				{
					this._group2 = value;
					Threading.ExecuteAction(delegate
					{
						this.chkGroup2.Checked = value;
					}, this);
				}
			}
		}

		public bool Group2_2
		{
			get
			{
				this.ThrowIfDisposed();
				return this.chkGroup2_2.Checked;
			}
			set
			{
				this.ThrowIfDisposed();
				if (this._group2_2 != value)
				{
					this._group2_2 = value;
					Threading.ExecuteAction(delegate
					{
						this.chkGroup2_2.Checked = value;
					}, this);
				}
			}
		}

		public bool Group2_3
		{
			get
			{
				this.ThrowIfDisposed();
				return this.chkGroup2_3.Checked;
			}
			set
			{
				this.ThrowIfDisposed();
				if (this._group2_3 != value)
				{
					this._group2_3 = value;
					Threading.ExecuteAction(delegate
					{
						this.chkGroup2_3.Checked = value;
					}, this);
				}
			}
		}

		public bool Group3
		{
			get
			{
				this.ThrowIfDisposed();
				return this.chkGroup3.Checked;
			}
			set
			{
				this.ThrowIfDisposed();
				if (this._group3 != value)
				{
					// The field is written before the delegate is handed over, so a repeated set
					// with the same value made during that call already counts as unchanged.
					this._group3 = value;
					Threading.ExecuteAction(delegate
					{
						this.chkGroup3.Checked = value;
					}, this);
				}
			}
		}

		public bool Group3_2
		{
			get
			{
				this.ThrowIfDisposed();
				return this.chkGroup3_2.Checked;
			}
			set
			{
				this.ThrowIfDisposed();
				if (this._group3_2 != value)
				{
					this._group3_2 = value;
					Threading.ExecuteAction(delegate
					{
						this.chkGroup3_2.Checked = value;
					}, this);
				}
			}
		}

		public bool Group3_3
		{
			get
			{
				this.ThrowIfDisposed();
				return this.chkGroup3_3.Checked;
			}
			set
			{
				this.ThrowIfDisposed();
				if (this._group3_3 != value)
				{
					this._group3_3 = value;
					Threading.ExecuteAction(delegate
					{
						this.chkGroup3_3.Checked = value;
					}, this);
				}
			}
		}
	}
}
