using CommLayer;
using CommLayerInterface;
using System;
using Utility;
using DeviceLayerInterface;
using NetworkLayout;

internal class VoltageSweepWriter : n
{        
        internal VoltageSweepWriter(ICommunicationManager commManager) : base(commManager)
        {
        }                
        
        protected override void ConfigureSweep(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkLayout.NetworkNode node)
        {
			int outVal__ = startlevel*6;
			int otherReg__ = stopLevel*6;
			this.UnlockMemoryBank(23, node);
			this.WriteMemoryBank(23, 21, Conversion.ToBigEndianByteArray((ushort)(startVoltage)), node);
			this.WriteMemoryBank(23, 5, Conversion.ToBigEndianByteArray((ushort)(stopVoltage)), node);
			this.WriteMemoryBank(23, 3, Conversion.ToBigEndianByteArray((ushort)(outVal__)), node);
			this.WriteMemoryBank(23, 54, Conversion.ToBigEndianByteArray((ushort)(otherReg__)), node);
			this.LockMemoryBank(23, node);
        }

        protected override void SetOutputEnabled(bool enabled, NetworkLayout.NetworkNode node)
        {
			this.UnlockMemoryBank(23, node);
			byte[] b  = new byte[1];
			b[0]=Conversion.ToByte(enabled);
			this.WriteMemoryBank(23, 26, b, node);
			this.LockMemoryBank(23, node);
        }
        
        protected override void ReadEnabledState(NetworkLayout.NetworkNode node)
        {
            this.ReadMemoryBank(23, 26, 1, new Action<CommunicationMessage>(this.HandleReadResponse), node);
        }

        protected override void HandleReadResponse(CommunicationMessage message)
        {
            this.dt(Convert.ToBoolean(message.Data[0]));
        }

}
