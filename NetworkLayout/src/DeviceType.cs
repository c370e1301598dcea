namespace NetworkLayout
{
	/// <summary>
	/// The kinds of device the networks report: DALI device types, the NFC device labels, the
	/// ZigBee device categories and the driver families of virtual devices.
	/// </summary>
	public enum DeviceType
	{
		NOT_AVAILABLE,
		CONTROL_GEAR,
		CONTROL_DEVICE,
		COMBINATION_DEVICE,
		CONTROLLER,
		CLO,
		CCT,
		Dual,
		CU,
		RTU,
		TWIN_CU,
		OEM,
		Actuator,
		Remote,
		Sensor,
		Undefined,
		Switch,
		MultiSwitch,
		Lighting
	}
}
