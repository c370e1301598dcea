/*
 * Fills an NFC device node with its name, version text and device type, all read from the
 * identification memory bank. PopulateDevice first asks the memory manager which major and minor
 * layout version the device's bank has, and stores them in two fields. If the database does not
 * support that layout, it uses a fixed initial version instead. The three parse methods must run
 * after this, because they use those fields to look up each parameter's offset and length before
 * reading the bytes from the device. A missing parameter or a failed read leaves that property
 * unset.
 */
using System;
using System.Text;
using DatabaseHandler;
using NetworkLayout;
using NfcCommunication;

class DeviceDetailsPopulator : IDeviceDetailsPopulator
{
    #region Constants

    /// <summary>
    /// Memory bank id passed to every version query, database lookup and device read in this class.
    /// </summary>
    private const UInt16 NFC_IDENTIFICATION = 0x6437;

    /// <summary>
    /// Layout version used when the version reported by the device is not supported by the
    /// database.
    /// </summary>
    private const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION = 0x01;
    private const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION = 0x38;

    #endregion

    #region Members

    private readonly IMemoryBanksDatabaseHandler _memoryBanksDatabaseHandler;
    private readonly INfcMemoryManager _memoryManager;
    /// <summary>
    /// Set by PopulateDevice and read by every parse method, so each call replaces the previous
    /// device's values.
    /// </summary>
    private Byte _nfcIdentificationMajorVersion, _nfcIdentificationMinorVersion;

    #endregion

    #region Constructor & Destructor

    internal DeviceDetailsPopulator(IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler,
        INfcMemoryManager memoryManager)
    {
        _memoryBanksDatabaseHandler = memoryBanksDatabaseHandler;
        _memoryManager = memoryManager;
    }

    #endregion

    #region Public Methods

    public void PopulateDevice(DeviceNode device)
    {
        // Non-NFC nodes are rejected before any memory is read.
        if (device.Type != ProtocolType.Nfc)
        {
            throw new ArgumentException(Strings.LocalizedString13);
        }

        _memoryManager.GetMemoryBankVersions(device, NFC_IDENTIFICATION,
            out _nfcIdentificationMajorVersion, out _nfcIdentificationMinorVersion);

        if (!_memoryBanksDatabaseHandler.CheckIfMemoryBankIsSupported(NFC_IDENTIFICATION,
            _nfcIdentificationMajorVersion, _nfcIdentificationMinorVersion))
        {
            _nfcIdentificationMajorVersion = MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION;
            _nfcIdentificationMinorVersion = MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION;
        }

        ParseName(device);
        ParseVersion(device);
        ParseDeviceType(device);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Any byte that does not equal the CU, RTU or TWIN_CU value is reported as OEM rather than
    /// rejected.
    /// </summary>
    private static DeviceType ParseDeviceTypeByLabel(byte typeData)
    {
        switch (typeData)
        {
            case (byte)DeviceType.CU: return DeviceType.CU;
            case (byte)DeviceType.RTU: return DeviceType.RTU;
            case (byte)DeviceType.TWIN_CU:
                {
                    return DeviceType.TWIN_CU;
                }
            default: return DeviceType.OEM;
        }
    }

    private void ParseName(DeviceNode device)
    {
        var paraData = _memoryBanksDatabaseHandler.GetParameterValues(NFC_IDENTIFICATION,
            _nfcIdentificationMajorVersion, _nfcIdentificationMinorVersion, Strings.NFC_PVAL_IDENTIFICATION_NAME);

        if (paraData != null)
        {
            var name = _memoryManager.ReadMemoryBank(device, NFC_IDENTIFICATION, (byte)paraData.Offset,
                (byte)paraData.BytesToRead);

            if (name.Result == ResultValue.SUCCESS)
            {
                // Bytes are decoded with the system default encoding, and every NUL is removed,
                // not only trailing padding; for example "AB\0\0" becomes "AB".
                device.Name = Encoding.Default.GetString(name.Data).Replace("\0", String.Empty);
                device.NameRead = true;
            }
        }
    }

    private void ParseVersion(DeviceNode device)
    {
        Byte firstVersion, secondVersion;
        bool versionSupported;

        var parameterData = _memoryBanksDatabaseHandler.GetParameterValues(NFC_IDENTIFICATION,
            _nfcIdentificationMajorVersion, _nfcIdentificationMinorVersion, Strings.NFC_PVAL_VERSION_SUPPORTED);
        if (parameterData != null)
        {
            CommunicationResult result = _memoryManager.ReadMemoryBank(device, NFC_IDENTIFICATION,
                (byte)parameterData.Offset, (byte)parameterData.BytesToRead);

            // A failed read of the flag aborts version parsing. A missing flag parameter only
            // marks the version as unsupported.
            if (result.Result != ResultValue.SUCCESS)
            {
                return;
            }

            // Only the first byte is used, and any nonzero value counts as supported.
            versionSupported = Convert.ToBoolean(result.Data[0]);
        }
        else
        {
            versionSupported = false;
        }

        parameterData = _memoryBanksDatabaseHandler.GetParameterValues(NFC_IDENTIFICATION,
            _nfcIdentificationMajorVersion, _nfcIdentificationMinorVersion, Strings.NFC_PVAL_FIRST_VERSION);
        if (parameterData == null)
        {
            return;
        }

        var firstResult = _memoryManager.ReadMemoryBank(device, NFC_IDENTIFICATION, (byte)parameterData.Offset,
            (byte)parameterData.BytesToRead);
        if (firstResult.Result != ResultValue.SUCCESS)
        {
            return;
        }

        firstVersion = firstResult.Data[0];

        parameterData = _memoryBanksDatabaseHandler.GetParameterValues(NFC_IDENTIFICATION,
            _nfcIdentificationMajorVersion, _nfcIdentificationMinorVersion, Strings.NFC_PVAL_SECOND_VERSION);
        if (parameterData == null)
        {
            // When this layout has no second version parameter, 0xFF is used and version parsing
            // continues.
            secondVersion = 0xFF;
        }
        else
        {
            var secondResult = _memoryManager.ReadMemoryBank(device, NFC_IDENTIFICATION,
                (byte)parameterData.Offset, (byte)parameterData.BytesToRead);
            if (secondResult.Result != ResultValue.SUCCESS)
            {
                return;
            }

            secondVersion = secondResult.Data[0];
        }

        // Even when the version is unsupported, both bytes are still read first, and VersionRead
        // is set to true with the not-supported text.
        device.Version = versionSupported
            ? String.Format(Strings.NFC_VERSION_FORMAT_TWO_NUM, firstVersion, secondVersion)
            : Strings.NFC_VERSION_NOT_SUPPORTED;
        device.VersionRead = true;
    }

    private void ParseDeviceType(DeviceNode device)
    {
        var parameterData = _memoryBanksDatabaseHandler.GetParameterValues(NFC_IDENTIFICATION,
            _nfcIdentificationMajorVersion, _nfcIdentificationMinorVersion, Strings.NFC_PVAL_DEVICE_TYPE);

        if (parameterData == null)
        {
            return;
        }

        // Unlike the plain casts used elsewhere, Convert.ToByte throws OverflowException for
        // values outside 0–255 instead of truncating them.
        var type = _memoryManager.ReadMemoryBank(device, NFC_IDENTIFICATION, Convert.ToByte(parameterData.Offset),
            Convert.ToByte(parameterData.BytesToRead));

        if (type.Result == ResultValue.SUCCESS)
        {
            var deviceType = ParseDeviceTypeByLabel(type.Data[0]);
            // The type is recorded twice: it is appended to the node's type collection and also
            // stored on its NodeInfo. The cast throws InvalidCastException if NodeInfo is not
            // NfcNodeInfo.
            device.DeviceType.Add(deviceType);
            ((NfcNodeInfo)device.NodeInfo).DeviceType = deviceType;
        }

    }

    #endregion
}
