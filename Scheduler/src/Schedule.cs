/*
 * Keeps an ordered list of schedule items (command items, memory bank items and paired for-loop
 * begin and end markers) and keeps each item's change handler and the schedule's change events in
 * step with every edit. The public edit methods check an index, change the list through the
 * private add helpers or the loop-pair lookups, and then raise ScheduleChanged with the kind of
 * change. Each item added through these methods or through the list setters is subscribed to
 * ScheduleItem_PropertyChanged, which clears that item's response and re-raises
 * ScheduleItemChanged. CommandsDictionary must be set before any command item is added or names
 * are refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Scheduler
{
    public class Schedule
    {
        public enum ScheduleItemType { Command, MemoryBank, ForLoop };

        /// <summary>
        /// New schedules start at this version, and Upgrade raises versions 0 to 2 to it.
        /// </summary>
        private const int SCHEDULE_VERSION = 4;

        #region MemberVariables
        /// <summary>
        /// This linked list is the only storage. Index-based methods reach a node by walking with
        /// ElementAt and then Find, so each edit costs linear time in the item count.
        /// </summary>
        private LinkedList<ScheduleItem> _items = new LinkedList<ScheduleItem>();
        /// <summary>
        /// Raised with the schedule as sender for adds, removals, clears and moves.
        /// </summary>
        public event EventHandler<SchedulerChangedEventArgs> ScheduleChanged;
        /// <summary>
        /// Raised with the changed item as sender, not the schedule.
        /// </summary>
        public event EventHandler ScheduleItemChanged;
        #endregion

        #region C'tors
        /// <summary>
        /// XmlSerializer needs a parameterless constructor. It sets FileVersion to the current
        /// version, and deserialization then overwrites it with the stored attribute when present.
        /// </summary>
        public Schedule()
        {
            FileVersion = SCHEDULE_VERSION;
        }

        public Schedule(bool showMemoryBankDetails, Dictionary<int, string> commandsDictionary)
            : this()
        {
            ShowMemoryBankDetails = showMemoryBankDetails;
            CommandsDictionary = commandsDictionary;
        }
        #endregion

        #region Properties
        [XmlIgnore]
        public Dictionary<int, string> CommandsDictionary
        {
            get;
            set;
        }

        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                // Gives true for an empty schedule. Because of &&, once one item is invalid,
                // IsValid is not called on the remaining items.
                return _items.Aggregate(true, (current, item) => current && item.IsValid());
            }
        }

        [XmlIgnore]
        public LinkedList<ScheduleItem> ScheduleItems
        {
            get => _items;
            // Replacing the list first calls ClearAll, which unhooks the old items and raises
            // ItemRemoved if any existed. The new items are then hooked, but no ItemAdded is
            // raised.
            private set
            {
                ClearAll();
                _items = value;
                foreach (var item in _items)
                {
                    item.PropertyChanged += ScheduleItem_PropertyChanged;
                }
            }
        }

        [XmlIgnore]
        public bool ShowMemoryBankDetails { get; set; }
        #endregion

        #region XML Persistence Properties
        [XmlAttribute(AttributeName = "ScheduleVersion")]
        public int FileVersion { get; set; }

        public ScheduleItem[] Items
        {
            get => ScheduleItems.ToArray();
            // The serializer hands over an array, and setting it rebuilds the linked list through
            // the private ScheduleItems setter so that the handlers are attached.
            set => ScheduleItems = new LinkedList<ScheduleItem>(value);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Copies the current ShowMemoryBankDetails flag to every memory bank item. Call it after
        /// changing the flag, because existing items keep the value they were given when created.
        /// </summary>
        public void ParseMemoryBankDetails()
        {
            foreach (var scheduleItem in _items)
            {
                OnPropertyChanged(scheduleItem);
            }
        }

        /// <summary>
        /// Only command items whose id is a key in CommandsDictionary are renamed. Items with
        /// unknown ids keep their current name.
        /// </summary>
        public void UpdateCommandNames()
        {
            foreach (var scheduleItem in ScheduleItems)
            {
                CheckCmdName(scheduleItem);
            }
        }

        public void CleanCommandResponses()
        {
            foreach (var scheduleItem in ScheduleItems)
            {
                scheduleItem.Response = string.Empty;
            }
        }

        /// <summary>
        /// Versions 0, 1 and 2 are set to SCHEDULE_VERSION with no other change. Versions 3 and 4
        /// are left as they are, and any other value, including negatives, throws.
        /// </summary>
        public void Upgrade()
        {
            switch (FileVersion)
            {
                case 0:
                case 1:
                case 2:
                    FileVersion = SCHEDULE_VERSION;
                    break;
                case 3:
                case 4:
                    // Current version, nothing to upgrade
                    break;
                default:
                    throw new InvalidOperationException(SchedulerResources.SCHEDULE_VERSION_NOT_SUPPORTED);
            }
        }

        public void Add(ScheduleItemType type)
        {
            // Using Count - 1 makes the helpers append. On an empty list the index is -1, which
            // still equals Count - 1, so the item goes through AddLast.
            int index = ScheduleItems.Count - 1;
            switch (type)
            {
                case ScheduleItemType.Command:
                    AddCommandItem(index);
                    break;
                case ScheduleItemType.MemoryBank:
                    AddDataCollectionItem(index);
                    break;
                case ScheduleItemType.ForLoop:
                    AddLoopStartAndEndItem(index);
                    break;
                // An undefined enum value adds nothing and raises no event.
                default:
                    return;
            }
            OnItemAdded();
        }

        public void InsertAfter(ScheduleItemType type, int index)
        {
            // An out-of-range index is ignored silently. On an empty list every index fails, so
            // Add must be used to put in the first item.
            if (!IsIndexValid(index))
                return;

            switch (type)
            {
                case ScheduleItemType.Command:
                    AddCommandItem(index);
                    break;
                case ScheduleItemType.MemoryBank:
                    AddDataCollectionItem(index);
                    break;
                case ScheduleItemType.ForLoop:
                    AddLoopStartAndEndItem(index);
                    break;
                default:
                    return;
            }
            OnItemAdded();
        }

        public void Remove(int index)
        {
            if (!IsIndexValid(index))
                return;

            // Removing either loop marker also removes its matching partner, found by the depth
            // scan. Any items between them stay in place. The call still raises only one
            // ItemRemoved.
            var wasForItem = ScheduleItems.ElementAt(index);
            // The handler is detached before removal so that the removed items stop raising
            // ScheduleItemChanged.
            wasForItem.PropertyChanged -= ScheduleItem_PropertyChanged;
            switch (wasForItem)
            {
                case BeginForItem forItem:
                    {
                        // Also need to kill the event handler for the EndForItem
                        var end = GetForLoopEndItem(forItem);
                        end.PropertyChanged -= ScheduleItem_PropertyChanged;
                        ScheduleItems.Remove(end);
                    }
                    break;

                case EndForItem endForItem:
                    {
                        // Also need to kill the event handler for the BeginForItem
                        var begin = GetForLoopBeginItem(endForItem);
                        begin.PropertyChanged -= ScheduleItem_PropertyChanged;
                        ScheduleItems.Remove(begin);
                    }
                    break;
            }
            ScheduleItems.Remove(wasForItem);
            OnItemRemoved();
        }

        public void ClearAll()
        {
            // ItemRemoved is raised only when there was something to clear.
            if (ScheduleItems.Count > 0)
            {
                foreach (var scheduleItem in ScheduleItems)
                {
                    scheduleItem.PropertyChanged -= ScheduleItem_PropertyChanged;
                }
                ScheduleItems.Clear();
                OnItemRemoved();
            }
        }

        public void MoveUpTheList(int index)
        {
            if (!IsIndexValid(index))
                return;

            if (index == 0)
                return;

            var item = ScheduleItems.ElementAt(index);
            var beforeNode = ScheduleItems.Find(item);
            var before = beforeNode.Previous;

            if (before == null)
                throw new ArgumentNullException(SchedulerResources.SCHEDULEITEM_NULL_EXCEPTION);
            // Stops an end marker from moving above the begin marker directly before it. Example:
            // [Begin, End] with index 1 gives before = Begin and item = End, so the call returns
            // unchanged and raises no event.
            if (!CanSwapItems(before.Value, item)) return;

            ScheduleItems.Remove(item);
            // The move is done by removing the item and re-adding it before its old predecessor
            // node, which stays in the list.
            ScheduleItems.AddBefore(before, item);
            OnItemMovedUp();
        }

        public void MoveDownTheList(int index)
        {
            if (!IsIndexValid(index))
                return;

            if (index == ScheduleItems.Count - 1)
                return;

            var item1 = ScheduleItems.ElementAt(index);
            var itemNode = ScheduleItems.Find(item1);
            var after = itemNode.Next;

            if (after == null)
                throw new ArgumentNullException(SchedulerResources.SCHEDULEITEM_NULL_EXCEPTION);

            var item2 = after.Value;
            // The same rule applied downward: a begin marker cannot move below the end marker that
            // directly follows it.
            if (!CanSwapItems(item1, item2)) return;

            ScheduleItems.Remove(item1);
            // The after node is still valid after item1 is removed, so item1 lands directly behind
            // it.
            ScheduleItems.AddAfter(after, item1);
            OnItemMovedDown();
        }
        #endregion
        #region Private Methods

        #region Private Add
        private void AddCommandItem(int index)
        {
            var newItem = new CmdItem();
            // The dictionary lookup uses the new item's default CmdId. It throws if that key is
            // missing, or if CommandsDictionary was never set. This happens before insertion, so
            // the list is left unchanged.
            newItem.CmdName = CommandsDictionary[newItem.CmdId];
            AddItem(index, newItem);
        }

        private void AddDataCollectionItem(int index)
        {
            // The new item takes the schedule's current details flag.
            var newItem = new DcItem { ShowMemoryBankDetails = ShowMemoryBankDetails };
            AddItem(index, newItem);
        }

        private void AddItem(int index, ScheduleItem item)
        {
            // Index Count - 1, including -1 on an empty list, appends. Any other valid index
            // inserts directly after the item at that position.
            if (index == ScheduleItems.Count - 1)
            {
                ScheduleItems.AddLast(item);
            }
            else
            {
                var wasForItem = ScheduleItems.ElementAt(index);
                var beforeNode = ScheduleItems.Find(wasForItem);
                ScheduleItems.AddAfter(beforeNode, item);
            }
            item.PropertyChanged += ScheduleItem_PropertyChanged;
        }

        private void AddLoopStartAndEndItem(int index)
        {
            var startForItem = new BeginForItem();
            var endForItem = new EndForItem();

            // Both markers are inserted next to each other, begin first, so the new loop starts
            // empty. Example: [A, B] with index 0 becomes [A, Begin, End, B].
            if (index == ScheduleItems.Count - 1)
            {
                ScheduleItems.AddLast(startForItem);
                ScheduleItems.AddLast(endForItem);
            }
            else
            {
                var wasForItem = ScheduleItems.ElementAt(index);
                var beforeNode = ScheduleItems.Find(wasForItem);
                var startForNode = ScheduleItems.AddAfter(beforeNode, startForItem);
                ScheduleItems.AddAfter(startForNode, endForItem);
            }
            startForItem.PropertyChanged += ScheduleItem_PropertyChanged;
            endForItem.PropertyChanged += ScheduleItem_PropertyChanged;
        }
        #endregion

        private void ScheduleItem_PropertyChanged(object sender, EventArgs e)
        {
            ((ScheduleItem)sender).Response = string.Empty;
            OnScheduleItemChanged(sender);
        }

        private void OnItemAdded()
        {
            ScheduleChanged?.Invoke(this, new SchedulerChangedEventArgs(SchedulerChangedEventArgs.ChangeAction.ItemAdded));
        }

        private void OnScheduleItemChanged(object changedItem)
        {
            ScheduleItemChanged?.Invoke(changedItem, new EventArgs());
        }

        private void OnItemRemoved()
        {
            ScheduleChanged?.Invoke(this, new SchedulerChangedEventArgs(SchedulerChangedEventArgs.ChangeAction.ItemRemoved));
        }

        private void OnItemMovedUp()
        {
            ScheduleChanged?.Invoke(this, new SchedulerChangedEventArgs(SchedulerChangedEventArgs.ChangeAction.ItemMovedUp));
        }

        private void OnItemMovedDown()
        {
            ScheduleChanged?.Invoke(this, new SchedulerChangedEventArgs(SchedulerChangedEventArgs.ChangeAction.ItemMovedDown));
        }

        /// <summary>
        /// Checks to see if the index is within the range of the schedule item count
        /// </summary>
        private bool IsIndexValid(int index)
        {
            // Valid indexes run from 0 to Count - 1, so on an empty list every index is rejected.
            return index < ScheduleItems.Count && index >= 0;
        }

        /// <summary>
        /// Two neighbouring items may swap places unless they are a for loop begin item
        /// directly followed by its end item, which would put the end before the begin
        /// </summary>
        private bool CanSwapItems(ScheduleItem firstItem, ScheduleItem secondItem)
        {
            // Example: (Begin, End) gives false, while (Begin, Cmd) and (End, Begin) give true.
            // Only the types are checked, not whether the two markers belong together.
            return !(firstItem is BeginForItem) || !(secondItem is EndForItem);
        }

        private void OnPropertyChanged(ScheduleItem scheduleItem)
        {
            if (scheduleItem is DcItem dcItem)
            {
                dcItem.ShowMemoryBankDetails = ShowMemoryBankDetails;
            }
        }

        private void CheckCmdName(ScheduleItem scheduleItem)
        {
            if (scheduleItem is CmdItem cmdItem)
            {
                if (CommandsDictionary.ContainsKey(cmdItem.CmdId))
                {
                    cmdItem.CmdName = CommandsDictionary[cmdItem.CmdId];
                }
            }
        }

        /// <summary>
        /// Finds the for loop begin item that matches the given end item, skipping nested loops
        /// </summary>
        private ScheduleItem GetForLoopBeginItem(EndForItem item)
        {
            // The scan walks backwards. depth counts end markers passed minus begin markers
            // passed, and the first begin marker met at depth 0 is the match. Example: from E1 in
            // [B1, B2, E2, E1], E2 raises depth to 1, B2 lowers it to 0, and B1 is returned.
            var node = ScheduleItems.Find(item).Previous;
            if (node == null)
                throw new ArgumentNullException(SchedulerResources.FOR_LOOP_BEGIN_NOT_FOUND);

            int depth = 0;
            while (!(node.Value is BeginForItem) || depth != 0)
            {
                if (node.Value is BeginForItem)
                    depth--;

                if (node.Value is EndForItem)
                    depth++;

                node = node.Previous;
                // Reaching the head of the list without a match throws.
                if (node == null)
                    throw new ArgumentNullException(SchedulerResources.FOR_LOOP_BEGIN_NOT_FOUND);
            }
            return node.Value;
        }

        /// <summary>
        /// Finds the for loop end item that matches the given begin item, skipping nested loops
        /// </summary>
        private ScheduleItem GetForLoopEndItem(BeginForItem item)
        {
            // This is the forward mirror of GetForLoopBeginItem. It throws ArgumentNullException
            // if the begin marker is the last item, and ArgumentOutOfRangeException if the list
            // ends during the scan.
            var node = ScheduleItems.Find(item).Next;
            if (node == null)
                throw new ArgumentNullException(SchedulerResources.FOR_LOOP_END_NOT_FOUND);

            int depth = 0;
            // Example: from B1 in [B1, B2, E2, E1], B2 raises depth to 1, E2 lowers it to 0, and
            // E1 is returned.
            while (!(node.Value is EndForItem) || depth != 0)
            {
                if (node.Value is BeginForItem)
                    depth++;

                if (node.Value is EndForItem)
                    depth--;

                node = node.Next;
                if (node == null)
                    throw new ArgumentOutOfRangeException(SchedulerResources.FOR_LOOP_END_NOT_FOUND);
            }
            return node.Value;
        }
        #endregion
    }
}
