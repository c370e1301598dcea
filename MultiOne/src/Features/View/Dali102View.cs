/*
 * Keeps a DALI 102 settings control and a Dali102ViewModel in step in both directions. At
 * construction one ZentevikDali102Control is created, its twelve Changed events are wired to
 * handlers, its fade option lists are loaded, and the view model's current values and the user's
 * configure privilege are copied in. Later view-model property changes arrive through
 * OnPropertyChanged and refresh only the affected group of fields. Edits in the control flow back
 * through the handlers, each writing one view-model value. Every bulk write into the control sits
 * between SuspentEvents and ResumeEvents, so the copy is not sent back to the view model as an
 * edit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FeatureDali102;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;
using Parameter = FeatureGenerics.ViewModel.Parameter;

namespace MultiOne.Features.View
{
	/// <summary>
	///    Dali 102 feature controls
	/// </summary>
	internal class Dali102View : ViewBase
	{
		/// <summary>
		/// Source and target of every value shown; handlers write into it, and the Update methods
		/// read from it.
		/// </summary>
		private readonly Dali102ViewModel _viewModel;
		/// <summary>
		/// Consulted only once, in InitializePrivileges, to decide whether the control allows
		/// editing.
		/// </summary>
		private readonly IPrivilegesAdapter _privileges;

		/// <summary>
		/// The single child control. It stays null until AddControls runs, and DisposeControls and
		/// PutValuesInView return early while it is null.
		/// </summary>
		private ZentevikDali102Control _control;

		/// <summary>
		/// Initializes a new instance of the <see cref="Dali102View"/> class.
		/// </summary>
		/// <param name="viewModel">The view model.</param>
		/// <param name="privileges">The privileges.</param>
		internal Dali102View(Dali102ViewModel viewModel, IPrivilegesAdapter privileges)
			: base(viewModel)
		{
			this._viewModel = viewModel;
			this._privileges = privileges;

			// Layout and scaling settings are applied before AddControls docks the child, so the
			// child is laid out within them.
			this.InitializeComponent();
			this.AddControls();
		}

		/// <summary>
		///    Disposes the controls.
		/// </summary>
		/// <returns></returns>
		protected override bool DisposeControls()
		{
			// With no child there are no subscriptions to undo, so this counts as a successful
			// dispose.
			if (this._control == null)
			{
				return true;
			}

			// These twelve removals mirror the twelve subscriptions in AddControls one for one; a
			// new event wired there needs a matching removal here.
			this._control.ChangedPowerOnLevel -= this.ControlOnChangedPowerOnLevel;
			this._control.ChangedSystemFailureLevel -= this.ControlOnChangedSystemFailureLevel;
			this._control.ChangedMinLevel -= this.ControlOnChangedMinLevel;
			this._control.ChangedMaxLevel -= this.ControlOnChangedMaxLevel;
			this._control.ChangedFadeTime -= this.ControlOnChangedFadeTime;
			this._control.ChangedFadeRate -= this.ControlOnChangedFadeRate;
			this._control.ChangedExtendedFadeTimeBase -= this.ControlOnChangedExtendedFadeTimeBase;
			this._control.ChangedExtendedFadeTimeMultiplier -= this.ControlOnChangedExtendedFadeTimeMultiplier;
			this._control.ChangedOperatingMode -= this.OnControlOnChangedOperatingMode;
			this._control.ChangedShortAddress -= this.ControlOnChangedShortAddress;
			this._control.ChangedScenes -= this.ControlOnChangedScenes;
			this._control.ChangedGearGroups -= this.ControlOnChangedGearGroups;

			return true;
		}

		/// <summary>
		///    Updates the controls with the values from the view model.
		/// </summary>
		protected sealed override void PutValuesInView()
		{
			if (this._control == null)
			{
				return;
			}

			// Events are held back while all groups are copied, so the control's Changed events do
			// not push the same values back into the view model.
			this._control.SuspentEvents();

			this.UpdatePowerOnLevel();
			this.UpdateSystemFailureLevel();
			// Max is copied before Min, but each of the two methods refreshes both cross bounds,
			// so the order does not change the final bounds.
			this.UpdateMaxLevel();
			this.UpdateMinLevel();
			this.UpdateComboBoxes();
			this.UpdateOthers();
			this.UpdateScenes();
			this.UpdateGroups();

			this._control.ResumeEvents();
		}

		/// <summary>
		/// Called when the value of a property is changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
		protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (this.Created)
			{
				// Changes that arrive before the control has been created are dropped. The first
				// full copy happens in AddControls through PutValuesInView instead.
				Threading.ExecuteAction(() => this.UpdateOnPropertyChanged(e), this);
			}
		}

		private void UpdateOnPropertyChanged(PropertyChangedEventArgs e)
		{
			// The view is flagged as updating for the whole refresh, and the completion notice is
			// raised only after events are resumed and the flag is cleared.
			this.SetUpdateState(true);
			this._control.SuspentEvents();

			// The checks are independent ifs, not else-ifs, so one property name can trigger more
			// than one refresh.
			if (e.PropertyName == FeatureSet.Dali102.PowerOnLevel)
			{
				this.UpdatePowerOnLevel();
			}

			if (e.PropertyName == FeatureSet.Dali102.SystemFailureLevel)
			{
				this.UpdateSystemFailureLevel();
			}

			if (e.PropertyName == FeatureSet.Dali102.MaxLevel)
			{
				this.UpdateMaxLevel();
			}

			if (e.PropertyName == FeatureSet.Dali102.MinLevel)
			{
				this.UpdateMinLevel();
			}

			// Short address and operating mode are refreshed together, so a change to either one
			// rewrites both.
			if (e.PropertyName == FeatureSet.Dali102.ShortAddress || e.PropertyName == FeatureSet.Dali102.OperatingMode)
			{
				this.UpdateOthers();
			}

			// Any one of the four fade properties refreshes all four combo boxes together.
			if (e.PropertyName == FeatureSet.Dali102.FadeTime || e.PropertyName == FeatureSet.Dali102.FadeRate || e.PropertyName == FeatureSet.Dali102.ExtendedFadeTimeBase || e.PropertyName == FeatureSet.Dali102.ExtendedFadeTimeMultiplier)
			{
				this.UpdateComboBoxes();
			}

			// This is a substring match, so any property name that contains "Scene" refreshes all
			// sixteen scenes and the shared scene status.
			if (e.PropertyName.Contains("Scene"))
			{
				this.UpdateScenes();
			}

			// This is also a substring match, so any name containing "Group", such as a single
			// gear group or the group status, rewrites all sixteen check boxes.
			if (e.PropertyName.Contains("Group"))
			{
				this.UpdateGroups();
			}

			this._control.ResumeEvents();
			this.SetUpdateState(false);
			this.InvokeViewUpdateCompleted();
		}

		private void AddControls()
		{
			// The early return stops a repeated call from creating a second control or subscribing
			// the handlers twice.
			if (this.Controls.Contains(this._control))
			{
                return;
			}

			this._control = new ZentevikDali102Control {Dock = DockStyle.Top};
			this._control.ChangedPowerOnLevel += this.ControlOnChangedPowerOnLevel;
			this._control.ChangedSystemFailureLevel += this.ControlOnChangedSystemFailureLevel;
			this._control.ChangedMinLevel += this.ControlOnChangedMinLevel;
			this._control.ChangedMaxLevel += this.ControlOnChangedMaxLevel;
			// Subscribed without the this prefix, but it refers to the same handler that
			// DisposeControls removes.
			this._control.ChangedFadeTime += ControlOnChangedFadeTime;
			this._control.ChangedFadeRate += this.ControlOnChangedFadeRate;
			this._control.ChangedExtendedFadeTimeBase += this.ControlOnChangedExtendedFadeTimeBase;
			this._control.ChangedExtendedFadeTimeMultiplier += this.ControlOnChangedExtendedFadeTimeMultiplier;
			this._control.ChangedOperatingMode += this.OnControlOnChangedOperatingMode;
			this._control.ChangedShortAddress += this.ControlOnChangedShortAddress;
			this._control.ChangedScenes += this.ControlOnChangedScenes;
			this._control.ChangedGearGroups += this.ControlOnChangedGearGroups;
			this.Controls.Add(this._control);

			// The option lists are loaded with events held back, so filling the combo boxes does
			// not fire the fade handlers. Fade time and extended fade time base share the same
			// DefaultConfigurations list.
			this._control.SuspentEvents();
			this._control.FadeTimeConfigurations(Dali102ViewModelDefaults.DefaultConfigurations);
			this._control.FadeRateConfigurations(Dali102ViewModelDefaults.FadeRateConfigurations);
			this._control.ExtendedFadeTimeBaseConfigurations(Dali102ViewModelDefaults.DefaultConfigurations);
			this._control.ExtendedFadeTimeMuliplierConfigurations(Dali102ViewModelDefaults.ExtendedFadeTimeMultiplierConfigurations);
		    this._control.ResumeEvents();

            // Values are copied only after the option lists exist, so the combo box values can be
            // matched against their entries. The privileges are applied last, once the control is
            // fully set up.
            this.PutValuesInView();
			this.InitializePrivileges();
		}

		private void UpdatePowerOnLevel()
		{
			// Max and Min are set before Value, so the new value is placed within the new range
			// and not the previous one. The same order is used for the other levels.
			this._control.PowerOnLevelMax = this._viewModel.PowerOnLevel.Max;
			this._control.PowerOnLevelMin = this._viewModel.PowerOnLevel.Min;
			this._control.PowerOnLevelStatus = this._viewModel.PowerOnLevel.Status.ParameterStatusToBorderStatus();
			this._control.PowerOnLevelStatusMessage = this._viewModel.PowerOnLevel.StatusMessage;
			this._control.PowerOnLevel = this._viewModel.PowerOnLevel.Value;
		}

		private void UpdateSystemFailureLevel()
		{
			this._control.SystemFailureLevelMax = this._viewModel.SystemFailureLevel.Max;
			this._control.SystemFailureLevelMin = this._viewModel.SystemFailureLevel.Min;
			this._control.SystemFailureLevelStatus = this._viewModel.SystemFailureLevel.Status.ParameterStatusToBorderStatus();
			this._control.SystemFailureLevelStatusMessage = this._viewModel.SystemFailureLevel.StatusMessage;
			this._control.SystemFailureLevel = this._viewModel.SystemFailureLevel.Value;
		}

		private void UpdateMaxLevel()
		{
			this._control.MaxLevelMax = this._viewModel.MaxLevel.Max;
			this._control.MaxLevelMin = this._viewModel.MaxLevel.Min;
			this._control.MaxLevelStatus = this._viewModel.MaxLevel.Status.ParameterStatusToBorderStatus();
			this._control.MaxLevelStatusMessage = this._viewModel.MaxLevel.StatusMessage;
			// Each level field is given the other field's current value as an inner bound. For
			// example, with min 50 and max 200, MaxLevelMinInner becomes 50 and MinLevelMaxInner
			// becomes 200, which keeps the two values from crossing in the control.
			this._control.MaxLevelMinInner = this._viewModel.MinLevel.Value;
			this._control.MinLevelMaxInner = this._viewModel.MaxLevel.Value;
			this._control.MaxLevel = this._viewModel.MaxLevel.Value;
		}

		private void UpdateMinLevel()
		{
			this._control.MinLevelMax = this._viewModel.MinLevel.Max;
			this._control.MinLevelMin = this._viewModel.MinLevel.Min;
			this._control.MinLevelStatus = this._viewModel.MinLevel.Status.ParameterStatusToBorderStatus();
			this._control.MinLevelStatusMessage = this._viewModel.MinLevel.StatusMessage;
			// This is the same pair of cross bounds set in UpdateMaxLevel, repeated here so that a
			// change to MinLevel alone also refreshes both bounds.
			this._control.MinLevelMaxInner = this._viewModel.MaxLevel.Value;
			this._control.MaxLevelMinInner = this._viewModel.MinLevel.Value;
			this._control.MinLevel = this._viewModel.MinLevel.Value;
		}

		private void UpdateComboBoxes()
		{
			// Unlike the level fields, the combo boxes get no Min or Max. Their choices come from
			// the configuration lists loaded in AddControls.
			this._control.FadeTime = this._viewModel.FadeTime.Value;
			this._control.FadeTimeStatus = this._viewModel.FadeTime.Status.ParameterStatusToBorderStatus();
			this._control.FadeTimeStatusMessage = this._viewModel.FadeTime.StatusMessage;
			this._control.FadeRate = this._viewModel.FadeRate.Value;
			this._control.FadeRateStatus = this._viewModel.FadeRate.Status.ParameterStatusToBorderStatus();
			this._control.FadeRateStatusMessage = this._viewModel.FadeRate.StatusMessage;
			this._control.ExtendedFadeTimeBase = this._viewModel.ExtendedFadeTimeBase.Value;
			this._control.ExtendedFadeTimeBaseStatus = this._viewModel.ExtendedFadeTimeBase.Status.ParameterStatusToBorderStatus();
			this._control.ExtendedFadeTimeBaseStatusMessage = this._viewModel.ExtendedFadeTimeBase.StatusMessage;
			this._control.ExtendedFadeTimeMultiplier = this._viewModel.ExtendedFadeTimeMultiplier.Value;
			this._control.ExtendedFadeTimeMultiplierStatus = this._viewModel.ExtendedFadeTimeMultiplier.Status.ParameterStatusToBorderStatus();
			this._control.ExtendedFadeTimeMultiplierStatusMessage = this._viewModel.ExtendedFadeTimeMultiplier.StatusMessage;
		}

		private void UpdateOthers()
		{
			this._control.OperatingMode = this._viewModel.OperatingMode.Value;
			// Only an upper bound is passed for operating mode and short address, and none of the
			// shown code sets a lower one.
			this._control.OperatingModeMax = this._viewModel.OperatingMode.Max;
			this._control.OperatingModeStatus = this._viewModel.OperatingMode.Status.ParameterStatusToBorderStatus();
			this._control.OperatingModeStatusMessage = this._viewModel.OperatingMode.StatusMessage;
			this._control.ShortAddress = this._viewModel.ShortAddress.Value;
			this._control.ShortAddressMax = this._viewModel.ShortAddress.Max;
			this._control.ShortAddressStatus = this._viewModel.ShortAddress.Status.ParameterStatusToBorderStatus();
			this._control.ShortAddressStatusMessage = this._viewModel.ShortAddress.StatusMessage;
		}

		private void UpdateGroups()
		{
			// The sixteen group check boxes share one status and one message taken from the view
			// model's aggregate gear group values, not one status per group.
			this._control.GroupStatus = this._viewModel.GearGroupsStatus.ParameterStatusToBorderStatus();
			this._control.GroupStatusMessage = this._viewModel.GearGroupsStatusMessage;
			this._control.Group0 = this._viewModel.GearGroup0;
			this._control.Group1 = this._viewModel.GearGroup1;
			this._control.Group2 = this._viewModel.GearGroup2;
			this._control.Group3 = this._viewModel.GearGroup3;
			this._control.Group4 = this._viewModel.GearGroup4;
			this._control.Group5 = this._viewModel.GearGroup5;
			this._control.Group6 = this._viewModel.GearGroup6;
			this._control.Group7 = this._viewModel.GearGroup7;
			this._control.Group8 = this._viewModel.GearGroup8;
			this._control.Group9 = this._viewModel.GearGroup9;
			this._control.Group10 = this._viewModel.GearGroup10;
			this._control.Group11 = this._viewModel.GearGroup11;
			this._control.Group12 = this._viewModel.GearGroup12;
			this._control.Group13 = this._viewModel.GearGroup13;
			this._control.Group14 = this._viewModel.GearGroup14;
			this._control.Group15 = this._viewModel.GearGroup15;
		}

		private void UpdateScenes()
		{
			// All sixteen scenes get the range of Scene0, so every scene is assumed to share
			// Scene0's Max and Min.
			this._control.InitializeSceneDefaults(this._viewModel.Scene0.Max, this._viewModel.Scene0.Min);

			// The scene status and its message come from view-model methods that combine the
			// scenes into one status for the whole block.
			this._control.ScenesStatus = this._viewModel.SceneParameterStatus().ParameterStatusToBorderStatus();
			this._control.ScenesStatusMessage = this._viewModel.SceneStatusMessage();
			this._control.Scene0 = this._viewModel.Scene0.Value;
			this._control.Scene1 = this._viewModel.Scene1.Value;
			this._control.Scene2 = this._viewModel.Scene2.Value;
			this._control.Scene3 = this._viewModel.Scene3.Value;
			this._control.Scene4 = this._viewModel.Scene4.Value;
			this._control.Scene5 = this._viewModel.Scene5.Value;
			this._control.Scene6 = this._viewModel.Scene6.Value;
			this._control.Scene7 = this._viewModel.Scene7.Value;
			this._control.Scene8 = this._viewModel.Scene8.Value;
			this._control.Scene9 = this._viewModel.Scene9.Value;
			this._control.Scene10 = this._viewModel.Scene10.Value;
			this._control.Scene11 = this._viewModel.Scene11.Value;
			this._control.Scene12 = this._viewModel.Scene12.Value;
			this._control.Scene13 = this._viewModel.Scene13.Value;
			this._control.Scene14 = this._viewModel.Scene14.Value;
			this._control.Scene15 = this._viewModel.Scene15.Value;
		}

		private void InitializePrivileges()
		{
			if (this._control == null)
			{
				return;
			}

			// Editing in the control depends only on the ConfigurationModify right for the Dali102
			// feature. It is set once here and not re-read later.
			this._control.ConfiguringAllowed = this._privileges.OperationAllowedOnFeature(Feature.Dali102, FeatureOperation.ConfigurationModify);
		}

		private void ControlOnChangedGearGroups(object sender, PropertyEventArgs dali102EventArgs)
		{
			// The event name must equal a check box name inside the control. Any name not listed
			// here is ignored, and nothing is written.
			switch (dali102EventArgs.Name)
			{
				case "chkGroup0":
					// The group flag is assigned directly to the view-model property, while scenes
					// and levels go through a Value property.
					this._viewModel.GearGroup0 = this._control.Group0;
					break;
				case "chkGroup1":
					this._viewModel.GearGroup1 = this._control.Group1;
					break;
				case "chkGroup2":
					this._viewModel.GearGroup2 = this._control.Group2;
					break;
				case "chkGroup3":
					this._viewModel.GearGroup3 = this._control.Group3;
					break;
				case "chkGroup4":
					this._viewModel.GearGroup4 = this._control.Group4;
					break;
				case "chkGroup5":
					this._viewModel.GearGroup5 = this._control.Group5;
					break;
				case "chkGroup6":
					this._viewModel.GearGroup6 = this._control.Group6;
					break;
				case "chkGroup7":
					this._viewModel.GearGroup7 = this._control.Group7;
					break;
				case "chkGroup8":
					this._viewModel.GearGroup8 = this._control.Group8;
					break;
				case "chkGroup9":
					this._viewModel.GearGroup9 = this._control.Group9;
					break;
				case "chkGroup10":
					this._viewModel.GearGroup10 = this._control.Group10;
					break;
				case "chkGroup11":
					this._viewModel.GearGroup11 = this._control.Group11;
					break;
				case "chkGroup12":
					this._viewModel.GearGroup12 = this._control.Group12;
					break;
				case "chkGroup13":
					this._viewModel.GearGroup13 = this._control.Group13;
					break;
				case "chkGroup14":
					this._viewModel.GearGroup14 = this._control.Group14;
					break;
				case "chkGroup15":
					this._viewModel.GearGroup15 = this._control.Group15;
					break;
			}
		}

		private void ControlOnChangedScenes(object sender, PropertyEventArgs dali102EventArgs)
		{
			// This dispatches on the spin box name in the same way as the group handler. An
			// unknown name leaves every scene unchanged.
			switch (dali102EventArgs.Name)
			{
				case "nudScene0":
					this._viewModel.Scene0.Value = this._control.Scene0;
					break;
				case "nudScene1":
					this._viewModel.Scene1.Value = this._control.Scene1;
					break;
				case "nudScene2":
					this._viewModel.Scene2.Value = this._control.Scene2;
					break;
				case "nudScene3":
					this._viewModel.Scene3.Value = this._control.Scene3;
					break;
				case "nudScene4":
					this._viewModel.Scene4.Value = this._control.Scene4;
					break;
				case "nudScene5":
					this._viewModel.Scene5.Value = this._control.Scene5;
					break;
				case "nudScene6":
					this._viewModel.Scene6.Value = this._control.Scene6;
					break;
				case "nudScene7":
					this._viewModel.Scene7.Value = this._control.Scene7;
					break;
				case "nudScene8":
					this._viewModel.Scene8.Value = this._control.Scene8;
					break;
				case "nudScene9":
					this._viewModel.Scene9.Value = this._control.Scene9;
					break;
				case "nudScene10":
					this._viewModel.Scene10.Value = this._control.Scene10;
					break;
				case "nudScene11":
					this._viewModel.Scene11.Value = this._control.Scene11;
					break;
				case "nudScene12":
					this._viewModel.Scene12.Value = this._control.Scene12;
					break;
				case "nudScene13":
					this._viewModel.Scene13.Value = this._control.Scene13;
					break;
				case "nudScene14":
					this._viewModel.Scene14.Value = this._control.Scene14;
					break;
				case "nudScene15":
					this._viewModel.Scene15.Value = this._control.Scene15;
					break;
			}
		}

		private void ControlOnChangedShortAddress(object sender, EventArgs args)
		{
			// Short address and operating mode are assigned without a cast, unlike the fade and
			// level handlers below.
			this._viewModel.ShortAddress.Value = this._control.ShortAddress;
		}

		private void OnControlOnChangedOperatingMode(object sender, EventArgs args)
		{
			this._viewModel.OperatingMode.Value = this._control.OperatingMode;
		}

		private void ControlOnChangedExtendedFadeTimeMultiplier(object sender, EventArgs args)
		{
			// The control value is narrowed to byte. In C#'s default unchecked context, anything
			// outside 0 to 255 wraps, so 256 would arrive as 0. The same cast appears in the fade
			// and level handlers.
			this._viewModel.ExtendedFadeTimeMultiplier.Value = (byte) this._control.ExtendedFadeTimeMultiplier;
		}

		private void ControlOnChangedExtendedFadeTimeBase(object sender, EventArgs args)
		{
			this._viewModel.ExtendedFadeTimeBase.Value = (byte) this._control.ExtendedFadeTimeBase;
		}

		private void ControlOnChangedFadeRate(object sender, EventArgs args)
		{
			this._viewModel.FadeRate.Value = (byte) this._control.FadeRate;
		}

		private void ControlOnChangedFadeTime(object sender, EventArgs args)
		{
			this._viewModel.FadeTime.Value = (byte) this._control.FadeTime;
		}

		private void ControlOnChangedMaxLevel(object sender, EventArgs args)
		{
			this._viewModel.MaxLevel.Value = (byte) this._control.MaxLevel;
		}

		private void ControlOnChangedMinLevel(object sender, EventArgs args)
		{
			this._viewModel.MinLevel.Value = (byte) this._control.MinLevel;
		}

		private void ControlOnChangedSystemFailureLevel(object sender, EventArgs args)
		{
			this._viewModel.SystemFailureLevel.Value = (byte) this._control.SystemFailureLevel;
		}

		private void ControlOnChangedPowerOnLevel(object sender, EventArgs args)
		{
			this._viewModel.PowerOnLevel.Value = (byte) this._control.PowerOnLevel;
		}

		/// <summary>
		/// Designer-style setup. AutoScroll lets the docked child scroll when it is taller than the
		/// view, and the small size is only a starting point that docking and the parent then
		/// resize.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Dali102
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "Dali102View";
			this.Size = new System.Drawing.Size(70, 70);
			this.ResumeLayout(false);
		}
	}
}
