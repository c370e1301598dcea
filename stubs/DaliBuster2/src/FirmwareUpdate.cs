// Stands in for the firmware update of one control gear, through the update memory banks that
// FeatureSoftwareUpdateDali's SoftwareUpdateDaliScript writes and reads: 137 verify image, 138 transfer file, 139 transfer
// packet, 140 switch to new image (command banks), 141 update status, 142 update parameters (from the
// data file). A command bank acts when its lock byte is written again after an unlock: location 4
// holds the command byte, the locations after it up to the last one written the command's data.
// The status a command leaves is the UpdateProcessFailureReason number of SoftwareUpdateInterface (0 = done).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace IOLab.Dali
{
    internal sealed class FirmwareUpdate
    {
        private const int VerifyBank = 137, TransferFileBank = 138, PacketBank = 139, SwitchBank = 140, StatusBank = 141;
        private const int LockLocation = 2, CommandLocation = 4, FirmwareVersionLocation = 9, HardwareVersionLocation = 0x13;
        private const byte Unlocked = 0x55;
        // Status numbers, in the order of SoftwareUpdateInterface's UpdateProcessFailureReason.
        private const byte Done = 0, Failed = 2, UuIdMismatch = 4, HwVersionMismatch = 5, SwVersionTooLow = 6, SwVersionIsEqual = 7,
            InvalidMode = 9, PacketFileIdMismatch = 15, PacketNumberMismatch = 16, CrcNok = 17, SwitchFileIdMismatch = 23, TransferIncomplete = 24;

        private readonly Dictionary<int, byte[]> _banks;
        private int _lastWritten;
        private byte[] _fileId = new byte[0];
        private BitArray _received = new BitArray(0);
        private byte[][] _packets = new byte[0][];
        private byte[] _verifiedVersion;

        internal FirmwareUpdate(Dictionary<int, byte[]> banks)
        {
            _banks = banks;
        }

        /// <summary>The image last switched to, packet after packet.</summary>
        internal byte[] Image { get; private set; }

        /// <summary>Called for each byte written to bank <paramref name="bank"/>, before it is kept.</summary>
        internal void Written(int bank, int location, byte data)
        {
            if (bank < VerifyBank || bank > SwitchBank)
                return;
            if (location > LockLocation)
                _lastWritten = Math.Max(_lastWritten, location);
            else if (location == LockLocation && data == Unlocked)
                _lastWritten = 0;
            else if (location == LockLocation && _lastWritten > CommandLocation && _banks[bank][CommandLocation] == 1)
            {
                byte[] command = _banks[bank].Skip(CommandLocation + 1).Take(_lastWritten - CommandLocation).ToArray();
                _banks[bank][CommandLocation] = 0;
                _lastWritten = 0;
                Report(Execute(bank, command));
            }
        }

        private byte Execute(int bank, byte[] data)
        {
            switch (bank)
            {
                case VerifyBank: return Verify(data);
                case TransferFileBank:
                    if (data[data.Length - 1] != 0)
                        return InvalidMode;
                    _fileId = data.Take(data.Length - 3).ToArray();
                    int count = (data[data.Length - 3] << 8) | data[data.Length - 2];
                    _received = new BitArray(count);
                    _packets = new byte[count][];
                    return Done;
                case PacketBank:
                    if (data.Length < _fileId.Length + 4 || !data.Take(_fileId.Length).SequenceEqual(_fileId))
                        return PacketFileIdMismatch;
                    int packet = (data[_fileId.Length] << 8) | data[_fileId.Length + 1];
                    ushort crc = (ushort)((data[_fileId.Length + 2] << 8) | data[_fileId.Length + 3]);
                    byte[] payload = data.Skip(_fileId.Length + 4).ToArray();
                    if (packet >= _packets.Length)
                        return PacketNumberMismatch;
                    if (Crc16(payload) != crc)
                        return CrcNok;
                    _packets[packet] = payload;
                    _received[packet] = true;
                    return Done;
                default:
                    if (_fileId.Length == 0 || !data.SequenceEqual(_fileId))
                        return SwitchFileIdMismatch;
                    if (_received.Cast<bool>().Any(r => !r))
                        return TransferIncomplete;
                    if (_verifiedVersion == null)
                        return Failed;
                    Image = _packets.SelectMany(p => p).ToArray();
                    _banks[0][FirmwareVersionLocation] = _verifiedVersion[0];
                    _banks[0][FirmwareVersionLocation + 1] = _verifiedVersion[1];
                    _verifiedVersion = null;
                    return Done;
            }
        }

        /// <summary>UU type (4 bytes) as the update parameters give it, hardware version (2) as bank 0, then the software version (major and minor, 2 bytes each), which must be newer.</summary>
        private byte Verify(byte[] data)
        {
            _verifiedVersion = null;
            if (data.Length < 10 || !_banks.ContainsKey(142) || !data.Take(4).SequenceEqual(_banks[142].Skip(CommandLocation + 3).Take(4)))
                return UuIdMismatch;
            if (data[4] != _banks[0][HardwareVersionLocation] || data[5] != _banks[0][HardwareVersionLocation + 1])
                return HwVersionMismatch;
            int now = (_banks[0][FirmwareVersionLocation] << 8) | _banks[0][FirmwareVersionLocation + 1];
            int offered = (data[7] << 8) | data[9];
            if (offered < now)
                return SwVersionTooLow;
            if (offered == now)
                return SwVersionIsEqual;
            _verifiedVersion = new[] { data[7], data[9] };
            return Done;
        }

        /// <summary>
        /// Status, last performed command (0: the stand-in finishes each command at once), transfer
        /// complete, the first 4 file id bytes, the packet count and one bit per received packet.
        /// </summary>
        private void Report(byte status)
        {
            var bits = new BitArray((_received.Length + 7) / 8 * 8, true);
            for (int i = 0; i < _received.Length; i++)
                bits[i] = _received[i];
            var map = new byte[bits.Length / 8];
            bits.CopyTo(map, 0);
            byte complete = (byte)(_received.Length > 0 && _received.Cast<bool>().All(r => r) ? 1 : 0);
            byte[] fileId = _fileId.Concat(new byte[4]).Take(4).ToArray();
            byte[] content = new byte[] { 0, 0, 0xFF, 0, status, 0, complete }.Concat(fileId)
                .Concat(new[] { (byte)(_received.Length >> 8), (byte)_received.Length }).Concat(map).ToArray();
            content[0] = (byte)(content.Length - 1);
            _banks[StatusBank] = content;
        }

        /// <summary>The 16-bit CRC of Utility's Calculation.Calculate16BitCrc (polynomial 0xA001, start 0).</summary>
        private static ushort Crc16(byte[] data)
        {
            ushort crc = 0;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int j = 0; j < 8; j++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }
    }
}
