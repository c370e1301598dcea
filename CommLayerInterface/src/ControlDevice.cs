namespace CommLayerInterface
{
    /// <summary>
    /// Class ControlDevice
    /// </summary>
    public class ControlDevice
    {
        /// <summary>
        /// Gets or sets the rest.
        /// </summary>
        /// <value>
        /// The rest.
        /// </value>
        public int Rest { get; set; }

        /// <summary>
        /// Gets or sets the inhibit.
        /// </summary>
        /// <value>
        /// The inhibit.
        /// </value>
        public int Inhibit { get; set; }

        /// <summary>
        /// Gets or sets the re light.
        /// </summary>
        /// <value>
        /// The re light.
        /// </value>
        public int ReLight { get; set; }

        /// <summary>
        /// Gets or sets the start function test.
        /// </summary>
        /// <value>
        /// The start function test.
        /// </value>
        public int StartFunctionTest { get; set; }

        /// <summary>
        /// Gets or sets the start Duration test.
        /// </summary>
        /// <value>
        /// The start Duration test.
        /// </value>
        public int StartDurationTest { get; set; }

        /// <summary>
        /// Gets or sets the stop test.
        /// </summary>
        /// <value>
        /// The stop test.
        /// </value>
        public int StopTest { get; set; }
    }
}
