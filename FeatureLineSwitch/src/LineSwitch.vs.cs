/*
 * Sets up the three single-column tables, keyed and named by the LineSwitch setting names, which
 * the queue methods clear and the read callbacks fill.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Line Switch
/// </summary>
internal partial class CommandHandler : LevelSettingsFeature
{
	/// <summary>
	/// default constructor
	/// </summary>
	/// <param name="commManager">Communication Manager</param>
	internal CommandHandler(ICommunicationManager commManager)
		: base(commManager)
	{
		// Each column is named after its setting, and its type matches what the callbacks add:
		// bool for enabled, int for the two 7-bit decoded values.
		var levelTwoEnabled = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
		levelTwoEnabled.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
		FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, levelTwoEnabled);

		var levelTwoDelayTime = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
		levelTwoDelayTime.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
		FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, levelTwoDelayTime);

		var levelTwoValue = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
		levelTwoValue.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
		FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, levelTwoValue);
	}
}
