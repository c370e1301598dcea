/// <summary>
/// Specializes CommandLayerBase for one feature by filling in its read, write and receive hooks.
/// Each read hook asks the base to read from the one memory bank that UsedMemoryBanks reports, and
/// passes a private callback that decodes the raw reply bytes into a bool, a byte or a combined
/// time before handing the value to dd. Each write hook packs a small byte array and sends it
/// through WriteCommandEntry with the same entry arguments. The two receive hooks pass a fixed bool
/// to de or df. Read results arrive only through the callbacks, since the hooks return nothing.
/// </summary>
internal class BurnInController : CommandLayerBase {
	public BurnInController(CommLayer.ICommunicationManager commManager) : base(commManager) {
	}

	/// <summary>
	/// Must name the same bank that every ReadMemoryBank call below uses, so keep the two in step
	/// if the bank changes.
	/// </summary>
	public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
		return new System.Collections.Generic.List<ushort>() { (ushort)ConstantTable.mo(9) };
	}

	protected override void ReadPrimaryFlag(NetworkLayout.NetworkNode node) {
		base.ReadMemoryBank((ushort)ConstantTable.mo(9), (byte)ConstantTable.mo(5), (byte)ConstantTable.mo(1), new System.Action<CommLayerInterface.CommunicationMessage>(OnPrimaryFlagRead), node);
	}

	protected override void ReadSecondaryFlag(NetworkLayout.NetworkNode node) {
		base.ReadMemoryBank((ushort)ConstantTable.mo(9), (byte)ConstantTable.mo(2), (byte)ConstantTable.mo(1), new System.Action<CommLayerInterface.CommunicationMessage>(OnSecondaryFlagRead), node);
	}

	protected override void __n8b9794607bbcacfe485db95b(NetworkLayout.NetworkNode node) {
		// OnBurnInTimeRead indexes two bytes of the reply, so the requested length must cover
		// both.
		base.ReadMemoryBank((ushort)ConstantTable.mo(9), (byte)ConstantTable.mo(10), (byte)ConstantTable.mo(3), new System.Action<CommLayerInterface.CommunicationMessage>(OnBurnInTimeRead), node);
	}

	protected override void __n54f6c2c8befae0d0c8ac7725(NetworkLayout.NetworkNode node) {
		ClearPrimaryFlag();
	}

	protected override void ApplySecondaryFlagOnReceive(NetworkLayout.NetworkNode node) {
		ClearSecondaryFlag();
	}

	protected override void WriteBurnInLevel(int burnInLevel, NetworkLayout.NetworkNode node) {
		System.Byte[] data = new System.Byte[ConstantTable.mo(3)];

		data[ConstantTable.mo(1)] = (System.Byte)ConstantTable.mo(5);
		// Convert.ToByte throws OverflowException when burnInLevel is negative or above 255.
		data[ConstantTable.mo(0)] = System.Convert.ToByte(burnInLevel);

		base.WriteCommandEntry((ushort)ConstantTable.mo(11), (byte)ConstantTable.mo(12), data, node, ConstantTable.mo(1) != 0);
	}

	protected override void WriteBurnInTime(int burnInTime, NetworkLayout.NetworkNode node) {
		System.Byte[] data = new System.Byte[ConstantTable.mo(4)];

		// Splits the time into a quotient and remainder by the divisor OnBurnInTimeRead multiplies
		// back. With divisor D, a time of 3*D+7 is sent as 3 and 7. A quotient above 255, or any
		// negative time, makes Convert.ToByte throw.
		data[ConstantTable.mo(0)] = System.Convert.ToByte(burnInTime / ConstantTable.mo(13));
		data[ConstantTable.mo(1)] = System.Convert.ToByte(burnInTime % ConstantTable.mo(13));
		data[ConstantTable.mo(3)] = (System.Byte)ConstantTable.mo(0);

		base.WriteCommandEntry((ushort)ConstantTable.mo(11), (byte)ConstantTable.mo(12), data, node, ConstantTable.mo(1) != 0);
	}

	protected override void WriteFeatureEnabled(bool featureEnabled, NetworkLayout.NetworkNode node) {
		System.Byte[] data = new System.Byte[ConstantTable.mo(1)];

		// Sends one of two constant codes rather than the bool itself.
		data[ConstantTable.mo(0)] = (System.Byte)(featureEnabled ? ConstantTable.mo(3) : ConstantTable.mo(4));

		base.WriteCommandEntry((ushort)ConstantTable.mo(11), (byte)ConstantTable.mo(12), data, node, ConstantTable.mo(1) != 0);
	}

	protected override void WriteFlagValue(bool value, NetworkLayout.NetworkNode node) {
		System.Byte[] data = new System.Byte[ConstantTable.mo(1)];

		data[ConstantTable.mo(0)] = (System.Byte)ConstantTable.mo(2);

		base.WriteCommandEntry((ushort)ConstantTable.mo(11), (byte)ConstantTable.mo(12), data, node, ConstantTable.mo(1) != 0);
	}

	protected override void __nbc07fdc0d074166add6118ab(bool value, NetworkLayout.NetworkNode node) {
		System.Byte[] data = new System.Byte[ConstantTable.mo(1)];

		data[ConstantTable.mo(0)] = (System.Byte)ConstantTable.mo(1);

		base.WriteCommandEntry((ushort)ConstantTable.mo(11), (byte)ConstantTable.mo(12), data, node, ConstantTable.mo(1) != 0);
	}

	private void OnPrimaryFlagRead(CommLayerInterface.CommunicationMessage message) {
		byte enabled = message.Data[ConstantTable.mo(0)];

		// Only an exact match with that constant yields true, and every other byte value reads as
		// false.
		dd(enabled == ConstantTable.mo(1));
	}

	private void OnSecondaryFlagRead(CommLayerInterface.CommunicationMessage message) {
		byte level = message.Data[ConstantTable.mo(0)];

		dd(level);
	}

	private void OnBurnInTimeRead(CommLayerInterface.CommunicationMessage message) {
		// Reverses the split in WriteBurnInTime. With divisor D, reply bytes 3 and 7 give D*3+7.
		int time = (ConstantTable.mo(13) * message.Data[ConstantTable.mo(0)]) + message.Data[ConstantTable.mo(1)];

		dd(time);
	}

	private void ClearPrimaryFlag() {
		de(ConstantTable.mo(0) != 0);
	}

	private void ClearSecondaryFlag() {
		df(ConstantTable.mo(0) != 0);
	}
}
