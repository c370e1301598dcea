using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using FeatureSet = Utility.FeatureSet;

/// <summary>
/// This feature allows devices to be burned in
/// </summary>
internal abstract partial class BurnInScriptBase : FeatureScript
{
    #region Members

    // this is the absolute minimum burn-in level that is allowed
    private const byte BURNIN_ABSOLUTE_MIN_LEVEL = 229;

    #endregion

    #region Constructor

    /// <summary>
    /// Creates the feature and the tables that hold its settings.
    /// </summary>
    /// <param name="commManager">The communication manager used by the feature</param>
    protected BurnInScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        // Each table's name, its only column and its FeatureData key are the same FeatureSet
        // constant. The Add*Row methods rely on that single column when they pass one value per
        // row.
        DataTable burnInLevelTable = new DataTable(FeatureSet.BurnIn.BurnInLevel);
        // Level and time columns are int, although the level read back arrives as a byte.
        burnInLevelTable.Columns.Add(FeatureSet.BurnIn.BurnInLevel, typeof(int));
        FeatureData.Add(FeatureSet.BurnIn.BurnInLevel, burnInLevelTable);

        DataTable burnInTimeTable = new DataTable(FeatureSet.BurnIn.BurnInTime);
        burnInTimeTable.Columns.Add(FeatureSet.BurnIn.BurnInTime, typeof(int));
        FeatureData.Add(FeatureSet.BurnIn.BurnInTime, burnInTimeTable);

        // The enabled and both default tables hold bool flags, not numeric values.
        DataTable burnInEnabledTable = new DataTable(FeatureSet.BurnIn.BurnInEnabled);
        burnInEnabledTable.Columns.Add(FeatureSet.BurnIn.BurnInEnabled, typeof(bool));
        FeatureData.Add(FeatureSet.BurnIn.BurnInEnabled, burnInEnabledTable);

        DataTable defaultBurnInLevelTable = new DataTable(FeatureSet.BurnIn.DefaultBurnInLevel);
        // This table holds a flag saying whether the default or user-set level is sent, not a
        // level.
        defaultBurnInLevelTable.Columns.Add(FeatureSet.BurnIn.DefaultBurnInLevel, typeof(bool));
        FeatureData.Add(FeatureSet.BurnIn.DefaultBurnInLevel, defaultBurnInLevelTable);

        DataTable defaultBurnInTimeTable = new DataTable(FeatureSet.BurnIn.DefaultBurnInTime);
        defaultBurnInTimeTable.Columns.Add(FeatureSet.BurnIn.DefaultBurnInTime, typeof(bool));
        FeatureData.Add(FeatureSet.BurnIn.DefaultBurnInTime, defaultBurnInTimeTable);
    }

    #endregion

    #region Methods

    #region BurnIn Enabled

    /// <summary>
    /// This method enables or disables the feature.
    /// Note that this method clears any stored updates.
    /// </summary>
    /// <param name="featureEnabled">Whether the feature should be enabled or disabled
    /// </param>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    internal void SetBurnInEnabled(bool featureEnabled, NetworkNode node)
    {
        // Rows are only appended by AddBurnInEnabledRow, never replaced. Clearing before queueing
        // stops earlier values from sitting beside the results of this request.
        FeatureData[FeatureSet.BurnIn.BurnInEnabled].Clear();
        // The lambda captures featureEnabled and node now, but ApplyBurnInEnabled runs only when
        // the queued action executes. Setters queue with Write, while the matching
        // Reset methods queue the same key with Read.
        QueueAction(() => ApplyBurnInEnabled(featureEnabled, node),
            FeatureSet.BurnIn.BurnInEnabled,
            ReadWriteStatus.Write,
            node);
    }

    /// <summary>
    /// Asynchronously applies the feature settings.
    /// </summary>
    /// <param name="featureEnabled">Whether the feature should be enabled or disabled
    /// </param>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    protected abstract void ApplyBurnInEnabled(bool featureEnabled, NetworkNode node);

    #endregion

    #region BurnIn Level

    /// <summary>
    /// This method sets the burn in level.
    /// Note that this method clears any stored updates.
    /// </summary>
    /// <param name="burnInLevel">This parameter is used for specifying the burn in level.</param>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    internal void SetBurnInLevel(int burnInLevel, NetworkNode node)
    {
        // The accepted range is 229 to 255 inclusive: 228 and 256 both throw, 229 and 255 pass.
        // The upper bound is byte.MaxValue because the value read back is stored through
        // AddBurnInLevelRow, which takes a byte.
        if (burnInLevel < BURNIN_ABSOLUTE_MIN_LEVEL ||
            burnInLevel > byte.MaxValue)
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    "burnInLevel",
                    $"{BURNIN_ABSOLUTE_MIN_LEVEL}->{byte.MaxValue}"));
        }
        // Validation runs before the clear, so a rejected level leaves the stored level rows as
        // they were and queues nothing.
        FeatureData[FeatureSet.BurnIn.BurnInLevel].Clear();
        QueueAction(() => ApplyBurnInLevel(burnInLevel, node),
                    FeatureSet.BurnIn.BurnInLevel,
                    ReadWriteStatus.Write,
                    node);
    }

    /// <summary>
    /// Asynchronously applies the feature settings.
    /// </summary>
    /// <param name="burnInLevel">This parameter is used for specifying the burn in level.</param>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    protected abstract void ApplyBurnInLevel(int burnInLevel, NetworkNode node);

    #endregion

    #region BurnIn Time

    /// <summary>
    /// This method sets the burn in time.
    /// Note that this method clears any stored updates.
    /// </summary>
    /// <param name="burnInTime">This parameter is used for specifying the burn in time.</param>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    internal void SetBurnInTime(int burnInTime, NetworkNode node)
    {
        // Only values above 255 are rejected here; 256 throws and 255 passes.
        if (burnInTime > byte.MaxValue)
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    "burnInTime",
                    $"{0}->{byte.MaxValue}"));
        }
        // Clearing happens only after the range check passes, so a rejected time leaves the stored
        // time rows in place.
        FeatureData[FeatureSet.BurnIn.BurnInTime].Clear();
        QueueAction(() => ApplyBurnInTime(burnInTime, node),
                    FeatureSet.BurnIn.BurnInTime,
                    ReadWriteStatus.Write,
                    node);
    }

    /// <summary>
    /// Asynchronously applies the feature settings.
    /// </summary>
    /// <param name="burnInTime">This parameter is used for specifying the burn in time.</param>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    protected abstract void ApplyBurnInTime(int burnInTime, NetworkNode node);

    #endregion

    #region Default BurnIn Time

    /// <summary>
    /// This method indicates whether to send the default or user set
    /// burn in time when updating the burn in time.
    /// Note that this method clears any stored updates.
    /// </summary>
    /// <param name="defaultBurnInTime">if set to <c>true</c> [default burn in time].</param>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    internal void SetDefaultBurnInTime(bool defaultBurnInTime, NetworkNode node)
    {
        // The flag is queued as given, with no checking, since both true and false are valid.
        FeatureData[FeatureSet.BurnIn.DefaultBurnInTime].Clear();
        QueueAction(() => ApplyDefaultBurnInTime(defaultBurnInTime, node),
            FeatureSet.BurnIn.DefaultBurnInTime,
            ReadWriteStatus.Write,
            node);
    }

    /// <summary>
    /// Asynchronously applies the feature settings.
    /// </summary>
    /// <param name="defaultTime">To send the default time or user set
    /// </param>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    protected abstract void ApplyDefaultBurnInTime(bool defaultTime, NetworkNode node);

    #endregion

    #region Default BurnIn Level

    /// <summary>
    /// This method indicates whether to send the default or user set
    /// burn in level when updating the burn in level.
    ///
    /// Note that this method clears any stored updates.
    /// </summary>
    /// <param name="defaultBurnInLevel">if set to <c>true</c> [default burn in level].</param>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    internal void SetDefaultBurnInLevel(bool defaultBurnInLevel, NetworkNode node)
    {
        FeatureData[FeatureSet.BurnIn.DefaultBurnInLevel].Clear();
        QueueAction(() => ApplyDefaultBurnInLevel(defaultBurnInLevel, node),
            FeatureSet.BurnIn.DefaultBurnInLevel,
            ReadWriteStatus.Write,
            node);
    }

    /// <summary>
    /// Asynchronously applies the feature settings.
    /// </summary>
    /// <param name="defaultLevel">To send the default level or user set
    /// </param>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    protected abstract void ApplyDefaultBurnInLevel(bool defaultLevel, NetworkNode node);

    #endregion

    #region Feature reset methods

    #region Reset BurnIn Enabled

    /// <summary>
    /// Asynchronously queues the BurnIn enabled request.
    /// </summary>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    internal void ResetBurnInEnabled(NetworkNode node)
    {
        // The Reset methods clear the same table as the matching setter. Any values read back
        // afterwards therefore replace, rather than add to, the last stored ones.
        FeatureData[FeatureSet.BurnIn.BurnInEnabled].Clear();
        // Read is passed here, unlike the Write passed by SetBurnInEnabled for the
        // same key.
        QueueAction(() => ApplyResetBurnInEnabled(node),
            FeatureSet.BurnIn.BurnInEnabled,
            ReadWriteStatus.Read,
            node);
    }

    /// <summary>
    /// Performs the feature's BurnIn enabled request.
    /// </summary>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    protected abstract void ApplyResetBurnInEnabled(NetworkNode node);

    #endregion

    #region Reset BurnIn Level

    /// <summary>
    /// Asynchronously queues the BurnIn level request.
    /// </summary>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    internal void ResetBurnInLevel(NetworkNode node)
    {
        FeatureData[FeatureSet.BurnIn.BurnInLevel].Clear();
        QueueAction(() => ApplyResetBurnInLevel(node),
            FeatureSet.BurnIn.BurnInLevel,
            ReadWriteStatus.Read,
            node);
    }

    /// <summary>
    /// Performs the feature's BurnIn level request.
    /// </summary>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    protected abstract void ApplyResetBurnInLevel(NetworkNode node);

    #endregion

    #region Reset BurnIn Time

    /// <summary>
    /// Asynchronously queues the BurnIn time request.
    /// </summary>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    internal void ResetBurnInTime(NetworkNode node)
    {
        FeatureData[FeatureSet.BurnIn.BurnInTime].Clear();
        QueueAction(() => ApplyResetBurnInTime(node),
            FeatureSet.BurnIn.BurnInTime,
            ReadWriteStatus.Read,
            node);
    }

    /// <summary>
    /// Performs the feature's BurnIn time request.
    /// </summary>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    protected abstract void ApplyResetBurnInTime(NetworkNode node);

    #endregion

    #region Reset Default BurnIn Time

    /// <summary>
    /// Asynchronously queues the default BurnIn time request.
    /// </summary>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    internal void ResetDefaultBurnInTime(NetworkNode node)
    {
        // Same clear-then-queue order as the other Reset methods, keyed on DefaultBurnInTime.
        FeatureData[FeatureSet.BurnIn.DefaultBurnInTime].Clear();
        QueueAction(() => ApplyResetDefaultBurnInTime(node),
            FeatureSet.BurnIn.DefaultBurnInTime,

            ReadWriteStatus.Read,
            node);
    }

    /// <summary>
    /// Performs the feature's default BurnIn time request.
    /// </summary>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    protected abstract void ApplyResetDefaultBurnInTime(NetworkNode node);

    #endregion

    #region Reset Default BurnIn Level

    /// <summary>
    /// Asynchronously queues the default BurnIn level request.
    /// </summary>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    internal void ResetDefaultBurnInLevel(NetworkNode node)
    {
        FeatureData[FeatureSet.BurnIn.DefaultBurnInLevel].Clear();
        QueueAction(() => ApplyResetDefaultBurnInLevel(node),
            FeatureSet.BurnIn.DefaultBurnInLevel,
            ReadWriteStatus.Read,
            node);
    }

    /// <summary>
    /// Performs the feature's default BurnIn level request.
    /// </summary>
    /// <param name="node">The node value on which the method is to be applied
    /// </param>
    protected abstract void ApplyResetDefaultBurnInLevel(NetworkNode node);

    #endregion

    #endregion

    #endregion
}
