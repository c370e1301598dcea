/*
 * Base class for multi-config-mode feature scripts. The constructor registers ten tables in the
 * inherited FeatureData map, each with a single Byte column and each keyed and named by the same
 * FeatureSet constant. One table holds the configuration mode and nine hold the configuration
 * values. The public read methods clear the tables they will refill. Each public method then hands
 * QueueAction a closure over a version-specific abstract method, together with a feature key, a
 * ReadWriteStatus and the target node. Subclasses do the device access and fill the tables when
 * responses arrive.
 */
using System;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using Utility;

namespace FeatureMultiConfigMode
{
    public abstract class MultiConfigModeScript : FeatureScript
    {
        /// <summary>
        /// Runs after the FeatureScript constructor, so FeatureData is already available here.
        /// Later reads and parsers index FeatureData by exactly these keys, so every key they use
        /// must be added in this block.
        /// </summary>
        public MultiConfigModeScript(ICommunicationManager commManager)
            :base(commManager)
        {            
            //ConfigurationMode
            DataTable dtConfigurationMode = new DataTable(FeatureSet.MultiConfigMode.ConfigurationMode);
            // The column name equals the table name, so a value is read back by the same key at
            // both levels.
            dtConfigurationMode.Columns.Add(FeatureSet.MultiConfigMode.ConfigurationMode, typeof(Byte));
            this.FeatureData.Add(FeatureSet.MultiConfigMode.ConfigurationMode, dtConfigurationMode);

            //OneOf207
            DataTable dtOnef207 = new DataTable(FeatureSet.MultiConfigMode.OneOf207);
            dtOnef207.Columns.Add(FeatureSet.MultiConfigMode.OneOf207, typeof(Byte));
            this.FeatureData.Add(FeatureSet.MultiConfigMode.OneOf207, dtOnef207);

            //TwoOf207
            DataTable dtTwof207 = new DataTable(FeatureSet.MultiConfigMode.TwoOf207);
            dtTwof207.Columns.Add(FeatureSet.MultiConfigMode.TwoOf207, typeof(Byte));
            this.FeatureData.Add(FeatureSet.MultiConfigMode.TwoOf207, dtTwof207);

            //ThreeOf207
            DataTable dtThreef207 = new DataTable(FeatureSet.MultiConfigMode.ThreeOf207);
            dtThreef207.Columns.Add(FeatureSet.MultiConfigMode.ThreeOf207, typeof(Byte));
            this.FeatureData.Add(FeatureSet.MultiConfigMode.ThreeOf207, dtThreef207);

            //FourOf207
            DataTable dtFourf207 = new DataTable(FeatureSet.MultiConfigMode.FourOf207);
            dtFourf207.Columns.Add(FeatureSet.MultiConfigMode.FourOf207, typeof(Byte));
            this.FeatureData.Add(FeatureSet.MultiConfigMode.FourOf207, dtFourf207);

            //OneOf209TC
            DataTable dt209TC = new DataTable(FeatureSet.MultiConfigMode.OneOf209TC);
            dt209TC.Columns.Add(FeatureSet.MultiConfigMode.OneOf209TC, typeof(Byte));
            this.FeatureData.Add(FeatureSet.MultiConfigMode.OneOf209TC, dt209TC);

            //TwoOf209TC
            DataTable dt2093TC = new DataTable(FeatureSet.MultiConfigMode.TwoOf209TC);
            dt2093TC.Columns.Add(FeatureSet.MultiConfigMode.TwoOf209TC, typeof(Byte));
            this.FeatureData.Add(FeatureSet.MultiConfigMode.TwoOf209TC, dt2093TC);

            //OneOf209RGBWAF
            DataTable dtOnef209RGBWAF = new DataTable(FeatureSet.MultiConfigMode.OneOf209RGBWAF);
            dtOnef209RGBWAF.Columns.Add(FeatureSet.MultiConfigMode.OneOf209RGBWAF, typeof(Byte));
            this.FeatureData.Add(FeatureSet.MultiConfigMode.OneOf209RGBWAF, dtOnef209RGBWAF);

            //OneOf209RGBWAFPlusXY
            DataTable dtOnef209RGBWAFPlusXY = new DataTable(FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY);
            dtOnef209RGBWAFPlusXY.Columns.Add(FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY, typeof(Byte));
            this.FeatureData.Add(FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY, dtOnef209RGBWAFPlusXY);

            //OneOf207PlusOneOf209TC
            DataTable dtOf207PlusOneOf209 = new DataTable(FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC);
            dtOf207PlusOneOf209.Columns.Add(FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC, typeof(Byte));
            this.FeatureData.Add(FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC, dtOf207PlusOneOf209);
        }

        #region Abstract

        /// <summary>
        /// Implementations start the device read of the current mode and add its value as a row to
        /// the ConfigurationMode table.
        /// </summary>
        protected abstract void ReadValuesData(NetworkNode node);

        /// <summary>
        /// Receives the byte array passed to WriteValues unchanged.
        /// </summary>
        protected abstract void WriteValuesData(Byte[] values, NetworkNode node);

        /// <summary>
        /// Implementations fill the nine configuration tables that ReadConfigurationValues clears
        /// beforehand.
        /// </summary>
        protected abstract void ReadConfiguraionValuesData(NetworkNode node);

        #endregion

        #region Public Methods

        /// <summary>
        /// Clearing happens before queueing, so the table stays empty until the queued read parses
        /// a response. If no response arrives, no old value is left behind.
        /// </summary>
        public void ReadValues(NetworkNode node)
        {
            this.FeatureData[FeatureSet.MultiConfigMode.ConfigurationMode].Clear();
            this.QueueAction(() => this.ReadValuesData(node), FeatureSet.MultiConfigMode.ConfigurationMode, ReadWriteStatus.Read, node);
        }
        public void ReadConfigurationValues(NetworkNode node)
        {
            // All nine configuration tables are emptied. The action is then queued under
            // MultiConfigValues, a key for which this constructor adds no table.
            this.FeatureData[FeatureSet.MultiConfigMode.OneOf209TC].Clear();
            this.FeatureData[FeatureSet.MultiConfigMode.OneOf207].Clear();
            this.FeatureData[FeatureSet.MultiConfigMode.TwoOf207].Clear();
            this.FeatureData[FeatureSet.MultiConfigMode.TwoOf209TC].Clear();
            this.FeatureData[FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY].Clear();
            this.FeatureData[FeatureSet.MultiConfigMode.OneOf209RGBWAF].Clear();
            this.FeatureData[FeatureSet.MultiConfigMode.ThreeOf207].Clear();
            this.FeatureData[FeatureSet.MultiConfigMode.FourOf207].Clear();
            this.FeatureData[FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC].Clear();
            // The closure captures node, so the queued read targets the node given to this call
            // even if it runs later.
            this.QueueAction(() => this.ReadConfiguraionValuesData(node), FeatureSet.MultiConfigMode.MultiConfigValues, ReadWriteStatus.Read, node);                               
        }
        /// <summary>
        /// The write is queued with Write status, while reads use Read.
        /// </summary>
        public void WriteValues(Byte[] values, NetworkNode node)
        {            
            // A write does not clear ConfigurationMode. The table keeps the last read value until
            // ReadValues runs again.
            this.QueueAction(() => this.WriteValuesData(values, node), FeatureSet.MultiConfigMode.ConfigurationMode, ReadWriteStatus.Write, node);           

        }
        #endregion
    }
}
