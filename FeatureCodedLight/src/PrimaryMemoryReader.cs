/// <summary>
/// Reads an on/off setting from a node's memory bank, decodes the reply in ProcessMessage, and
/// writes the setting back as a command entry; every bank, index and byte value comes from
/// ConfigValues.
/// </summary>
class PrimaryMemoryReader :
    CodedLightScript {
        public PrimaryMemoryReader(CommLayer.ICommunicationManager commManager) :
                base(commManager) {
        }
        
        public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
            return new System.Collections.Generic.List<ushort>() {
            };
        }
        
        protected override void ReadEnabledNow(NetworkLayout.NetworkNode node) {
            // ProcessMessage is passed as a virtual method group, so a subclass that overrides
            // only ProcessMessage still decodes this reply.
            base.ReadMemoryBank(((ushort)(ConfigValues.Get(4))), ((byte)(ConfigValues.Get(5))), ((byte)(ConfigValues.Get(0))), ProcessMessage, node);
        }
        
        protected override void OnWriteNode(bool enabled, NetworkLayout.NetworkNode node) {
            byte value = ((byte)(enabled ?
                    ConfigValues.Get(0) :
                    ConfigValues.Get(1)));
            // Indices Get(0) and Get(1) must both be below the buffer length Get(2), or the writes
            // throw; if the two indices are equal, the second write replaces the value.
            byte[] data = new byte[ConfigValues.Get(2)];
            data[ConfigValues.Get(1)] = value;
            data[ConfigValues.Get(0)] = ((byte)(ConfigValues.Get(2)));
            base.WriteCommandEntry(((ushort)(ConfigValues.Get(6))),
                    ((byte)(ConfigValues.Get(0))),
                    data,
                    node,
                    (ConfigValues.Get(0) != 0));
        }
        
        protected override void ProcessMessage(CommLayerInterface.CommunicationMessage message) {
            // The byte at Get(1) is masked with Get(3), and the setting counts as enabled only
            // when the result exceeds Get(1), so Data must reach that index.
            bool enabled = (message.Data[ConfigValues.Get(1)] &
                    ConfigValues.Get(3)) > ConfigValues.Get(1);
            AppendEnabledRow(enabled);
        }
    }
