using CommLayerInterface;

namespace Scheduler
{
    public partial class ScheduleExecutor
    {
        /// <summary>
        /// A transaction is handled only when it is bound to a schedule item; an id that arrived
        /// while no item was selected has nowhere to store its response.
        /// </summary>
        private bool IsBoundToItem(TransactionIdData data)
        {
            return data != null && data.TransactionItem != null;
        }

        /// <summary>
        /// True when a read data container answer holds several values of the item's data size;
        /// valueSize is then the number of values, each of which is reversed on its own.
        /// </summary>
        private bool HoldsSeveralValues(TransactionIdData data, CommunicationMessage key, out int valueSize)
        {
            valueSize = 1;
            var dcItem = data.TransactionItem as DcItem;
            if (dcItem == null || key.Data == null || dcItem.DataSize <= 0)
                return false;

            if (key.Data.Length <= dcItem.DataSize || key.Data.Length % dcItem.DataSize != 0)
                return false;

            valueSize = key.Data.Length / dcItem.DataSize;
            return true;
        }
    }
}
