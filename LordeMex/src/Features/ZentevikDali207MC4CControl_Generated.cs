/*
 * Exposes three integer settings, each read from and written to its own combo box, and declares
 * four change events. Getters read the selected value, while setters first compare against a
 * cached field and only then update the box through Utility.Threading.ExecuteAction.
 */
namespace LordeMex.Features
{
	using System;
	using System.Windows.Forms;
	
	
	public partial class ZentevikDali207MC4CControl : UserControl
	{
		
		public event EventHandler ChangedDimmingCurveMC3;
		public event EventHandler ChangedFastFadeTimeMC3;
		public event EventHandler ChangedDimmingCurveMC4;
		public event EventHandler ChangedFastFadeTimeMC4;
		
		public int FastFadeTime
		{
			get
			{
				ThrowIfDisposed();
				// Reads the combo box rather than the cached field, so it reflects user
				// selections.
				return (int)cboFastFadeTime.SelectedValue;
			}
			set
			{
				ThrowIfDisposed();
				// The cache changes only here. If the cache is 3 and the user picks 5, setting 3
				// does nothing.
				if(_fastfadeTime!=value)
				{
					_fastfadeTime = value;
					Utility.Threading.ExecuteAction(new Action(() => cboFastFadeTime.SelectedValue = value), this);
				}
			}
		}
		
		public int DimmingCurve
		{
			get
			{
				ThrowIfDisposed();
				return (int)cboDimmingCurve.SelectedValue;
			}
			set
			{
				ThrowIfDisposed();
				if(_dimmingCurve!=value)
				{
					_dimmingCurve = value;
					// Same guarded update as FastFadeTime, using the _dimmingCurve cache.
					Utility.Threading.ExecuteAction(new Action(() => cboDimmingCurve.SelectedValue = value), this);
				}
			}
		}
		
		public int FastFadeTime2
		{
			get
			{
				ThrowIfDisposed();
				return (int)cboFastFadeTime2.SelectedValue;
			}
			set
			{
				ThrowIfDisposed();
				if(_fastfadeTime2!=value)
				{
					_fastfadeTime2 = value;
					// Same pattern for the second fast-fade box.
					Utility.Threading.ExecuteAction(new Action(() => cboFastFadeTime2.SelectedValue = value), this);
				}
			}
		}
	}
}
