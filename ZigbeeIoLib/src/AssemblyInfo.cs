using System.Reflection;

// No file gives this library's version. SupportedFirmwareVersion takes it as the highest dongle
// firmware the library accepts, so it is the lowest one (4.1.3), the only version the code names.
[assembly: AssemblyVersion("4.1.3.0")]
