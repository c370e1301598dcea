/*
 * Checks a requested minimum dim level against a range whose lower bound differs from
 * MinDimLevelFeature's, scales it by ParameterTable.ut(0), and queues the inherited
 * WriteMinDimLevelState, which unlocks, writes and relocks that class's memory bank.
 */
using System;

using FeatureGenerics;

using CommLayer;

using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class LegacyMinDimLevelFeature : MinDimLevelFeature {
	/// <summary>
	/// Creates a new instance of the feature.
	/// </summary>
	/// <param name="commManager">The CommunicationsInterface used to communicate with network nodes.</param>
	public LegacyMinDimLevelFeature(ICommunicationManager commManager)
		: base(commManager) {
	}
	internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node) {
		// The lower bound here is ParameterTable.oe(0), not oe(9); throwing before the Clear
		// leaves cached data untouched.
		if (minDimLevel < ParameterTable.oe(0) || minDimLevel > ParameterTable.oe(6)) {
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ScriptStrings.ob(32483), ScriptStrings.ob(32415)));
		} else {
			int minDimLevelData = (int)Math.Round(minDimLevel * ParameterTable.ut(0));
			FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
			QueueAction(() => WriteMinDimLevelState(minDimLevelData, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ParameterTable.oe(3), node);
		}
	}
}
