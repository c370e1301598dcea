namespace DeviceLayerInterface {
    /// <summary>
    /// The password that opens an access level of a device.
    /// </summary>
    public abstract class AccessLevelPassword {
    }

    /// <summary>
    /// An access level of a device: its id and the password that opens it.
    /// </summary>
    public class AccessLevel {
        public byte Id { get; }
        public AccessLevelPassword Password { get; }

        public AccessLevel(byte id, AccessLevelPassword password) {
            Id = id;
            Password = password;
        }
    }
}
