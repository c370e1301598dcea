// No file gives the subscription bank or the request value of this device model; both are 0, so the
// LED subset 1 diagnostics scripts read nothing from a real driver. No file gives the request value
// for the starts information or the response data indices either; they are 0 as well.
namespace DeviceModels.TMA2911V1
{
    public static class AddressCrossReferences
    {
        public const ushort DIAGNOSTICS_MB_SUBSCRIPTION = 0;
    }

    public static class RequestLampFailureValues
    {
        public const byte REQUEST_LAMP_FAILURE = 0;

        public const byte REQUEST_STARTS_INFORMATION = 0;
    }

    public static class ResponseLampFailureValues
    {
        public const int TMA_B_CDATA_MSB = 0;

        public const int TMA_B_CDATA_LSB = 0;
    }
}
