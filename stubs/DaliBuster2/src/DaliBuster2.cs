// Stands in for the IOLab DaliBuster2 device library (namespace IOLab.DaliBuster2): the device and
// its frame scope, which records the frames on the bus (forward frames and answers) for sniffing.
using System;
using System.Collections.Generic;
using IOLab.Dali;

namespace IOLab.DaliBuster2
{
    public sealed class DaliBuster2
    {
        public DaliBuster2(int deviceId)
        {
            FrameScope = new FrameScope(deviceId);
        }

        public FrameScope FrameScope { get; }
    }

    /// <summary>
    /// While started, each attached reader gets every frame the bus carries, in order.
    /// </summary>
    public sealed class FrameScope
    {
        private readonly int _deviceId;
        private readonly Dictionary<int, List<Frame>> _readers = new Dictionary<int, List<Frame>>();
        private SimulatedBus _bus;
        private int _nextReader;

        internal FrameScope(int deviceId)
        {
            _deviceId = deviceId;
        }

        public void Start()
        {
            _bus = SimulatedBus.Find();
            if (_bus != null && _bus.DeviceId == _deviceId)
                _bus.FrameSeen += OnFrame;
        }

        public void Stop()
        {
            if (_bus != null)
                _bus.FrameSeen -= OnFrame;
        }

        public int Attach()
        {
            lock (_readers)
            {
                _readers.Add(++_nextReader, new List<Frame>());
                return _nextReader;
            }
        }

        public void Detach(int reader)
        {
            lock (_readers)
                _readers.Remove(reader);
        }

        /// <summary>The frames seen since the reader's last call.</summary>
        public List<Frame> GetObjects(int reader)
        {
            lock (_readers)
            {
                if (!_readers.TryGetValue(reader, out var frames))
                    return new List<Frame>();
                _readers[reader] = new List<Frame>();
                return frames;
            }
        }

        private void OnFrame(Frame frame)
        {
            lock (_readers)
                foreach (var frames in _readers.Values)
                    frames.Add(frame);
        }
    }

    /// <summary>A forward frame (two bytes) or an answer (one byte, or a collision).</summary>
    public sealed class Frame
    {
        internal Frame(byte[] data, int errorCode, ulong timestamp)
        {
            Data = data;
            ErrorCode = errorCode;
            Timestamp = timestamp;
            Time = DateTime.Now;
        }

        public byte[] Data { get; }
        public int NumberOfBytes => Data.Length;
        public byte Data0 => Data.Length > 0 ? Data[0] : (byte)0;
        public byte Data1 => Data.Length > 1 ? Data[1] : (byte)0;
        public int ErrorCode { get; }
        public DateTime Time { get; }
        /// <summary>Microseconds since the bus was loaded.</summary>
        public ulong Timestamp { get; }

        public bool IsAnswer() => Data.Length == 1;
    }
}
