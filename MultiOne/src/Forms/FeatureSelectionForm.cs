/*
 * Shows the device's features as checkboxes, adapts the dialog to the current read, write, save or
 * reset action, and on confirm writes the ticked state back into each feature's Selected flag. The
 * constructor must call InitializeComponent first, then GenerateCheckboxes, then
 * InitializeFormForCurrentAction, because the later steps resize and relabel the designer
 * controls. Every feature checkbox is kept in _checkBoxes, and its Tag holds the
 * List<IFeatureInfo> it controls. The check-all, parent/child and OWP toggles are kept consistent
 * by detaching handlers while one box sets another. Callers read IncludeDeviceInfo,
 * IncludeDaliSettings, SetOwpPassword and HasWriteProtection after the dialog closes but before it
 * is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using FeatureBriretec;
using FeatureGenerics.ViewModel;
using FeatureOwp;
using FeaturesHandler;
using FeaturesHandler.MasterFeatureHandler;
using MultiOne.Properties;
using LordeMex;
using Utility;
using CommLayerInterface;

namespace MultiOne.Forms {
	public partial class FeatureSelectionForm : Form {
		private const string CHECK_ALL_BOX_NAME = "checkAll";
		/// <summary>
		/// Row constants index tableLayoutPanel.RowStyles: row 3 holds saveDeviceInfoPanel, row 4
		/// the OEM protection image and label, and row 5 the detailed explanation. The *_HEIGHT
		/// values are the pixels taken off the form's Height when that part is hidden or shrunk.
		/// </summary>
		private const int SAVE_DEVICE_INFO_ROW_INDEX = 3;
		private const int SAVE_DEVICE_INFO_ROW_HEIGHT = 53;
		private const int OWP_EXPLANATION_ROW_INDEX = 4;
		private const int OWP_EXPLANATION_ROW_HEIGHT = 25;
		private const int DETAILED_EXPLANATION_ROW_INDEX = 5;
		private const int DETAILED_EXPLANATION_ROW_HEIGHT = 100;
		/// <summary>
		/// Pixel layout of the checkboxes created at runtime inside featureListPanel.
		/// </summary>
		private const int CHECKBOX_MARGIN_TOP = 10;
		private const int CHECKBOX_MARGIN_LEFT = 10;
		private const int CHECKBOX_MARGIN_RIGHT = 30;
		private const int CHECKBOX_VERTICAL_SPACING = 20;
		private const int CHECKBOX_HEIGHT = 20;
		private const int LABEL_HEIGHT = 13;
		private const int INDENT_LEFT = 15;

		/// <summary>
		/// Chooses the title and texts, which rows stay visible, and whether the write-only
		/// warnings appear on confirm.
		/// </summary>
		private readonly ReadWriteStatus _action;
		/// <summary>
		/// ConfirmButtonClick clears Selected on every feature info of every master handler in this
		/// list before applying the checkbox states.
		/// </summary>
		private readonly LinkedList<MultiOneFeatureInfo> _features;
		private readonly FeatureSelectionFormViewModel _viewModel;
		private readonly string _deviceName;
		private readonly string _deviceVersion;
		private readonly List<ZentevikCheckBox> _checkBoxes;
		private readonly PreferencesManager _preferences;
		/// <summary>
		/// Null when no feature info has the Owp feature id, and then SetOwpCheckboxState leaves
		/// chkOWP untouched.
		/// </summary>
		private readonly OwpViewModelData _owpViewModel;
		private readonly bool _isVirtualDevice;

		private ZentevikCheckBox _checkAllBox;
		/// <summary>
		/// Both flags are set only when Confirm succeeds with at least one feature ticked, so they
		/// stay false after Cancel.
		/// </summary>
		private bool _includeDeviceInfo;
		private bool _setOwpPassword;

		/// <summary>
		/// Throws on a null or empty feature list. An empty device name is replaced only for
		/// SavingToWorkbench, where ChangeDeviceInfoVisibility shows it.
		/// </summary>
		public FeatureSelectionForm(LinkedList<MultiOneFeatureInfo> features, string deviceName, string deviceVersion, ReadWriteStatus action, PreferencesManager preferences, bool isVirtualDevice) {
			if (features == null) {
				throw new ArgumentNullException("features");
			}

			if (!features.Any()) {
				throw new ArgumentException(FeatureSelectionFormStrings.FeaturesEmpty, "features");
			}

			var deviceNameToUse = deviceName;
			if (action == ReadWriteStatus.SavingToWorkbench && string.IsNullOrEmpty(deviceNameToUse)) {
				deviceNameToUse = FeatureSelectionFormStrings.EmptyDeviceName;
			}

			_viewModel = new FeatureSelectionFormViewModel(features, action);
			_action = action;
			_features = features;
			_deviceName = deviceNameToUse;
			_deviceVersion = deviceVersion;
			_preferences = preferences;
			_isVirtualDevice = isVirtualDevice;
			_checkBoxes = new List<ZentevikCheckBox>();
			// Looks across all master handlers for the first feature info with the Owp id. If none
			// is found the null-conditional gives null, and the cast of null succeeds.
			_owpViewModel = (OwpViewModelData)features.SelectMany(f => f.MasterFeatureHandler.FeatureInfos).FirstOrDefault(fi => fi.Feature.FeatureId == FeatureSet.Owp.FeatureId)?.ViewModel;

			InitializeComponent();
			GenerateCheckboxes();
			InitializeFormForCurrentAction();
		}

		/// <summary>
		/// Captured only on confirm, unlike IncludeDaliSettings, which reads the checkbox live. All
		/// four properties throw ObjectDisposedException once the form is disposed.
		/// </summary>
		public bool IncludeDeviceInfo {
			get {
				CheckDisposedStatus();
				return _includeDeviceInfo;
			}
		}
		public bool IncludeDaliSettings {
			get {
				CheckDisposedStatus();
				return chkSaveDali.Checked;
			}
		}

		public bool SetOwpPassword {
			get {
				CheckDisposedStatus();
				return _setOwpPassword;
			}
		}

		public bool HasWriteProtection {
			get {
				CheckDisposedStatus();
				return _viewModel.HasWriteProtection;
			}
		}

		private void CheckDisposedStatus() {
			if (IsDisposed) {
				throw new ObjectDisposedException(GetType().Name);
			}
		}

		/// <summary>
		/// Initializes the form for the current action (Read/Write/Save/Reset)
		/// </summary>
		private void InitializeFormForCurrentAction() {
			// Each branch sets the title, confirm text and general text, then hides the parts that
			// action does not use. An unknown action throws from inside the constructor.
			switch (_action) {
				case ReadWriteStatus.Writing:
					Text = FeatureSelectionFormStrings.TitleWrite;
					confirmButton.Text = FeatureSelectionFormStrings.ConfirmButtonWrite;
					generalExplanationLabel.Text = FeatureSelectionFormStrings.GeneralExplanationWrite;

					// Only Writing keeps the detailed explanation row; every other action
					// collapses it and takes 100 px off the form.
					SetWriteExplanationText();
					ChangeCheckBoxesVisibility(false);
					if (HasWriteProtection) {
						SetOwpExplanationText();
					} else {
						HideOemProtectionExplanation();
					}
					break;
				case ReadWriteStatus.Reading:
					Text = FeatureSelectionFormStrings.TitleRead;
					confirmButton.Text = FeatureSelectionFormStrings.ConfirmButtonRead;
					generalExplanationLabel.Text = FeatureSelectionFormStrings.GeneralExplanationRead;

					HideDetailedExplanation();
					ChangeCheckBoxesVisibility(false);
					if (_viewModel.IsReadProtected) {
						SetOrpExplanationText();
					} else {
						HideOemProtectionExplanation();
					}
					break;
				case ReadWriteStatus.SavingToWorkbench:
					Text = FeatureSelectionFormStrings.TitleSave;
					confirmButton.Text = FeatureSelectionFormStrings.ConfirmButtonSave;
					generalExplanationLabel.Text = FeatureSelectionFormStrings.GeneralExplanationSave;

					HideDetailedExplanation();
					ChangeCheckBoxesVisibility(true);
					if (HasWriteProtection) {
						SetOwpExplanationText();
					} else {
						HideOemProtectionExplanation();
					}
					break;
				case ReadWriteStatus.Resetting:
					Text = FeatureSelectionFormStrings.TitleReset;
					confirmButton.Text = FeatureSelectionFormStrings.ConfirmButtonReset;
					generalExplanationLabel.Text = FeatureSelectionFormStrings.GeneralExplanationReset;

					HideDetailedExplanation();
					ChangeCheckBoxesVisibility(false);
					// Reset never shows the OEM protection row.
					HideOemProtectionExplanation();
					break;
				default:
					throw new InvalidOperationException(string.Format(FeatureSelectionFormStrings.UnknownAction, _action));
			}
		}

		/// <summary>
		/// Stacks the controls 20 px apart: header at top 10, check-all at 30, the first group at
		/// 50, and its indented OWP child, if any, at 70.
		/// </summary>
		private void GenerateCheckboxes() {
			var nextTopTag = CHECKBOX_MARGIN_TOP;

			var featureListPanelLabel = new Label {
				Font = new Font("Verdana", 8f, FontStyle.Bold),
				Text = FeatureSelectionFormStrings.FeatureListPanelHeader,
				Left = CHECKBOX_MARGIN_LEFT,
				Top = nextTopTag
			};
			featureListPanel.Controls.Add(featureListPanelLabel);
			nextTopTag += CHECKBOX_VERTICAL_SPACING;

			_checkAllBox = new ZentevikCheckBox() {
				LabelText = FeatureSelectionFormStrings.SelectDeselectAll,
				Name = CHECK_ALL_BOX_NAME,
				Left = CHECKBOX_MARGIN_LEFT,
				Top = nextTopTag,
				Style = ZentevikCheckBox.DisplayStyle.White
			};
			_checkAllBox.CheckChangedEvent += CheckAllCheckChangedEvent;
			featureListPanel.Controls.Add(_checkAllBox);
			nextTopTag += CHECKBOX_VERTICAL_SPACING;

			foreach (var feature in _viewModel.FormFeatures) {
				// A group without features gets no checkbox and takes no vertical space.
				if (!feature.Features.Any()) {
					continue;
				}

				// DisplayName is used as a format string; {0} becomes the FeatureIdExtension of
				// the group's first feature.
				var labelText = string.Format(feature.DisplayName, feature.Features.First().FeatureSettings.FeatureIdExtension);
				var isSelected = feature.Features.All(f => f.Selected);

				var checkBox = CreateCheckbox(labelText, feature.Features, isSelected, feature.HasLock, nextTopTag);
				featureListPanel.Controls.Add(checkBox);
				_checkBoxes.Add(checkBox);
				nextTopTag += CHECKBOX_VERTICAL_SPACING;

				// The indented child lists the short names of the indented features and always
				// shows the lock. Parent.ChildTag and child.ParentTag point to each other's
				// feature lists, which AddFeatureOnCheckChangedEvent matches against Tag with
				// SequenceEqual.
				if (feature.IndentedFeatures.Any()) {
					var owpString = string.Format(FeatureSelectionFormStrings.OWPSettings, string.Join(", ", feature.IndentedFeatures.Select(f => f.Feature.ShortName).ToArray()));
					var indentedCheckbox = CreateCheckbox(owpString, feature.IndentedFeatures, feature.IndentedFeatures.All(f => f.Selected), true, nextTopTag, true);
					checkBox.ChildTag = feature.IndentedFeatures;
					indentedCheckbox.ParentTag = feature.Features;
					featureListPanel.Controls.Add(indentedCheckbox);
					_checkBoxes.Add(indentedCheckbox);
					nextTopTag += CHECKBOX_VERTICAL_SPACING;
				}
			}

			// With no feature checkboxes, All returns true, so check-all starts ticked.
			_checkAllBox.Checked = _checkBoxes.All(c => c.Checked);
		}

		/// <summary>
		/// With the designer panel width of 412, a normal box is 382 px wide at left 10, and an
		/// indented one is 367 px wide at left 25.
		/// </summary>
		private ZentevikCheckBox CreateCheckbox(string labelText, object tag, bool isSelected, bool showLock, int topOffset, bool indentLeft = false) {
			var checkbox = new ZentevikCheckBox(showLock ? Resources.oemlock : null) {
				LabelText = labelText,
				Tag = tag,
				Width = featureListPanel.Width - CHECKBOX_MARGIN_RIGHT - (indentLeft ? INDENT_LEFT : 0),
				Left = CHECKBOX_MARGIN_LEFT + (indentLeft ? INDENT_LEFT : 0),
				Top = topOffset,
				Style = ZentevikCheckBox.DisplayStyle.White,
				Checked = isSelected
			};

			checkbox.CheckChangedEvent += AddFeatureOnCheckChangedEvent;

			return checkbox;
		}

		/// <summary>
		/// Collapses row 5 to zero height and shrinks the form by 100 px.
		/// </summary>
		private void HideDetailedExplanation() {
			featureSelectionExplanationLabel.Text = string.Empty;
			featureSelectionExplanationLabel.Visible = false;
			tableLayoutPanel.RowStyles[DETAILED_EXPLANATION_ROW_INDEX].Height = 0;

			Height -= DETAILED_EXPLANATION_ROW_HEIGHT;
		}

		/// <summary>
		/// Collapses row 4 and shrinks the form by 25 px. The image is hidden here because
		/// SetOwpExplanationText and SetOrpExplanationText are what make it visible.
		/// </summary>
		private void HideOemProtectionExplanation() {
			oemProtectionLabel.Text = string.Empty;
			oemProtectionLabel.Visible = false;
			imgOemProtection.Visible = false;
			tableLayoutPanel.RowStyles[OWP_EXPLANATION_ROW_INDEX].Height = 0;

			Height -= OWP_EXPLANATION_ROW_HEIGHT;
		}

		/// <summary>
		/// Changes the visibility and accompanying height of the checkbox panel at the bottom of the form.
		/// </summary>
		/// <param name="deviceInfo">True to include device info checkboxes.</param>
		private void ChangeCheckBoxesVisibility(bool deviceInfo) {
			// OWP runs first, then DALI, because each hidden toggle shifts the controls below it
			// up by 20 px. Device info runs last and sizes the panel row from what remains.
			ChangeOwpVisibility();
			ChangeDaliSettingsVisibility();
			ChangeDeviceInfoVisibility(deviceInfo);
		}

		/// <summary>
		/// When saving, the texts are filled in. Without write protection chkOWP is hidden, so the
		/// row and the form lose 20 px. In the other actions, device info is always hidden.
		/// </summary>
		private void ChangeDeviceInfoVisibility(bool deviceInfo) {
			if (deviceInfo) {
				// set corresponding texts
				chkSaveDeviceInfo.LabelText = FeatureSelectionFormStrings.IncludeDeviceInfoForSaving;
				lblDeviceInfo.Text = string.Format("({0} {1})", _deviceName, _deviceVersion);

				// show/hide device info checkbox
				if (!HasWriteProtection) {
					Height -= CHECKBOX_VERTICAL_SPACING;
					tableLayoutPanel.RowStyles[SAVE_DEVICE_INFO_ROW_INDEX].Height -= CHECKBOX_VERTICAL_SPACING;
				}
			} else {
				chkSaveDeviceInfo.Text = string.Empty;
				chkSaveDeviceInfo.Visible = false;
				lblDeviceInfo.Text = string.Empty;
				lblDeviceInfo.Visible = false;

				// In Reading, or with no write protection, the whole panel goes and the form loses
				// 53 px. Otherwise the panel stays for the OWP toggle and loses 33 px (20 + 13)
				// for the hidden device info.
				if (!HasWriteProtection || _action == ReadWriteStatus.Reading) {
					// no toggles have to be shown
					saveDeviceInfoPanel.Visible = false;
					tableLayoutPanel.RowStyles[SAVE_DEVICE_INFO_ROW_INDEX].Height = 0; // no options are shown, so the height can be reduced
					Height -= SAVE_DEVICE_INFO_ROW_HEIGHT;
				} else {
					saveDeviceInfoPanel.Visible = true;
					Height -= CHECKBOX_VERTICAL_SPACING;
					Height -= LABEL_HEIGHT;
					tableLayoutPanel.RowStyles[SAVE_DEVICE_INFO_ROW_INDEX].Height -= CHECKBOX_VERTICAL_SPACING + LABEL_HEIGHT;
				}
			}
		}

		/// <summary>
		/// The OWP toggle is shown only for non-read actions with write protection. When it is
		/// hidden, with the designer positions, chkSaveDali moves from y 25 to 5, chkSaveDeviceInfo
		/// from 42 to 22 and lblDeviceInfo from 65 to 45.
		/// </summary>
		private void ChangeOwpVisibility() {
			if (_action != ReadWriteStatus.Reading && HasWriteProtection) {
				chkOWP.LabelText = FeatureSelectionFormStrings.OWPSetPassword;
			} else {
				chkOWP.Height = 0;
				chkOWP.Text = string.Empty;
				chkOWP.Visible = false;

				chkSaveDali.Location = new Point(chkSaveDali.Location.X, chkSaveDali.Location.Y - CHECKBOX_HEIGHT);
				chkSaveDeviceInfo.Location = new Point(chkSaveDeviceInfo.Location.X, chkSaveDeviceInfo.Location.Y - CHECKBOX_HEIGHT);
				lblDeviceInfo.Location = new Point(lblDeviceInfo.Location.X, lblDeviceInfo.Location.Y - CHECKBOX_HEIGHT);
			}

			// The OWP state is computed even when the toggle is hidden, and ConfirmButtonClick
			// copies chkOWP.Checked into _setOwpPassword either way.
			SetOwpCheckboxState();
		}

		/// <summary>
		/// DALI saving is offered only when the preference is on, the communication mode is
		/// CommLayer and the device is not virtual. Otherwise chkSaveDali is hidden and the
		/// controls below move up another 20 px.
		/// </summary>
		private void ChangeDaliSettingsVisibility() {
			if (_preferences.Preferences.SaveDaliConfiguration
				&& _preferences.Preferences.CommunicationMode == CommunicationMode.CommLayer
				&& !_isVirtualDevice) {
				chkSaveDali.LabelText = FeatureSelectionFormStrings.IncludeDaliSettingsForSaving;
			} else {
				chkSaveDali.Height = 0;
				chkSaveDali.Text = string.Empty;
				chkSaveDali.Visible = false;

				chkSaveDeviceInfo.Location = new Point(chkSaveDeviceInfo.Location.X, chkSaveDeviceInfo.Location.Y - CHECKBOX_HEIGHT);
				lblDeviceInfo.Location = new Point(lblDeviceInfo.Location.X, lblDeviceInfo.Location.Y - CHECKBOX_HEIGHT);
			}
		}

		/// <summary>
		/// Sets the correct explanation text for Write actions.
		/// Based on settings the Verify part of the explanation will be included as well.
		/// </summary>
		private void SetWriteExplanationText() {
			// build bullet points list
			var fullWriteBulletPoints = string.Format("- {0}", FeatureSelectionFormStrings.DetailedWriteExplanationWrite);
			// The label reads: intro, blank line, the bullet list (write, plus verify when
			// WriteAndVerify is set), blank line, then the adjust text.
			if (_preferences.Preferences.WriteAndVerify) {
				fullWriteBulletPoints += string.Format("\n- {0}", FeatureSelectionFormStrings.DetailedWriteExplanationVerify);
			}

			featureSelectionExplanationLabel.Text = string.Format("{0}\n\n{1}\n\n{2}", FeatureSelectionFormStrings.DetailedWriteExplanation, fullWriteBulletPoints, FeatureSelectionFormStrings.DetailedWriteExplanationAdjust);
		}

		/// <summary>
		/// Used for Writing and Saving with write protection; SetOrpExplanationText is used instead
		/// for a read-protected Reading.
		/// </summary>
		private void SetOwpExplanationText() {
			oemProtectionLabel.Text = FeatureSelectionFormStrings.OWPExplanation;
			imgOemProtection.Visible = true;
		}

		private void SetOrpExplanationText() {
			oemProtectionLabel.Text = FeatureSelectionFormStrings.ORPExplanation;
			imgOemProtection.Visible = true;
		}

		/// <summary>
		/// Is triggered when any feature checkbox is changed.
		/// It updates the check-all checkbox and keeps parent and child checkboxes consistent.
		/// </summary>
		/// <param name="sender">CheckBox that triggered the event.</param>
		/// <param name="eventArgs">Event arguments.</param>
		private void AddFeatureOnCheckChangedEvent(object sender, EventArgs eventArgs) {
			// The check-all handler is detached while its value is recomputed, so the assignment
			// cannot push that value back onto every feature box.
			_checkAllBox.CheckChangedEvent -= CheckAllCheckChangedEvent;
			_checkAllBox.Checked = _checkBoxes.All(c => c.Checked);
			_checkAllBox.CheckChangedEvent += CheckAllCheckChangedEvent;

			var checkBox = (ZentevikCheckBox)sender;
			// Ticking a child ticks the parent whose Tag matches its ParentTag, and unticking a
			// parent unticks its child, so a child is never left ticked alone.
			if (checkBox.Checked && checkBox.ParentTag != null) {
				foreach (var ownCheckbox in _checkBoxes.Where(c => ((List<IFeatureInfo>)c.Tag).SequenceEqual((List<IFeatureInfo>)checkBox.ParentTag))) {
					ownCheckbox.Checked = true;
				}
			}

			if (!checkBox.Checked && checkBox.ChildTag != null) {
				foreach (var ownCheckbox in _checkBoxes.Where(c => ((List<IFeatureInfo>)c.Tag).SequenceEqual((List<IFeatureInfo>)checkBox.ChildTag))) {
					ownCheckbox.Checked = false;
				}
			}

			SetOwpCheckboxState();
		}

		/// <summary>
		/// Copies check-all onto every feature box with each box's own handler detached, so the
		/// parent/child rule and the check-all recount do not run per box. The OWP state is then
		/// refreshed once.
		/// </summary>
		private void CheckAllCheckChangedEvent(object sender, EventArgs e) {
			foreach (var checkBox in _checkBoxes) {
				checkBox.CheckChangedEvent -= AddFeatureOnCheckChangedEvent;
				checkBox.Checked = _checkAllBox.Checked;
				checkBox.CheckChangedEvent += AddFeatureOnCheckChangedEvent;
			}

			SetOwpCheckboxState();
		}

		private void CancelButtonClick(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void ConfirmButtonClick(object sender, EventArgs e) {
			// set all features to de-selected
			foreach (var feature in _features.Select(f => f.MasterFeatureHandler).SelectMany(x => x.FeatureInfos)) {
				feature.Selected = false;
			}

			// update if new features were selected
			var anyFeatureSelected = false;

			// Find Briretec Checkbox and Lanralin Checkbox
			string briretecFullName = "Adjustable Light Output";
			string lanralinFullName = "Adjustable Output Current";
			// Matched by exact English label text. A count of 2 means both the Briretec and Lanralin
			// checkboxes are checked.
			var briretecCheckbox = _checkBoxes.Where(x => x.Checked && (x.LabelText == briretecFullName || x.LabelText == lanralinFullName)).ToList();

			foreach (var checkBox in _checkBoxes) {
				var featureInfos = (List<IFeatureInfo>)checkBox.Tag;
				foreach (IFeatureInfo featureInfo in featureInfos) {
					if (_action == ReadWriteStatus.Writing) {
						// IsBriretecWrite is only ever set to true here, and only for Writing.
						if (briretecCheckbox.Count == 2) {
							if (featureInfo.Feature.FeatureId == "BRIRETEC") {
								var briretecViewModel = (BriretecViewModel)featureInfo.ViewModel;
								// When both are checked, the BRIRETEC view model is marked as an Briretec
								// write.
								briretecViewModel.IsBriretecWrite = true; // make sure it is treated as Briretec (not Lanralin)
							}
						}
					}

					// Every feature info under a checkbox takes that box's state, and one ticked
					// box is enough to allow confirming.
					featureInfo.Selected = checkBox.Checked;
					anyFeatureSelected |= checkBox.Checked;

					// The warnings fire once per matching feature info. Each one re-reads its
					// preference, so ticking "don't show again" stops further repeats within the
					// same loop.
					if (_action == ReadWriteStatus.Writing) {
						if (featureInfo.FeatureSettings.FeatureId == FeatureSet.LampSelection.FeatureId
							&& checkBox.Checked
							&& _preferences.Preferences.ShowLampSelectionWarning) {
							ShowLampSelectionWarning();
						}

						if ((featureInfo.FeatureSettings.FeatureId == FeatureSet.ActiLumeGeneral.FeatureId || featureInfo.FeatureSettings.FeatureId == FeatureSet.ActiLumeWiredGeneral.FeatureId)
							&& checkBox.Checked
							&& _preferences.Preferences.ShowActiLumeConfigWarning) {
							ShowActiLumeWarning();
						}
					}

					// When saving, warns if ActiLume wired general is ticked but the checkbox
					// holding its current mode is not.
					if (_action == ReadWriteStatus.SavingToWorkbench
						&& featureInfo.FeatureSettings.FeatureId.Equals(FeatureSet.ActiLumeWiredGeneral.FeatureId)
						&& checkBox.Checked
						&& !ActiLumeWiredGeneralSelectedModeSaved(featureInfo)) {
						ShowActiLumeWiredGeneralSelectedModeNotSavedWarning();
					}
				}
			}

			if (anyFeatureSelected) {
				_includeDeviceInfo = chkSaveDeviceInfo.Checked;
				_setOwpPassword = chkOWP.Checked;
				DialogResult = DialogResult.OK;
				Close();
			} else {
				ZentevikMessageBox.Show(this, FeatureSelectionFormStrings.NoFeaturesSelectedText, FeatureSelectionFormStrings.NoFeaturesSelectedTitle);
			}
		}

		/// <summary>
		/// Returns true only when the view model is an ActiLumeWiredGeneralViewModel and some
		/// ticked checkbox holds an ActiLume wired mode feature whose extension equals
		/// gVm.Mode.Value.
		/// </summary>
		private bool ActiLumeWiredGeneralSelectedModeSaved(IFeatureInfo actiLumeWiredGeneralFeatureInfo) {
			if (actiLumeWiredGeneralFeatureInfo.ViewModel is ActiLumeWiredGeneralViewModel gVm) {
				//IF The feature of the selected mode is checked, then return true. Else return false.
				foreach (var checkBox in _checkBoxes) {
					var featureInfos = (List<IFeatureInfo>)checkBox.Tag;
					if (featureInfos.Any(featureInfo =>
						featureInfo.FeatureSettings.FeatureId.Equals(FeatureSet.ActiLumeWiredMode.FeatureId)
						&& featureInfo.FeatureSettings.FeatureIdExtension.HasValue
						&& featureInfo.FeatureSettings.FeatureIdExtension.Value.Equals(gVm.Mode.Value)
						&& checkBox.Checked)) {
						return true;
					}
				}
			}

			return false;
		}

		private void ShowLampSelectionWarning() {
			// The dialog's "don't show again" choice is stored inverted and saved right away.
			ZentevikMessageBox.Show(this, FeatureSelectionFormStrings.LampSelectionWarningText, FeatureSelectionFormStrings.LampSelectionWarningTitle, MessageBoxButtons.OK, true, out var noShowAgain);
			_preferences.Preferences.ShowLampSelectionWarning = !noShowAgain;
			_preferences.SavePreferences();
		}

		private void ShowActiLumeWarning() {
			ZentevikMessageBox.Show(this, FeatureSelectionFormStrings.ActiLumeWarningText, FeatureSelectionFormStrings.ActiLumeWarningTitle, MessageBoxButtons.OK, true, out var noShowAgain);
			_preferences.Preferences.ShowActiLumeConfigWarning = !noShowAgain;
			_preferences.SavePreferences();
		}

		private void ShowActiLumeWiredGeneralSelectedModeNotSavedWarning() {
			ZentevikMessageBox.Show(this, FeatureSelectionFormStrings.ActiLumeGeneralSelectedModeNotSavedWarningText, FeatureSelectionFormStrings.ActiLumeGeneralSelectedModeNotSavedWarningTitle, MessageBoxButtons.OK);
		}

		/// <summary>
		/// Detaches the handlers attached in GenerateCheckboxes and CreateCheckbox, whichever
		/// button closed the form.
		/// </summary>
		private void FeatureSelectionFormClosing(object sender, FormClosingEventArgs e) {
			UnsubscribeToEvents();
		}

		private void UnsubscribeToEvents() {
			if (_checkAllBox != null) {
				_checkAllBox.CheckChangedEvent -= CheckAllCheckChangedEvent;
			}

			foreach (var checkBox in _checkBoxes) {
				checkBox.CheckChangedEvent -= AddFeatureOnCheckChangedEvent;
			}
		}

		/// <summary>
		/// For OWP feature version 2 or lower, the toggle is ticked when OWP is enabled in the
		/// driver and any ticked box holds an OEM-write-protectable feature. Newer versions tick it
		/// when a ticked box holds a feature matching a selected OWP entry, or holds the Owp
		/// feature itself while it is enabled in the driver.
		/// </summary>
		private void SetOwpCheckboxState() {
			// Old OWP way
			if (_owpViewModel != null) {
				if (_owpViewModel.FeatureVersion <= 2) {
					chkOWP.Checked = _owpViewModel.IsEnabledInDriver && _checkBoxes.Where(c => c.Checked).SelectMany(c => (List<IFeatureInfo>)c.Tag).Any(f => f.IsOemWriteProtectable);
				}
				// New OWP way
				else {
					var owpChecked = false;
					foreach (ZentevikCheckBox checkbox in _checkBoxes) {
						if (checkbox.Checked) {
							List<IFeatureInfo> referenceList = (List<IFeatureInfo>)checkbox.Tag;
							foreach (var owpFeature in _owpViewModel.Features) {
								foreach (IFeatureInfo referenceItem in referenceList) {
									if ((referenceItem.Feature.FeatureId == owpFeature.FeatureId || (referenceItem.Feature.FeatureId == FeatureSet.Owp.FeatureId && _owpViewModel.IsEnabledInDriver)) && owpFeature.Selected) {
										owpChecked = true;
										// The break leaves only the innermost loop; the other
										// loops keep running, but owpChecked cannot go back to
										// false.
										break;
									}
								}
							}
						}
					}
					chkOWP.Checked = owpChecked;
				}
			}
		}
	}
}
