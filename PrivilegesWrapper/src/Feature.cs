namespace PrivilegesWrapper
{
	/// <summary>
	/// The features whose operations the licence decides.
	/// </summary>
	public enum Feature
	{
		AlveRia,
		AuxPowerSupply,
		BurnIn,
		Cct,
		CctMultiChannel,
		CloDualChannel,
		CloMultiChannel,
		CodedLight,
		CodedLightRandomize,
		CodedMains,
		CodedMainsReceiver,
		CorridorMode,
		Dali102,
		Dali102DC,
		Dali102MC,
		Dali207,
		Dali207DC,
		Dali207MC,
		Dali209,
		DeviceInfo,
		DiiADiagnosticsLuminaireMaintenance,
		Dipswitch,
		DloDls,
		DriverAddressing,
		DriverTemperatureProtection,
		DtlLock,
		DwellTime,
		Dynadim,
		Emergency,
		EnergyMeter,
		Eol,
		FactoryLink,
		Fcc,
		FccRed,
		LampSelection,
		Lanralin,
		LanralinDualChannel,
		LanralinMultiChannel,
		LineSwitch,
		LumiStep,
		Lpt,
		LumenSelection,
		MinDimLevel,
		MinDimLevel1To10V,
		MultiConfigMode,
		OemTraceability,
		Owp,
		ResetModulesValuesCommand,
		SelfContainedEmergency,
		SrBridgeRelaySwitchedOutput,
		SrBridgeZtvOutput,
		SrPowerSupply,
		StepDimming,
		TouchAndDim,
		TunableWhite,
		TxPower,
		UART,
		WorkingHours,
		Zenmetix,
		ActiLume,
		Clo,
		CloHid,
		CloLite,
		ActiveCooling,
		CodedLightInjector,
		DynadimmerDualChannel,
		StartUpFadeTime,
		MotorControl,
		OsGlb,
		FenraraIndoor,
		FenraraOutdoor,
		NtcOnLedSet,
		ComBox,
		CodedLightPwm
	}

	/// <summary>
	/// What the user wants to do with a feature.
	/// </summary>
	public enum FeatureOperation
	{
		EnabledModify,
		ConfigurationModify
	}

	/// <summary>
	/// Outcome of the check that the licence is genuine.
	/// </summary>
	public enum LicenseGenuineResult
	{
		Failed,
		Ok,
		ConnectionToTheServerFailed,
		ConnectionToTheServerFailedWaitFiveHours,
		ValidationDays1Left,
		ValidationDays2Left,
		ValidationDays0Left
	}

	/// <summary>
	/// Outcome of handing new proxy settings to the licence library.
	/// </summary>
	public enum ProxyResult
	{
		Success
	}
}
