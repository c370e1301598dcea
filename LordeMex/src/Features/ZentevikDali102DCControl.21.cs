/*
 * Handles the DC page of a lighting feature editor in WinForms, together with the events that keep
 * it in step with two lighting-control objects. Value-changed handlers send level boxes to the
 * shared percent handler, or turn the fade index into a fade time that is stored in the
 * lightingControl property chosen by _featureType. SetControlByFeature loads the fade table and
 * scene 14/15 values for that type. Event handlers, subscribed and removed in pairs, route
 * incoming path, name and index data to scene boxes, group check boxes, border statuses and status
 * messages, using BeginInvoke helpers when called off the UI thread.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : UserControl
    {
        #region EventHandler for dcVoltage/dcCurrent/dcPercent

        /// <summary>
        /// Each of these four handlers passes its own control as the sender, not the raised sender,
        /// so the shared percent handler always sees the box the level belongs to.
        /// </summary>
        private void numRestLevel_ValueChanged(object sender, EventArgs e)
        {
            nudPercentValue_ValueChanged(nudRestLevel, e);
        }
        private void nudMaxLevel_ValueChanged(object sender, EventArgs e)
        {
            nudPercentValue_ValueChanged(nudMaxLevel, e);
        }
        private void numOffLevel_ValueChanged(object sender, EventArgs e)
        {
            nudPercentValue_ValueChanged(nudOffLevel, e);
        }

        private void nudSystemFail_ValueChanged(object sender, EventArgs e)
        {
            nudPercentValue_ValueChanged(nudSystemFail, e);

        }

        /// <summary>
        /// Converts the fade index in nudFadeTimer0 into a fade time, shows it in lblFadeValue and
        /// stores it in the fade property that matches _featureType, so each DC variant keeps its
        /// own fade time.
        /// </summary>
        private void nudFadeTimer0_ValueChanged(object sender, EventArgs e)
        {
            decimal value;
            // Fractions are dropped and anything not above zero becomes 1: 3.8 gives 3, and 0 (the
            // minimum SetControlByFeature allows) gives 1.
            value = Math.Truncate(nudFadeTimer0.Value);
            value = (value > 0) ? value : 1;
            double newValF = GetDcFadeTimeFrom(value);
            // The label is updated before the switch, so an unknown feature type still changes the
            // label but stores no fade time and skips the write-back below.
            lblFadeValue.Text = GetDcFadeTimeStringForPercentsFrom(value);
            switch (_featureType)
            {
                case DaliControlType.DC:
                    lightingControl.DcFadeTime = newValF;
                    break;
                case DaliControlType.DC_Step_Down:
                    lightingControl.DcFadeTimeStep = newValF;
                    break;
                case DaliControlType.DC_Step_Up:
                    lightingControl.DcFadeTimeStepUp = newValF;
                    break;
                default:
                    throw new InvalidOperationException();
            }
            // Writing back the normalised index raises ValueChanged again only if it differs (0 to
            // 1, 3.8 to 3); the second pass computes the same value and stops there.
            nudFadeTimer0.Value = value;
        }

        /// <summary>
        /// While scene 13 is enabled the change goes to the shared percent handler; while it is
        /// disabled the box is forced back to the fixed byte 0xFE run through
        /// ConvertDaliPercentageToDC.
        /// </summary>
        private void nudScene13_ValueChanged(object sender, EventArgs e)
        {
            if (lightingControl.DisableScene13 == false)
            {
                nudPercentValue_ValueChanged(sender, e);
            }
            else
            {
                // Setting Value inside its own ValueChanged handler re-enters once when the value
                // differs; the second pass writes the same value, so no further event follows.
                nudScene13.Value = ((byte)0xFE).ConvertDaliPercentageToDC();
            }
        }

        /// <summary>
        /// Same rule as scene 13, governed by DisableScene14.
        /// </summary>
        private void nudScene14_ValueChanged(object sender, EventArgs e)
        {
            if (lightingControl.DisableScene14 == false)
            {
                nudPercentValue_ValueChanged(sender, e);
            }
            else
            {
                nudScene14.Value = ((byte)0xFE).ConvertDaliPercentageToDC(); 
            }
        }

        /// <summary>
        /// Scene 15 has no disable flag and always goes to the shared handler, passing the original
        /// sender.
        /// </summary>
        private void nudScene15_ValueChanged(object sender, EventArgs e)
        {
            nudPercentValue_ValueChanged(sender, e);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Posts the new value to the UI thread through BeginInvoke and returns without waiting.
        /// The assignment runs only when InvokeRequired is true, so a call made on the UI thread
        /// changes nothing. A value outside the box's Minimum and Maximum throws on the UI thread
        /// when the posted delegate runs, not in the caller.
        /// </summary>
        void UpdateScene13(byte value)
        {
            if (nudScene13.InvokeRequired)
                nudScene13.BeginInvoke((MethodInvoker)
                                        (() => nudScene13.Value = value));
        }

        /// <summary>
        /// Same as UpdateScene13, but for the scene 13 box of the second group set.
        /// </summary>
        void UpdateScene13_2(byte value)
        {
            if (nudScene13_2.InvokeRequired)
                nudScene13_2.BeginInvoke((MethodInvoker)
                                        (() => nudScene13_2.Value = value));
        }

        void UpdateScene14(byte value)
        {
            if (nudScene14.InvokeRequired)
                nudScene14.BeginInvoke((MethodInvoker)
                                        (() => nudScene14.Value = value));
        }

        void UpdateScene14_2(byte value)
        {
            if (nudScene14_2.InvokeRequired)
                nudScene14_2.BeginInvoke((MethodInvoker)
                                        (() => nudScene14_2.Value = value));
        }

        /// <summary>
        /// The scene 15 helpers follow the same pattern. The event handlers shown here do not call
        /// them.
        /// </summary>
        void UpdateScene15(byte value)
        {
            if (nudScene15.InvokeRequired)
                nudScene15.BeginInvoke((MethodInvoker)
                                        (() => nudScene15.Value = value));
        }

        void UpdateScene15_2(byte value)
        {
            if (nudScene15_2.InvokeRequired)
                nudScene15_2.BeginInvoke((MethodInvoker)
                                        (() => nudScene15_2.Value = value));
        }

        /// <summary>
        /// Posts the border status of grpGearGroups to the UI thread. As with the scene helpers,
        /// nothing happens when the call is already on the UI thread.
        /// </summary>
        void UpdateGearGroupsStatus(BorderStatus status)
        {
            if (grpGearGroups.InvokeRequired)        
                grpGearGroups.BeginInvoke((MethodInvoker)
                                        (() => grpGearGroups.WidgetStatus = status));              

        }
        /// <summary>
        /// Same as UpdateGearGroupsStatus, but for the grpGroups2 border.
        /// </summary>
        void UpdateGroups2Status(BorderStatus status)
        {
            if (grpGroups2.InvokeRequired)
                grpGroups2.BeginInvoke((MethodInvoker)
                                        (() => grpGroups2.WidgetStatus = status));

        }
        /// <summary>
        /// Sets the status text shown by the decorator of the gear groups box. It is called from
        /// PathProgressStatusMessage_Execute for the first group set.
        /// </summary>
        void UpdateGearGroupsMessage(string message)
        {
            if (_decoratorGearGroups.InvokeRequired)
                _decoratorGearGroups.BeginInvoke((MethodInvoker)
                                        (() => _decoratorGearGroups.StatusMessage = message));

        }
        /// <summary>
        /// Counterpart for the second decorator, driven by the _2 status paths.
        /// </summary>
        void UpdateGearGroupsMessage_2(string message)
        {
            if (_decoratorGearGroups_2.InvokeRequired)
                _decoratorGearGroups_2.BeginInvoke((MethodInvoker)
                                        (() => _decoratorGearGroups_2.StatusMessage = message));

        }

        /// <summary>
        /// Posts a check-state change for group check box 0. Each UpdateGroupN below targets its
        /// own box in the same way, and PathLightingGroupMessage_Execute picks one of them from the
        /// incoming path.
        /// </summary>
        void UpdateGroup0(bool add)
        {
            if (chkGroup0.InvokeRequired)
                chkGroup0.BeginInvoke((MethodInvoker)
                                        (() => chkGroup0.Checked = add));
        }

        /// <summary>
        /// The _2 variants target the matching boxes of the second set. The path router below calls
        /// only the first-set helpers.
        /// </summary>
        void UpdateGroup0_2(bool add)
        {
            if (chkGroup0_2.InvokeRequired)
                chkGroup0_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup0_2.Checked = add));
        }

        void UpdateGroup1(bool add)
        {
            if (chkGroup1.InvokeRequired)
                chkGroup1.BeginInvoke((MethodInvoker)
                                        (() => chkGroup1.Checked = add));
        }

        void UpdateGroup1_2(bool add)
        {
            if (chkGroup1_2.InvokeRequired)
                chkGroup1_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup1_2.Checked = add));
        }

        void UpdateGroup2(bool add)
        {
            if (chkGroup2.InvokeRequired)
                chkGroup2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup2.Checked = add));
        }

        void UpdateGroup2_2(bool add)
        {
            if (chkGroup2_2.InvokeRequired)
                chkGroup2_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup2_2.Checked = add));
        }

        void UpdateGroup3(bool add)
        {
            if (chkGroup3.InvokeRequired)
                chkGroup3.BeginInvoke((MethodInvoker)
                                        (() => chkGroup3.Checked = add));
        }

        void UpdateGroup3_2(bool add)
        {
            if (chkGroup3_2.InvokeRequired)
                chkGroup3_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup3_2.Checked = add));
        }

        void UpdateGroup4(bool add)
        {
            if (chkGroup4.InvokeRequired)
                chkGroup4.BeginInvoke((MethodInvoker)
                                        (() => chkGroup4.Checked = add));
        }

        void UpdateGroup4_2(bool add)
        {
            if (chkGroup4_2.InvokeRequired)
                chkGroup4_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup4_2.Checked = add));
        }

        void UpdateGroup5(bool add)
        {
            if (chkGroup5.InvokeRequired)
                chkGroup5.BeginInvoke((MethodInvoker)
                                        (() => chkGroup5.Checked = add));
        }

        void UpdateGroup5_2(bool add)
        {
            if (chkGroup5_2.InvokeRequired)
                chkGroup5_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup5_2.Checked = add));
        }
        void UpdateGroup6(bool add)
        {
            if (chkGroup6.InvokeRequired)
                chkGroup6.BeginInvoke((MethodInvoker)
                                        (() => chkGroup6.Checked = add));
        }

        void UpdateGroup6_2(bool add)
        {
            if (chkGroup6_2.InvokeRequired)
                chkGroup6_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup6_2.Checked = add));
        }

        void UpdateGroup7(bool add)
        {
            if (chkGroup7.InvokeRequired)
                chkGroup7.BeginInvoke((MethodInvoker)
                                        (() => chkGroup7.Checked = add));
        }

        void UpdateGroup7_2(bool add)
        {
            if (chkGroup7_2.InvokeRequired)
                chkGroup7_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup7_2.Checked = add));
        }

        void UpdateGroup8(bool add)
        {
            if (chkGroup8.InvokeRequired)
                chkGroup8.BeginInvoke((MethodInvoker)
                                        (() => chkGroup8.Checked = add));
        }

        void UpdateGroup8_2(bool add)
        {
            if (chkGroup8_2.InvokeRequired)
                chkGroup8_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup8_2.Checked = add));
        }

        void UpdateGroup9(bool add)
        {
            if (chkGroup9.InvokeRequired)
                chkGroup9.BeginInvoke((MethodInvoker)
                                        (() => chkGroup9.Checked = add));
        }

        void UpdateGroup9_2(bool add)
        {
            if (chkGroup9_2.InvokeRequired)
                chkGroup9_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup9_2.Checked = add));
        }

        void UpdateGroup10(bool add)
        {
            if (chkGroup10.InvokeRequired)
                chkGroup10.BeginInvoke((MethodInvoker)
                                        (() => chkGroup10.Checked = add));
        }

        void UpdateGroup10_2(bool add)
        {
            if (chkGroup10_2.InvokeRequired)
                chkGroup10_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup10_2.Checked = add));
        }

        void UpdateGroup11(bool add)
        {
            if (chkGroup11.InvokeRequired)
                chkGroup11.BeginInvoke((MethodInvoker)
                                        (() => chkGroup11.Checked = add));
        }

        void UpdateGroup11_2(bool add)
        {
            if (chkGroup11_2.InvokeRequired)
                chkGroup11_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup11_2.Checked = add));
        }

        void UpdateGroup12(bool add)
        {
            if (chkGroup12.InvokeRequired)
                chkGroup12.BeginInvoke((MethodInvoker)
                                        (() => chkGroup12.Checked = add));
        }

        void UpdateGroup12_2(bool add)
        {
            if (chkGroup12_2.InvokeRequired)
                chkGroup12_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup12_2.Checked = add));
        }

        void UpdateGroup13(bool add)
        {
            if (chkGroup13.InvokeRequired)
                chkGroup13.BeginInvoke((MethodInvoker)
                                        (() => chkGroup13.Checked = add));
        }

        void UpdateGroup13_2(bool add)
        {
            if (chkGroup13_2.InvokeRequired)
                chkGroup13_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup13_2.Checked = add));
        }
        void UpdateGroup14(bool add)
        {
            if (chkGroup14.InvokeRequired)
                chkGroup14.BeginInvoke((MethodInvoker)
                                        (() => chkGroup14.Checked = add));
        }

        void UpdateGroup14_2(bool add)
        {
            if (chkGroup14_2.InvokeRequired)
                chkGroup14_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup14_2.Checked = add));
        }

        void UpdateGroup15(bool add)
        {
            if (chkGroup15.InvokeRequired)
                chkGroup15.BeginInvoke((MethodInvoker)
                                        (() => chkGroup15.Checked = add));
        }

        void UpdateGroup15_2(bool add)
        {
            if (chkGroup15_2.InvokeRequired)
                chkGroup15_2.BeginInvoke((MethodInvoker)
                                        (() => chkGroup15_2.Checked = add));
        }

        #region UpdateDisableScene13

        /// <summary>
        /// This enables or disables the whole main layout. Off the UI thread it posts the change
        /// through BeginInvoke; on the UI thread it sets it directly.
        /// </summary>
        void UpdateTlpMain(bool add)
        {
            // Unlike the other Update helpers, this one also has an on-thread branch, so tlpMain
            // changes whichever thread calls it.
            if (tlpMain.InvokeRequired)
                tlpMain.BeginInvoke((MethodInvoker)
                                            (() => tlpMain.Enabled = add));
            else
                tlpMain.Enabled = add;
        }

        #endregion Update Disable Scenes 13


        #region SetControlByFeature

        /// <summary>
        /// Prepares the fade index box and the scene 14/15 boxes for the selected DC variant. Each
        /// variant reads its own fade table from Paths and its own stored scene values from
        /// lightingControl.
        /// </summary>
        private void SetControlByFeature(DaliControlType featureType)
        {
            // This runs outside the try, so the layout's enabled state is set even if a later step
            // fails; tlpMain is disabled while DisableScene13 is true.
            UpdateTlpMain(!lightingControl.DisableScene13);
            // Any exception in this block, including the InvalidOperationException for an unknown
            // feature type or a scene value the box rejects, is caught and discarded, and the
            // steps after the failing one are skipped.
            try
            {
                // Only the length of this table is used here: it decides how many fade indices the
                // box offers.
                int[] arrTime;
                switch (featureType)
                {
                    case DaliControlType.DC:
                        arrTime = Paths.DC2.ToArray();
                        // Writing Value here can raise the scene 14 and 15 value-changed handlers,
                        // which pass the values on or reset them depending on the disable flags.
                        this.nudScene14.Value = lightingControl.Dc2Scene14;
                        this.nudScene15.Value = lightingControl.Dc2Scene15;
                        break;
                    case DaliControlType.DC_Step_Down:
                        arrTime = Paths.DC2Step.ToArray();
                        this.nudScene14.Value = lightingControl.Dc2Scene14Step;
                        this.nudScene15.Value = lightingControl.Dc2Scene15Step;
                        break;
                    case DaliControlType.DC_Step_Up:
                        arrTime = Paths.DC2StepUp.ToArray();
                        this.nudScene14.Value = lightingControl.Dc2Scene14StepUp;
                        this.nudScene15.Value = lightingControl.Dc2Scene15StepUp;
                        break;
                    default:
                        throw new InvalidOperationException();
                }
                // The box holds an index into the table, so a table of 16 entries allows 0 to 15.
                // Maximum is set before Minimum, and setting Maximum below the current Value pulls
                // Value down to the new maximum.
                nudFadeTimer0.Maximum = arrTime.Length - 1;
                nudFadeTimer0.Minimum = 0;
                // This checks the control's current value against the index range of the table.
                // When it lies outside, both the stored min/max marker and the control are reset
                // to 0.
                if (nudFadeTimer0.Value < 0 || nudFadeTimer0.Value > arrTime.Length - 1)
                {
                    _fade2_NUD_MaxMinNumber = 0;
                    nudFadeTimer0.Value = 0;
                }
            }
            catch
            {
            }
        }
        #endregion SetControlByFeature

        #region RegisterEvents

        #region PathDimLevelMessageChange
        /// <summary>
        /// Subscribes the dim-level handler. A second call without a matching UnRegister would add
        /// a second subscription, and the handler would run twice for each event.
        /// </summary>
        void RegisterPathDimLevelMessageChange(bool osnr)
        {
            lightingControl.PathDimLevelMessageChange += PathDimLevelMessageChange_Execute;
        }

        void UnRegisterPathDimLevelMessageChange()
        { lightingControl.PathDimLevelMessageChange -= PathDimLevelMessageChange_Execute; }

        /// <summary>
        /// Routes a dim-level message to the scene 13 or 14 box, but only when the path matches the
        /// scene path of the current feature type. Paths for other variants, and any null path, are
        /// ignored.
        /// </summary>
        void PathDimLevelMessageChange_Execute(string path, string name,
                                                    string message)
        { 
            if (_featureType == DaliControlType.DC)
            {
                if (path != null && path.Equals(Paths.DC2_Scene13))
                {
                        string text = message;
                        // The level is the integer text starting at the seventh character; for
                        // example, if the text from index 6 on is "128", the result is 128. A
                        // message shorter than six characters or a non-numeric tail throws, and
                        // nothing catches it here.
                        int scene13 = int.Parse(text.Substring(6));

                        // The cast to byte keeps only the low eight bits, so 300 would become 44.
                        UpdateScene13((byte)scene13);                      
                    
                }
                else if (path != null && path.Equals(Paths.DC2_Scene14))
                {
                        string text = message;
                        int scene14 = int.Parse(text.Substring(6));

                        UpdateScene14((byte)scene14);
                }
            }
            else if (_featureType == DaliControlType.DC_Step_Down)
            {
                if (path != null && path.Equals(Paths.DC2_Scene13_Step))
                {
                    string text = message;
                    int scene13 = int.Parse(text.Substring(6));

                    UpdateScene13((byte)scene13);
                }
                else if (path != null && path.Equals(Paths.DC2_Scene14_Step))
                {
                    string text = message;
                    int scene14 = int.Parse(text.Substring(6));
                    UpdateScene14((byte)scene14);
                }
            }
            else if (_featureType == DaliControlType.DC_Step_Up)
            {
                if (path != null && path.Equals(Paths.DC2_Scene13_StepUp))
                {
                    string text = message;
                    int scene13 = int.Parse(text.Substring(6));

                    UpdateScene13((byte)scene13);
                }
                else if (path != null && path.Equals(Paths.DC2_Scene14_StepUp))
                {
                    string text = message;
                    int scene14 = int.Parse(text.Substring(6));
                    UpdateScene14((byte)scene14);
                }
            }
        }
        #endregion

        #region PathLightingGroupMessage

        /// <summary>
        /// Subscribes the lighting-group handler. Each Register call adds one subscription and each
        /// UnRegister call removes one.
        /// </summary>
        void RegisterPathLightingGroupMessage(bool osnr)
        {
            lightingControl.PathLightingGroupMessage += PathLightingGroupMessage_Execute;
        }

        void UnRegisterPathLightingGroupMessage() 
        { 
            lightingControl.PathLightingGroupMessage -= PathLightingGroupMessage_Execute; 
        }

        /// <summary>
        /// Marks the grpGroups2 border and then ticks or clears the first-set group box named by
        /// the path. The status mapping here is the reverse of the gear-group handlers:
        /// DimByGearGroup true gives ORANGE_WARN_CHANGED.
        /// </summary>
        void PathLightingGroupMessage_Execute(
                        string path, string name, bool add, bool _, int __)
        {
                         
            // The status is posted before the path is checked, so it changes even when the path
            // matches no group.
            UpdateGroups2Status((_lightingFeature.DimByGearGroup == true) ? 
                                                    BorderStatus.ORANGE_WARN_CHANGED :
                                                    BorderStatus.GREEN_ADJUSTED);

            // The first matching path wins. The other two arguments are not read here, and the _2
            // check boxes are never touched by this handler.
            if (path != null && path.Equals(Paths.DC_Group0))
                UpdateGroup0(add);
            else if (path != null && path.Equals(Paths.DC_Group1))
                UpdateGroup1(add);
            else if (path != null && path.Equals(Paths.DC_Group2))
                UpdateGroup2(add);
            else if (path != null && path.Equals(Paths.DC_Group3))
                UpdateGroup3(add);
            else if (path != null && path.Equals(Paths.DC_Group4))
                UpdateGroup4(add);
            else if (path != null && path.Equals(Paths.DC_Group5))
                UpdateGroup5(add);
            else if (path != null && path.Equals(Paths.DC_Group6))
                UpdateGroup6(add);
            else if (path != null && path.Equals(Paths.DC_Group7))
                UpdateGroup7(add);
            else if (path != null && path.Equals(Paths.DC_Group8))
                UpdateGroup8(add);
            else if (path != null && path.Equals(Paths.DC_Group9))
                UpdateGroup9(add);
            else if (path != null && path.Equals(Paths.DC_Group10))
                UpdateGroup10(add);
            else if (path != null && path.Equals(Paths.DC_Group11))
                UpdateGroup11(add);
            else if (path != null && path.Equals(Paths.DC_Group12))
                UpdateGroup12(add);
            else if (path != null && path.Equals(Paths.DC_Group13))
                UpdateGroup13(add);
            else if (path != null && path.Equals(Paths.DC_Group14))
                UpdateGroup14(add);
            else if (path != null && path.Equals(Paths.DC_Group15))
                UpdateGroup15(add);
        }

        #endregion PathLightingGroupMessage 

        #region PathGearGroupMessage 

        void RegisterPathGearGroupMessage(bool osnr)
        {
            lightingControl.PathGearGroupMessage += PathGearGroupMessage_Execute;
        }

        void UnRegisterPathGearGroupMessage() 
        { 
            lightingControl.PathGearGroupMessage -= PathGearGroupMessage_Execute; 
        }

        /// <summary>
        /// Ticks or clears the grpGearGroups check box whose numeric Tag equals the index in the
        /// last argument. Check boxes tagged with boolean true belong to the single-gear handler
        /// and are skipped.
        /// </summary>
        void PathGearGroupMessage_Execute(
                        string path, string name, bool add, bool _, int __)
        {
                                   
            UpdateGearGroupsStatus(
                (_lightingFeature.DimByGearGroup == true) ?
                                    BorderStatus.GREEN_ADJUSTED :
                                    BorderStatus.ORANGE_WARN_CHANGED);           

            // The foreach casts each child to CheckBox, so every child of grpGearGroups must be a
            // CheckBox. The GetType test then skips subclasses of CheckBox.
            foreach (System.Windows.Forms.CheckBox widgetItem
                            in grpGearGroups.Controls)
            {
                if (widgetItem.GetType() != typeof(System.Windows.Forms.CheckBox)) continue;
                // Tag must be non-null on each child reached here, or Equals throws.
                if (widgetItem.Tag.Equals(true)) continue;

                CheckBox chk = widgetItem as CheckBox;
                if (chk == null) continue;
                // The Tag is converted to an unsigned number, so a Tag of 5 or "5" matches index
                // 5; a negative index never matches. Checked is set directly, without the
                // BeginInvoke helpers, and only the first match is changed.
                if (Convert.ToUInt32(chk.Tag) == __)
                {
                    chk.Checked = add;
                    break;
                }
            }
        }
        #endregion PathGearGroupMessage 

        #region PathGearGroupMessage_2 

        void RegisterPathGearGroupMessage_2(bool osnr)
        {
            lightingControl2.PathGearGroupMessage += PathGearGroupMessage_2_Execute;
        }

        void UnRegisterPathGearGroupMessage_2() 
        { 
            lightingControl2.PathGearGroupMessage -= PathGearGroupMessage_2_Execute; 
        }

        /// <summary>
        /// Same matching as PathGearGroupMessage_Execute, but fed by lightingControl2 and applied
        /// to grpGroups2 and its border status.
        /// </summary>
        void PathGearGroupMessage_2_Execute(
                        string path, string name, bool add, bool _, int __)
        {
                                    
            UpdateGroups2Status(
              (_lightingFeature.DimByGearGroup == true) ?
                                    BorderStatus.GREEN_ADJUSTED :
                                    BorderStatus.ORANGE_WARN_CHANGED);         

            foreach (System.Windows.Forms.CheckBox widgetItem
                                            in grpGroups2.Controls)
            {
                if (widgetItem.GetType() != typeof(System.Windows.Forms.CheckBox)) continue;
                if (widgetItem.Tag.Equals(true)) continue;

                CheckBox chk = widgetItem as CheckBox;
                if (chk == null) continue;
                if (Convert.ToUInt32(chk.Tag) == __)
                {
                    chk.Checked = add;
                    break;
                }
            }
        }
        #endregion PathGearGroupMessage_2

        #region PathProgressStatusMessage

        void RegisterPathProgressStatusMessage(bool osnr)
        {
            lightingControl.PathProgressStatusMessage += PathProgressStatusMessage_Execute;
        }

        void UnRegisterPathProgressStatusMessage() 
        { 
            lightingControl.PathProgressStatusMessage -= PathProgressStatusMessage_Execute; 
        }

        /// <summary>
        /// Sends progress text to one of two decorators. The four tests are independent ifs, so a
        /// path equal to more than one constant updates each matching decorator.
        /// </summary>
        void PathProgressStatusMessage_Execute(
                                                string path, string name, string message)
        {
            if (path == Paths.DC_Group01_Status)
            {   
                // The group 01 and query status paths both go to the first decorator.
                UpdateGearGroupsMessage(message);
            }

            if (path == Paths.DC_Group_Query_Status)
            {                
                UpdateGearGroupsMessage(message);
            }
            
            if (path == Paths.DC_Group016_Status)
            {  
                // The group 016 and second query status paths both go to the second decorator.
                UpdateGearGroupsMessage_2(message);
            }
            
            if (path == Paths.DC_Group_Query_Status_2)
            {  
                UpdateGearGroupsMessage_2(message);
            }
            
        }

        #endregion PathProgressStatusMessage

        #region PathProgressMessage

        void RegisterPathProgressMessage(bool osnr)
        {
            lightingControl.PathProgressMessage += PathProgressMessage_Execute;
        }

        void UnRegisterPathProgressMessage() 
        { 
            lightingControl.PathProgressMessage -= PathProgressMessage_Execute; 
        }

        void PathProgressMessage_Execute(
                                                string path, string name, string message)
        {            
        }
        #endregion PathProgressMessage

        #region PathSingleGearGroups

        void RegisterPathSingleGearGroups(bool osnr)
        {
            lightingControl.PathSingleGearGroups += PathSingleGearGroups_Execute;
        }
        void UnRegisterPathSingleGearGroups() 
        { 
            lightingControl.PathSingleGearGroups -= PathSingleGearGroups_Execute; 
        }
        /// <summary>
        /// Ticks or clears the single-gear check box whose Text equals the part of the name after
        /// the first dot. Only children tagged with boolean true are tested.
        /// </summary>
        void PathSingleGearGroups_Execute(string path, string name, bool add, bool _, int __)
        {
            UpdateGearGroupsStatus(_lightingFeature.DimByGearGroup == true ? 
                                                        BorderStatus.GREEN_ADJUSTED :
                                                        BorderStatus.ORANGE_WARN_CHANGED);           

            // "Gear.Office" gives "Office". A name with no dot gives IndexOf -1, so Substring(0)
            // keeps the whole name, and a null name throws.
            string groupName = name.Substring(name.IndexOf(".") + 1);
            foreach (System.Windows.Forms.CheckBox widgetItem
                            in grpGearGroups.Controls)
            {
                if (widgetItem.GetType() !=  typeof(System.Windows.Forms.CheckBox)) continue;
                if (!widgetItem.Tag.Equals(true)) continue;

                // Matching is by exact, case-sensitive Text; Checked is set directly and only the
                // first match changes.
                if (widgetItem.Text == groupName)
                {
                    ((System.Windows.Forms.CheckBox)(widgetItem)).Checked = add;
                    break;
                }
            }

        }

        #endregion PathSingleGearGroups

        #region PathSingleGearGroups_2

        void RegisterPathSingleGearGroups_2(bool osnr)
        {
            lightingControl2.PathSingleGearGroups += PathSingleGearGroups_2_Execute;
        }
        void UnRegisterPathSingleGearGroups_2() 
        { 
            lightingControl2.PathSingleGearGroups -= PathSingleGearGroups_2_Execute; 
        }
        /// <summary>
        /// Same lookup as PathSingleGearGroups_Execute, applied to grpGroups2 and fed by
        /// lightingControl2.
        /// </summary>
        void PathSingleGearGroups_2_Execute(string path, string name, bool add, bool _, int __)        {

            UpdateGroups2Status((_lightingFeature.DimByGearGroup == true) ?
                                                        BorderStatus.GREEN_ADJUSTED :
                                                        BorderStatus.ORANGE_WARN_CHANGED);          

            string groupName = name.Substring(name.IndexOf(".") + 1);
            foreach (System.Windows.Forms.CheckBox widgetItem
                            in grpGroups2.Controls)
            {
                if (widgetItem.GetType() != typeof(System.Windows.Forms.CheckBox)) continue;
                if (!widgetItem.Tag.Equals(true)) continue;

                if (widgetItem.Text == groupName)
                {
                    widgetItem.Checked = add;
                    break;
                }
            }

        }

        #endregion PathSingleGearGroups_2

        #region PathDC_Scene13Start

        void RegisterPathDC_Scene13Start(bool osnr)
        {
            lightingControl.PathDC_Scene13Start += DC_Scene13Start_Execute;
        }
        void UnRegisterPathDC_Scene13Start() 
        { lightingControl.PathDC_Scene13Start -= DC_Scene13Start_Execute; }
        /// <summary>
        /// Resets the first-set scene 13 and 14 boxes to the fixed byte 0xFE run through
        /// ConvertDaliPercentageToDC; scene 15 is left unchanged. Both updates are posted through
        /// BeginInvoke, so they take effect only when the event arrives off the UI thread.
        /// </summary>
        void DC_Scene13Start_Execute(string path, string name, string message)
        {
            UpdateScene13(((byte)0xFE).ConvertDaliPercentageToDC());
            UpdateScene14(((byte)0xFE).ConvertDaliPercentageToDC());
        }

        #endregion PathDC_Scene13Start

        #region PathDC_Scene13Start_2

        void RegisterPathDC_Scene13Start_2(bool osnr)
        {
            lightingControl2.PathDC_Scene13Start += DC_Scene13Start_2_Execute;
        }
        void UnRegisterPathDC_Scene13Start_2() 
        { 
            lightingControl2.PathDC_Scene13Start -= DC_Scene13Start_2_Execute; 
        }
        /// <summary>
        /// Same reset for the second set's scene 13 and 14 boxes, triggered by lightingControl2.
        /// </summary>
        void DC_Scene13Start_2_Execute(string path, string name, string message)
        {
            UpdateScene13_2(((byte)0xFE).ConvertDaliPercentageToDC());
            UpdateScene14_2(((byte)0xFE).ConvertDaliPercentageToDC());
        }

        #endregion PathDC_Scene13Start_2

        #endregion RegisterEvents

        #endregion
    }
}
