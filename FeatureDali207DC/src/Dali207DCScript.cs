/*
 * Base for Dali207DC device scripts: it prepares one single-column byte table per channel setting
 * and queues read and write jobs whose device I/O subclasses supply. The constructor registers six
 * tables in FeatureData under their FeatureSet names, and the public methods later use those names
 * as keys. ReadValues, WriteValues and WriteChannelValues each pass QueueAction a lambda, so the
 * abstract ReadValuesData, WriteValuesData or WriteSecondChannelValuesData runs when the queue
 * reaches it. Each job is tagged with a feature key, a read or write status and the node.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureDali207DC
{
  public abstract class Dali207DCScript : FeatureScript
  {
    #region constructor

    public Dali207DCScript(ICommunicationManager commManager) :
      base(commManager)
    {
      // Initialize the FeatureData table.
      DataTable tableChannel1FastFadeTime = new DataTable(FeatureSet.Dali207DC.Channel1FastFadeTime);
      tableChannel1FastFadeTime.Columns.Add(FeatureSet.Dali207DC.Channel1FastFadeTime, typeof(byte));

      DataTable tableChannel1DimmingCurve = new DataTable(FeatureSet.Dali207DC.Channel1DimmingCurve);
      tableChannel1DimmingCurve.Columns.Add(FeatureSet.Dali207DC.Channel1DimmingCurve, typeof(byte));


      DataTable tableChannel1Dali207DC = new DataTable(FeatureSet.Dali207DC.Channel1Dali207DC);
      tableChannel1Dali207DC.Columns.Add(FeatureSet.Dali207DC.Channel1Dali207DC, typeof(byte));

      DataTable tableChannel2FastFadeTime = new DataTable(FeatureSet.Dali207DC.Channel2FastFadeTime);
      tableChannel2FastFadeTime.Columns.Add(FeatureSet.Dali207DC.Channel2FastFadeTime, typeof(byte));

      DataTable tableChannel2DimmingCurve = new DataTable(FeatureSet.Dali207DC.Channel2DimmingCurve);
      tableChannel2DimmingCurve.Columns.Add(FeatureSet.Dali207DC.Channel2DimmingCurve, typeof(byte));

      DataTable tableChannel2Dali207DC = new DataTable(FeatureSet.Dali207DC.Channel2Dali207DC);
      tableChannel2Dali207DC.Columns.Add(FeatureSet.Dali207DC.Channel2Dali207DC, typeof(byte));

      // ReadValues indexes FeatureData by these keys, so the tables have to be registered before
      // any read is queued.
      FeatureData.Add(FeatureSet.Dali207DC.Channel1FastFadeTime, tableChannel1FastFadeTime);
      FeatureData.Add(FeatureSet.Dali207DC.Channel1DimmingCurve, tableChannel1DimmingCurve);
      FeatureData.Add(FeatureSet.Dali207DC.Channel2FastFadeTime, tableChannel2FastFadeTime);
      FeatureData.Add(FeatureSet.Dali207DC.Channel2DimmingCurve, tableChannel2DimmingCurve);
      FeatureData.Add(FeatureSet.Dali207DC.Channel1Dali207DC, tableChannel1Dali207DC);
      FeatureData.Add(FeatureSet.Dali207DC.Channel2Dali207DC, tableChannel2Dali207DC);
    }

    #endregion constructor

    #region FeatureScript methods

    public void ReadValues(NetworkNode node)
    {
      // Only the four fade-time and dimming-curve tables are emptied; the two Channel1Dali207DC
      // and Channel2Dali207DC tables keep their rows.
      FeatureData[FeatureSet.Dali207DC.Channel1FastFadeTime].Clear();
      FeatureData[FeatureSet.Dali207DC.Channel1DimmingCurve].Clear();
      FeatureData[FeatureSet.Dali207DC.Channel2FastFadeTime].Clear();
      FeatureData[FeatureSet.Dali207DC.Channel2DimmingCurve].Clear();
      // The tables are cleared at once, but the read itself waits until QueueAction runs the
      // lambda, which captures node.
      QueueAction(() => ReadValuesData(node), FeatureSet.Dali207DC.Values, ReadWriteStatus.Read, node);
    }

    public void WriteValues(byte[] values, NetworkNode node)
    {
      // The lambda captures the caller's array reference, not a copy, so if the job runs later,
      // WriteValuesData sees any changes made to the array in the meantime.
      QueueAction(() => WriteValuesData(values, node), FeatureSet.Dali207DC.Values, ReadWriteStatus.Write, node);
    }

    public void WriteChannelValues(byte[] values, NetworkNode node)
    {
      // This write is tagged with the Dali207DCChannelValues key instead of Values.
      QueueAction(() => WriteSecondChannelValuesData(values, node), FeatureSet.Dali207DC.Dali207DCChannelValues, ReadWriteStatus.Write, node);
    }

    #endregion FeatureScript methods

    #region abstract methods

    /// <summary>
    /// Read values data from the device.
    /// </summary>
    /// <param name="node">Node.</param>
    protected abstract void ReadValuesData(NetworkNode node);

    /// <summary>
    /// Read channel values data from the device.
    /// </summary>
    /// <param name="node">Node.</param>
    protected abstract void ReadChannelValuesData(NetworkNode node);

    /// <summary>
    /// Write values data to the device.
    /// </summary>
    /// <param name="values">Values.</param>
    /// <param name="node">Node.</param>
    protected abstract void WriteValuesData(byte[] values, NetworkNode node);

    /// <summary>
    /// Write second channel values data to the device.
    /// </summary>
    /// <param name="values">Values.</param>
    /// <param name="node">Node.</param>
    protected abstract void WriteSecondChannelValuesData(byte[] values, NetworkNode node);

    #endregion abstract methods
  }
}
