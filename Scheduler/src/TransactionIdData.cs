/*
 * Pairs a transaction id with its schedule item; both values are fixed at construction.
 */
namespace Scheduler
{
    public class TransactionIdData
    {
        public TransactionIdData(int transactionId, ScheduleItem item)
        {
            TransactionId = transactionId;
            TransactionItem = item;
        }

        public int TransactionId { get; }

        public ScheduleItem TransactionItem { get; }
    }
}
