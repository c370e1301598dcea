/*
 * Keeps per-channel fast-fade, dimming-curve and settings tables for a four-channel device, and
 * sends every read or write through the base class's action queue instead of doing it at once. The
 * constructor creates twelve one-column byte tables in FeatureData. ReadValues empties eight of
 * them and then queues the read, so subclasses can fill them when the action runs. Each public
 * write method queues one abstract writer. All queued actions use the same Values key and differ
 * only in the delegate and in the Read or Write status.
 */
using System.Linq;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using FeatureGenerics.Scripts;
using Utility;

namespace FeatureDali207MC
{
    /// <summary>
    /// Class <c>Dali207MCScript</c>
    /// Inherits - <c>FeatureScript</c>.
    /// Contains the generic functionality for reading and writing the channel settings of a multi-channel device.
    /// </summary>
    public abstract class Dali207MCScript : FeatureScript
    {        
        /// <summary>
        /// Subclasses do the actual device transfer. ReadValues queues this method after clearing
        /// the fast-fade and dimming-curve tables, so the implementation can add fresh rows to
        /// them.
        /// </summary>
        protected abstract void ReadValuesData(NetworkNode node);
        /// <summary>
        /// A second abstract read hook that every subclass must implement, even though the public
        /// methods here do not queue it.
        /// </summary>
        protected abstract void ReadChannelValuesData(NetworkNode node);

        /// <summary>
        /// Run by the action that WriteValues queues. It gets the same array the caller passed,
        /// because the lambda captures the reference and does not copy it.
        /// </summary>
        protected abstract void WriteValuesData(byte[] values, NetworkNode node);
        /// <summary>
        /// Run by the action that WriteChannelValues queues, despite that method's more general
        /// name.
        /// </summary>
        protected abstract void WriteSecondChannelValuesData(byte[] values, NetworkNode node);

        /// <summary>
        /// Run by the actions that Write3rdChannelValues and Write4thChannelValues queue,
        /// respectively.
        /// </summary>
        protected abstract void WriteThirdChannelValuesData(byte[] values, NetworkNode node);
        protected abstract void WriteFourthChannelValuesData(byte[] values, NetworkNode node);

        public Dali207MCScript(ICommunicationManager commManager)
            : base(commManager)
        {
            // For every table, the same constant serves as the table name, its only column name
            // and its FeatureData key. A lookup by key therefore returns a table whose single byte
            // column has that same name.
            DataTable channel1FastFadeTime = new DataTable(FeatureSet.Dali207MC.Channel1FastFadeTimeMC);
            channel1FastFadeTime.Columns.Add(FeatureSet.Dali207MC.Channel1FastFadeTimeMC, typeof(byte));
            base.FeatureData.Add(FeatureSet.Dali207MC.Channel1FastFadeTimeMC, channel1FastFadeTime);

            DataTable channel1DimmingCurve = new DataTable(FeatureSet.Dali207MC.Channel1DimmingCurveMC);
            channel1DimmingCurve.Columns.Add(FeatureSet.Dali207MC.Channel1DimmingCurveMC, typeof(byte));
            base.FeatureData.Add(FeatureSet.Dali207MC.Channel1DimmingCurveMC, channel1DimmingCurve);

            DataTable channel2FastFadeTime = new DataTable(FeatureSet.Dali207MC.Channel2FastFadeTimeMC);
            channel2FastFadeTime.Columns.Add(FeatureSet.Dali207MC.Channel2FastFadeTimeMC, typeof(byte));
            base.FeatureData.Add(FeatureSet.Dali207MC.Channel2FastFadeTimeMC, channel2FastFadeTime);

            DataTable channel2DimmingCurve = new DataTable(FeatureSet.Dali207MC.Channel2DimmingCurveMC);
            channel2DimmingCurve.Columns.Add(FeatureSet.Dali207MC.Channel2DimmingCurveMC, typeof(byte));
            base.FeatureData.Add(FeatureSet.Dali207MC.Channel2DimmingCurveMC, channel2DimmingCurve);

            DataTable channel3FastFadeTime = new DataTable(FeatureSet.Dali207MC.Channel3FastFadeTimeMC);
            channel3FastFadeTime.Columns.Add(FeatureSet.Dali207MC.Channel3FastFadeTimeMC, typeof(byte));
            base.FeatureData.Add(FeatureSet.Dali207MC.Channel3FastFadeTimeMC, channel3FastFadeTime);

            DataTable channel3DimmingCurve = new DataTable(FeatureSet.Dali207MC.Channel3DimmingCurveMC);
            channel3DimmingCurve.Columns.Add(FeatureSet.Dali207MC.Channel3DimmingCurveMC, typeof(byte));
            base.FeatureData.Add(FeatureSet.Dali207MC.Channel3DimmingCurveMC, channel3DimmingCurve);

            DataTable channel4FastFadeTime = new DataTable(FeatureSet.Dali207MC.Channel4FastFadeTimeMC);
            channel4FastFadeTime.Columns.Add(FeatureSet.Dali207MC.Channel4FastFadeTimeMC, typeof(byte));
            base.FeatureData.Add(FeatureSet.Dali207MC.Channel4FastFadeTimeMC, channel4FastFadeTime);

            DataTable channel4DimmingCurve = new DataTable(FeatureSet.Dali207MC.Channel4DimmingCurveMC);
            channel4DimmingCurve.Columns.Add(FeatureSet.Dali207MC.Channel4DimmingCurveMC, typeof(byte));
            base.FeatureData.Add(FeatureSet.Dali207MC.Channel4DimmingCurveMC, channel4DimmingCurve);

            // The four channel settings tables follow the same one-byte-column pattern. ReadValues
            // does not clear them.
            DataTable channelOneSettings = new DataTable(FeatureSet.Dali207MC.ChannelOneSettingsMC);
            channelOneSettings.Columns.Add(FeatureSet.Dali207MC.ChannelOneSettingsMC, typeof(byte));
            base.FeatureData.Add(FeatureSet.Dali207MC.ChannelOneSettingsMC, channelOneSettings);

            DataTable channelTwoSettings = new DataTable(FeatureSet.Dali207MC.ChannelTwoSettingsMC);
            channelTwoSettings.Columns.Add(FeatureSet.Dali207MC.ChannelTwoSettingsMC, typeof(byte));
            base.FeatureData.Add(FeatureSet.Dali207MC.ChannelTwoSettingsMC, channelTwoSettings);

            DataTable channelThreeSettings = new DataTable(FeatureSet.Dali207MC.ChannelThreeSettingsMC);
            channelThreeSettings.Columns.Add(FeatureSet.Dali207MC.ChannelThreeSettingsMC, typeof(byte));
            base.FeatureData.Add(FeatureSet.Dali207MC.ChannelThreeSettingsMC, channelThreeSettings);

            DataTable channelFourSettings = new DataTable(FeatureSet.Dali207MC.ChannelFourSettingsMC);
            channelFourSettings.Columns.Add(FeatureSet.Dali207MC.ChannelFourSettingsMC, typeof(byte));
            base.FeatureData.Add(FeatureSet.Dali207MC.ChannelFourSettingsMC, channelFourSettings);
        }

        #region Read/Write Values

        /// <summary>
        /// Read the configuration of the device.
        /// </summary>
        /// <param name="node">The Network node (feature) to be read from.</param>
        public void ReadValues(NetworkNode node)
        {
            // The tables are emptied right away, but the read itself runs later through the queue.
            // Until the queued action fills them, readers of FeatureData see empty fast-fade and
            // dimming-curve tables. Rows from an earlier read do not stay mixed in with the new
            // ones.
            base.FeatureData[FeatureSet.Dali207MC.Channel1FastFadeTimeMC].Clear();
            base.FeatureData[FeatureSet.Dali207MC.Channel1DimmingCurveMC].Clear();
            base.FeatureData[FeatureSet.Dali207MC.Channel2FastFadeTimeMC].Clear();
            base.FeatureData[FeatureSet.Dali207MC.Channel2DimmingCurveMC].Clear();
            base.FeatureData[FeatureSet.Dali207MC.Channel3FastFadeTimeMC].Clear();
            base.FeatureData[FeatureSet.Dali207MC.Channel3DimmingCurveMC].Clear();
            base.FeatureData[FeatureSet.Dali207MC.Channel4FastFadeTimeMC].Clear();
            base.FeatureData[FeatureSet.Dali207MC.Channel4DimmingCurveMC].Clear();

            // The lambda captures node and calls ReadValuesData only when the queue runs it. The
            // Values key and Read status label the queued action.
            QueueAction(() => ReadValuesData(node),
                FeatureSet.Dali207MC.Values, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Write the configuration to the device.
        /// </summary>
        /// <param name="values">Set of values to be written</param>
        /// <param name="node">The Network node (feature) to be written to.</param>        
        public void WriteValues(byte[] values, NetworkNode node)
        {
            // Any change the caller makes to the values array before the queued action runs is
            // seen by the write, because the lambda holds a reference to the array.
            QueueAction(() => WriteValuesData(values, node),
                FeatureSet.Dali207MC.Values, ReadWriteStatus.Write, node);

        }

        /// <summary>
        /// Queues the second-channel writer under the same Values key and Write status as
        /// WriteValues.
        /// </summary>
        public void WriteChannelValues(byte[] values, NetworkNode node)
        {
            QueueAction(() => WriteSecondChannelValuesData(values, node),
                FeatureSet.Dali207MC.Values, ReadWriteStatus.Write, node);

        }

        /// <summary>
        /// Queues the third-channel writer. Its entry differs from the other writes only in the
        /// delegate.
        /// </summary>
        public void Write3rdChannelValues(byte[] values, NetworkNode node)
        {
            QueueAction(() => WriteThirdChannelValuesData(values, node),
                FeatureSet.Dali207MC.Values, ReadWriteStatus.Write, node);

        }

        /// <summary>
        /// Queues the fourth-channel writer with the same key and status as the other write
        /// methods.
        /// </summary>
        public void Write4thChannelValues(byte[] values, NetworkNode node)
        {
            QueueAction(() => WriteFourthChannelValuesData(values, node),
                FeatureSet.Dali207MC.Values, ReadWriteStatus.Write, node);

        }
        #endregion
    }
}
