using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Base of the LANRALIN scripts with PWM control (PwmFeatureDevice, LanralinFeatureDevice): holds
/// the feature tables and queues the reads and writes that the derived scripts carry out.
/// </summary>
internal abstract class LanralinPwmScript2 : FeatureScript
{
    /// <summary>
    /// Enable byte from the first enabled read; the second enabled read combines it with the value.
    /// </summary>
    protected bool _enabledValue;

    protected abstract void ReadFeatureBanks(NetworkNode node);
    protected abstract void PrepareToAqData(NetworkNode node);
    protected abstract void PerformFeatureAQ(NetworkNode node);
    protected abstract void SetFeatureEnabled(bool enabled, NetworkNode node);
    protected abstract void WriteValueBank(int value, NetworkNode node);
    protected abstract void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node);
    protected abstract void HandleEnabledMessage(CommunicationMessage message);
    protected abstract void HandleValueMessage(CommunicationMessage message);
    protected abstract void HandlePwmStatusMessage(CommunicationMessage message);

    protected LanralinPwmScript2(ICommunicationManager commManager)
        : base(commManager)
    {
        AddTable(FeatureSet.Lanralin.Enabled, typeof(bool));
        AddTable(FeatureSet.Lanralin.Value, typeof(int));
        AddTable(FeatureSet.Lanralin.PwmPeriod, typeof(int));
        AddTable(FeatureSet.Lanralin.PwmPulseWidth, typeof(int));
        AddTable(FeatureSet.Lanralin.PwmEnabled, typeof(bool));
        AddTable(FeatureSet.Lanralin.BriretecEnabled, typeof(bool));
        AddTable(FeatureSet.Lanralin.BriretecValue, typeof(int));
        AddTable(FeatureSet.Lanralin.BriretecPwmEnabled, typeof(bool));
    }

    internal void GetPwmEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.Enabled].Clear();
        QueueAction(() => ReadFeatureBanks(node), FeatureSet.Lanralin.Enabled, ReadWriteStatus.Read, node);
    }

    internal void SetPwmEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.Enabled].Clear();
        QueueAction(() => SetFeatureEnabled(enabled, node), FeatureSet.Lanralin.Enabled, ReadWriteStatus.Write, node);
    }

    internal void GetPwmValue(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.Value].Clear();
        QueueAction(() => PrepareToAqData(node), FeatureSet.Lanralin.Value, ReadWriteStatus.Read, node);
    }

    internal void SetPwmValue(int value, NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.Value].Clear();
        QueueAction(() => WriteValueBank(value, node), FeatureSet.Lanralin.Value, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Reads period, pulse width and PWM enabled; they are reported together as PwmCtrl.
    /// </summary>
    internal void GetPwmConfig(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.PwmPeriod].Clear();
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Clear();
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Clear();
        QueueAction(() => PerformFeatureAQ(node), FeatureSet.Lanralin.PwmCtrl, ReadWriteStatus.Read, node);
    }

    internal void SetPwmConfig(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        QueueAction(() => WritePwmSettings(featureEnabled, pwmWidthValue, node), FeatureSet.Lanralin.PwmCtrl, ReadWriteStatus.Write, node);
    }

    private void AddTable(string name, System.Type type)
    {
        var table = new DataTable(name);
        table.Columns.Add(name, type);
        FeatureData.Add(name, table);
    }
}
