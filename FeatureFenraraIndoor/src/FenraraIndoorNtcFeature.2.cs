/*
 * Queues reads and writes of the selected NTC setting on a node. Each entry point first clears the
 * shared SelectedNtcSetting feature data table, then queues an action tagged with that entry and a
 * Read or Write status. The queued work itself is done by the read and write partials.
 */
using System;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
///  FeatureFenraraIndoor / FenraraIndoorNtcFeature
/// </summary>
internal partial class FenraraIndoorNtcFeature : EnabledFeature
{
    #region Public methods

    /// <summary>
    ///  Request settings from the FENRARA Indoor.
    /// </summary>
    internal void QueueNodeRead(NetworkNode node)
    {
        // Clearing first keeps the table empty until _ReadNtcSettingAnswer adds the one row
        // decoded from the reply.
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction(() => _RequestNtcSettings(node), FeatureSet.FenraraIndoor.SelectedNtcSetting,
            ReadWriteStatus.Read, node);
    }

    /// <summary>
    ///  Set the given setting on the FENRARA Indoor.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    internal void QueueSettingWrite(FeatureFenraraIndoor.NtcSetting setting, NetworkNode node)
    {
        switch (setting)
        {
            // None is rejected before anything is cleared or queued; every other value passes
            // through the switch.
            case FeatureFenraraIndoor.NtcSetting.None:
                throw new ArgumentOutOfRangeException(nameof(setting), FeatureFenraraIndoor.Strings.xn);
        }

        // The table is cleared on write too, so stale read results don't linger.
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction(() => _WriteNtcSetting(setting, node), FeatureSet.FenraraIndoor.SelectedNtcSetting,
            ReadWriteStatus.Write, node);
    }

    #endregion
}
