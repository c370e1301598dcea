using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

    internal class FanController : MemoryBankClient
    {
        internal FanController(ICommunicationManager commManager) : base(commManager) {}
        
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort> { (ushort)ConstantTable.nb(8), (ushort)ConstantTable.nb(9) };
        }

        protected override void PollTemperature(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantTable.nb(9), (byte)ConstantTable.nb(10), (byte)ConstantTable.nb(3), pressureHootPressureRead, node);
        }

        protected override void PollSecondaryTemperature(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantTable.nb(9), (byte)ConstantTable.nb(11), (byte)ConstantTable.nb(3), pressureVolumeRead, node);
        }
        
        protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(12), (byte)ConstantTable.nb(3), dp, node);
            ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(5), (byte)ConstantTable.nb(2), dp, node);
        }

        protected override void __n54f6c2c8befae0d0c8ac7725(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(13), (byte)ConstantTable.nb(3), ProcessFanStatusMessage, node);
            ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(1), (byte)ConstantTable.nb(2), ProcessFanStatusMessage, node);
        }

        protected override void PollFanSpeed(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(14), (byte)ConstantTable.nb(2), __nbc07fdc0d074166add6118ab, node);
        }

        protected override void UpdateFanSettings(int fanTemp, int fanLevel, NetworkNode node)
        {
            byte[] fanTempValues = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));

            byte fanLevelByte = Convert.ToByte(fanLevel);

            Array.Reverse(fanTempValues);

            UnlockMemoryBank((ushort)ConstantTable.nb(8), node);

            WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(12), fanTempValues, node);

            byte[] fanLevelValues = new byte[ConstantTable.nb(2)];
            fanLevelValues[ConstantTable.nb(0)] = fanLevelByte;
            WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(5), fanLevelValues, node);

            LockMemoryBank((ushort)ConstantTable.nb(8), node);
        }

        protected override void UpdateFanSettingsAlternate(int fanTemp, int fanLevel, NetworkNode node)
        {
            byte[] fanTempValues = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));

            byte fanLevelByte = Convert.ToByte(fanLevel);

            Array.Reverse(fanTempValues);

            UnlockMemoryBank((ushort)ConstantTable.nb(8), node);

            WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(13), fanTempValues, node);

            byte[] fanLevelValues = new byte[ConstantTable.nb(2)];
            fanLevelValues[ConstantTable.nb(0)] = fanLevelByte;
            WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(1), fanLevelValues, node);

            LockMemoryBank((ushort)ConstantTable.nb(8), node);
        }

        protected override void __n5af0acca57065538ce20fc86(int fanLevel, NetworkNode node)
        {
            byte fanLevelByte = Convert.ToByte(fanLevel);

            UnlockMemoryBank((ushort)ConstantTable.nb(8), node);

            byte[] fanLevelValues = new byte[ConstantTable.nb(2)];
            fanLevelValues[ConstantTable.nb(0)] = fanLevelByte;
            WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(14), fanLevelValues, node);

            LockMemoryBank((ushort)ConstantTable.nb(8), node);
        }

        protected override void ProcessFanMessage(CommunicationMessage message)
        {
            if (message.Addr == ConstantTable.nb(12))
            {
                _fanTemp = (message.Data[ConstantTable.nb(0)] << ConstantTable.nb(13)) + message.Data[ConstantTable.nb(2)];
                return;
            }

            if (message.Addr != ConstantTable.nb(5))
                return;

            _fanLevel = message.Data[ConstantTable.nb(0)];
            dk(_fanTemp, _fanLevel);
        }

        protected override void ProcessFanStatusMessage(CommunicationMessage message)
        {
            if (message.Addr == ConstantTable.nb(13))
            {
                _fanTemp = (message.Data[ConstantTable.nb(0)] << ConstantTable.nb(13)) + message.Data[ConstantTable.nb(2)];
                return;
            }

            if (message.Addr != ConstantTable.nb(1))
                return;

            _fanLevel = message.Data[ConstantTable.nb(0)];
            dl(_fanTemp, _fanLevel);
        }
        
        protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
        {
            dk((int)message.Data[ConstantTable.nb(0)]);
        }

        private void pressureHootPressureRead(CommunicationMessage message)
        {
            var value = (message.Data[ConstantTable.nb(0)] << ConstantTable.nb(13)) + message.Data[ConstantTable.nb(2)];
            dl(value);
        }

        private void pressureVolumeRead(CommunicationMessage message)
        {
            var value = (message.Data[ConstantTable.nb(0)] << ConstantTable.nb(13)) + message.Data[ConstantTable.nb(2)];
            dm(value);
        }
    }
