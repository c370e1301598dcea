/*
 * Exposes the wired-mode settings of this control as properties and methods that read and write
 * its child widgets. These cover daylight-regulation checkboxes for groups 3 to 5, daylight-offset
 * combo boxes for groups 2 to 5, switch-on level text boxes for groups 1 to 5, and the mode-based
 * and group-based linking combo boxes. Every setter, and many getters, wrap the widget access in a
 * delegate passed to eventHandlerQueue.InvokeControl together with this control, so the work is
 * routed through that queue rather than done inline. Most settings come as a trio: a value, a
 * BorderStatus for the widget, and a status message that is written through a decorator field but
 * read back from the widget. The private Initialize methods load int-to-string dictionaries into
 * the combo boxes through InitializeComboBox, with one queued call per box.
 */
using Scanogate;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;
using System.Resources;
using Zentevik.Hue.Service.Features;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {

        #region fields access management

        #region group 3 daylight regulation decorator

        #region actilume isGroup3DaylightRegulationEnabled wired

        /// <summary>
        /// Checked state of the group 3 daylight-regulation checkbox. Writes go through the queue,
        /// but the getter below reads the checkbox directly on whichever thread calls it. The group
        /// 4 and 5 getters instead read through the queue.
        /// </summary>
        public bool isGroup3DaylightRegulationEnabled
        {
            set
            {
                // The lambda captures the setter's value parameter, which is not changed
                // afterwards. The checkbox therefore receives exactly the value passed in, whether
                // the queue runs the delegate at once or later.
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.chkGroup3DaylightRegulation.Checked = value);
            }

            get
            {
                // A direct read with no marshalling, so the result is whatever the checkbox holds
                // at the moment of the call.
                return this.chkGroup3DaylightRegulation.Checked;
            }
        }
        #endregion
        #region actilume group3DaylightRegulationWidgetStatus wired

        /// <summary>
        /// Border status of the group 3 regulation checkbox. Assignments are queued, while reads
        /// return the checkbox's WidgetStatus straight away, so a read right after a write sees the
        /// new status only if the queued delegate has already run.
        /// </summary>
        public BorderStatus group3DaylightRegulationWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.chkGroup3DaylightRegulation.WidgetStatus = value);
            }
            
            get
            {
                return this.chkGroup3DaylightRegulation.WidgetStatus;
            }
        }
        #endregion
        #region actilume group3DaylightRegulationStatusMessage wired
        /// <summary>
        /// Status text for the group 3 regulation widget. Writing updates
        /// _group3DaylightRegulationDecorator, while reading asks the checkbox itself. A read after
        /// a write returns the new text only if the decorator forwards it to the checkbox and the
        /// queued delegate has run.
        /// </summary>
        public string group3DaylightRegulationStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _group3DaylightRegulationDecorator.StatusMessage = value);
            }
            
            get
            {
                
                // Reads the checkbox, not the decorator that the setter writes to.
                return this.chkGroup3DaylightRegulation.StatusMessage;
            }
        }
        #endregion


        #endregion

        #region group 4 daylight regulation decorator

        #region actilume isGroup4DaylightRegulationEnabled wired

        /// <summary>
        /// Checked state of the group 4 daylight-regulation checkbox. Both directions go through
        /// the queue, unlike group 3, whose getter reads directly.
        /// </summary>
        public bool isGroup4DaylightRegulationEnabled
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.chkGroup4DaylightRegulation.Checked = value);
            }

            get
            {
                // c starts as false and is only assigned inside the delegate. The returned value
                // reflects the checkbox only if InvokeControl runs the delegate before it returns.
                // If the delegate were merely queued, the getter would return false whatever the
                // checkbox shows.
                bool c = false;
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => c = this.chkGroup4DaylightRegulation.Checked);
                return c;
            }
        }
        #endregion
        #region actilume group4DaylightRegulationWidgetStatus wired

        /// <summary>
        /// Border status of the group 4 regulation checkbox: the write is queued and the read is
        /// direct.
        /// </summary>
        public BorderStatus group4DaylightRegulationWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.chkGroup4DaylightRegulation.WidgetStatus = value);
            }
            
            get
            {
                return this.chkGroup4DaylightRegulation.WidgetStatus;
            }
        }
        #endregion
        #region actilume group4DaylightRegulationStatusMessage wired
        /// <summary>
        /// Group 4 regulation message. It is written through _group4DaylightRegulationDecorator and
        /// read from chkGroup4DaylightRegulation, the same split as the group 3 message.
        /// </summary>
        public string group4DaylightRegulationStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _group4DaylightRegulationDecorator.StatusMessage = value);
            }
            
            get
            {
                
                return this.chkGroup4DaylightRegulation.StatusMessage;
            }
        }
        #endregion


        #endregion

        #region group 5 daylight regulation decorator

        #region actilume isGroup5DaylightRegulationEnabled wired

        /// <summary>
        /// Checked state of the group 5 daylight-regulation checkbox, with the same queued read and
        /// write as group 4.
        /// </summary>
        public bool isGroup5DaylightRegulationEnabled
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.chkGroup5DaylightRegulation.Checked = value);
            }

            get
            {
                // Traced case: with the box ticked and the delegate run inside InvokeControl, c
                // goes from false to true and true is returned. If the delegate has not run by the
                // time InvokeControl returns, false comes back.
                bool c = false;
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => c = this.chkGroup5DaylightRegulation.Checked);
                return c;
            }
        }
        #endregion
        #region actilume group5DaylightRegulationWidgetStatus wired

        /// <summary>
        /// Border status of the group 5 regulation checkbox: the set is queued and the get reads
        /// the widget directly.
        /// </summary>
        public BorderStatus group5DaylightRegulationWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.chkGroup5DaylightRegulation.WidgetStatus = value);
            }
            
            get
            {
                return this.chkGroup5DaylightRegulation.WidgetStatus;
            }
        }
        #endregion
        #region actilume group5DaylightRegulationStatusMessage wired
        /// <summary>
        /// Group 5 regulation message. Writes go to _group5DaylightRegulationDecorator and reads
        /// come from the checkbox.
        /// </summary>
        public string group5DaylightRegulationStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _group5DaylightRegulationDecorator.StatusMessage = value);
            }
            
            get
            {
                
                return this.chkGroup5DaylightRegulation.StatusMessage;
            }
        }
        #endregion


        #endregion

        #region group 2 daylight offset decorator

        #region actilume GROUP2_DAYLIGHT_OFFSET wired

        /// <summary>
        /// Daylight offset selected for group 2, as an int. Get and set hand
        /// cboGroup2DaylightOffset to GetComboBoxValue and SetComboBoxValue inside a queued
        /// delegate. How an int maps to a displayed entry is up to those helpers and to the
        /// dictionary loaded by InitializeDaylightRegulationOffset.
        /// </summary>
        public int GROUP2_DAYLIGHT_OFFSET
        {
            get
            {
                // v holds default(int), which is 0, until the delegate assigns it. A caller
                // therefore gets 0 if the delegate has not run when InvokeControl returns.
                int v = default(int);
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => v = GetComboBoxValue(cboGroup2DaylightOffset));
                return v;
            }
            
            set
            {
                // Both the combo box and value are captured, so the queued call uses the value
                // given to this setter even if it runs later.
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => SetComboBoxValue(cboGroup2DaylightOffset, value));
            }
        }

        #endregion
        #region actilume group2DaylightOffsetWidgetStatus wired

        /// <summary>
        /// Border status of the group 2 offset combo box: the assignment is queued and the read is
        /// direct.
        /// </summary>
        public BorderStatus group2DaylightOffsetWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.cboGroup2DaylightOffset.WidgetStatus = value);
            }
            
            get
            {
                return this.cboGroup2DaylightOffset.WidgetStatus;
            }
        }
        #endregion
        #region actilume group2DaylightOffsetStatusMessage wired
        /// <summary>
        /// Group 2 offset message. It is written through _group2DaylightOffsetDecorator and read
        /// from cboGroup2DaylightOffset, so the two sides meet only through what the decorator does
        /// with the text.
        /// </summary>
        public string group2DaylightOffsetStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _group2DaylightOffsetDecorator.StatusMessage = value);
            }
            
            get
            {
                
                return this.cboGroup2DaylightOffset.StatusMessage;
            }
        }
        #endregion


        #endregion

        #region group 3 daylight offset decorator

        #region actilume GROUP3_DAYLIGHT_OFFSET wired

        /// <summary>
        /// Daylight offset selected for group 3. It uses the same queued GetComboBoxValue and
        /// SetComboBoxValue round trip as group 2, on cboGroup3DaylightOffset.
        /// </summary>
        public int GROUP3_DAYLIGHT_OFFSET
        {
            get
            {
                // As for group 2, v stays 0 unless the delegate runs before InvokeControl returns.
                int v = default(int);
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => v = GetComboBoxValue(cboGroup3DaylightOffset));
                return v;
            }
            
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => SetComboBoxValue(cboGroup3DaylightOffset, value));
            }
        }

        #endregion
        #region actilume group3DaylightOffsetWidgetStatus wired

        /// <summary>
        /// Border status of the group 3 offset combo box: the write is queued and the read is
        /// direct.
        /// </summary>
        public BorderStatus group3DaylightOffsetWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.cboGroup3DaylightOffset.WidgetStatus = value);
            }
            
            get
            {
                return this.cboGroup3DaylightOffset.WidgetStatus;
            }
        }
        #endregion
        #region actilume group3DaylightOffsetStatusMessage wired
        /// <summary>
        /// Group 3 offset message. The setter targets _group3DaylightOffsetDecorator, while the
        /// getter reads the combo box's own StatusMessage.
        /// </summary>
        public string group3DaylightOffsetStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _group3DaylightOffsetDecorator.StatusMessage = value);
            }
            
            get
            {
                
                return this.cboGroup3DaylightOffset.StatusMessage;
            }
        }
        #endregion


        #endregion

        #region group 4 daylight offset decorator

        #region actilume GROUP4_DAYLIGHT_OFFSET wired

        /// <summary>
        /// Daylight offset selected for group 4, read and written on cboGroup4DaylightOffset
        /// through the queue.
        /// </summary>
        public int GROUP4_DAYLIGHT_OFFSET
        {
            get
            {
                // The default of 0 is returned if the delegate has not assigned v by the time
                // InvokeControl returns.
                int v = default(int);
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => v = GetComboBoxValue(cboGroup4DaylightOffset));
                return v;
            }
            
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => SetComboBoxValue(cboGroup4DaylightOffset, value));
            }
        }

        #endregion
        #region actilume group4DaylightOffsetWidgetStatus wired

        /// <summary>
        /// Border status of the group 4 offset combo box: the set is queued and the get is direct.
        /// </summary>
        public BorderStatus group4DaylightOffsetWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.cboGroup4DaylightOffset.WidgetStatus = value);
            }
            
            get
            {
                return this.cboGroup4DaylightOffset.WidgetStatus;
            }
        }
        #endregion
        #region actilume group4DaylightOffsetStatusMessage wired
        /// <summary>
        /// Group 4 offset message, written via _group4DaylightOffsetDecorator and read from
        /// cboGroup4DaylightOffset.
        /// </summary>
        public string group4DaylightOffsetStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _group4DaylightOffsetDecorator.StatusMessage = value);
            }
            
            get
            {
                
                return this.cboGroup4DaylightOffset.StatusMessage;
            }
        }
        #endregion


        #endregion

        #region group 5 daylight offset decorator

        #region actilume GROUP5_DAYLIGHT_OFFSET wired

        /// <summary>
        /// Daylight offset selected for group 5, on cboGroup5DaylightOffset. This is the last of
        /// the four offset properties, and no group 1 offset property is declared.
        /// </summary>
        public int GROUP5_DAYLIGHT_OFFSET
        {
            get
            {
                // The same rule applies: 0 comes back unless the queued delegate has already run.
                int v = default(int);
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => v = GetComboBoxValue(cboGroup5DaylightOffset));
                return v;
            }
            
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => SetComboBoxValue(cboGroup5DaylightOffset, value));
            }
        }

        #endregion
        #region actilume group5DaylightOffsetWidgetStatus wired

        /// <summary>
        /// Border status of the group 5 offset combo box: the assignment is queued and the read is
        /// direct.
        /// </summary>
        public BorderStatus group5DaylightOffsetWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.cboGroup5DaylightOffset.WidgetStatus = value);
            }
            
            get
            {
                return this.cboGroup5DaylightOffset.WidgetStatus;
            }
        }
        #endregion
        #region actilume group5DaylightOffsetStatusMessage wired
        /// <summary>
        /// Group 5 offset message. Writes go through _group5DaylightOffsetDecorator and reads come
        /// from the combo box.
        /// </summary>
        public string group5DaylightOffsetStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _group5DaylightOffsetDecorator.StatusMessage = value);
            }
            
            get
            {
                
                return this.cboGroup5DaylightOffset.StatusMessage;
            }
        }
        #endregion


        #endregion


        #region group1 switchon level decorator

        #region actilume group1SwitchOnLevel wired

        /// <summary>
        /// Switch-on level for group 1, written as text into tbGroup1SwitchOnLevel. The property
        /// has no getter, so the current level can only be read back from the text box itself.
        /// </summary>
        public int group1SwitchOnLevel
        {
            set
            {
                // InvariantCulture fixes the text regardless of the user's locale. For example,
                // 250 becomes "250" and -20 becomes "-20" with an ASCII hyphen-minus, even where
                // the current culture uses another negative sign.
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.tbGroup1SwitchOnLevel.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        #endregion
        #region actilume group1SwitchOnLevelWidgetStatus wired

        /// <summary>
        /// Border status of the group 1 switch-on text box: the write is queued and the read is
        /// direct.
        /// </summary>
        public BorderStatus group1SwitchOnLevelWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.tbGroup1SwitchOnLevel.WidgetStatus = value);
            }
            
            get
            {
                return this.tbGroup1SwitchOnLevel.WidgetStatus;
            }
        }
        #endregion
        #region actilume group1SwitchOnLevelStatusMessage wired
        /// <summary>
        /// Group 1 switch-on message. It is written through _group1SwitchOnLevelDecorator and read
        /// from tbGroup1SwitchOnLevel.
        /// </summary>
        public string group1SwitchOnLevelStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _group1SwitchOnLevelDecorator.StatusMessage = value);
            }
            
            get
            {
                
                return this.tbGroup1SwitchOnLevel.StatusMessage;
            }
        }
        #endregion


        #endregion

        #region group 2 switchon level decorator

        #region actilume group2SwitchOnLevel wired

        /// <summary>
        /// Write-only switch-on level for group 2, shown as invariant-culture text in
        /// tbGroup2SwitchOnLevel.
        /// </summary>
        public int group2SwitchOnLevel
        {
            set
            {
                // Formatting happens inside the delegate, but value is an int captured by value,
                // so the text does not depend on when the queue runs it.
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.tbGroup2SwitchOnLevel.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        #endregion
        #region actilume group2SwitchOnLevelWidgetStatus wired

        /// <summary>
        /// Border status of the group 2 switch-on text box: the set is queued and the get reads the
        /// widget.
        /// </summary>
        public BorderStatus group2SwitchOnLevelWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.tbGroup2SwitchOnLevel.WidgetStatus = value);
            }
            
            get
            {
                return this.tbGroup2SwitchOnLevel.WidgetStatus;
            }
        }
        #endregion
        #region actilume group2SwitchOnLevelStatusMessage wired
        /// <summary>
        /// Group 2 switch-on message. The setter updates _group2SwitchOnLevelDecorator and the
        /// getter reads the text box's StatusMessage.
        /// </summary>
        public string group2SwitchOnLevelStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _group2SwitchOnLevelDecorator.StatusMessage = value);
            }
            
            get
            {
                
                return this.tbGroup2SwitchOnLevel.StatusMessage;
            }
        }
        #endregion


        #endregion

        #region group 3 switchon level decorator

        #region actilume group3SwitchOnLevel wired

        /// <summary>
        /// Write-only switch-on level for group 3. For example, 100 is written as the text "100".
        /// </summary>
        public int group3SwitchOnLevel
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.tbGroup3SwitchOnLevel.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        #endregion
        #region actilume group3SwitchOnLevelWidgetStatus wired

        /// <summary>
        /// Border status of the group 3 switch-on text box: the write is queued and the read is
        /// direct.
        /// </summary>
        public BorderStatus group3SwitchOnLevelWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.tbGroup3SwitchOnLevel.WidgetStatus = value);
            }
            
            get
            {
                return this.tbGroup3SwitchOnLevel.WidgetStatus;
            }
        }
        #endregion
        #region actilume group3SwitchOnLevelStatusMessage wired
        /// <summary>
        /// Group 3 switch-on message, written through _group3SwitchOnLevelDecorator and read from
        /// tbGroup3SwitchOnLevel.
        /// </summary>
        public string group3SwitchOnLevelStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _group3SwitchOnLevelDecorator.StatusMessage = value);
            }
            
            get
            {
                
                return this.tbGroup3SwitchOnLevel.StatusMessage;
            }
        }
        #endregion


        #endregion

        #region group 4 switchon level decorator

        #region actilume group4SwitchOnLevel wired

        /// <summary>
        /// Write-only switch-on level for group 4, formatted with InvariantCulture like the others.
        /// </summary>
        public int group4SwitchOnLevel
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.tbGroup4SwitchOnLevel.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        #endregion
        #region actilume group4SwitchOnLevelWidgetStatus wired

        /// <summary>
        /// Border status of the group 4 switch-on text box: the assignment is queued and the read
        /// is direct.
        /// </summary>
        public BorderStatus group4SwitchOnLevelWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.tbGroup4SwitchOnLevel.WidgetStatus = value);
            }
            
            get
            {
                return this.tbGroup4SwitchOnLevel.WidgetStatus;
            }
        }
        #endregion
        #region actilume group4SwitchOnLevelStatusMessage wired
        /// <summary>
        /// Group 4 switch-on message. Writes go to _group4SwitchOnLevelDecorator and reads come
        /// from the text box.
        /// </summary>
        public string group4SwitchOnLevelStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _group4SwitchOnLevelDecorator.StatusMessage = value);
            }
            
            get
            {
                
                return this.tbGroup4SwitchOnLevel.StatusMessage;
            }
        }
        #endregion


        #endregion

        #region group 5 switchon level decorator

        #region actilume group5SwitchOnLevel wired

        /// <summary>
        /// Write-only switch-on level for group 5, the last of the five text boxes.
        /// </summary>
        public int group5SwitchOnLevel
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.tbGroup5SwitchOnLevel.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        #endregion
        #region actilume group5SwitchOnLevelWidgetStatus wired

        /// <summary>
        /// Border status of the group 5 switch-on text box: the set is queued and the get is
        /// direct.
        /// </summary>
        public BorderStatus group5SwitchOnLevelWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.tbGroup5SwitchOnLevel.WidgetStatus = value);
            }
            
            get
            {
                return this.tbGroup5SwitchOnLevel.WidgetStatus;
            }
        }
        #endregion
        #region actilume group5SwitchOnLevelStatusMessage wired
        /// <summary>
        /// Group 5 switch-on message, written via _group5SwitchOnLevelDecorator and read from
        /// tbGroup5SwitchOnLevel.
        /// </summary>
        public string group5SwitchOnLevelStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _group5SwitchOnLevelDecorator.StatusMessage = value);
            }
            
            get
            {
                
                return this.tbGroup5SwitchOnLevel.StatusMessage;
            }
        }
        #endregion


        #endregion

        #region actilume GroupBasedLinkingPanelWidgetStatus wired

        /// <summary>
        /// Border status of the gbModeBasedLink panel. It marks the mode-based linking settings as
        /// a whole rather than any single combo box inside it.
        /// </summary>
        public BorderStatus modeBasedLinkingWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.gbModeBasedLink.WidgetStatus = value);
            }
            
            get
            {
                return this.gbModeBasedLink.WidgetStatus;
            }
        }
        #endregion
        #region actilume GroupBasedLinkingPanelStatusMessage wired
        /// <summary>
        /// Message for the mode-based linking panel. It is written through
        /// _modeBasedLinkingDecorator and read from gbModeBasedLink.
        /// </summary>
        public string modeBasedLinkingStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _modeBasedLinkingDecorator.StatusMessage = value);
            }
            
            get
            {
                
                return this.gbModeBasedLink.StatusMessage;
            }
        }
        #endregion


        #region actilume GroupBasedLinkingPanelWidgetStatus wired

        /// <summary>
        /// Border status of the gbGroupBasedLinking panel, which covers the base and secondary
        /// group selections together.
        /// </summary>
        public BorderStatus groupBasedLinkingWidgetStatus
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.gbGroupBasedLinking.WidgetStatus = value);
            }
            
            get
            {
                return this.gbGroupBasedLinking.WidgetStatus;
            }
        }
        #endregion
        #region actilume GroupBasedLinkingPanelStatusMessage wired
        /// <summary>
        /// Message for the group-based linking panel. Writes go to _groupBasedLinkingDecorator and
        /// reads come from gbGroupBasedLinking.
        /// </summary>
        public string groupBasedLinkingStatusMessage
        {
            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => _groupBasedLinkingDecorator.StatusMessage = value);
            }
            
            get
            {
                
                return this.gbGroupBasedLinking.StatusMessage;
            }
        }
        #endregion

        #region actilume MODE_BASED_LINKING wired

        /// <summary>
        /// Selects value in the combo box stored at modeNr in _modeBasedLinkingComboBoxes. Both
        /// arguments are captured and the indexing happens inside the delegate, so a modeNr the
        /// collection does not hold fails when the delegate runs, not at this call.
        /// </summary>
        public void SetModeBasedLinking(int modeNr, int value)
        {
            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                       () => SetComboBoxValue(_modeBasedLinkingComboBoxes[modeNr], value));
        }

        /// <summary>
        /// Reads the combo box for modeNr back through the queue. modeNr must be valid for
        /// _modeBasedLinkingComboBoxes, and the result stays 0 if the delegate has not run when
        /// InvokeControl returns.
        /// </summary>
        public int GetModeBasedLinking(int modeNr)
        {
            int value = default(int);
            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                       () => value = GetComboBoxValue(_modeBasedLinkingComboBoxes[modeNr]));
            return value;
        }

        #endregion
        #region actilume BASE_GROUP wired

        /// <summary>
        /// Selected base group, held in cboBaseGroup. InitializeGroupBasedLinking loads this box
        /// with the same options as the secondary group, and reads return 0 unless the queued
        /// delegate has run.
        /// </summary>
        public int BASE_GROUP
        {
            get
            {
                int value = default(int);
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => value = GetComboBoxValue(cboBaseGroup));
                return value;
            }

            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => SetComboBoxValue(cboBaseGroup, value));
            }
        }

        #endregion
        #region actilume SECONDARY_GROUP wired

        /// <summary>
        /// Selected secondary group, held in cboSecondaryGroup. Nothing here stops it from being
        /// set to the same value as BASE_GROUP.
        /// </summary>
        public int SECONDARY_GROUP
        {
            get
            {
                int value = default(int);
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => value = GetComboBoxValue(cboSecondaryGroup));
                return value;
            }

            set
            {
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => SetComboBoxValue(cboSecondaryGroup, value));
            }
        }

        #endregion

        #endregion

        #region initialization methods
        #region InitializeLightStatus
        /// <summary>
        /// Loads cboLightStatus from lightStatusValues in one queued call. The delegate holds a
        /// reference to the dictionary, so if it runs later it uses the dictionary's contents at
        /// that time.
        /// </summary>
        private void InitializeLightStatus(Dictionary<int, string> lightStatusValues)
        {
            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.InitializeComboBox(this.cboLightStatus, lightStatusValues));
        }
        #endregion

        #region InitializeOccupancyMode
        /// <summary>
        /// Loads all five group occupancy-mode combo boxes from the same occupancyModes dictionary.
        /// Each box gets its own InvokeControl call, issued in group order from 1 to 5.
        /// </summary>
        private void InitializeOccupancyMode(Dictionary<int, string> occupancyModes)
        {


            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.InitializeComboBox(this.cboGroup1OccupancyMode, occupancyModes));

            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.InitializeComboBox(this.cboGroup2OccupancyMode, occupancyModes));

            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.InitializeComboBox(this.cboGroup3OccupancyMode, occupancyModes));

            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.InitializeComboBox(this.cboGroup4OccupancyMode, occupancyModes));

            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.InitializeComboBox(this.cboGroup5OccupancyMode, occupancyModes));
        }


        #endregion

        #region InitializeDaylightRegulationOffset
        /// <summary>
        /// Loads the offset combo boxes for groups 2 to 5 from one dictionary. These are the same
        /// four boxes read and written by the GROUPn_DAYLIGHT_OFFSET properties.
        /// </summary>
        private void InitializeDaylightRegulationOffset(Dictionary<int, string> daylightRegulationOffsets)
        {

            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                    () => this.InitializeComboBox(this.cboGroup2DaylightOffset, daylightRegulationOffsets));

            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                    () => this.InitializeComboBox(this.cboGroup3DaylightOffset, daylightRegulationOffsets));

            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                    () => this.InitializeComboBox(this.cboGroup4DaylightOffset, daylightRegulationOffsets));

            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                    () => this.InitializeComboBox(this.cboGroup5DaylightOffset, daylightRegulationOffsets));
        }
        #endregion

        #region InitializeGroupBasedLinking
        /// <summary>
        /// Gives cboBaseGroup and cboSecondaryGroup the same options dictionary, so both offer
        /// identical choices.
        /// </summary>
        private void InitializeGroupBasedLinking(Dictionary<int, string> options)
        {
            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.InitializeComboBox(this.cboBaseGroup, options));

            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.InitializeComboBox(this.cboSecondaryGroup, options));
        }
        #endregion

        #region InitializeModeBasedLinking
        /// <summary>
        /// Issues one queued InitializeComboBox call per box in _modeBasedLinkingComboBoxes, all
        /// with the same options. An empty collection queues nothing.
        /// </summary>
        private void InitializeModeBasedLinking(Dictionary<int, string> options)
        {
            foreach (var box in _modeBasedLinkingComboBoxes)
            {
                // Each foreach iteration has its own box variable (C# 5 and later), so a delegate
                // that runs after the loop has moved on still fills the box it was created for.
                Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.InitializeComboBox(box, options));
            }
        }
        #endregion

        #region InitializeGraceTimer
        /// <summary>
        /// Loads cboGraceTimer from graceTimerValues in a single queued call.
        /// </summary>
        private void InitializeGraceTimer(Dictionary<int, string> graceTimerValues)
        {
            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.InitializeComboBox(this.cboGraceTimer, graceTimerValues));
        }
        #endregion

        #region InitializeRetentionTimeValues
        /// <summary>
        /// Loads cboRetentionTime from retentionTimes in a single queued call.
        /// </summary>
        private void InitializeRetentionTimeValues(Dictionary<int, string> retentionTimes)
        {
            Ted.Scanning.WinFormsUI.Support.Event.eventHandlerQueue.InvokeControl((Control)this,
                                                                           () => this.InitializeComboBox(this.cboRetentionTime, retentionTimes));
        }
        #endregion




        #endregion
    }
}
