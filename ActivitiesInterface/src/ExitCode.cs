namespace ActivitiesInterface
{
	/// <summary>
	/// Why an activity ended, kept as LastExitCode in the workflow storage. Success is 0; the
	/// number of a failure code is also shown as its message.
	/// </summary>
	public enum ExitCode
	{
		Success,
		NoError,
		Affected,
		FalseAlarm,
		WarningAlternative,
		Failure,
		FatalError,
		FailureByUser,
		FailureByFatalError,
		GeneralUnsuccessfulOperation,
		ReportedError,
		NotConfigured,
		NFCNotConfigured,
		Configuration,
		NoDevices,
		MultipleDevices,
		UnsupportedDevice,
		DeviceNotFound,
		DeviceNotCommissioned,
		ExitNfcCommReadingFailed,
		FailedToReadFile,
		CouldNotLoadDataToSelectedConfiguration,
		UncertifiedOrMissingFeaturesDetected,
		ErrorReadingNoFeatures,
		ErrorReadingConversionFailure,
		ErrorReadingInterfacesFailure,
		ErrorReadingUnmappedFeatures,
		FeatureNotPopulatedWithData,
		DidNotManageToWriteFeaturesToDevice,
		BusinessLogicFailedSpecification,
		SetFeatureWriteFlag_Failed,
		SetFeatureWriteFlag_Unsupported,
		SetFeatureWriteFlag_WriteBankMismatch,
		SetFeatureWriteFlag_MemoryBankMismatch,
		ScheduleInvalid,
		ExecuteFileNotFound
	}
}
