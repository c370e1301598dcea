/*
 * Carries the type, name, id, payload bytes and result of one executed schedule item to event
 * subscribers.
 */
using System;
using CommLayerInterface;

namespace Scheduler
{
    public class ScheduleItemExecutedEventArgs : EventArgs
    {
        public ScheduleItemExecutedEventArgs(string cmdType, string cmdName, int cmdId, byte[] data, Result result)
        {
            CmdType = cmdType;
            CmdName = cmdName;
            CmdId = cmdId;
            Data = data;
            Result = result;
        }

        public string CmdType { get; }

        public string CmdName { get; }

        public int CmdId { get; }

        /// <summary>
        /// The array reference passed in is kept as is, so its contents can still change.
        /// </summary>
        public byte[] Data { get; }

        public Result Result { get; }
    }
}
