namespace ZigbeeIoLib
{
    /// <summary>
    /// Result codes. The dongle's result byte is cast to this type, so the values are its codes:
    /// 0 is success, under each of the names callers use for it.
    /// </summary>
    public enum Error : byte
    {
        ERR_OK = 0,
        ERR_SUCCESS = 0,
        ZIGBEEIO_ERR_SUCCESS = 0,
        None = 0,
        Success = 0,
        ERR_FAILED = 1,
        ERR_BUSY = 2,
        ERR_TIMEOUT = 3,
        InvalidPropertyValue = 4
    }
}
