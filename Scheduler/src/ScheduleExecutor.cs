/*
 * Runs a schedule of command and data-container items against one network node on a background
 * thread, and matches the replies that come back later by transaction id. Start checks the
 * schedule first. If it holds any write or copy data-container item, Start opens a traceability
 * session and starts the executor thread only once SessionStarted fires. The thread walks the
 * schedule's linked list, follows loop markers back to their start, and sends each item to the
 * communication manager or the memory-bank loader. Copy and verify items block on a WaitPulse
 * until their read callback pulses it. Reply ids are kept in a shared, locked list, each tagged
 * with the item selected when its id arrived; the run counts as finished only when that list is
 * empty and the running flag is off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Traceability;
using CommLayerInterface;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using ActivitiesInterface;

namespace Scheduler
{
    public partial class ScheduleExecutor
    {
        /// <summary>
        /// Column names of the current layer's commands table; the two type strings below are also
        /// compared with what GetCommandInfo reports in HandleTransaction.
        /// </summary>
        private const string CMD_NAME_FIELD_NAME = "CMD_NAME";

        private const string CMD_TYPE_FIELD_NAME = "CMD_TYPE";

        private const string CMD_ID_FIELD_NAME = "CMD_ID";

        private const string COMMAND_TYPE = "Command";

        private const string DC_READ_TYPE = "Read Data Container";

        /// <summary>
        /// A communication type may send commands only if its integer value equals this;
        /// ExecuteCommand stops a running schedule otherwise.
        /// </summary>
        private const int SUPPORTED_COMM_TYPE = 1;

        private readonly ICommunicationManager _commManager;

        private readonly IDeviceLayer _devLayer;

        private readonly ITraceabilityController _traceability;

        /// <summary>
        /// Blocks the executor thread during copy and verify items until OnCopyDataRead or
        /// OnVerifyDataRead calls Pulse.
        /// </summary>
        private readonly WaitPulse _waitPulse = new WaitPulse();

        /// <summary>
        /// Shared between the executor thread and reply callbacks, so every access in this class
        /// happens inside lock on this collection.
        /// </summary>
        private readonly ICollection<TransactionIdData> _transactionsList =
            new System.Collections.ObjectModel.Collection<TransactionIdData>();

        private NetworkNode _selectedNode;

        /// <summary>
        /// Linked-list node rather than the item itself, so GetNextItem can walk back through
        /// Previous to find a loop start.
        /// </summary>
        private LinkedListNode<ScheduleItem> _selectedItem;

        private bool _running;

        private bool _paused;

        /// <summary>
        /// Written by OnCopyDataRead and read by the copy branch after the wait; an empty array
        /// stands for a read that returned no data.
        /// </summary>
        private byte[] _dataToCopy = new byte[0];

        /// <summary>
        /// Expected bytes of the current verify item; it is set before the read starts so that the
        /// callback can compare against it.
        /// </summary>
        private byte[] _dataToVerify = new byte[0];

        public ScheduleExecutor(ICommunicationManager communicationManager, IDeviceLayer devLayer,
            ITraceabilityController traceability)
        {
            _commManager = communicationManager;
            _devLayer = devLayer;
            _traceability = traceability;
            // Any change of communication type stops a running schedule through
            // OnCommunicationTypeChanged.
            _commManager.CommunicationTypeChanged += OnCommunicationTypeChanged;
        }

        public event EventHandler SelectedItemChanged;

        public event EventHandler<ScheduleStoppedEventArgs> ScheduleErrorMessage;

        public event EventHandler ScheduleStateChanged;

        public event EventHandler<ScheduleItemExecutedEventArgs> ScheduleItemExecuted;

        public Schedule Schedule { get; set; }

        /// <summary>
        /// Paused takes precedence over the running flag: Pause sets only _paused, so calling it
        /// while stopped makes this report Paused. Running needs _running set and _paused clear.
        /// </summary>
        public ScheduleExecutorState State
        {
            get
            {
                if (_running && !_paused)
                    return ScheduleExecutorState.Running;
                if (_paused)
                    return ScheduleExecutorState.Paused;
                return ScheduleExecutorState.Stopped;
            }
        }

        public ScheduleItem CurrentSelectedItem
        {
            get
            {
                // The field is copied to a local so that an assignment from the executor thread
                // between the null check and the Value read cannot produce a null dereference.
                var curr = _selectedItem;

                if (curr == null)
                    return null;

                return curr.Value;
            }
        }

        /// <summary>
        /// Returns null when either the manager or its current layer is missing, so callers must
        /// check for null.
        /// </summary>
        public Commands GetCommands
        {
            get
            {
                var comm = _commManager;
                if (comm == null)
                    return null;

                var curr = comm.GetCurrentCommunicationLayer;
                if (curr == null)
                    return null;

                return curr.GetCommands();
            }
        }

        public List<string> GetTypeList
        {
            get
            {
                var commands = GetCommands;
                if (commands == null)
                    return new List<string>();

                // Yields each distinct CMD_TYPE in order of first appearance; grouping only
                // removes duplicates. For rows Command, Read Data Container, Command the result is
                // two entries.
                return commands.CommandsTable
                    .AsEnumerable()
                    .GroupBy(c => c.Field<string>(CMD_TYPE_FIELD_NAME))
                    .Select(g => g.Key).ToList();
            }
        }

        /// <summary>
        /// The setter drops assignments while _running is false, so after Stop the last executed
        /// item stays selected and no SelectedItemChanged is raised.
        /// </summary>
        private LinkedListNode<ScheduleItem> SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (!_running)
                    return;

                _selectedItem = value;
                OnSelectedItemChanged();
            }
        }

        /// <summary>
        ///     Индикатор завершения выполнения расписания
        /// </summary>
        private bool IsFinished
        {
            // True only after the executor loop has ended and every registered reply has been
            // processed; ProcessMessage uses it to raise the final state change.
            get
            {
                lock (_transactionsList)
                    return _transactionsList.Count == 0 && !_running;
            }
        }

        public IEnumerable<string> DeviceAddresses()
        {
            // Falls back to an empty list when the manager, the layer or its address list is null,
            // so this never returns null.
            var commLayer = _commManager != null
                ? _commManager.GetCurrentCommunicationLayer
                : null;

            return commLayer != null
                ? commLayer.DeviceAddresses() ?? new List<string>()
                : new List<string>();
        }

        public void Start(NetworkNode selectedNode)
        {
            // A missing schedule throws, while an invalid schedule only raises
            // ScheduleErrorMessage and starts no thread.
            if (Schedule == null)
                throw new ArgumentException(SchedulerResources.ResourceManager.GetString("EmptyScheduleSelected"));
            _selectedNode = selectedNode;

            if (Schedule.IsValid)
            {
                if (
                    Schedule.ScheduleItems
                        .OfType<DcItem>()
                        .Any(item =>
                        {
                            // The predicate is true for Write and Copy items only, so schedules
                            // with only read, verify or command items skip the traceability
                            // session.
                            if (item.ItemType != DcItem.DcItemType.Write)
                                return item.ItemType == DcItem.DcItemType.Copy;
                            return true;
                        }))
                {
                    // Execution is deferred to OnTraceabilitySessionStarted, which unsubscribes
                    // itself, so one started session triggers exactly one run.
                    _traceability.SessionStarted += OnTraceabilitySessionStarted;
                    _traceability.StartSession(_devLayer.SelectedDevice, TraceabilityProgrammerType.SRS2, false);

                    return;
                }

                // The run happens on its own thread so Start returns at once; progress comes back
                // through events raised on that thread and on reply callback threads.
                var thread = new Thread(() => Execute(Schedule)) { Name = @"Thread ScheduleExecutor" };
                thread.Start();
            }
            else
            {
                OnScheduleErrorMessage(SchedulerResources.ResourceManager.GetString("ScheduleIsNotValid"));
            }
        }

        public void Stop()
        {
            // Only the flags are cleared; the executor thread sees _running false at its next loop
            // check or inside a start-time wait.
            _running = false;
            _paused = false;
            OnScheduleStateChanged();
        }

        public void Pause()
        {
            // Takes effect after the current item finishes; the executor then sleeps in 1 ms steps
            // until Resume or Stop clears _paused.
            _paused = true;
            OnScheduleStateChanged();
        }

        public void Resume()
        {
            _paused = false;
            OnScheduleStateChanged();
        }

        /// <summary>
        /// Maps CMD_ID to CMD_NAME for every command row. It returns null, not an empty map, when
        /// no commands are available, and Dictionary.Add throws on a duplicate id.
        /// </summary>
        public Dictionary<int, string> CommandsDictionary()
        {
            var commands = GetCommands;
            if (commands == null)
                return null;

            var dictionary = new Dictionary<int, string>();

            foreach (DataRow dataRow in commands.CommandsTable.Rows)
                dictionary.Add((int) dataRow["CMD_ID"], (string) dataRow["CMD_NAME"]);

            return dictionary;
        }

        public IEnumerable<int> GetCommandIds(string type)
        {
            var commands = GetCommands;

            if (commands == null)
                return new List<int>();

            // Selects the ids of rows whose CMD_TYPE equals type by ordinal string equality;
            // passing DC_READ_TYPE gives the ids that HandleTransaction treats as data reads.
            return
            (from c in commands.CommandsTable.AsEnumerable()
                where c.Field<string>(CMD_TYPE_FIELD_NAME) == type
                select new
                {
                    CMD_ID = c.Field<int>(CMD_ID_FIELD_NAME)
                }
            )
            .Select(c => c.CMD_ID)
            .ToList();
        }

        /// <summary>
        ///     Обработка сообщения
        /// </summary>
        /// <param name="communicationMessage"></param>
        private void ProcessMessage(CommunicationMessage communicationMessage)
        {
            // Lookup and removal take the lock separately, so HandleTransaction, which queries the
            // commands table and raises events, runs without holding it.
            TransactionIdData data;
            lock (_transactionsList)
                data = FindTransaction(communicationMessage.TransactionId);
            if (data != null)
                HandleTransaction(data, communicationMessage);
            // The id is removed even when it was never registered or the item was not bound, so
            // each reply is consumed at most once.
            lock (_transactionsList)
                RemoveTransaction(communicationMessage.TransactionId);
            // When this was the last outstanding reply after the loop ended, the final state
            // change is raised here instead of in Execute.
            if (IsFinished)
                OnScheduleStateChanged();
        }

        /// <summary>
        ///     Завершение обмена
        /// </summary>
        /// <param name="key"></param>
        private void OnCommandCompleted(CommunicationMessage key)
        {
            // Null completions are ignored.
            if (key == null)
                return;

            ProcessMessage(key);
        }


        /// <summary>
        ///     Обработка обратного события
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnDataRead(object sender, DataChangedEventArgs args)
        {
            // Null args or null messages are dropped before any lookup.
            if (args?.CommunicationMessage == null)
                return;

            ProcessMessage(args.CommunicationMessage);
        }

        /// <summary>
        ///     Обработка события получения id транзакции
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnTransactionIdAssigned(object sender, TransactionIdAssignedEventArgs args)
        {
            // Duplicate ids are ignored by RegisterTransaction.
            lock (_transactionsList)
                RegisterTransaction(args.TransactionId);
        }

        /// <summary>
        ///     Обработка события получения id транзакции
        /// </summary>
        /// <param name="transactionId"></param>
        private void OnTransactionIdReceived(int transactionId)
        {
            // Callback given to CmdWrite; it registers through the same path as
            // OnTransactionIdAssigned.
            lock (_transactionsList)
                RegisterTransaction(transactionId);
        }

        /// <summary>
        ///     Очистка буфера сообщений
        /// </summary>
        /// <param name="transactionId"></param>
        private void RemoveTransaction(int transactionId)
        {
            // Callers must hold the lock on _transactionsList; an unknown id leaves the list
            // unchanged.
            var transactionIdData = FindTransaction(transactionId);
            if (transactionIdData != null)
                _transactionsList.Remove(transactionIdData);
        }

        private void RegisterTransaction(int transactionId)
        {
            // Check and add run under the caller's lock, so the same id cannot be added twice by
            // concurrent callbacks.
            if (!ContainsTransaction(transactionId))
                AddTransaction(transactionId);
        }

        private bool ContainsTransaction(int transactionId)
        {
            return _transactionsList.Any(t => t.TransactionId == transactionId);
        }

        private void AddTransaction(int transactionId)
        {
            // The entry captures whichever item is selected when the id arrives; HandleTransaction
            // later uses that item to name the reply and store its Response.
            _transactionsList.Add(new TransactionIdData(transactionId, CurrentSelectedItem));
        }

        private TransactionIdData FindTransaction(int transactionId)
        {
            return _transactionsList.FirstOrDefault(t => t.TransactionId == transactionId);
        }

        private void OnCommunicationTypeChanged(object sender, EventArgs eventArgs)
        {
            Stop();
        }

        private void OnTraceabilitySessionStarted(object sender, EventArgs eventArgs)
        {
            // Unsubscribes before starting so that a later session start does not launch a second
            // run.
            _traceability.SessionStarted -= OnTraceabilitySessionStarted;

            var thread = new Thread(() => Execute(Schedule));
            thread.Start();
        }

        private void Execute(Schedule schedule)
        {
            // Without a node the thread ends at once and no state change is raised.
            if (_selectedNode == null)
                return;

            _running = true;

            OnScheduleStateChanged();
            // The selection is set only after _running is true, because the SelectedItem setter
            // ignores assignments otherwise.
            SelectedItem = schedule.ScheduleItems.First;
            while (_running && SelectedItem != null)
            {
                ExecuteItem(SelectedItem.Value);
                // The next node is computed before the pause wait, so a paused schedule resumes at
                // the following item.
                SelectedItem = GetNextItem();
                while (_paused)
                    Thread.Sleep(1);
            }

            // Loop counters are cleared so that the next run starts every loop from zero, also
            // after a Stop in the middle of a loop.
            ResetLoopCounters(schedule);

            _running = false;

            bool c;
            // The stopped-state event fires here only when no replies are outstanding; otherwise
            // ProcessMessage fires it when the list empties.
            lock (_transactionsList)
                c = !_transactionsList.Any();

            if (c)
                OnScheduleStateChanged();
        }

        /// <summary>
        /// Ordinary items continue with Next. At an EndForItem it walks back to the matching
        /// BeginForItem, skipping nested pairs by counting them. For Begin(Max=2), A, End: the
        /// first End raises CurrCount to 1 and returns Begin, so A runs again; the second End
        /// raises it to 2, resets it to 0 and moves past End.
        /// </summary>
        private LinkedListNode<ScheduleItem> GetNextItem()
        {
            var endForItem = SelectedItem.Value as EndForItem;
            if (endForItem == null)
                return SelectedItem.Next;

            int nestingLevel = 0;
            var linkedListNode = SelectedItem.Previous;
            while (linkedListNode != null)
            {
                var beginForItem = linkedListNode.Value as BeginForItem;
                if (beginForItem != null)
                {
                    if (nestingLevel == 0)
                    {
                        beginForItem.CurrCount = beginForItem.CurrCount + 1;
                        if (beginForItem.CurrCount != beginForItem.MaxCount)
                            return linkedListNode;

                        beginForItem.CurrCount = 0;
                        return SelectedItem.Next;
                    }

                    --nestingLevel;
                }
                else if (linkedListNode.Value is EndForItem)
                    ++nestingLevel;

                linkedListNode = linkedListNode.Previous;
            }

            // Reached when an EndForItem has no matching BeginForItem before it; the exception
            // surfaces on the executor thread.
            throw new IndexOutOfRangeException(SchedulerResources.ResourceManager.GetString("FooterEntryForNotFound"));
        }

        private void ExecuteItem(ScheduleItem item)
        {
            // Waits until the time of day reaches StartTime's hour, minute and second, ignoring
            // the date. With a start of 14:30:00 and a current time of 14:29:58 the difference is
            // -2 s and the loop repeats; with a start of 01:00 and a current time of 23:00 it
            // proceeds at once. A Stop returns without executing the item.
            if (item.UseStartTime)
            {
                DateTime startTime = item.StartTime;
                int hour = startTime.Hour;
                startTime = item.StartTime;
                int minute = startTime.Minute;
                startTime = item.StartTime;
                int second = startTime.Second;
                var timeSpan = new TimeSpan(hour, minute, second);
                while (true)
                {
                    startTime = DateTime.Now;
                    var hours = startTime.Hour;
                    startTime = DateTime.Now;
                    var minutes = startTime.Minute;
                    startTime = DateTime.Now;
                    var seconds = startTime.Second;
                    var sinceStart = new TimeSpan(hours, minutes, seconds).Subtract(timeSpan);
                    if (sinceStart.Ticks >= 0L)
                        break;
                    if (!_running)
                        return;
                }
            }
            else
            {
                // Items without a start time wait for their TimeOut before executing.
                Thread.Sleep(item.TimeOut);
            }

            // Items that are neither commands nor data containers, such as loop markers, only wait
            // and do nothing else.
            if (item is CmdItem cmdItem)
            {
                ExecuteCommand(cmdItem);
            }
            else
            {
                if (item is DcItem dcItem)
                    ExecuteDataContainer(dcItem);
            }
        }

        private void ExecuteCommand(CmdItem item)
        {
            var currentCommType = _commManager.CurrentCommType;

            if ((int) currentCommType != SUPPORTED_COMM_TYPE && _running)
            {
                Stop();
                OnScheduleErrorMessage(string.Format(SchedulerResources.ResourceManager.GetString("NotAvailable"),
                    _commManager.CurrentCommType));
                return;
            }

            var selectedNode = _selectedNode;
            // A non-default AddressType sends to a copy of the selected node with the item's
            // address, leaving _selectedNode untouched.
            if (item.AddressType != default(AddressType))
            {
                selectedNode = new NetworkNode(_selectedNode)
                {
                    Address = NetworkAddressFactory.Create(_selectedNode.Type, item.AddressType, item.Address)
                };
            }

            // The reply arrives later through OnCommandCompleted; OnTransactionIdReceived
            // registers the id so that reply can be matched.
            _commManager.CmdWrite(selectedNode, new[]
            {
                item.CmdId
            }, item.DataArray, OnCommandCompleted, OnTransactionIdReceived);
        }

        private void ExecuteDataContainer(DcItem item)
        {
            // Invalid items are skipped without an error event.
            if (!item.IsValid())
                return;

            var selectedNode = item.AddressType == default(AddressType)
                ? _selectedNode
                : new NetworkNode(_selectedNode)
                {
                    Address = NetworkAddressFactory.Create(_selectedNode.Type, item.AddressType, item.Address)
                };

            switch (item.ItemType)
            {
                case DcItem.DcItemType.Read:
                    // Only reads register an id, so among data-container items only reads reach
                    // HandleTransaction and raise ScheduleItemExecuted.
                    _devLayer.MemBankLoader.DataContainerRead(selectedNode, item.Dc, item.Field,
                        OnDataRead, OnTransactionIdAssigned);
                    break;

                case DcItem.DcItemType.Write:
                    _devLayer.MemBankLoader.DataContainerWriteArray(selectedNode, item.Dc, item.Field,
                        item.DataArray, null);
                    break;

                case DcItem.DcItemType.Copy:
                    // A copy is synchronous for the executor: it reads, blocks until
                    // OnCopyDataRead pulses, then writes the received bytes to ToDc/ToField unless
                    // a failed read or a Stop cleared _running.
                    _devLayer.MemBankLoader.DataContainerRead(selectedNode, item.Dc, item.Field,
                        OnCopyDataRead, null);
                    _waitPulse.Wait();
                    if (!_running)
                        break;

                    _devLayer.MemBankLoader.DataContainerWriteArray(selectedNode, item.ToDc, item.ToField,
                        _dataToCopy, null);
                    break;

                case DcItem.DcItemType.Verify:
                    // A mismatch clears _running in the callback, so the loop ends after this
                    // item.
                    _dataToVerify = item.DataArray;
                    _devLayer.MemBankLoader.DataContainerRead(selectedNode, item.Dc, item.Field,
                        OnVerifyDataRead, null);
                    _waitPulse.Wait();
                    break;

                default:
                    throw new ArgumentOutOfRangeException(SchedulerResources.ResourceManager.GetString("MessageNotFound"));
            }
        }

        private void ResetLoopCounters(Schedule schedule)
        {
            // Sets CurrCount to 0 on every BeginForItem in the schedule.
            schedule.ScheduleItems.Where(x => x is BeginForItem).ToList()
                .ForEach(x => ((BeginForItem) x).CurrCount = 0);
        }

        private void OnCopyDataRead(object sender, DataChangedEventArgs args)
        {
            var communicationMessage = args.CommunicationMessage;
            if (communicationMessage.Result != Result.Ok)
            {
                OnScheduleErrorMessage(SchedulerResources.ResourceManager.GetString("DataReadError"));
                _running = false;
            }

            // On little-endian hosts the bytes are reversed in place, so the write in the copy
            // branch receives them in reversed order.
            if (BitConverter.IsLittleEndian && communicationMessage.Data != null)
                Array.Reverse(communicationMessage.Data);

            _dataToCopy = communicationMessage.Data ?? new byte[0];

            // The pulse is sent even after a failed read, so the waiting executor thread is always
            // released.
            _waitPulse.Pulse();
        }

        private void OnVerifyDataRead(object sender, DataChangedEventArgs args)
        {
            var communicationMessage = args.CommunicationMessage;

            if (BitConverter.IsLittleEndian && communicationMessage.Data != null)
                Array.Reverse(communicationMessage.Data);

            // A byte mismatch and a non-Ok result both raise ResultsAreNotEqual. On a
            // little-endian host a received {02,01} is reversed to {01,02} and matches an expected
            // {01,02}.
            if (!(communicationMessage.Data ?? new byte[0]).SequenceEqual(_dataToVerify) ||
                communicationMessage.Result != Result.Ok)
            {
                OnScheduleErrorMessage(SchedulerResources.ResourceManager.GetString("ResultsAreNotEqual"));
                _running = false;
            }

            _waitPulse.Pulse();
        }

        private void OnSelectedItemChanged()
        {
            // Handlers run on the raising thread; the local copy keeps an unsubscription between
            // the check and the call from causing a null call.
            var selectedItemChanged = SelectedItemChanged;
            if (selectedItemChanged == null)
                return;

            selectedItemChanged(this, new EventArgs());
        }

        private void OnScheduleErrorMessage(string message)
        {
            var endingSchedule = ScheduleErrorMessage;
            if (endingSchedule == null)
                return;

            endingSchedule(this, new ScheduleStoppedEventArgs(message));
        }

        private void OnScheduleStateChanged()
        {
            var scheduleStateChanged = ScheduleStateChanged;
            if (scheduleStateChanged == null)
                return;

            scheduleStateChanged(this, new EventArgs());
        }

        private void HandleTransaction(TransactionIdData transactionIdData, CommunicationMessage key)
        {
            // Replies that IsBoundToItem rejects are dropped without an event.
            if (!IsBoundToItem(transactionIdData))
                return;

            GetCommandInfo(transactionIdData, out string commandType, out string commandName);

            int commandId = 0;
            switch (commandType)
            {
                case COMMAND_TYPE:
                    //Оменить, если это не получение данных
                    commandId = key.Cmd[0];
                    if (GetCommandIds(DC_READ_TYPE).Contains(commandId))
                    {
                        if (key.Result == Result.Ok)
                        {
                            if (BitConverter.IsLittleEndian && key.Data != null)
                                Array.Reverse(key.Data);
                            // The data is reversed and then formatted as dash-separated hex; on a
                            // little-endian host {0x12,0x34} becomes "34-12".
                            transactionIdData.TransactionItem.Response = key.Data != null
                                ? BitConverter.ToString(key.Data)
                                : string.Empty;
                        }
                        else if (key.Result == Result.ErrorWithResponse)
                        {
                            transactionIdData.TransactionItem.Response = key.Result.ToString();
                        }
                        else
                        {
                            transactionIdData.TransactionItem.Response = string.Empty;
                        }
                    }

                    break;

                case DC_READ_TYPE:
                    if (key.Result == Result.Ok)
                    {
                        if (BitConverter.IsLittleEndian && key.Data != null)
                        {
                            // When HoldsSeveralValues succeeds, each block of Data.Length /
                            // valueSize bytes is reversed separately. For 8 bytes and valueSize 2
                            // the block length is 4, so {1..8} becomes {4,3,2,1,8,7,6,5}.
                            if (HoldsSeveralValues(transactionIdData, key, out int valueSize))
                            {
                                var chunkLength = key.Data.Length / valueSize;
                                for (var offset = 0; offset < key.Data.Length - 1; offset += chunkLength)
                                    Array.Reverse(key.Data, offset, chunkLength);
                            }
                            else
                            {
                                Array.Reverse(key.Data);
                            }
                        }

                        transactionIdData.TransactionItem.Response = key.Data != null
                            ? BitConverter.ToString(key.Data)
                            : string.Empty;
                    }
                    else if (key.Result == Result.ErrorWithResponse)
                    {
                        // ErrorWithResponse stores the result name, while other failures clear
                        // Response.
                        transactionIdData.TransactionItem.Response = key.Result.ToString();
                    }
                    else
                    {
                        transactionIdData.TransactionItem.Response = string.Empty;
                    }

                    break;
            }

            // Fires for every bound reply, even when commandType is null and nothing was stored;
            // commandId stays 0 for data-container reads.
            if (ScheduleItemExecuted != null)
                ScheduleItemExecuted(this,
                    new ScheduleItemExecutedEventArgs(commandType, commandName, commandId, key.Data, key.Result));
        }

        private void GetCommandInfo(TransactionIdData data, out string commandType, out string commandName)
        {
            // Types are compared exactly, so subclasses of CmdItem or DcItem get null type and
            // name and match no switch case. A data container's name is its container identifier.
            if (data.TransactionItem.GetType() == typeof(CmdItem))
            {
                var cmdItem = (CmdItem) data.TransactionItem;
                commandType = COMMAND_TYPE;
                commandName = cmdItem.CmdName;
            }
            else if (data.TransactionItem.GetType() == typeof(DcItem))
            {
                var dcItem = (DcItem) data.TransactionItem;
                commandType = DC_READ_TYPE;
                commandName = dcItem.Dc;
            }
            else
            {
                commandType = null;
                commandName = null;
            }
        }
    }
}
