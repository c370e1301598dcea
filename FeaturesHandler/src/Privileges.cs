/// <summary>
/// The privileges of the licence, as PrivilegesNative reads them from the native library.
/// </summary>
internal interface IPrivileges
{
    bool IsOperationAllowedOnFeature(FeatureCode feature, PrivilegeKind operation);

    bool IsShowAllowedOnFeature(FeatureCode feature);
}

/// <summary>
/// A feature as the licence library numbers it.
/// </summary>
internal enum FeatureCode
{
    V1ActiLumeWXGeneral, V1ActiLumeWXMode, V1ActiLumeWdXGeneral, V1ActiLumeWdXMode, V1ActiLumeWdXScene, V1ActiLumeXGeneral,
    V1ActiLumeXMode, V1ActiLumeXScene, V1ActiveCooling, V1AmpDim, V1AuxPowerSupply, V1Briretec, V1BriretecMin, V1BurnIn,
    V1CctMultiChannel, V1Clo, V1CloDualChannel, V1CloLite, V1CloMultiChannel, V1CodedLight, V1CodedLightInjector, V1CodedLightPwm,
    V1CodedLightRandomize, V1CodedMains, V1CodedMainsReceiver, V1ComBox, V1ComBoxReadOnly, V1CorridorMode, V1Dali102, V1Dali102DC,
    V1Dali202, V1Dali207, V1Dali207DC, V1Dali209, V1DaliPowerSupply, V1DeviceInfo, V1DiagnosticsEmergency, V1DiagnosticsLed,
    V1DiagnosticsMotorController, V1DiiAEnergyMeter, V1DiiALuminaireMaintenance, V1Diia, V1DloDls, V1DriverAddressing,
    V1DriverTemperatureProtection, V1DtlLock, V1DtlUnlock, V1DwellTime, V1Dynadimmer, V1DynadimmerDualChannel, V1EcoFactoryLink,
    V1Emergency, V1EnergyMeter, V1Eol, V1Fcc, V1FccRed, V1Fenrara, V1FieldTaskTuning, V1FttOsdh, V1InterfaceSelection,
    V1LampSelection, V1Lanralin, V1LanralinDualChannel, V1LanralinMultiChannel, V1Lcu2070, V1Lcu2071, V1LineSwitch, V1Lpt,
    V1LumiStep, V1MinDimLevel, V1MinDimLevelOneToTenVolt, V1MotorControl, V1MultiConfigMode, V1NtcOnLedSet, V1OccupancyDaylight,
    V1OemTraceability, V1OsGlb, V1Owp, V1PowerBox, V1QuickLampStart, V1ResetModulesValues, V1SelfContainedEmergency,
    V1SrBridgeLoadSpecification, V1SrBridgeRelaySwitchedOutput, V1SrBridgeZtvOutput, V1SrPowerSupply, V1StartFadeUpTimeFeature,
    V1StepDimming, V1TouchAndDim, V1TunableWhite, V1TxPower, V1WorkingHours, V1Zenmetix
}

/// <summary>
/// An operation on a feature as the licence library numbers it.
/// </summary>
internal enum PrivilegeKind
{
    Read, Write, Verify, Reset, Load, LoadFromFile, Save,
    EnabledRead, EnabledWrite, ConfigurationRead, ConfigurationWrite,
    CanRead_ConnectedState, CanRead_DisconnectedState, CanWrite_ConnectedState, CanWrite_DisconnectedState,
    CanSaveToFile, CanOpenFile_Value, CanOpenFile_Configuration
}

/// <summary>
/// A plug-in as the licence library numbers it.
/// </summary>
internal enum LicensePlugin
{
}

/// <summary>
/// An operation on a plug-in as the licence library numbers it.
/// </summary>
internal enum PluginOperation
{
}

/// <summary>
/// The licence library's answer to new proxy settings.
/// </summary>
internal enum ProxySettingsResult
{
}

/// <summary>
/// The licence library's answer to the genuine check.
/// </summary>
internal enum LicenseGenuineResult
{
}

/// <summary>
/// Header of a block of details the licence library returns: the number of entries and a pointer
/// to that many <see cref="DisplayableDetail"/> records one after another.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
internal struct DisplayableDetailsHeader
{
    public int NumberOfDetails;

    public System.IntPtr Details;
}

/// <summary>
/// One name and its details in a block the licence library returns.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
internal struct DisplayableDetail
{
    public string Name;

    public string Details;
}
