namespace MultiOne.Forms.VirtualDevice
{
    /// <summary>
    /// The parameter file of a virtual device, saved by XMLHandler.SaveObjectToXml: one entry per
    /// feature the device has, then the device-wide settings.
    /// </summary>
    public class Featureparameters
    {
        public Feature[] Features { get; set; }

        public DeviceParameters DeviceParameters { get; set; }
    }

    /// <summary>
    /// One feature of the parameter file, by name, with its parameters.
    /// </summary>
    public class Feature
    {
        public string Name { get; set; }

        public Param[] Parameters { get; set; }
    }

    /// <summary>
    /// The device-wide settings of the parameter file.
    /// </summary>
    public class DeviceParameters
    {
        public Param[] Parameters { get; set; }
    }

    /// <summary>
    /// One named value, written as the text of the property it was read from.
    /// </summary>
    public class Param
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
