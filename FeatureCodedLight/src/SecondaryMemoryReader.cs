/// <summary>
/// Keeps the setting in memory bank Get(7) instead of a command entry: it reports that bank as
/// used, reads it through its own ProcessMessage, and writes by unlocking, writing and relocking
/// the bank in that order.
/// </summary>
class SecondaryMemoryReader :
    PrimaryMemoryReader {
        public SecondaryMemoryReader(CommLayer.ICommunicationManager commManager) :
                base(commManager) {
        }
        
        public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
            return new System.Collections.Generic.List<ushort>() {
                ((ushort)(ConfigValues.Get(7)))};
        }
        
        protected override void ReadEnabledNow(NetworkLayout.NetworkNode node) {
            base.ReadMemoryBank(((ushort)(ConfigValues.Get(7))), ((byte)(ConfigValues.Get(8))), ((byte)(ConfigValues.Get(0))), ProcessMessage, node);
        }
        
        protected override void OnWriteNode(bool enabled, NetworkLayout.NetworkNode node) {
            byte value = ((byte)(enabled ?
                    ConfigValues.Get(0) :
                    ConfigValues.Get(1)));
            // The write sits between the unlock and the lock, so the bank ends up locked again
            // after each change.
            base.UnlockMemoryBank(((ushort)(ConfigValues.Get(7))), node);
            // The buffer length is Get(0) here, so index Get(1) must be smaller than it.
            byte[] data = new byte[ConfigValues.Get(0)];
            data[ConfigValues.Get(1)] = value;
            base.WriteMemoryBank(((ushort)(ConfigValues.Get(7))),
                    ((byte)(ConfigValues.Get(8))),
                    data,
                    node);
            base.LockMemoryBank(((ushort)(ConfigValues.Get(7))), node);
        }
        
        protected override void ProcessMessage(CommLayerInterface.CommunicationMessage message) {
            // This is an exact match with Get(0), the value written for enabled; unlike the base
            // class's masked test, any other byte reads as disabled.
            bool enabled = (message.Data[ConfigValues.Get(1)] ==
                    ConfigValues.Get(0));
            AppendEnabledRow(enabled);
        }
    }
