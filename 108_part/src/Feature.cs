namespace PrivilegesWrapper
{
	/// <summary>
	/// The features whose operations the licence decides.
	/// </summary>
	public enum Feature
	{
		AuxPowerSupply,
		Cct,
		CctMultiChannel,
		CloDualChannel,
		CloMultiChannel,
		CodedLightRandomize,
		CodedMains,
		CodedMainsReceiver,
		Dali102,
		Dali102DC,
		Dali102MC,
		Dali207,
		Dali207MC,
		Dali209,
		DiiADiagnosticsLuminaireMaintenance,
		Dipswitch,
		DtlLock,
		DwellTime,
		EnergyMeter,
		FactoryLink,
		Lanralin,
		LanralinDualChannel,
		LanralinMultiChannel,
		Lpt,
		LumenSelection,
		MinDimLevel1To10V,
		MultiConfigMode,
		OemTraceability,
		SelfContainedEmergency,
		SrBridgeRelaySwitchedOutput,
		SrBridgeZtvOutput,
		SrPowerSupply,
		StepDimming,
		TunableWhite,
		UART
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
