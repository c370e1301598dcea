/*
 * Exposes the fade-rate settings of this control as properties for channels one to four, backed by
 * combo boxes and status decorators. Every getter and setter first calls
 * VerifyObjectIsNotDisposed. Getters read the live widget or decorator. Setters compare the new
 * value with a private cached field and return early when it is unchanged; otherwise they store it
 * and pass the widget write, together with this control, to Utility.Threading.ExecuteAction.
 */
using System;
using System.Windows.Forms;
#pragma warning disable CS8602
#pragma warning disable CS8618
#pragma warning disable CS8625
#pragma warning disable CS8629
#pragma warning disable CS8600
namespace LordeMex.Features;

public partial class ZentevikDali102MC4Control: System.Windows.Forms.UserControl
{
	public string FadeRateStatusMessage
	{
		get
		{
			this.VerifyObjectIsNotDisposed();
			return this._decoratorFadeRate.StatusMessage;
		}
		set
		{
			this.VerifyObjectIsNotDisposed();
			// The early return compares with the value last assigned through this property, not
			// with the decorator's text, so repeating that value does nothing even if the
			// decorator now shows something else.
			if (this._fadeRateStatusMessage == value)
				return;
			this._fadeRateStatusMessage = value;
			// The lambda captures value, so the decorator receives exactly the string cached on
			// the line above.
			Utility.Threading.ExecuteAction((() => this._decoratorFadeRate.StatusMessage = value), this);
		}
	}

	/// <summary>
	/// The first channel's border status lives on cboFadeRate's WidgetStatus, while its message
	/// lives on the separate _decoratorFadeRate.
	/// </summary>
	public BorderStatus FadeRateStatus
	{
		get
		{
			this.VerifyObjectIsNotDisposed();
			return this.cboFadeRate.WidgetStatus;
		}
		set
		{
			this.VerifyObjectIsNotDisposed();
			if (this._fadeRateStatus == value)
				return;
			this._fadeRateStatus = value;
			Utility.Threading.ExecuteAction((() => this.cboFadeRate.WidgetStatus = value), this);
		}
	}

	public int FadeRate2
	{
		get
		{
			this.VerifyObjectIsNotDisposed();
			// Unboxes SelectedValue to int, so a null selection throws NullReferenceException and
			// a non-int value throws InvalidCastException.
			return (int) this.cboFadeRate2.SelectedValue;
		}
		set
		{
			this.VerifyObjectIsNotDisposed();
			if (this._fadeRate2 == value)
				return;
			// The cache is updated before the widget write is handed off, so a repeated set with
			// the same number is skipped without touching cboFadeRate2.
			this._fadeRate2 = value;
			Utility.Threading.ExecuteAction((() => this.cboFadeRate2.SelectedValue = value), this);
		}
	}

	public string FadeRateStatusMessage2
	{
		get
		{
			this.VerifyObjectIsNotDisposed();
			return this._decoratorFadeRate_2.StatusMessage;
		}
		set
		{
			this.VerifyObjectIsNotDisposed();
			if (this._fadeRateStatusMessage2 == value)
				return;
			this._fadeRateStatusMessage2 = value;
			Utility.Threading.ExecuteAction((() => this._decoratorFadeRate_2.StatusMessage = value), this);
		}
	}

	public BorderStatus FadeRateStatus2
	{
		get
		{
			this.VerifyObjectIsNotDisposed();
			return this.cboFadeRate2.WidgetStatus;
		}
		set
		{
			this.VerifyObjectIsNotDisposed();
			if (this._fadeRateStatus2 == value)
				return;
			this._fadeRateStatus2 = value;
			Utility.Threading.ExecuteAction((() => this.cboFadeRate2.WidgetStatus = value), this);
		}
	}

	/// <summary>
	/// Follows the same cached-compare-then-write pattern as FadeRate2, bound to cboFadeRate3.
	/// </summary>
	public int FadeRate3
	{
		get
		{
			this.VerifyObjectIsNotDisposed();
			return (int) this.cboFadeRate3.SelectedValue;
		}
		set
		{
			this.VerifyObjectIsNotDisposed();
			if (this._fadeRate3 == value)
				return;
			this._fadeRate3 = value;
			Utility.Threading.ExecuteAction((() => this.cboFadeRate3.SelectedValue = value), this);
		}
	}

	public string FadeRateStatusMessage3
	{
		get
		{
			this.VerifyObjectIsNotDisposed();
			return this._decoratorFadeRate_3.StatusMessage;
		}
		set
		{
			this.VerifyObjectIsNotDisposed();
			if (this._fadeRateStatusMessage3 == value)
				return;
			this._fadeRateStatusMessage3 = value;
			Utility.Threading.ExecuteAction((() => this._decoratorFadeRate_3.StatusMessage = value), this);
		}
	}

	public BorderStatus FadeRateStatus3
	{
		get
		{
			this.VerifyObjectIsNotDisposed();
			return this.cboFadeRate3.WidgetStatus;
		}
		set
		{
			this.VerifyObjectIsNotDisposed();
			if (this._fadeRateStatus3 == value)
				return;
			this._fadeRateStatus3 = value;
			Utility.Threading.ExecuteAction((() => this.cboFadeRate3.WidgetStatus = value), this);
		}
	}

	/// <summary>
	/// The fourth channel has only a value and a border status, both bound to cboFadeRate4.
	/// </summary>
	public int FadeRate4
	{
		get
		{
			this.VerifyObjectIsNotDisposed();
			return (int) this.cboFadeRate4.SelectedValue;
		}
		set
		{
			this.VerifyObjectIsNotDisposed();
			if (this._fadeRate4 == value)
				return;
			this._fadeRate4 = value;
			Utility.Threading.ExecuteAction((() => this.cboFadeRate4.SelectedValue = value), this);
		}
	}

	public BorderStatus FadeRateStatus4
	{
		get
		{
			this.VerifyObjectIsNotDisposed();
			return this.cboFadeRate4.WidgetStatus;
		}
		set
		{
			this.VerifyObjectIsNotDisposed();
			if (this._fadeRateStatus4 == value)
				return;
			this._fadeRateStatus4 = value;
			// WidgetStatus receives the BorderStatus as given, with no range check at this point.
			Utility.Threading.ExecuteAction((() => this.cboFadeRate4.WidgetStatus = value), this);
		}
	}
}
