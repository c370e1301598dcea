/*
 * Shows a dockable logging panel that lists communication activity in a grid, newest row at the
 * top. Two event sources feed the same DataTable, and the application profile decides which one is
 * used. In Expert mode, raw messages from the current communication layer's collector become rows
 * with the command name, memory location and hex data. In the other modes, high-level feature
 * events become rows with a one-line feature description. A hidden Status column colours failed
 * and warning rows, and the table can be cleared from a context menu or exported to a
 * semicolon-separated file.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Utility;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeaturesHandler;
using FileHandler;
using NetworkLayout;
using LordeMex;
using MultiOne.Utilities;
using DataHandler = FeaturesHandler.DataHandler;

#endregion

namespace MultiOne.Forms
{
    public class Logging : ParentUserForm
    {
        /// <summary>
        /// These names are the DataTable column names, so they also become the grid's column
        /// headers and the first row of the exported file.
        /// </summary>
        private const string COLNAME_TIMESTAMP = "Timestamp";
        private const string COLNAME_ADDRESS = "Address";
        private const string COLNAME_RESULT = "Result";
        private const string COLNAME_COMMAND = "Command";
        private const string COLNAME_DATA_LOCATION = "Data location";
        private const string COLNAME_DATA = "Data";
        private const string COLNAME_DESCRIPTION = "Description";
        private const string COLNAME_STATUS = "Status";
        private const string MENU_ITEM_CLEAR = "Clear";
        /// <summary>
        /// Result texts for the high-level rows, which only know success or failure; raw message
        /// rows use the RESULT_ texts below.
        /// </summary>
        private const string TEXT_SUCCESS = "Success";
        private const string TEXT_FAILED = "Failed";
        private const string TEXT_READING = "Reading";
        private const string TEXT_WRITING = "Writing";
        private const string TEXT_RESETTING = "Resetting";

        private const string TEXT_READ_DATA_CONTAINER = "Read data container";
        private const string TEXT_WRITE_DATA_CONTAINER = "Write data container";

        private const string RESULT_COLLISION = "Collision";
        private const string RESULT_COMMUNICATION_LOST = "Communication lost";
        private const string RESULT_FAILED = "Failed";
        private const string RESULT_NO_DATA_AVAILABLE = "No response";
        private const string RESULT_RECEIVED = "Received";
        private const string RESULT_SENT = "Sent";
        private const string RESULT_SUCCESS = "Success";
        private const string RESULT_TIMEOUT = "Time-out";
        private const string RESULT_UNKNOWN = "Unknown";
        private const int MAX_LOGGING_MESSAGES = 5000; // maximum number of messages that will be shown in the logging.

        /// <summary>
        /// Cell background for rows whose status is Warning; the Failed colour below is used the
        /// same way.
        /// </summary>
        private readonly Color _cxOrange = Color.FromArgb(255, 102, 0);
        private readonly Color _cxRed = Color.FromArgb(204, 0, 0);
        /// <summary>
        /// The single store behind the grid in both modes. Column order is Timestamp, Address,
        /// Description, Result, Status, and every ItemArray built in this class must follow that
        /// order.
        /// </summary>
        private readonly DataTable _messagesTable;
        /// <summary>
        /// Command table of the current communication layer. GetCommand searches it to name raw
        /// commands, and it is reloaded whenever the communication mode changes.
        /// </summary>
        private CommLayerInterface.Commands _daliCommands;

        private ZentevikDataGridView loggingDataGridView;

        public Logging(FormData formData)
            : base(formData.DeviceLayer, formData.CommManager, formData.PreferencesManager.Preferences)
        {
            // Subscribes before the table exists. A message arriving this early would reach the
            // add method while _messagesTable is still null.
            _commManager.GetCurrentCommunicationLayer.Collector.Logging += MessageReceived;
            _daliCommands = _commManager.GetCurrentCommunicationLayer.GetCommands();
            InitializeComponent();
            _messagesTable = new DataTable();
            _messagesTable.Columns.Add(COLNAME_TIMESTAMP);
            _messagesTable.Columns.Add(COLNAME_ADDRESS);
            _messagesTable.Columns.Add(COLNAME_DESCRIPTION);
            _messagesTable.Columns.Add(COLNAME_RESULT);
            var statusColumn = new DataColumn(COLNAME_STATUS);
            // Typing the column as the enum lets the cell formatter cast the stored value straight
            // back to LoggingItemStatus.
            statusColumn.DataType = typeof (LoggingItemStatus);
            _messagesTable.Columns.Add(statusColumn);

            // The grid builds its columns from the table. Status is hidden below but stays in the
            // table, because the formatter reads it for every cell.
            loggingDataGridView.DataSource = _messagesTable;
            if (loggingDataGridView.Columns[COLNAME_STATUS] != null)
            {
                loggingDataGridView.Columns[COLNAME_STATUS].Visible = false;
            }
            loggingDataGridView.CellFormatting += LoggingDataGridViewOnCellFormatting;

            loggingDataGridView.ContextMenuStrip = new ContextMenuStrip();
            loggingDataGridView.ContextMenuStrip.BackColor = ColorScheme.GeneralColors.BackgroundColor4;
            loggingDataGridView.ContextMenuStrip.ForeColor = ColorScheme.GeneralColors.TextColorBright;
            // The item is found again by its Name (MENU_ITEM_CLEAR) in
            // ContextMenuStripItemClicked, not by its position or its text.
            loggingDataGridView.ContextMenuStrip.Items.Add(new ToolStripLabel("Clear logging", null, false, null,
                                                                              MENU_ITEM_CLEAR));
            loggingDataGridView.ContextMenuStrip.Items[0].Width = 75;
            loggingDataGridView.ContextMenuStrip.Items[0].DisplayStyle = ToolStripItemDisplayStyle.Text;
            loggingDataGridView.ContextMenuStrip.ItemClicked += ContextMenuStripItemClicked;

            // Both logging sources are subscribed here, and the matching unsubscriptions are in
            // Dispose.
            HighLevelLoggingEvent += HighLevelLoggingEventHandler;
            _preferences.CommunicationModeChanged += PreferencesOnCommunicationModeChanged;
        }

        /// <summary>
        /// Writes a header of column names, then one line per row in display order (newest first),
        /// with fields separated by ";" even though the file type is .csv. DBNull cells become
        /// empty fields, and Status is written as its enum name. Only IOException is caught and
        /// reported; other failures propagate to the caller.
        /// </summary>
        public override void SaveToFile(bool saveAs)
        {
            CheckDisposedStatus();
            using (var sfd = new SaveFileDialog())
            {
                sfd.DefaultExt = ".csv";
                sfd.Filter = "Comma separated value (.csv)|*.csv";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    List<string> list = new List<string>();
                    DataTable dt = _messagesTable;
                    Int32 totalColumns = dt.Columns.Count;

                    StringBuilder row = new StringBuilder();
                    for (Int32 i = 0; i < totalColumns; i++)
                    {
                        // Appending a DataColumn writes its ColumnName, so the header reads
                        // Timestamp;Address;Description;Result;Status.
                        row.Append(dt.Columns[i]);
                        if (i < totalColumns - 1)
                            row.Append(";");
                    }
                    list.Add(row.ToString());

                    foreach (DataRow item in dt.Rows)
                    {
                        row = new StringBuilder();
                        for (Int32 i = 0; i < totalColumns; i++)
                        {
                            if (!Convert.IsDBNull(item[i]))
                                row.Append(item[i]);
                            if (i < totalColumns - 1)
                                row.Append(";");
                        }
                        list.Add(row.ToString());
                    }

                    try
                    {
                        FileAccessor.WriteToFile(sfd.FileName, list);
                    }
                    catch (IOException)
                    {
                        ZentevikMessageBox.Show(Strings.Erro_UnableToSaveLogging, Strings.WarningLabel);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the four subscriptions made in the constructor, so the publishers stop calling
        /// into this form after it is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_commManager.GetCurrentCommunicationLayer != null)
                _commManager.GetCurrentCommunicationLayer.Collector.Logging -= MessageReceived;
            loggingDataGridView.CellFormatting -= LoggingDataGridViewOnCellFormatting;

            HighLevelLoggingEvent -= HighLevelLoggingEventHandler;
            _preferences.CommunicationModeChanged -= PreferencesOnCommunicationModeChanged;
            base.Dispose(disposing);
        }

        private void CheckDisposedStatus()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// The rows on screen came from the previous layer, so the handler moves to the new layer's
        /// collector, reloads its command table and clears the table. Removing the handler before
        /// adding it keeps it from being attached twice when the layer object stays the same.
        /// </summary>
        private void PreferencesOnCommunicationModeChanged(object sender, EventArgs eventArgs)
        {
            if (_commManager.GetCurrentCommunicationLayer != null)
                _commManager.GetCurrentCommunicationLayer.Collector.Logging -= MessageReceived;
            _commManager.GetCurrentCommunicationLayer.Collector.Logging += MessageReceived;
            _daliCommands = _commManager.GetCurrentCommunicationLayer.GetCommands();
            Threading.ExecuteAction(_messagesTable.Clear, this);
        }

        #region GUI specific code

        /// <summary>
        /// Reads the status from the table row at the grid's row index, so this relies on grid rows
        /// staying in the same order as the table rows. Success and Unknown rows keep the default
        /// style.
        /// </summary>
        private void LoggingDataGridViewOnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            switch ((LoggingItemStatus) _messagesTable.Rows[e.RowIndex][COLNAME_STATUS])
            {
                case LoggingItemStatus.Warning:
                    e.CellStyle.BackColor = _cxOrange;
                    e.CellStyle.ForeColor = Color.White;
                    break;
                case LoggingItemStatus.Failed:
                    e.CellStyle.BackColor = _cxRed;
                    e.CellStyle.ForeColor = Color.White;
                    break;
            }
        }

        private void ContextMenuStripItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Name == MENU_ITEM_CLEAR)
            {
                _messagesTable.Clear();
            }
        }

        #endregion

        #region Logging event handlers

        /// <summary>
        /// An "easy-to-read" eventhandler showing a (small part of the) feature functionality behind the push of a button.
        /// </summary>
        private void HighLevelLoggingEventHandler(object sender, HighLevelLoggingEventArgs args)
        {
            // The two handlers exclude each other: Expert mode shows only raw messages, and every
            // other mode shows only these high-level events.
            if (ApplicationState.ApplicationType == ApplicationProfile.Expert)
                return; // not supported in 'expert' mode.

            if (!IsDisposed)
            {
                try
                {
                    // The form can be disposed between the IsDisposed check and this call, and the
                    // ObjectDisposedException raised in that case is swallowed.
                    Threading.ExecuteAction(() => AddMessageToDataTableAdvanced(args), this);
                }
                catch (ObjectDisposedException)
                {
                    // the form was closed in the meantime.
                }
            }
        }

        /// <summary>
        /// Eventhandler responding to logging fired by the application itself.
        /// </summary>
        private void MessageReceived(CommunicationMessage message)
        {
            if (ApplicationState.ApplicationType != ApplicationProfile.Expert)
                return; // not supported in 'advanced' mode.
            if (IsDisposed)
                return;

            try
            {
                Threading.ExecuteAction(() => AddMessageToDataTableExpert(message), this);
            }
            catch (ObjectDisposedException)
            {
                // the form was closed in the meantime.
            }
        }

        /// <summary>
        /// Adds a logging line to the GUI with a 'high-level' description of the actual action done that triggered the logging.
        /// </summary>
        private void AddMessageToDataTableAdvanced(HighLevelLoggingEventArgs args)
        {
            // HideOnClose is set in InitializeComponent, so a closed panel is only hidden, and
            // rows that arrive while it is hidden are dropped.
            if (IsHidden || IsDisposed)
                return; // can happen with .NET multi-threading issues...

            string address = args.Addr.ToString();
            string result = args.Succes ? TEXT_SUCCESS : TEXT_FAILED;

            string verb;
            switch (args.State)
            {
                case DataHandler.CommunicationState.Read:
                    verb = TEXT_READING;
                    break;
                case DataHandler.CommunicationState.Write:
                    verb = TEXT_WRITING;
                    break;
                case DataHandler.CommunicationState.Reset:
                    verb = TEXT_RESETTING;
                    break;
                // A state other than Read, Write or Reset is shown as "Writing".
                default:
                    verb = TEXT_WRITING;
                    break;
            }

            string description = args.FeatureName + ": " + verb + " " + args.FeatureSet;
            LoggingItemStatus status = args.Succes ? LoggingItemStatus.Success : LoggingItemStatus.Failed;

            // we do not check for results larger than 5000 rows, which could be a memory hazard.
            DataRow dr = _messagesTable.NewRow();
            dr.ItemArray = new object[]
                           {
                               args.TimeStamp,
                               address,
                               description,
                               result,
                               status
                           };

            // Inserting at index 0 keeps the newest entry at the top and the oldest at the bottom.
            _messagesTable.Rows.InsertAt(dr, 0);

            // Scrolls back to the first row so the entry just added is visible; this is skipped
            // while the grid shows no rows.
            if ((!IsDisposed) && (loggingDataGridView.DisplayedRowCount(true) > 0))
            {
                Threading.ExecuteAction(() => loggingDataGridView.FirstDisplayedScrollingRowIndex = 0, this);
            }
        }

        /// <summary>
        /// Adds a logging line to the GUI for a raw message sent or received by the CommLayer..
        /// </summary>
        private void AddMessageToDataTableExpert(CommunicationMessage mess)
        {
            CommunicationMessage message = mess;
            if (IsHidden || IsDisposed)
                return; // can happen with .NET multi-threading issues...
            // Reactivate messages are never logged.
            if (message.Type == MessageType.Reactivate)
                return;

            string command;
            string dataLocation;
            // AccessData and RemoteAccessData messages are shown as data container reads or writes
            // with a memory location. Every other type is named through the command table and has
            // no location.
            bool isWriteOderRead = ((message.Type == MessageType.AccessData) ||
                                    (message.Type == MessageType.RemoteAccessData));
            if (!isWriteOderRead)
            {
                command = GetCommand(message);
                dataLocation = string.Empty;
            }
            else
            {
                command = message.IsReadMessage() ? TEXT_READ_DATA_CONTAINER : TEXT_WRITE_DATA_CONTAINER;
                dataLocation = GetMemoryBank(message);
            }

            string address = message.Node.Address.ToString();
            DataRow dr = _messagesTable.NewRow();
            string resultString = CommunicationResultToString(message.Result);
            LoggingItemStatus status = CommunicationResultToStatus(message.Result);
            // BitConverter.ToString writes hyphen-separated hex pairs, so the bytes 0x0A and 0xFF
            // become "0A-FF". Null data gives an empty string, and that part is then left out of
            // the description.
            string data = (message.Data != null) ? BitConverter.ToString(message.Data) : string.Empty;
            // Empty parts are skipped along with their separating space. For example, a read at
            // location "1-2:16" with data "0A-FF" gives "Read data container 1-2:16 0A-FF".
            string description = command + (dataLocation.Length > 0 ? " " + dataLocation : string.Empty) +
                                 (data.Length > 0 ? " " + data : string.Empty);
            dr.ItemArray = new object[]
                           {
                               message.TimeStamp,
                               address,
                               description,
                               resultString,
                               status
                           };

            _messagesTable.Rows.InsertAt(dr, 0);
            // Each call adds exactly one row and removes at most one, the oldest at the bottom, so
            // the table never grows past MAX_LOGGING_MESSAGES through this path.
            if (_messagesTable.Rows.Count > MAX_LOGGING_MESSAGES)
                _messagesTable.Rows.RemoveAt(_messagesTable.Rows.Count - 1);

            if ((!IsDisposed) && (loggingDataGridView.DisplayedRowCount(true) > 0))
            {
                Threading.ExecuteAction(() => loggingDataGridView.FirstDisplayedScrollingRowIndex = 0, this);
            }
        }


        /// <summary>
        /// Converts a CommunicationMessage.Result object to printable text.
        /// </summary>
        /// <param name="result">The result to be converted.</param>
        /// <returns>A string with the resulttext.</returns>
        private string CommunicationResultToString(Result result)
        {
            // Result values not listed here show as "Unknown", and NoData shows as "No response".
            switch (result)
            {
                case Result.Collision:
                    return RESULT_COLLISION;
                case Result.ConnectionError:
                    return RESULT_COMMUNICATION_LOST;
                case Result.Failed:
                    return RESULT_FAILED;
                case Result.NoData:
                    return RESULT_NO_DATA_AVAILABLE;
                case Result.Received:
                    return RESULT_RECEIVED;
                case Result.Sent:
                    return RESULT_SENT;
                case Result.Success:
                    return RESULT_SUCCESS;
                case Result.TimeOut:
                    return RESULT_TIMEOUT;
                default:
                    return RESULT_UNKNOWN;
            }
        }

        /// <summary>
        /// Maps the communication Result to the Status enumeration used in the GUI.
        /// </summary>
        /// <param name="result">The communication Result</param>
        /// <returns>The Status.</returns>
        private LoggingItemStatus CommunicationResultToStatus(Result result)
        {
            // This status picks the row colour. Collision, ConnectionError, Failed and TimeOut map
            // to Failed (red), NoData maps to Warning (orange), and any unlisted Result maps to
            // Unknown, which is left uncoloured.
            switch (result)
            {
                case Result.Collision:
                    return LoggingItemStatus.Failed;
                case Result.ConnectionError:
                    return LoggingItemStatus.Failed;
                case Result.Failed:
                    return LoggingItemStatus.Failed;
                case Result.NoData:
                    return LoggingItemStatus.Warning;
                case Result.Received:
                    return LoggingItemStatus.Success;
                case Result.Sent:
                    return LoggingItemStatus.Success;
                case Result.Success:
                    return LoggingItemStatus.Success;
                case Result.TimeOut:
                    return LoggingItemStatus.Failed;
                default:
                    return LoggingItemStatus.Unknown;
            }
        }

        /// <summary>
        /// Converts a DALI command to a printable string.
        /// </summary>
        /// <param name="message">The message containing the DALI command.</param>
        /// <returns>A string representation of the DALI command.</returns>
        private string GetCommand(CommunicationMessage message)
        {
            // Only the first byte of Cmd identifies the command. It is compared against CMD_ID in
            // a linear scan, and the first matching row wins.
            int commandId = message.Cmd[0];
            foreach (DataRow daliCommand in _daliCommands.CommandsTable.Rows)
            {
                if (daliCommand.Field<int>("CMD_ID") == commandId)
                {
                    return GuiUtility.GetDisplayableNameDaliCommand(daliCommand.Field<string>("CMD_NAME"),
                                                                    daliCommand.Field<int>("CMD_DALI_ED"));
                }
            }
            // When no row matches, the command text is empty, so the description holds only the
            // data part.
            return String.Empty;
        }

        /// <summary>
        /// Converts DC and Address values to a string that describes where the data is read/written in the device memory.
        /// </summary>
        /// <param name="message">The CommunicationMessage containing the Address and DC values.</param>
        /// <returns>A textual description of the memory location.</returns>
        private string GetMemoryBank(CommunicationMessage message)
        {
            ushort dc = message.DC;
            if (message.Node.MemorybankType == MemorybankType.Type2_Bit)
            {
                // the xx1 bit is not set for type 2 commands, therefore we need to reverse the DC encoding.
                dc = MemoryBankConverter.ConvertMemorybankNumber(message.DC, true, message.Node.SupportsSubMemoryBanks);
            }
            // The high byte is printed before the low byte, followed by the message address. On a
            // little-endian machine, dc 0x0102 with Addr 16 gives "1-2:16".
            byte[] byteArray = BitConverter.GetBytes(dc);
            return string.Format("{0}-{1}:{2}", byteArray[1], byteArray[0], message.Addr);
        }

        #endregion

        #region Windows Forms generated code

        /// <summary>
        /// Builds the grid as read-only, full-row-select and filling the panel. HideOnClose makes
        /// closing hide the panel rather than dispose it, which is why the add methods check
        /// IsHidden.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof (Logging));
            this.loggingDataGridView = new ZentevikDataGridView();
            ((ISupportInitialize) (this.loggingDataGridView)).BeginInit();
            this.SuspendLayout();

            this.loggingDataGridView.AllowUserToAddRows = false;
            this.loggingDataGridView.AllowUserToDeleteRows = false;
            this.loggingDataGridView.AllowUserToResizeRows = false;
            this.loggingDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.loggingDataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = Color.FromArgb(((Int32) (((Byte) (125)))), ((Int32) (((Byte) (125)))),
                                                              ((Int32) (((Byte) (125)))));
            dataGridViewCellStyle4.Font = new Font("Verdana", 8F, FontStyle.Bold, GraphicsUnit.Point,
                                                   ((Byte) (0)));
            dataGridViewCellStyle4.ForeColor = Color.FromArgb(((Int32) (((Byte) (255)))), ((Int32) (((Byte) (255)))),
                                                              ((Int32) (((Byte) (255)))));
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(((Int32) (((Byte) (204)))), ((Int32) (((Byte) (255)))),
                                                                       ((Int32) (((Byte) (0)))));
            dataGridViewCellStyle4.SelectionForeColor = Color.FromArgb(((Int32) (((Byte) (25)))), ((Int32) (((Byte) (25)))),
                                                                       ((Int32) (((Byte) (25)))));
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.loggingDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.loggingDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = Color.FromArgb(((Int32) (((Byte) (200)))), ((Int32) (((Byte) (200)))),
                                                              ((Int32) (((Byte) (200)))));
            dataGridViewCellStyle5.Font = new Font("Verdana", 8F, FontStyle.Regular, GraphicsUnit.Point,
                                                   ((Byte) (0)));
            dataGridViewCellStyle5.ForeColor = Color.FromArgb(((Int32) (((Byte) (100)))), ((Int32) (((Byte) (100)))),
                                                              ((Int32) (((Byte) (100)))));
            dataGridViewCellStyle5.SelectionBackColor = Color.FromArgb(((Int32) (((Byte) (204)))), ((Int32) (((Byte) (255)))),
                                                                       ((Int32) (((Byte) (0)))));
            dataGridViewCellStyle5.SelectionForeColor = Color.FromArgb(((Int32) (((Byte) (25)))), ((Int32) (((Byte) (25)))),
                                                                       ((Int32) (((Byte) (25)))));
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.False;
            this.loggingDataGridView.DefaultCellStyle = dataGridViewCellStyle5;
            this.loggingDataGridView.Dock = DockStyle.Fill;
            this.loggingDataGridView.GridColor = Color.FromArgb(((Int32) (((Byte) (100)))), ((Int32) (((Byte) (100)))),
                                                                ((Int32) (((Byte) (100)))));
            this.loggingDataGridView.Location = new Point(0, 0);
            this.loggingDataGridView.MultiSelect = false;
            this.loggingDataGridView.Name = "loggingDataGridView";
            this.loggingDataGridView.ReadOnly = true;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = Color.FromArgb(((Int32) (((Byte) (125)))), ((Int32) (((Byte) (125)))),
                                                              ((Int32) (((Byte) (125)))));
            dataGridViewCellStyle6.Font = new Font("Verdana", 8F, FontStyle.Regular, GraphicsUnit.Point,
                                                   ((Byte) (0)));
            dataGridViewCellStyle6.ForeColor = Color.FromArgb(((Int32) (((Byte) (255)))), ((Int32) (((Byte) (255)))),
                                                              ((Int32) (((Byte) (255)))));
            dataGridViewCellStyle6.SelectionBackColor = Color.FromArgb(((Int32) (((Byte) (204)))), ((Int32) (((Byte) (255)))),
                                                                       ((Int32) (((Byte) (0)))));
            dataGridViewCellStyle6.SelectionForeColor = Color.FromArgb(((Int32) (((Byte) (25)))), ((Int32) (((Byte) (25)))),
                                                                       ((Int32) (((Byte) (25)))));
            dataGridViewCellStyle6.WrapMode = DataGridViewTriState.True;
            this.loggingDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.loggingDataGridView.RowHeadersVisible = false;
            this.loggingDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.loggingDataGridView.RowTemplate.Height = 24;
            this.loggingDataGridView.ScrollBars = ScrollBars.Vertical;
            this.loggingDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.loggingDataGridView.Size = new Size(292, 273);
            this.loggingDataGridView.TabIndex = 0;
            this.loggingDataGridView.WidgetStatus = BorderStatus.Focused;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(((Int32) (((Byte) (225)))), ((Int32) (((Byte) (225)))), ((Int32) (((Byte) (225)))));
            this.ClientSize = new Size(292, 273);
            this.Controls.Add(this.loggingDataGridView);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop |
                             WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight |
                             WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte) (0)));
            this.HideOnClose = true;
            this.Icon = ((Icon) (resources.GetObject("$this.Icon")));
            this.Name = "Logging";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
            this.Text = "Logging";
            ((ISupportInitialize) (this.loggingDataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Helper class

        /// <summary>
        /// Indicates the severity of a logged item.
        /// </summary>
        private enum LoggingItemStatus
        {
            Unknown = 0,
            Success = 1,
            Warning = 2,
            Failed = 3
        }

        #endregion
    }
}
