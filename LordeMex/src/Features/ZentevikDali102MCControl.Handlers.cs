/*
 * Forwards value changes from the control's sliders, combo boxes, numeric up-downs and check boxes
 * to the host through events, in three parallel sets: one unnumbered, one suffixed 2 and one
 * suffixed 3. Each control handler calls a private Raise method. That method returns at once while
 * _holdEvents is set, copies the event's delegate to a local and invokes it only if it is
 * non-null. Slider handlers check for disposal first and combo box handlers do not. The operating
 * mode and short address handlers rewrite the typed value so that it skips a gap before the host
 * is told. Setup binds a dictionary to a combo box as a list of key/value pairs, and
 * SelectComboBoxItem depends on that binding.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace LordeMex.Features
{

	#region Classes

#pragma warning disable 1591

	public partial class ZentevikDali102MCControl : UserControl
	{
		#region Control Methods

		/// <summary>
		/// Walks the whole control tree below parent depth-first and pre-order, running action on
		/// each descendant before its own children; parent itself is never passed to action. For
		/// example, a panel holding a button gets action(panel) and then action(button).
		/// </summary>
		static void InspectControl( Control parent, Action< Control > action )
		{
			foreach ( Control control in parent.Controls )
			{
				action( control );
				InspectControl( control, action );
			}
		}
		#endregion

		#region Utilities
		/// <summary>
		/// Throws ObjectDisposedException carrying the runtime type name, so a derived control
		/// reports its own class name rather than ZentevikDali102MCControl.
		/// </summary>
		void ThrowIfDisposed()
		{
			if ( this.IsDisposed ) throw new ObjectDisposedException( this.GetType().Name );
		}

		#endregion

		#region ComboBox Helpers
		// Populate ComboBoxe items with content from the dictionary passed as an argument
		private void Setup( ComboBox comboBox, Dictionary< int , string > dataSource )
		{
			// A null dictionary is rejected before the combo box is touched, so its previous
			// binding stays in place.
			if ( dataSource == null ) throw new ArgumentNullException( nameof( dataSource ) );
			// An empty dictionary is rejected too, because listSource[0] below and First() in
			// SelectComboBoxItem both need at least one entry.
			if ( dataSource.Count == 0 ) throw new ArgumentOutOfRangeException( nameof( dataSource ), nameof ( dataSource.Count ) );

			// The list holds the pairs in the dictionary's enumeration order, and that order
			// becomes the item order of the combo box. SelectComboBoxItem casts DataSource back to
			// exactly this List<KeyValuePair<int, string>> type.
			var listSource = dataSource.ToList();
			comboBox.DataSource = listSource;
			// With these members the box shows each string Value, and SelectedValue reads and
			// writes the int Key.
			comboBox.DisplayMember = "Value";
			comboBox.ValueMember = "Key";
			// After Setup the selection is always the first pair in list order.
			SelectComboBoxItem( comboBox, listSource[0].Key );
		}
		// Keep the selection of the combobox if the item is valid; select the first item of the comboBox otherwise
		private void SelectComboBoxItem( ComboBox comboBox, int value )
		{
			Func< KeyValuePair< int, string >, bool > predicate = p => p.Key == value;
			// Checks for a matching key before assigning SelectedValue. For example, with keys 0,
			// 1 and 2, a value of 1 selects key 1, while a value of 5 falls through to key 0.
			if ( ((List< KeyValuePair< int, string > >) comboBox.DataSource).Any( predicate ) )
			{
				comboBox.SelectedValue = value;
			}
			else
			{
				// The first pair always exists here because Setup refuses an empty dictionary.
				comboBox.SelectedValue = ((List<KeyValuePair<int, string>>)comboBox.DataSource).First().Key;
			}
		}
		#endregion

		#region Event Helpers
		/// <summary>
		/// Every Raise method follows this pattern: _holdEvents mutes all of them at once, and
		/// copying the delegate to a local means a subscriber that detaches between the null check
		/// and the call cannot leave a null to be invoked.
		/// </summary>
		private void RaisePowerOnLevelChanged()
		{
			if ( _holdEvents ) return;

			// This set reads ChangedPowerOnLevel, while the sets below read either a Changed…
			// member or an underscore-prefixed field; each Raise method invokes only the one it
			// names.
			EventHandler handler = ChangedPowerOnLevel;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaisePowerOnLevel2Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedPowerOnLevel2;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaisePowerOnLevel3Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = ChangedPowerOnLevel3;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseSystemFailureLevelChanged()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedSystemFailureLevel;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseSystemFailureLevel2Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedSystemFailureLevel2;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseSystemFailureLevel3Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = ChangedSystemFailureLevel3;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseMinLevelChanged()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedMinLevel;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseMinLevel2Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedMinLevel2;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseMinLevel3Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedMinLevel3;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseMaxLevelChanged()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedMaxLevel;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseMaxLevel2Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedMaxLevel2;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseMaxLevel3Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedMaxLevel3;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseFadeTimeChanged()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedFadeTime;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseFadeTime2Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = ChangedFadeTime2;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseFadeTime3Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedFadeTime3;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseFadeRateChanged()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedFadeRate;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseFadeRate2Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = ChangedFadeRate2;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseFadeRate3Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedFadeRate3;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseExtendedFadeTimeBaseChanged()
		{
			if ( _holdEvents ) return;

			EventHandler handler = ChangedExtendedFadeTimeBase;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseExtendedFadeTimeBase2Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = ChangedExtendedFadeTimeBase2;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseExtendedFadeTimeBase3Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedExtendedFadeTimeBase3;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseExtendedFadeTimeMultiplierChanged()
		{
			if ( _holdEvents ) return;

			EventHandler handler = ChangedExtendedFadeTimeMultiplier;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseExtendedFadeTimeMultiplier2Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = ChangedExtendedFadeTimeMultiplier2;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseExtendedFadeTimeMultiplier3Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedExtendedFadeTimeMultiplier3;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseOperatingModeChanged()
		{
			if ( _holdEvents ) return;

			EventHandler handler = ChangedOperatingMode;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseOperatingMode2Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = ChangedOperatingMode2;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseOperatingMode3Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedOperatingMode3;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseShortAddressChanged()
		{
			if ( _holdEvents ) return;

			EventHandler handler = ChangedShortAddress;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseShortAddress2Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = ChangedShortAddress2;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		private void RaiseShortAddress3Changed()
		{
			if ( _holdEvents ) return;

			EventHandler handler = _changedShortAddress3;

			if ( handler == null ) return;
			handler( this, EventArgs.Empty );
		}

		/// <summary>
		/// The scene and gear group Raise methods pass the caller's PropertyEventArgs through
		/// unchanged, so subscribers receive the name of the input that changed.
		/// </summary>
		private void RaiseScenesChanged( PropertyEventArgs e )
		{
			if ( _holdEvents ) return;

			EventHandler< PropertyEventArgs > handler = ChangedScenes;

			if ( handler == null ) return;
			handler( this, e );
		}

		private void RaiseScenes2Changed( PropertyEventArgs e )
		{
			if ( _holdEvents ) return;

			EventHandler< PropertyEventArgs > handler = ChangedScenes2;

			if ( handler == null ) return;
			handler( this, e );
		}

		private void RaiseScenes3Changed( PropertyEventArgs e )
		{
			if ( _holdEvents ) return;

			EventHandler< PropertyEventArgs > handler = _changedScenes3;

			if ( handler == null ) return;
			handler( this, e );
		}

		/// <summary>
		/// Same pattern as the scene events, but it is raised from check box changes.
		/// </summary>
		private void RaiseGearGroupsChanged( PropertyEventArgs e )
		{
			if ( _holdEvents ) return;

			EventHandler< PropertyEventArgs > handler = _changedGearGroups;

			if ( handler == null ) return;
			handler( this, e );
		}

		private void RaiseGearGroups2Changed( PropertyEventArgs e )
		{
			if ( _holdEvents ) return;

			EventHandler< PropertyEventArgs > handler = ChangedGearGroups2;

			if ( handler == null ) return;
			handler( this, e );
		}

		private void RaiseGearGroups3Changed( PropertyEventArgs e )
		{
			if ( _holdEvents ) return;

			EventHandler< PropertyEventArgs > handler = _changedGearGroups3;

			if ( handler == null ) return;
			handler( this, e );
		}
		#endregion

		#region Control Event Handlers
		private void slPowerOnLevel_ValueChanged( object sender, EventArgs e )
		{
			// ThrowIfDisposed runs before the host is told about the slider, so it completes before any
			// read or write handler runs.
			ThrowIfDisposed();

			// Reached only if the disposal check passed; while _holdEvents is set the slider
			// change is dropped without notice.
			RaisePowerOnLevelChanged();
		}

		private void slPowerOnSlider2_ValueChanged( object sender, EventArgs e )
		{
			ThrowIfDisposed();

			// The handler is named after a Slider2 control but raises the PowerOnLevel2 event; the
			// slider handlers in the second and third sets pair up by suffix in the same way.
			RaisePowerOnLevel2Changed();
		}

		private void slPowerOnSlider3_ValueChanged( object sender, EventArgs e )
		{
			ThrowIfDisposed();

			RaisePowerOnLevel3Changed();
		}

		private void slSystemFailureLevel_ValueChanged( object sender, EventArgs e )
		{
			ThrowIfDisposed();

			RaiseSystemFailureLevelChanged();
		}

		private void slSystemFailureLevel2_ValueChanged( object sender, EventArgs e )
		{
			ThrowIfDisposed();

			RaiseSystemFailureLevel2Changed();
		}

		private void slSystemFailureLevel3_ValueChanged( object sender, EventArgs e )
		{
			ThrowIfDisposed();

			RaiseSystemFailureLevel3Changed();
		}

		private void slMinLevel_ValueChanged( object sender, EventArgs e )
		{
			ThrowIfDisposed();

			RaiseMinLevelChanged();
		}

		private void slMinLevel2_ValueChanged( object sender, EventArgs e )
		{
			ThrowIfDisposed();

			RaiseMinLevel2Changed();
		}

		private void slMinLevel3_ValueChanged( object sender, EventArgs e )
		{
			ThrowIfDisposed();

			RaiseMinLevel3Changed();
		}

		private void slMaxLevel_ValueChanged( object sender, EventArgs e )
		{
			ThrowIfDisposed();

			RaiseMaxLevelChanged();
		}

		private void slMaxLevel2_ValueChanged( object sender, EventArgs e )
		{
			ThrowIfDisposed();

			RaiseMaxLevel2Changed();
		}

		private void slMaxLevel3_ValueChanged( object sender, EventArgs e )
		{
			ThrowIfDisposed();

			RaiseMaxLevel3Changed();
		}

		/// <summary>
		/// Selection changes of the combo boxes go straight to the host without ThrowIfDisposed.
		/// </summary>
		private void cboFadeTime_SelectedIndexChanged( object sender, EventArgs e )
		{
			// Fires even after disposal; only _holdEvents can stop it. The handlers for the 2 and
			// 3 combo boxes behave the same way.
			RaiseFadeTimeChanged();
		}

		private void cboFadeTime2_SelectedIndexChanged( object sender, EventArgs e )
		{
			RaiseFadeTime2Changed();
		}

		private void cboFadeTime3_SelectedIndexChanged( object sender, EventArgs e )
		{
			RaiseFadeTime3Changed();
		}

		private void cboExtendedFadeTimeBase_SelectedIndexChanged( object sender, EventArgs e )
		{
			RaiseExtendedFadeTimeBaseChanged();
		}

		private void cboExtendedFadeTimeBase2_SelectedIndexChanged( object sender, EventArgs e )
		{
			RaiseExtendedFadeTimeBase2Changed();
		}

		private void cboExtendedFadeTimeBase3_SelectedIndexChanged( object sender, EventArgs e )
		{
			RaiseExtendedFadeTimeBase3Changed();
		}

		private void cboFadeRate_SelectedIndexChanged( object sender, EventArgs e )
		{
			RaiseFadeRateChanged();
		}

		private void cboFadeRate2_SelectedIndexChanged( object sender, EventArgs e )
		{
			RaiseFadeRate2Changed();
		}

		private void cboFadeRate3_SelectedIndexChanged( object sender, EventArgs e )
		{
			RaiseFadeRate3Changed();
		}

		private void cboExtendedFadeTimeMultiplier_SelectedIndexChanged( object sender, EventArgs e )
		{
			RaiseExtendedFadeTimeMultiplierChanged();
		}

		private void cboExtendedFadeTimeMultiplier2_SelectedIndexChanged( object sender, EventArgs e )
		{
			RaiseExtendedFadeTimeMultiplier2Changed();
		}

		private void cboExtendedFadeTimeMultiplier3_SelectedIndexChanged( object sender, EventArgs e )
		{
			RaiseExtendedFadeTimeMultiplier3Changed();
		}

		private void NudOperatingMode_OnValueChanged( object sender, EventArgs e )
		{
			// Makes 0 and values of 128 and above the only results. A value of 1, as reached by
			// stepping up from 0, jumps to 128.
			if ( nudOperatingMode.Value == 1 ) nudOperatingMode.Value = 128;
			// A value of 127, as reached by stepping down from 128, drops to 0. The check comes
			// after the 1 case, so a value just set to 128 is not touched.
			if ( nudOperatingMode.Value == 127 ) nudOperatingMode.Value = 0;
			// Any other value from 1 to 127, for example a typed 50, is forced to 0.
			if ( nudOperatingMode.Value > 0 && nudOperatingMode.Value < 128 ) nudOperatingMode.Value = 0;

			// The event is raised only after the value has been rewritten, so the host never sees
			// a value inside the gap.
			RaiseOperatingModeChanged();
		}

		private void NudOperatingMode2_OnValueChanged( object sender, EventArgs e )
		{
			// Same gap rule as the first operating mode input: 1 becomes 128, 127 becomes 0, and
			// anything else from 1 to 127 becomes 0.
			if ( nudOperatingMode2.Value == 1 ) nudOperatingMode2.Value = 128;
			if ( nudOperatingMode2.Value == 127 ) nudOperatingMode2.Value = 0;
			if ( nudOperatingMode2.Value > 0 && nudOperatingMode2.Value < 128 ) nudOperatingMode2.Value = 0;

			RaiseOperatingMode2Changed();
		}

		private void NudOperatingMode3_OnValueChanged( object sender, EventArgs e )
		{
			// Same gap rule again for the third operating mode input.
			if ( nudOperatingMode3.Value == 1 ) nudOperatingMode3.Value = 128;
			if ( nudOperatingMode3.Value == 127 ) nudOperatingMode3.Value = 0;
			if ( nudOperatingMode3.Value > 0 && nudOperatingMode3.Value < 128 ) nudOperatingMode3.Value = 0;

			RaiseOperatingMode3Changed();
		}

		private void NudShortAddress_OnValueChanged( object sender, EventArgs e )
		{
			// Keeps the result within 0 to 63 or equal to 255. A value of 64, as reached by
			// stepping up from 63, jumps to 255.
			if ( nudShortAddress.Value == 64 ) nudShortAddress.Value = 255;
			// A value of 254, as reached by stepping down from 255, drops to 63. This check
			// follows the 64 case, so a value just set to 255 stays as it is.
			if ( nudShortAddress.Value == 254 ) nudShortAddress.Value = 63;
			// Any other value from 64 to 254, for example a typed 100, is clamped to 63.
			if ( nudShortAddress.Value > 63 && nudShortAddress.Value < 255 ) nudShortAddress.Value = 63;

			RaiseShortAddressChanged();
		}

		private void NudShortAddress2_OnValueChanged( object sender, EventArgs e )
		{
			// Same rule as the first short address input: 64 becomes 255, 254 becomes 63, and
			// anything else from 64 to 254 becomes 63.
			if ( nudShortAddress2.Value == 64 ) nudShortAddress2.Value = 255;
			if ( nudShortAddress2.Value == 254 ) nudShortAddress2.Value = 63;
			if ( nudShortAddress2.Value > 63 && nudShortAddress2.Value < 255 ) nudShortAddress2.Value = 63;

			RaiseShortAddress2Changed();
		}

		private void NudShortAddress3_OnValueChanged( object sender, EventArgs e )
		{
			// Same rule again for the third short address input.
			if ( nudShortAddress3.Value == 64 ) nudShortAddress3.Value = 255;
			if ( nudShortAddress3.Value == 254 ) nudShortAddress3.Value = 63;
			if ( nudShortAddress3.Value > 63 && nudShortAddress3.Value < 255 ) nudShortAddress3.Value = 63;

			RaiseShortAddress3Changed();
		}

		private void SceneNumeric_ValueChanged( object sender, EventArgs e )
		{
			// Only changes of a ZentevikNumericUpDown are forwarded; other senders are
			// ignored, as they have no input name to pass on.
			if ( !( sender is ZentevikNumericUpDown source ) ) return;

			// The sender's Name goes into the event args, so one handler can serve many scene
			// inputs and the host can still tell them apart.
			RaiseScenesChanged( new PropertyEventArgs( source.Name ) );
		}

		private void SceneNumeric2_ValueChanged( object sender, EventArgs e )
		{
			if ( !( sender is ZentevikNumericUpDown source ) ) return;

			// The second scene set forwards the sender's Name in the same way but raises the
			// Scenes2 event.
			RaiseScenes2Changed( new PropertyEventArgs( source.Name ) );
		}

		private void SceneNumeric3_ValueChanged( object sender, EventArgs e )
		{
			if ( !( sender is ZentevikNumericUpDown source ) ) return;

			// The third scene set raises the Scenes3 event with the sender's Name.
			RaiseScenes3Changed( new PropertyEventArgs( source.Name ) );
		}

		private void CheckBox_OnCheckedChanged( object sender, EventArgs e )
		{
			// Senders that are not a ZentevikCheckBox are ignored.
			if ( !( sender is ZentevikCheckBox source ) ) return;

			// The check box's Name identifies which gear group changed. This handler raises only
			// the unnumbered gear group event; RaiseGearGroups2Changed and RaiseGearGroups3Changed
			// are not called from this handler.
			RaiseGearGroupsChanged( new PropertyEventArgs( source.Name ) );
		}
		#endregion
	}

#pragma warning restore 1591

	#endregion
}
