namespace DeviceLayerInterface {
    /// <summary>
    /// An access level password given as plain bytes.
    /// </summary>
    public class SimpleAccessLevelPassword : AccessLevelPassword {
        public byte[] Password { get; }

        public SimpleAccessLevelPassword(byte[] password) {
            Password = password;
        }
    }
}
