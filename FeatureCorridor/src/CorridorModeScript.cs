/*
 * Validates and queues per-node reads and writes of corridor-mode settings: normal and background
 * levels, and fade, prolong and activation times. The last known value of each setting is kept in
 * a one-column int DataTable, stored in the inherited FeatureData under that setting's key. The
 * constructor must build those tables first, because every other method looks them up by key. Each
 * Queue...Clear and Set... call empties its table at once, then passes QueueAction a closure
 * tagged Read or Write that later calls the matching abstract Apply method. The protected
 * Add...Row helpers append values back into those tables.
 */
using System;
using System.Data;
using FeatureGenerics.Scripts;
using CommLayer;
using CommLayerInterface;
using Utility;
using NetworkLayout;

/// <summary>
/// Each setting has two abstract hooks. The parameterless ApplyX hook is always queued with
/// ReadWriteStatus.Read, and the ApplyXValue hook with ReadWriteStatus.Write. Methods in this class
/// never call the hooks directly; they only wrap them in actions handed to QueueAction.
/// </summary>
internal abstract class CorridorModeScript: FeatureGenerics.Scripts.FeatureScript
{
    protected abstract void ApplyNormalLevel(NetworkLayout.NetworkNode node);
    protected abstract void ApplyBackgroundLevel(NetworkLayout.NetworkNode node);
    protected abstract void ApplyFadeTime(NetworkLayout.NetworkNode node);
    protected abstract void ApplyProlongTime(NetworkLayout.NetworkNode node);
    protected abstract void ApplyActivationTime(NetworkLayout.NetworkNode node);
    protected abstract void ApplyNormalLevelValue(
                                                  int normalLevel,
                                                  NetworkLayout.NetworkNode node
                                                 );
    protected abstract void ApplyBackgroundLevelValue(
                                                      int backgroundLevel,
                                                      NetworkLayout.NetworkNode node
                                                     );
    protected abstract void ApplyFadeTimeValue(int fadeTime, NetworkLayout.NetworkNode node);
    protected abstract void ApplyProlongTimeValue(
                                                  int prolongTime,
                                                  NetworkLayout.NetworkNode node
                                                 );
    protected abstract void ApplyActivationTimeValue(
                                                     int activationTime,
                                                     NetworkLayout.NetworkNode node
                                                    );
    /// <summary>
    /// Builds one DataTable per setting and uses the same constant for the table name, its single
    /// column and its FeatureData key. A lookup such as FeatureData[NormalLevel] therefore yields a
    /// table whose only column is also NormalLevel. Because each column is typed int, a row added
    /// later must hold a value convertible to int.
    /// </summary>
    internal CorridorModeScript(ICommunicationManager commManager): base(commManager: commManager)
    {
        var corridorModeNormalLevel = new System.Data.DataTable(tableName: Utility.FeatureSet.CorridorMode.NormalLevel);
        corridorModeNormalLevel.Columns.Add(
                                            columnName: Utility.FeatureSet.CorridorMode.NormalLevel,
                                            type: typeof(int)
                                           );
        FeatureData.Add(
                        key: Utility.FeatureSet.CorridorMode.NormalLevel,
                        value: corridorModeNormalLevel
                       );

        // Registered the same way as the normal-level table: the table name, the column name and
        // the key all use BackgroundLevel.
        var corridorModeBackgroundLevel =
            new System.Data.DataTable(tableName: Utility.FeatureSet.CorridorMode.BackgroundLevel);
        corridorModeBackgroundLevel.Columns.Add(
                                                columnName: Utility.FeatureSet.CorridorMode.BackgroundLevel,
                                                type: typeof(int)
                                               );
        FeatureData.Add(
                        key: Utility.FeatureSet.CorridorMode.BackgroundLevel,
                        value: corridorModeBackgroundLevel
                       );

        var corridorModeFadeDelayTime =
            new System.Data.DataTable(tableName: Utility.FeatureSet.CorridorMode.FadeDelayTime);
        corridorModeFadeDelayTime.Columns.Add(
                                              columnName: Utility.FeatureSet.CorridorMode.FadeDelayTime,
                                              type: typeof(int)
                                             );
        FeatureData.Add(
                        key: Utility.FeatureSet.CorridorMode.FadeDelayTime,
                        value: corridorModeFadeDelayTime
                       );

        // Fade time gets its own table under the FadeTime key. SetFadeTime, QueueFadeTimeClear and
        // AddFadeTimeRow all work on this table.
        var corridorModeFadeTime = new System.Data.DataTable(tableName: Utility.FeatureSet.CorridorMode.FadeTime);
        corridorModeFadeTime.Columns.Add(
                                            columnName: Utility.FeatureSet.CorridorMode.FadeTime,
                                            type: typeof(int)
                                        );
        FeatureData.Add(
                        key: Utility.FeatureSet.CorridorMode.FadeTime,
                        value: corridorModeFadeTime
                       );

        var corridorModeProlongTime = new System.Data.DataTable(tableName: Utility.FeatureSet.CorridorMode.ProlongTime);
        corridorModeProlongTime.Columns.Add(
                                            columnName: Utility.FeatureSet.CorridorMode.ProlongTime,
                                            type: typeof(int)
                                           );
        FeatureData.Add(
                        key: Utility.FeatureSet.CorridorMode.ProlongTime,
                        value: corridorModeProlongTime
                       );

        var corridorModeActivationTime =
            new System.Data.DataTable(tableName: Utility.FeatureSet.CorridorMode.ActivationTime);
        corridorModeActivationTime.Columns.Add(
                                                columnName: Utility.FeatureSet.CorridorMode.ActivationTime,
                                                type: typeof(int)
                                              );
        FeatureData.Add(
                        key: Utility.FeatureSet.CorridorMode.ActivationTime,
                        value: corridorModeActivationTime
                    );
    }

    /// <summary>
    /// Empties the cached normal level right away, before the queued read has run. Until that read
    /// runs, anyone reading the table finds no rows rather than a stale value. The lambda captures
    /// node, so the read later targets the node passed here, even though it runs from the queue.
    /// </summary>
    internal void QueueNormalLevelClear(NetworkLayout.NetworkNode node)
    {
        FeatureData[key: Utility.FeatureSet.CorridorMode.NormalLevel].Clear();
        QueueAction(
                    action: () => ApplyNormalLevel(node),
                    featureName: Utility.FeatureSet.CorridorMode.NormalLevel,
                    readWriteStatus: CommLayerInterface.ReadWriteStatus.Read,
                    node: node
                   );
    }

    /// <summary>
    /// Same clear-then-queue-read pattern as QueueNormalLevelClear, applied to the background-level
    /// table and the ApplyBackgroundLevel hook.
    /// </summary>
    internal void QueueBackgroundLevelClear(NetworkLayout.NetworkNode node)
    {
        FeatureData[key: Utility.FeatureSet.CorridorMode.BackgroundLevel].Clear();
        QueueAction(
                    action: () => ApplyBackgroundLevel(node),
                    featureName: Utility.FeatureSet.CorridorMode.BackgroundLevel,
                    readWriteStatus: CommLayerInterface.ReadWriteStatus.Read,
                    node: node
                   );
    }

    /// <summary>
    /// Clears the fade-time cache at call time, then queues a Read action that calls ApplyFadeTime
    /// for this node.
    /// </summary>
    internal void QueueFadeTimeClear(NetworkLayout.NetworkNode node)
    {
        FeatureData[key: Utility.FeatureSet.CorridorMode.FadeTime].Clear();
        QueueAction(
                    action: () => ApplyFadeTime(node),
                    featureName: Utility.FeatureSet.CorridorMode.FadeTime,
                    readWriteStatus: CommLayerInterface.ReadWriteStatus.Read,
                    node: node
                   );
    }

    /// <summary>
    /// Clears the prolong-time cache at call time, then queues a Read action that calls
    /// ApplyProlongTime for this node.
    /// </summary>
    internal void QueueProlongTimeClear(NetworkLayout.NetworkNode node)
    {
        FeatureData[key: Utility.FeatureSet.CorridorMode.ProlongTime].Clear();
        QueueAction(
                    action: () => ApplyProlongTime(node),
                    featureName: Utility.FeatureSet.CorridorMode.ProlongTime,
                    readWriteStatus: CommLayerInterface.ReadWriteStatus.Read,
                    node: node
                   );
    }

    /// <summary>
    /// Clears the activation-time cache at call time, then queues a Read action that calls
    /// ApplyActivationTime for this node.
    /// </summary>
    internal void QueueActivationTimeClear(NetworkLayout.NetworkNode node)
    {
        FeatureData[key: Utility.FeatureSet.CorridorMode.ActivationTime].Clear();
        QueueAction(
                    action: () => ApplyActivationTime(node),
                    featureName: Utility.FeatureSet.CorridorMode.ActivationTime,
                    readWriteStatus: CommLayerInterface.ReadWriteStatus.Read,
                    node: node
                   );
    }

    /// <summary>
    /// Only values above zero and up to MaximumVolumeLevel pass this check. Zero throws and
    /// MaximumVolumeLevel itself is accepted, so with a maximum of 100 the accepted range is 1 to
    /// 100. The table is cleared only after the check passes, so a rejected value leaves the cached
    /// level as it was.
    /// </summary>
    internal void SetNormalLevel(int normalLevel, NetworkLayout.NetworkNode node)
    {
        if (normalLevel <= 0 || normalLevel > FeatureSet.MaximumVolumeLevel)
            throw new ArgumentException(
                                        message: string.Format(
                                                               format: FeatureGenerics.FeatureGenericStrings
                                                                                      .Script_FeatureValueNotWithinRange,
                                                               arg0: Utility.FeatureSet.MinimumVolumeLevel,
                                                               arg1: Utility.FeatureSet.MaximumVolumeLevel
                                                              )
                                       );
        FeatureData[key: Utility.FeatureSet.CorridorMode.NormalLevel].Clear();
        // This action is tagged Write, unlike the Read actions of the Queue...Clear methods. The
        // closure captures the normalLevel that was just checked, so the value passed to
        // ApplyNormalLevelValue is exactly the one that passed the range test.
        QueueAction(
                    action: () => ApplyNormalLevelValue(
                                                        normalLevel: normalLevel,
                                                        node: node
                                                       ),
                    featureName: Utility.FeatureSet.CorridorMode.NormalLevel,
                    readWriteStatus: CommLayerInterface.ReadWriteStatus.Write,
                    node: node
                   );
    }

    /// <summary>
    /// Same bounds as SetNormalLevel: zero throws and MaximumVolumeLevel is accepted. The cached
    /// background level is cleared only after the value passes the check.
    /// </summary>
    internal void SetBackgroundLevel(int backgroundLevel, NetworkLayout.NetworkNode node)
    {
        if (backgroundLevel <= 0 || backgroundLevel > FeatureSet.MaximumVolumeLevel)
            throw new ArgumentException(
                                        message: string.Format(
                                                               format: FeatureGenerics.FeatureGenericStrings
                                                                                      .Script_FeatureValueNotWithinRange,
                                                               arg0: Utility.FeatureSet.MinimumVolumeLevel,
                                                               arg1: Utility.FeatureSet.MaximumVolumeLevel
                                                              )
                                       );
        FeatureData[key: Utility.FeatureSet.CorridorMode.BackgroundLevel].Clear();
        // Queued as a Write, with backgroundLevel and node captured at call time. Changing either
        // variable in the caller afterwards does not alter what the queued action applies.
        QueueAction(
                    action: () => ApplyBackgroundLevelValue(
                                                            backgroundLevel: backgroundLevel,
                                                            node: node
                                                           ),
                    featureName: Utility.FeatureSet.CorridorMode.BackgroundLevel,
                    readWriteStatus: CommLayerInterface.ReadWriteStatus.Write,
                    node: node
                   );
    }

    /// <summary>
    /// Unlike the level setters, this check accepts zero. It rejects only negative values and
    /// values above MaximumFadeTime, so -1 throws while 0 and MaximumFadeTime itself pass. On a
    /// throw the cached fade time is left as it was, because the Clear comes after the check.
    /// </summary>
    internal void SetFadeTime(int fadeTime, NetworkLayout.NetworkNode node)
    {
        if (fadeTime < 0 || fadeTime > FeatureSet.CorridorMode.MaximumFadeTime)
            throw new ArgumentException(
                                        message: string.Format(
                                                               format: FeatureGenerics.FeatureGenericStrings
                                                                                      .Script_FeatureValueNotWithinRange,
                                                               arg0: Utility.FeatureSet.CorridorMode.MinimumFadeTime,
                                                               arg1: Utility.FeatureSet.CorridorMode.MaximumFadeTime
                                                              )
                                       );
        FeatureData[key: Utility.FeatureSet.CorridorMode.FadeTime].Clear();
        // The captured fadeTime is already known to lie between 0 and MaximumFadeTime when
        // ApplyFadeTimeValue eventually receives it.
        QueueAction(
                    action: () => ApplyFadeTimeValue(fadeTime: fadeTime, node: node),
                    featureName: Utility.FeatureSet.CorridorMode.FadeTime,
                    readWriteStatus: CommLayerInterface.ReadWriteStatus.Write,
                    node: node
                   );
    }

    /// <summary>
    /// Accepts 0 through MaximumProlongTime inclusive; only negative values or values above the
    /// maximum throw. As with the other setters, the cache is cleared and the Write queued only
    /// when the value is in range.
    /// </summary>
    internal void SetProlongTime(int prolongTime, NetworkLayout.NetworkNode node)
    {
        if (prolongTime < 0 ||
           prolongTime > FeatureSet.CorridorMode.MaximumProlongTime)
            throw new ArgumentException(
                                        message: string.Format(
                                                               format: FeatureGenerics.FeatureGenericStrings
                                                                                      .Script_FeatureValueNotWithinRange,
                                                               arg0: Utility.FeatureSet.CorridorMode
                                                                                       .MinimumProlongTime,
                                                               arg1: Utility.FeatureSet.CorridorMode
                                                                                       .MaximumProlongTime
                                                              )
                                       );
        FeatureData[key: Utility.FeatureSet.CorridorMode.ProlongTime].Clear();
        // Queues the write of the validated prolongTime to the given node. The prolong-time table
        // stays empty from this point until something adds a row.
        QueueAction(
                    action: () => ApplyProlongTimeValue(prolongTime: prolongTime, node: node),
                    featureName: Utility.FeatureSet.CorridorMode.ProlongTime,
                    readWriteStatus: CommLayerInterface.ReadWriteStatus.Write,
                    node: node
                   );
    }

    /// <summary>
    /// Accepts 0 through MaximumActivationTime inclusive, so, for example, -1 throws and 0 is
    /// queued. A rejected value changes nothing: no clear, no queued action.
    /// </summary>
    internal void SetActivationTime(int activationTime, NetworkLayout.NetworkNode node)
    {
        if (activationTime < 0 ||
           activationTime > FeatureSet.CorridorMode.MaximumActivationTime)
            throw new ArgumentException(
                                        message: string.Format(
                                                               format: FeatureGenerics.FeatureGenericStrings
                                                                                      .Script_FeatureValueNotWithinRange,
                                                               arg0: Utility.FeatureSet.CorridorMode
                                                                                       .MinimumActivationTime,
                                                               arg1: Utility.FeatureSet.CorridorMode
                                                                                       .MaximumActivationTime
                                                              )
                                       );
        FeatureData[key: Utility.FeatureSet.CorridorMode.ActivationTime].Clear();
        // The Write action captures activationTime and node, so ApplyActivationTimeValue receives
        // the checked value for the node given here.
        QueueAction(
                    action: () => ApplyActivationTimeValue(
                                                           activationTime: activationTime,
                                                           node: node
                                                          ),
                    featureName: Utility.FeatureSet.CorridorMode.ActivationTime,
                    readWriteStatus: CommLayerInterface.ReadWriteStatus.Write,
                    node: node
                   );
    }

    /// <summary>
    /// Appends a row rather than replacing one, so two calls with no Clear or Set between them
    /// leave two rows in the table. Only the Queue...Clear and Set... methods reset the table to
    /// empty.
    /// </summary>
    protected void AddNormalLevelRow(int normalLevel)
    {
        FeatureData[key: Utility.FeatureSet.CorridorMode.NormalLevel].Rows.Add(values: normalLevel);
    }

    /// <summary>
    /// Appends backgroundLevel as a new row. The value goes into the single int column named
    /// BackgroundLevel.
    /// </summary>
    protected void AddBackgroundLevelRow(int backgroundLevel)
    {
        FeatureData[key: Utility.FeatureSet.CorridorMode.BackgroundLevel].Rows.Add(values: backgroundLevel);
    }

    /// <summary>
    /// Appends fadeTime to the fade-time table, adding to any rows already there.
    /// </summary>
    protected void AddFadeTimeRow(int fadeTime)
    {
        FeatureData[key: Utility.FeatureSet.CorridorMode.FadeTime].Rows.Add(values: fadeTime);
    }

    /// <summary>
    /// Appends prolongTime as one more row in the prolong-time table.
    /// </summary>
    protected void AddProlongTimeRow(int prolongTime)
    {
        FeatureData[key: Utility.FeatureSet.CorridorMode.ProlongTime].Rows.Add(values: prolongTime);
    }

    /// <summary>
    /// Appends activationTime to the activation-time table. Rows accumulate until the next
    /// QueueActivationTimeClear or SetActivationTime call empties it.
    /// </summary>
    protected void AddActivationTimeRow(int activationTime)
    {
        FeatureData[key: Utility.FeatureSet.CorridorMode.ActivationTime].Rows.Add(values: activationTime);
    }
}
