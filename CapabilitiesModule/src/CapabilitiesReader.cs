/*
 * Reads version information for a list of sub-capabilities from a network node, one at a time, and
 * reports completion through the VersionsRead event. BeginRead builds a fresh layout table that
 * maps each sub-capability to an ordered list of readers, queues the requested items and starts
 * the first read. Each reader is started asynchronously, and its ObtainingSummaryReadDone event
 * drives ObtainingSummaryRead, which either records the result or moves on to the next reader for
 * the same item before continuing the queue. The reader index, the queue and the item being read
 * are shared state across these callbacks, so only one read may run at a time per instance.
 * Cancellation is checked before each read and after each reader reports back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CapabilitiesModule;
using CommLayer;
using NetworkLayout;

/// <summary>
/// Drives a sequential, event-chained read, so an instance holds per-run state and must not have
/// BeginRead called again while a run is still in progress.
/// </summary>
internal class CapabilitiesReader
{
	/// <summary>
	/// Passed unchanged to every reader's Start call.
	/// </summary>
	private readonly NetworkNode _node;
	private readonly ICommunicationManager _commManager;

	/// <summary>
	/// Rebuilt by every BeginRead, so each run gets new reader instances. Readers are looked up by
	/// the sub-capability being read and by _readerIndex.
	/// </summary>
	private Dictionary<SubCapability, List<ReaderBase>> _layout;

	/// <summary>
	/// Replaced by a new queue whenever an item is requeued, so no other code should hold a
	/// reference to this queue.
	/// </summary>
	private Queue<SubCapability> _subCapabilitiesToRead;
	/// <summary>
	/// Set on each dequeue and used when the reader reports back, to pick the next reader or to tag
	/// the stored result.
	/// </summary>
	private SubCapability _subCapabilityBeingRead;
	/// <summary>
	/// Held so that ObtainingSummaryRead can unsubscribe from it and read its Version and
	/// MemoryBankId.
	/// </summary>
	private ReaderBase _currentReader;
	/// <summary>
	/// Position in the current sub-capability's reader list. It starts at ConstantTable.Get(2),
	/// advances by ConstantTable.Get(5) when a reader finds nothing, and is reset once a result is
	/// recorded.
	/// </summary>
	private int _readerIndex;
	/// <summary>
	/// Raised once per run, both on normal completion and on cancellation. In the cancelled case
	/// VersionedSubCapabilities may hold only part of the requested items.
	/// </summary>
	internal event EventHandler<EventArgs> VersionsRead;
	private CancellationToken cancellationToken;

	/// <summary>
	/// The setter is internal while the getter is private, so callers can swap the token after
	/// construction. Each later check in this class uses whichever token is current.
	/// </summary>
	internal CancellationToken Cancellation
	{
		private get { return cancellationToken; }
		set { cancellationToken = value; }
	}

	private List<VersionedSubCapability> _versionedSubCapabilities;
	/// <summary>
	/// Replaced with an empty list by every BeginRead, so a list obtained from an earlier run stays
	/// as it was and the new run fills a different list.
	/// </summary>
	internal List<VersionedSubCapability> VersionedSubCapabilities
	{
		get { return _versionedSubCapabilities; }
		private set { _versionedSubCapabilities = value; }
	}

	internal CapabilitiesReader(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
	{
		_node = node;
		_commManager = commManager;
		// Uses the same start value that ObtainingSummaryRead restores after storing a result, so
		// every item begins with the same reader position.
		_readerIndex = ConstantTable.Get(2);
		Cancellation = cancellationToken;
	}

	/// <summary>
	/// Entry point for one run. A sub-capability that appears more than once in the input is read
	/// more than once and produces one result entry for each read.
	/// </summary>
	internal void BeginRead(List<SubCapability> subCapabilities)
	{
		// Each call creates new reader objects, so no subscription or state left on a reader from
		// an earlier run is carried into this one.
		_layout = GetLayout();

		// The queue is a copy of the input, so the caller's list is not changed when items are
		// dequeued or requeued.
		_subCapabilitiesToRead = new Queue<SubCapability>(subCapabilities);

		// Cleared before the first read so that results from different runs never mix.
		VersionedSubCapabilities = new List<VersionedSubCapability>();
		// With an empty input list, this call raises VersionsRead right away and the result list
		// stays empty.
		ReadSubCapability();
	}

	/// <summary>
	/// Starts the next queued read or ends the run. It is called again from ObtainingSummaryRead,
	/// so if a reader raised its done event inside Start, each item would add nested calls to the
	/// stack instead of returning first.
	/// </summary>
	private void ReadSubCapability()
	{
		// Clearing the queue before raising the event leaves no work behind for any later call.
		if (Cancellation.IsCancellationRequested)
		{
			_subCapabilitiesToRead.Clear();
			VersionedSubCapabilitiesReadDone();
			return;
		}

		// Normal end of the run. VersionsRead is raised here after the last item has been handled.
		if (!_subCapabilitiesToRead.Any())
		{
			VersionedSubCapabilitiesReadDone();
			return;
		}

		_subCapabilityBeingRead = _subCapabilitiesToRead.Dequeue();

		// Throws KeyNotFoundException if the item has no entry in GetLayout. Throws
		// ArgumentOutOfRangeException if _readerIndex is past the end of that item's reader list.
		_currentReader = _layout[_subCapabilityBeingRead][_readerIndex];

		// Subscribe before Start so that a completion raised during Start is not missed. The
		// handler removes itself first, which keeps one reader from firing the callback twice when
		// it is used again.
		_currentReader.ObtainingSummaryReadDone += ObtainingSummaryRead;

		// The token passed here is the current value of Cancellation, so the reader can also stop
		// on its own.
		_currentReader.Start(_node, _commManager, Cancellation);
	}

	/// <summary>
	/// Runs when the current reader finishes. It chooses whether to try the next reader for the
	/// same sub-capability or to store this reader's result and move on.
	/// </summary>
	private void ObtainingSummaryRead(object sender, EventArgs eventArgs)
	{
		// Unsubscribing right away keeps a reused reader from adding a second handler. For
		// example, it stops the same sub-capability's reader from being subscribed twice when the
		// item is requeued.
		_currentReader.ObtainingSummaryReadDone -= ObtainingSummaryRead;

		// Checked again after the reader returns, so a cancellation during the read stops the run
		// without storing that reader's result.
		if (Cancellation.IsCancellationRequested)
		{
			_subCapabilitiesToRead.Clear();
			VersionedSubCapabilitiesReadDone();
			return;
		}

		// A reader is treated as having found nothing only when both LastLocation and
		// ContentVersion are zero. If either one is nonzero, its result is stored without trying
		// other readers.
		if (_currentReader.Version.LastLocation == 0)
		{
			if (_currentReader.Version.ContentVersion == 0)
			{
				// Advances the index before the bounds check. If no further reader exists, the
				// index is left past the end and is then reset on the fall-through path.
				GoToNextLocation();

				// Example: for an item with a two-reader list, a first reader that finds nothing
				// moves the index forward by ConstantTable.Get(5). While the new index is still
				// below the count of 2, the item is queued again for the next reader.
				if (_readerIndex < _layout[_subCapabilityBeingRead].Count)
				{
					// The item was already dequeued, so it has to be put back before
					// ReadSubCapability runs. Otherwise ReadSubCapability would take the next
					// queued item and the index would point into the wrong reader list.
					RequeueSubCapability();
					ReadSubCapability();
					return;
				}
			}
		}

		// Reached both when a reader found a version and when all readers for the item found
		// nothing. In the second case, the empty Version from the last reader tried is stored as
		// the result.
		_readerIndex = ConstantTable.Get(2);

		// Each stored entry carries the bank id of the reader that produced it, which may be a
		// later reader in the list and not the first one.
		VersionedSubCapabilities.Add(new VersionedSubCapability
		{
			SubCapability = _subCapabilityBeingRead,
			MemoryBankId = _currentReader.MemoryBankId,
			Version = _currentReader.Version
		});

		// Carries on with the queue, and raises VersionsRead once the queue is empty.
		ReadSubCapability();
	}

	/// <summary>
	/// Queue&lt;T&gt; cannot insert at an arbitrary position, so the remaining items are copied to
	/// a list, the current item is inserted, and a new queue is built from the result.
	/// </summary>
	private void RequeueSubCapability()
	{
		// ToList returns the items in dequeue order, so the order of the other items is kept when
		// the queue is rebuilt.
		var allSubCapabilitiesToRead = _subCapabilitiesToRead.ToList();

		// Inserts at index ConstantTable.Get(2) of the remaining items. List.Insert throws if that
		// index is greater than the number of items still queued.
		allSubCapabilitiesToRead.Insert(ConstantTable.Get(2), _subCapabilityBeingRead);

		// Swaps in a new queue object, and the next ReadSubCapability call dequeues from it.
		_subCapabilitiesToRead = new Queue<SubCapability>(allSubCapabilitiesToRead);
	}

	/// <summary>
	/// Only moves the index. Checking it against the current reader list is left to the caller.
	/// </summary>
	private void GoToNextLocation()
	{
		_readerIndex += ConstantTable.Get(5);
	}

	/// <summary>
	/// Raises the completion event. It is reached from both the cancellation paths and the normal
	/// end of the queue.
	/// </summary>
	private void VersionedSubCapabilitiesReadDone()
	{
		// Copying to a local keeps the null check and the call on the same delegate, even if a
		// subscriber is removed in between.
		var handler = VersionsRead;
		if (handler != null)
			handler(this, new EventArgs());
	}

	/// <summary>
	/// Builds the lookup from sub-capability to its ordered readers. A list with more than one
	/// reader is tried in order by ObtainingSummaryRead. In the shown table, two entries have
	/// several readers: one has two MemoryBankReaders and one has three. One entry uses
	/// LegacyMemoryBankReader and one uses DefaultReader.
	/// </summary>
	private Dictionary<SubCapability, List<ReaderBase>> GetLayout()
	{
		// The collection initializer calls Add for each entry, so two keys that resolve to the
		// same SubCapability value would make this method throw ArgumentException when the layout
		// is built.
		return new Dictionary<SubCapability, List<ReaderBase>>
		{
			{ (SubCapability)ConstantTable.Get(44), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(5))
			} },
			{ (SubCapability)ConstantTable.Get(29), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(14))
			} },
			{ (SubCapability)ConstantTable.Get(69), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(14)),
				new MemoryBankReader(ConstantTable.Get(40), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(27), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(10))
			} },
			{ (SubCapability)ConstantTable.Get(28), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(10))
			} },
			{ (SubCapability)ConstantTable.Get(49), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(7))
			} },
			{ (SubCapability)ConstantTable.Get(31), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(30))
			} },
			{ (SubCapability)ConstantTable.Get(51), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(6))
			} },
			{ (SubCapability)ConstantTable.Get(46), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(43))
			} },
			{ (SubCapability)ConstantTable.Get(37), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(15))
			} },
			{ (SubCapability)ConstantTable.Get(35), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(11))
			} },
			{ (SubCapability)ConstantTable.Get(33), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(12))
			} },
			{ (SubCapability)ConstantTable.Get(39), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(45))
			} },
			{ (SubCapability)ConstantTable.Get(40), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(47))
			} },
			{ (SubCapability)ConstantTable.Get(38), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(44))
			} },
			{ (SubCapability)ConstantTable.Get(48), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(50))
			} },
			{ (SubCapability)ConstantTable.Get(53), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(84))
			} },
			{ (SubCapability)ConstantTable.Get(54), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(52))
			} },
			{ (SubCapability)ConstantTable.Get(68), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(34))
			} },
			{ (SubCapability)ConstantTable.Get(42), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(86))
			} },
			{ (SubCapability)ConstantTable.Get(16), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(62))
			} },
			{ (SubCapability)ConstantTable.Get(17), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(63))
			} },
			{ (SubCapability)ConstantTable.Get(22), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(67))
			} },
			{ (SubCapability)ConstantTable.Get(23), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(130), ConstantTable.Get(14))
			} },
			{ (SubCapability)ConstantTable.Get(55), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(130), ConstantTable.Get(10))
			} },
			{ (SubCapability)ConstantTable.Get(56), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(130), ConstantTable.Get(10))
			} },
			{ (SubCapability)ConstantTable.Get(71), new List<ReaderBase>
			{
				new LegacyMemoryBankReader(ConstantTable.Get(130), ConstantTable.Get(7))
			} },
			{ (SubCapability)ConstantTable.Get(58), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(130), ConstantTable.Get(6))
			} },
			{ (SubCapability)ConstantTable.Get(57), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(130), ConstantTable.Get(82))
			} },
			{ (SubCapability)ConstantTable.Get(59), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(130), ConstantTable.Get(12))
			} },
			{ (SubCapability)ConstantTable.Get(60), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(131), ConstantTable.Get(14))
			} },
			{ (SubCapability)ConstantTable.Get(64), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(131), ConstantTable.Get(14))
			} },
			{ (SubCapability)ConstantTable.Get(66), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(132), ConstantTable.Get(30))
			} },
			{ (SubCapability)ConstantTable.Get(26), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(132), ConstantTable.Get(30))
			} },
			{ (SubCapability)ConstantTable.Get(61), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(132), ConstantTable.Get(4))
			} },
			{ (SubCapability)ConstantTable.Get(21), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(132), ConstantTable.Get(11))
			} },
			{ (SubCapability)ConstantTable.Get(20), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(132), ConstantTable.Get(12))
			} },
			{ (SubCapability)ConstantTable.Get(50), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(38), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(5), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(53), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(0), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(54), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(14), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(68), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(10), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(32), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(7), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(42), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(30), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(17), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(6), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(103), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(43), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(125), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(82), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(9), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(15), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(168), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(12), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(1), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(45), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(1), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(47), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(108), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(52), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(173), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(84), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(16), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(32), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(69))
			} },
			{ (SubCapability)ConstantTable.Get(34), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(177), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(36), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(175), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(85), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(5), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(86), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(120), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(62), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(83), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(101), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(136), ConstantTable.Get(43))
			} },
			{ (SubCapability)ConstantTable.Get(25), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(136), ConstantTable.Get(6))
			} },
			{ (SubCapability)ConstantTable.Get(81), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(139), ConstantTable.Get(7))
			} },
			{ (SubCapability)ConstantTable.Get(63), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(35), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(65), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(132), ConstantTable.Get(30))
			} },
			{ (SubCapability)ConstantTable.Get(24), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(72))
			} },
			{ (SubCapability)ConstantTable.Get(67), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(19), ConstantTable.Get(73))
			} },
			{ (SubCapability)ConstantTable.Get(72), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(48), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(73), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(18), ConstantTable.Get(2)),
				new MemoryBankReader(ConstantTable.Get(132), ConstantTable.Get(30)),
				new MemoryBankReader(ConstantTable.Get(132), ConstantTable.Get(56))
			} },
			{ (SubCapability)ConstantTable.Get(74), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(102), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(75), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(178), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(76), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(92), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(18), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(123), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(93), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(55), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(87), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(179), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(88), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(180), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(89), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(181), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(90), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(182), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(11), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(169), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(99), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(136), ConstantTable.Get(14))
			} },
			{ (SubCapability)ConstantTable.Get(103), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(136), ConstantTable.Get(10))
			} },
			{ (SubCapability)ConstantTable.Get(41), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(138), ConstantTable.Get(14))
			} },
			{ (SubCapability)ConstantTable.Get(1), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(136), ConstantTable.Get(7))
			} },
			{ (SubCapability)ConstantTable.Get(108), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(136), ConstantTable.Get(4))
			} },
			{ (SubCapability)ConstantTable.Get(9), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(137), ConstantTable.Get(14))
			} },
			{ (SubCapability)ConstantTable.Get(110), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(138), ConstantTable.Get(7))
			} },
			{ (SubCapability)ConstantTable.Get(111), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(174), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(79), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(139), ConstantTable.Get(14))
			} },
			{ (SubCapability)ConstantTable.Get(115), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(140), ConstantTable.Get(45))
			} },
			{ (SubCapability)ConstantTable.Get(80), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(139), ConstantTable.Get(10))
			} },
			{ (SubCapability)ConstantTable.Get(118), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(139), ConstantTable.Get(30))
			} },
			{ (SubCapability)ConstantTable.Get(120), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(141), ConstantTable.Get(10))
			} },
			{ (SubCapability)ConstantTable.Get(83), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(140), ConstantTable.Get(47))
			} },
			{ (SubCapability)ConstantTable.Get(123), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(140), ConstantTable.Get(44))
			} },
			{ (SubCapability)ConstantTable.Get(124), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(131), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(92), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(183), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(19), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(184), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(126), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(185), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(91), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(186), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(97), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(187), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(77), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(132), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(78), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(188), ConstantTable.Get(2))
			} },
			{ (SubCapability)ConstantTable.Get(70), new List<ReaderBase>
			{
				new DefaultReader()
			} },
			{ (SubCapability)ConstantTable.Get(94), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(136), ConstantTable.Get(14))
			} },
			{ (SubCapability)ConstantTable.Get(125), new List<ReaderBase>
			{
				new MemoryBankReader(ConstantTable.Get(136), ConstantTable.Get(10))
			} }
		};
	}
}
