using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Globalization;

namespace LordeMex.Features
{
	/// <summary>
	/// Supplies the standard Zentevik look and feel to DALI-2.0.9 features.
	/// </summary>
	public partial class ZentevikDali209Control : System.Windows.Forms.UserControl
	{
		#region "Methods"

		/// <summary>
		/// Initialize the Scenes 0-15.
		/// </summary>
		public void InitializeSceneDefaults(int max, int min)
		{
			NumericRangeApplier applier = new NumericRangeApplier();
			applier.max = max;
			applier.min = min;

			ApplyToControlTree(this, applier.ApplyNumericRange);
		}

		/// <summary>
		/// Initialize the CCT Step.
		/// </summary>
		public void InitializeCCTStepDefaults(int max, int min, Control c)
		{
			// Only a control whose runtime type is exactly ZentevikNumericUpDown gets the range. A
			// subclass or any other control is left unchanged.
			bool isNumeric = c.GetType() == typeof(ZentevikNumericUpDown);

			if(isNumeric)
			{
				if(c is ZentevikNumericUpDown numeric)
				{
					numeric.Maximum = max;
					numeric.Minimum = min;
				}
			}
		}

		/// <summary>
		/// Holds only the CCT step and scene change notifications. Focus, closing and validation
		/// events still pass through. Throws once the control is disposed.
		/// </summary>
		public void SuspentEvents()
		{
			EnsureNotDisposed();
			_holdEvents = true;
		}

		public void ResumeEvents()
		{
			EnsureNotDisposed();
			_holdEvents = false;
		}

		#endregion

		#region "Protected methods"

		protected override void Dispose(bool disposing)
		{
			this._decoratorPowerOnCCT.Dispose();
			this._decoratorSystemFailureCCT.Dispose();
			this._decoratorCCTCoolest.Dispose();
			this._decoratorCCTWarmest.Dispose();
			this._decoratorScenes.Dispose();
			this._decoratorCCTStep.Dispose();

			base.Dispose(disposing);
		}

		#endregion

		#region "Private static methods"

		/// <summary>
		/// Recursive to catch nested controls.
		/// </summary>
		static void ApplyToControlTree(Control parent, Action<Control> action)
		{
			IEnumerator en = parent.Controls.GetEnumerator();
			try
			{
				while(en.MoveNext())
				{
					Control control = (Control)en.Current;

					// The action runs on a parent before its children, so nested controls are
					// reached depth-first.
					action(control);

					ApplyToControlTree(control, action);
				}
			}
			finally
			{
				(en as IDisposable)?.Dispose();
			}
		}

		#endregion

		#region "Private methods"

		private void EnsureNotDisposed()
		{
			if(IsDisposed)
				throw new ObjectDisposedException(GetType().Name);
		}

		private void RaiseChanged()
		{
			// Notifications raised while held are dropped, not queued, so ResumeEvents does not
			// replay them.
			if(_holdEvents)
				return;

			changedCctStepHandler?.Invoke(this, EventArgs.Empty);
		}

		private void RaisePropertyChanged(PropertyEventArgs e)
		{
			if(_holdEvents)
				return;

			changedScenesHandler?.Invoke(this, e);
		}

		#endregion

		#region "Event handlers"

		private void HandleClosing(object sender, CancelEventArgs e)
		{
			closingHandler?.Invoke(this, EventArgs.Empty);
		}

		private void HandleEnter(object sender, EventArgs e)
		{
			enterHandler?.Invoke(this, EventArgs.Empty);
		}

		private void HandleLeave(object sender, EventArgs e)
		{
			leaveHandler?.Invoke(this, EventArgs.Empty);
		}

		private void HandleValidated(object sender, EventArgs e)
		{
			validatedHandler?.Invoke(this, EventArgs.Empty);
		}

		private void HandleChanged(object sender, EventArgs e)
		{
			RaiseChanged();
		}

		private void HandleNameChanged(object sender, EventArgs e)
		{
			// Only name changes from a ZentevikNumericTextbox are relayed, carrying that box's
			// Name.
			if(!(sender is ZentevikNumericTextbox box))
				return;

			RaisePropertyChanged(new PropertyEventArgs(box.Name));
		}

		private void RestoreTextFromValue(object sender, CancelEventArgs e)
		{
			ZentevikNumericUpDown box = (ZentevikNumericUpDown)sender;

			// Blank text is refilled from Value in the current culture, so it parses back under
			// every locale. Validation is never cancelled.
			if(string.IsNullOrEmpty(box.Text))
			{
				box.Text = box.Value.ToString(CultureInfo.CurrentCulture);
			}
		}

		#endregion
	}
}
