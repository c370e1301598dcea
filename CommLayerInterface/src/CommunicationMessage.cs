/*
 * Describes one message to or from a network node: its type, node, command, address byte, payload,
 * timing and outcome. Equals and GetHashCode rest on the node address, Addr, Cmd, DC and Type.
 * Ordering through CompareTo uses only ScheduleTime, so sorting and equality look at different
 * fields. Two helpers sort the Type into read and command groups.
 */
using NetworkLayout;
using System;

namespace CommLayerInterface
{
    public class CommunicationMessage : IComparable
    {
        public MessageType Type { get; set; }

        public NetworkNode Node { get; set; }

        public int[] Cmd { get; set; }

        public UInt16 DC { get; set; }

        public byte Addr { get; set; }

        public byte NrOfBytes { get; set; }


        public string DataType { get; set; }

        public byte[] Data { get; set; }

        public DateTime TimeStamp { get; set; }

        public DateTime ScheduleTime { get; set; }

        public Result Result { get; set; }

        public string ErrorMessage { get; set; }

        public int LoggingHistoryOffset { get; set; }

        public byte LoggingNrOfEntries { get; set; }

        public int TransactionId { get; set; }


        public override bool Equals(object obj)
        {
            var message = obj as CommunicationMessage;

            if (message == null)
                return false;

            // Cmd arrays match here only when both messages hold the same array instance, since ==
            // on arrays compares references.
            return this.Node.Address == message.Node.Address &&
            this.Addr == message.Addr &&
            this.Cmd == message.Cmd &&
            this.DC == message.DC &&
            this.Type == message.Type;
        }

        public bool IsReadMessage()
        {
            if (Type == MessageType.ExGetHWRequest ||
                Type == MessageType.ExGetSWRequest)
                return true;

            return (Type == MessageType.GetHWRequest ||
              Type == MessageType.GetSWRequest ||
              Type == MessageType.ReadRequest ||
              Type == MessageType.ReadResponse);
        }

        public bool IsCommandMessage()
        {
            // ReadRequest and ReadResponse count as both read and command messages, so the two
            // checks can both be true for one message.
            if (Type == MessageType.WriteRequest || Type == MessageType.ReadRequest ||
                Type == MessageType.ReadResponse)
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add wrap on overflow instead of throwing. The hash
            // starts at 17 and folds in, with multiplier 31, the same five fields Equals compares.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + ((Node?.Address)?.GetHashCode() ?? 0);
                hash = hash * 31 + Addr.GetHashCode();
                // This uses the array's reference hash, which stays consistent with the reference
                // comparison of Cmd in Equals.
                hash = hash * 31 + (Cmd?.GetHashCode() ?? 0);
                hash = hash * 31 + DC.GetHashCode();
                hash = hash * 31 + Type.GetHashCode();
                return hash;
            }
        }

        public int CompareTo(object obj)
        {
            CommunicationMessage comparedMessage = (CommunicationMessage)obj;

            // Earlier ticks sort first, so an ascending sort puts the soonest-scheduled message at
            // the front. Equal ticks give 0 even when Equals is false.
            if (this.ScheduleTime.Ticks >
             comparedMessage.ScheduleTime.Ticks)
                return 1;
            if (ScheduleTime.Ticks == comparedMessage.ScheduleTime.Ticks)
                return 0;

            return -1;
        }
    }
}
