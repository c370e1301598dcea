/*
 * Exposes ten checkboxes of this control as bool properties, each paired with a private backing
 * field. Every getter reads its checkbox directly. Every setter checks the new value against the
 * backing field, stores it there, and passes the checkbox assignment to
 * Utility.Threading.ExecuteAction along with this control. Both accessors call ThrowIfDisposed
 * before anything else.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features;

public partial class ZentevikDali102MCControl : UserControl
{
	/// <summary>
	/// The getter reads chkGroup10_3, but the setter compares against _group10_3. A value equal to
	/// the last one set through this property is therefore ignored, even if the checkbox has
	/// changed since.
	/// </summary>
	public bool Group10_3
	{
		get
		{
			ThrowIfDisposed();
			return chkGroup10_3.Checked;
		}
		set
		{
			ThrowIfDisposed();
			if (_group10_3 != value)
			{
				// The field is updated before ExecuteAction runs, so the next setter call compares
				// against the new value whenever the checkbox assignment happens.
				_group10_3 = value;
				// The lambda captures value, which is never reassigned, so the checkbox receives
				// this call's value even if the action runs later.
				Utility.Threading.ExecuteAction(new Action(() => chkGroup10_3.Checked = value), this);
			}
		}
	}

	public bool Group11
	{
		get
		{
			ThrowIfDisposed();
			return chkGroup11.Checked;
		}
		set
		{
			ThrowIfDisposed();
			if (_group11 != value)
			{
				_group11 = value;
				Utility.Threading.ExecuteAction(new Action(() => chkGroup11.Checked = value), this);
			}
		}
	}

	public bool Group11_2
	{
		get
		{
			ThrowIfDisposed();
			return chkGroup11_2.Checked;
		}
		set
		{
			ThrowIfDisposed();
			if (_group11_2 != value)
			{
				_group11_2 = value;
				Utility.Threading.ExecuteAction(new Action(() => chkGroup11_2.Checked = value), this);
			}
		}
	}

	public bool Group11_3
	{
		get
		{
			ThrowIfDisposed();
			return chkGroup11_3.Checked;
		}
		set
		{
			ThrowIfDisposed();
			if (_group11_3 != value)
			{
				_group11_3 = value;
				Utility.Threading.ExecuteAction(new Action(() => chkGroup11_3.Checked = value), this);
			}
		}
	}

	/// <summary>
	/// Same pattern as Group10_3, using _group12 and chkGroup12.
	/// </summary>
	public bool Group12
	{
		get
		{
			ThrowIfDisposed();
			return chkGroup12.Checked;
		}
		set
		{
			ThrowIfDisposed();
			if (_group12 != value)
			{
				_group12 = value;
				Utility.Threading.ExecuteAction(new Action(() => chkGroup12.Checked = value), this);
			}
		}
	}

	public bool Group12_2
	{
		get
		{
			ThrowIfDisposed();
			return chkGroup12_2.Checked;
		}
		set
		{
			ThrowIfDisposed();
			if (_group12_2 != value)
			{
				_group12_2 = value;
				Utility.Threading.ExecuteAction(new Action(() => chkGroup12_2.Checked = value), this);
			}
		}
	}

	public bool Group12_3
	{
		get
		{
			ThrowIfDisposed();
			return chkGroup12_3.Checked;
		}
		set
		{
			ThrowIfDisposed();
			if (_group12_3 != value)
			{
				_group12_3 = value;
				Utility.Threading.ExecuteAction(new Action(() => chkGroup12_3.Checked = value), this);
			}
		}
	}

	public bool Group13
	{
		get
		{
			ThrowIfDisposed();
			return chkGroup13.Checked;
		}
		set
		{
			ThrowIfDisposed();
			if (_group13 != value)
			{
				_group13 = value;
				Utility.Threading.ExecuteAction(new Action(() => chkGroup13.Checked = value), this);
			}
		}
	}

	public bool Group13_2
	{
		get
		{
			ThrowIfDisposed();
			return chkGroup13_2.Checked;
		}
		set
		{
			ThrowIfDisposed();
			if (_group13_2 != value)
			{
				_group13_2 = value;
				Utility.Threading.ExecuteAction(new Action(() => chkGroup13_2.Checked = value), this);
			}
		}
	}

	/// <summary>
	/// Same pattern, using _group13_3 and chkGroup13_3.
	/// </summary>
	public bool Group13_3
	{
		get
		{
			ThrowIfDisposed();
			return chkGroup13_3.Checked;
		}
		set
		{
			ThrowIfDisposed();
			if (_group13_3 != value)
			{
				_group13_3 = value;
				Utility.Threading.ExecuteAction(new Action(() => chkGroup13_3.Checked = value), this);
			}
		}
	}
}
