// Stands in for one DALI control gear (a driver) on the simulated bus: it answers the forward
// frames it receives as IEC 62386-102 describes, from its own variables and memory banks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace IOLab.Dali
{
    internal sealed class ControlGear
    {
        private const byte Mask = 0xFF;
        private const byte Yes = 0xFF;

        private enum Initialisation { Disabled, Enabled, Withdrawn }

        private readonly Random _random;
        private readonly Dictionary<int, byte[]> _banks = new Dictionary<int, byte[]>();
        private readonly Dictionary<int, byte[]> _subBanks = new Dictionary<int, byte[]>();
        private readonly FirmwareUpdate _update;
        private readonly byte[] _scenes = Enumerable.Repeat(Mask, 16).ToArray();
        private readonly byte _deviceType;
        private readonly byte _versionNumber;
        private readonly byte _physicalMinimum;

        private byte _shortAddress;
        private uint _randomAddress;
        private uint _searchAddress = 0xFFFFFF;
        private ushort _groups;
        private byte _actualLevel, _lastActiveLevel, _maxLevel = 254, _minLevel, _powerOnLevel = 254, _systemFailureLevel = 254;
        private byte _fadeTime, _fadeRate = 7, _operatingMode;
        private byte _dtr0, _dtr1, _dtr2;
        private Initialisation _initialisation = Initialisation.Disabled;
        private bool _writeEnabled;

        internal ControlGear(GearData data, Random random)
        {
            _random = random;
            _update = new FirmwareUpdate(_banks);
            _shortAddress = data.ShortAddress == null ? Mask : (byte)data.ShortAddress.Value;
            _randomAddress = data.ParsedRandomAddress;
            _deviceType = data.DeviceType;
            _versionNumber = data.VersionNumber;
            _physicalMinimum = _minLevel = data.PhysicalMinimum;
            _actualLevel = _lastActiveLevel = data.ActualLevel;
            foreach (int group in data.Groups ?? new List<int>())
                _groups |= (ushort)(1 << group);
            foreach (var scene in data.Scenes ?? new Dictionary<int, byte>())
                _scenes[scene.Key] = scene.Value;
            foreach (var bank in data.MemoryBanks ?? new Dictionary<string, string>())
            {
                byte[] bytes = bank.Value.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(b => byte.Parse(b.Replace("0x", string.Empty), NumberStyles.HexNumber)).ToArray();
                string[] number = bank.Key.Split('.');
                if (number.Length == 1)
                    _banks[int.Parse(number[0], CultureInfo.InvariantCulture)] = bytes;
                else
                    _subBanks[(int.Parse(number[0], CultureInfo.InvariantCulture) << 8) | int.Parse(number[1], CultureInfo.InvariantCulture)] = bytes;
            }
        }

        /// <summary>The answer to a forward frame, or null for no answer.</summary>
        internal byte? Receive(byte address, byte opcode)
        {
            if (address >= 0xA1 && address <= 0xCB && (address & 0x01) == 1)
                return Special(address, opcode);
            if (!IsAddressed(address))
                return null;
            if ((address & 0x01) == 0)
            {
                _writeEnabled = false;
                DirectArcPower(opcode);
                return null;
            }
            return Command(opcode);
        }

        private bool IsAddressed(byte address)
        {
            if (address >= 0xFE)
                return true;
            if (address >= 0xFC)
                return _shortAddress == Mask;
            if (address < 0x80)
                return address >> 1 == _shortAddress;
            if (address < 0xA0)
                return (_groups & (1 << ((address >> 1) & 0x0F))) != 0;
            return false;
        }

        private void DirectArcPower(byte level)
        {
            if (level != Mask)
                SetLevel(level == 0 ? (byte)0 : Math.Min(Math.Max(level, _minLevel), _maxLevel));
        }

        private void SetLevel(byte level)
        {
            _actualLevel = level;
            if (level > 0)
                _lastActiveLevel = level;
        }

        private byte? Command(byte opcode)
        {
            // Only the DTR queries leave writing to the memory banks enabled.
            if (opcode != 152 && opcode != 156 && opcode != 157)
                _writeEnabled = false;
            if (opcode >= 16 && opcode <= 31)
            {
                if (_scenes[opcode - 16] != Mask)
                    DirectArcPower(_scenes[opcode - 16]);
                return null;
            }
            if (opcode >= 64 && opcode <= 127)
            {
                int index = opcode & 0x0F;
                if (opcode < 80)
                    _scenes[index] = _dtr0;
                else if (opcode < 96)
                    _scenes[index] = Mask;
                else if (opcode < 112)
                    _groups |= (ushort)(1 << index);
                else
                    _groups &= (ushort)~(1 << index);
                return null;
            }
            if (opcode >= 176 && opcode <= 191)
                return _scenes[opcode - 176];

            switch (opcode)
            {
                case 0: SetLevel(0); break;
                case 1: case 3: if (_actualLevel > 0 && _actualLevel < _maxLevel) SetLevel((byte)(_actualLevel + 1)); break;
                case 2: case 4: if (_actualLevel > _minLevel) SetLevel((byte)(_actualLevel - 1)); break;
                case 5: SetLevel(_maxLevel); break;
                case 6: SetLevel(_minLevel); break;
                case 7: SetLevel(_actualLevel <= _minLevel ? (byte)0 : (byte)(_actualLevel - 1)); break;
                case 8: SetLevel(_actualLevel == 0 ? _minLevel : Math.Min((byte)(_actualLevel + 1), _maxLevel)); break;
                case 10: SetLevel(_lastActiveLevel); break;
                case 32: Reset(); break;
                case 33: _dtr0 = _actualLevel; break;
                case 35: _operatingMode = _dtr0; break;
                case 42: _maxLevel = Math.Min(Math.Max(_dtr0, _minLevel), (byte)254); break;
                case 43: _minLevel = Math.Min(Math.Max(_dtr0, _physicalMinimum), _maxLevel); break;
                case 44: _systemFailureLevel = _dtr0; break;
                case 45: _powerOnLevel = _dtr0; break;
                case 46: _fadeTime = Math.Min(_dtr0, (byte)15); break;
                case 47: _fadeRate = Math.Min(Math.Max(_dtr0, (byte)1), (byte)15); break;
                case 128:
                    if (_dtr0 == Mask || (_dtr0 & 0x81) == 0x01)
                        _shortAddress = _dtr0 == Mask ? Mask : (byte)(_dtr0 >> 1);
                    break;
                case 129: _writeEnabled = true; break;
                case 144: return Status();
                case 145: return Yes;
                case 147: return _actualLevel > 0 ? Yes : (byte?)null;
                case 149: return IsInResetState() ? Yes : (byte?)null;
                case 150: return _shortAddress == Mask ? Yes : (byte?)null;
                case 151: return _versionNumber;
                case 152: return _dtr0;
                case 153: return _deviceType;
                case 154: return _physicalMinimum;
                case 156: return _dtr1;
                case 157: return _dtr2;
                case 158: return _operatingMode;
                case 160: return _actualLevel;
                case 161: return _maxLevel;
                case 162: return _minLevel;
                case 163: return _powerOnLevel;
                case 164: return _systemFailureLevel;
                case 165: return (byte)((_fadeTime << 4) | _fadeRate);
                case 192: return (byte)_groups;
                case 193: return (byte)(_groups >> 8);
                case 194: return (byte)(_randomAddress >> 16);
                case 195: return (byte)(_randomAddress >> 8);
                case 196: return (byte)_randomAddress;
                case 197: return ReadMemoryLocation();
            }
            return null;
        }

        private byte? Special(byte address, byte data)
        {
            if (address != 0xA3 && address != 0xC3 && address != 0xC5 && address != 0xC7 && address != 0xC9)
                _writeEnabled = false;
            bool selected = _initialisation != Initialisation.Disabled;
            bool found = selected && _randomAddress == _searchAddress;
            switch (address)
            {
                case 0xA1: _initialisation = Initialisation.Disabled; break;
                case 0xA3: _dtr0 = data; break;
                case 0xA5:
                    if (data == 0x00 || (data == Mask && _shortAddress == Mask) || ((data & 0x81) == 0x01 && data >> 1 == _shortAddress))
                        _initialisation = Initialisation.Enabled;
                    break;
                case 0xA7: if (selected) _randomAddress = (uint)_random.Next(0x1000000); break;
                case 0xA9: return _initialisation == Initialisation.Enabled && _randomAddress <= _searchAddress ? Yes : (byte?)null;
                case 0xAB: if (found && _initialisation == Initialisation.Enabled) _initialisation = Initialisation.Withdrawn; break;
                case 0xB1: if (selected) _searchAddress = (_searchAddress & 0x00FFFF) | ((uint)data << 16); break;
                case 0xB3: if (selected) _searchAddress = (_searchAddress & 0xFF00FF) | ((uint)data << 8); break;
                case 0xB5: if (selected) _searchAddress = (_searchAddress & 0xFFFF00) | data; break;
                case 0xB7:
                    if (found && (data == Mask || (data & 0x81) == 0x01))
                        _shortAddress = data == Mask ? Mask : (byte)(data >> 1);
                    break;
                case 0xB9: return selected && (data & 0x81) == 0x01 && data >> 1 == _shortAddress ? Yes : (byte?)null;
                case 0xBB: return found ? (_shortAddress == Mask ? Mask : (byte)((_shortAddress << 1) | 1)) : (byte?)null;
                case 0xC3: _dtr1 = data; break;
                case 0xC5: _dtr2 = data; break;
                case 0xC7: return WriteMemoryLocation(data);
                case 0xC9: WriteMemoryLocation(data); break;
            }
            return null;
        }

        private byte[] SelectedBank()
        {
            if (_subBanks.TryGetValue((_dtr1 << 8) | _dtr2, out byte[] bank) || _banks.TryGetValue(_dtr1, out bank))
                return bank;
            return null;
        }

        /// <summary>Location DTR0 of bank DTR1; DTR0 moves on to the next location.</summary>
        private byte? ReadMemoryLocation()
        {
            byte[] bank = SelectedBank();
            if (bank == null)
                return null;
            byte? value = _dtr0 <= bank[0] && _dtr0 < bank.Length ? bank[_dtr0] : (byte?)null;
            if (_dtr0 < 0xFF)
                _dtr0++;
            return value;
        }

        /// <summary>
        /// Bank 0 is read-only. In the other banks location 2 is the lock byte: the locations above
        /// it can be written while it holds 0x55. The answer is the value written.
        /// </summary>
        private byte? WriteMemoryLocation(byte data)
        {
            byte[] bank = SelectedBank();
            if (!_writeEnabled || bank == null)
                return null;
            bool writable = _dtr1 != 0 && _dtr0 <= bank[0] && _dtr0 < bank.Length && (_dtr0 == 2 || (_dtr0 > 2 && bank[2] == 0x55));
            if (writable)
            {
                _update.Written(_dtr1, _dtr0, data);
                bank[_dtr0] = data;
            }
            if (_dtr0 < 0xFF)
                _dtr0++;
            return writable ? data : (byte?)null;
        }

        private void Reset()
        {
            _actualLevel = _lastActiveLevel = _maxLevel = _powerOnLevel = _systemFailureLevel = 254;
            _minLevel = _physicalMinimum;
            _fadeTime = 0;
            _fadeRate = 7;
            _operatingMode = 0;
            _groups = 0;
            _randomAddress = _searchAddress = 0xFFFFFF;
            for (int i = 0; i < _scenes.Length; i++)
                _scenes[i] = Mask;
        }

        private bool IsInResetState()
        {
            return _actualLevel == 254 && _maxLevel == 254 && _minLevel == _physicalMinimum && _powerOnLevel == 254
                && _systemFailureLevel == 254 && _fadeTime == 0 && _fadeRate == 7 && _groups == 0
                && _randomAddress == 0xFFFFFF && _scenes.All(s => s == Mask);
        }

        /// <summary>Bit 2 lamp on, bit 5 reset state, bit 6 no short address.</summary>
        private byte Status()
        {
            return (byte)((_actualLevel > 0 ? 0x04 : 0) | (IsInResetState() ? 0x20 : 0) | (_shortAddress == Mask ? 0x40 : 0));
        }
    }
}
