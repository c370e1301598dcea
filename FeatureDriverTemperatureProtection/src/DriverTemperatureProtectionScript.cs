/*
 * Abstract feature script for driver temperature protection that sets up one single-column data
 * table per setting and queues read and write actions against a network node. Subclasses supply
 * the abstract Apply methods, and the internal methods here only wrap them in QueueAction with a
 * feature key and a Read or Write status. Read requests clear the tables they feed before queuing,
 * so those tables hold only rows from the newest read. Write requests clear nothing.
 */
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

	/// <summary>
	/// Concrete subclasses must implement all five abstract Apply methods, and each one runs only
	/// as the body of a queued action.
	/// </summary>
	internal abstract class DriverTemperatureProtectionScript : FeatureGenerics.Scripts.FeatureScript
	{
    protected abstract void ApplyStartDim( NetworkNode node );

    protected abstract void ApplyEnabled( bool enabled, NetworkNode node );

    protected abstract void ApplyValues( NetworkNode node );

    protected abstract void ApplyTemperatureValues( NetworkNode node );

    protected abstract void ApplyValueMap( Dictionary<string, byte> values, NetworkNode node );

		/// <summary>
		/// Registers eight tables, each keyed and named by its setting, with one column of the same
		/// name. Enabled holds a bool, and the seven dim and temperature settings each hold a byte.
		/// No table is added under the Values or TemperatureValues keys, which only label the
		/// grouped queue actions below.
		/// </summary>
		internal DriverTemperatureProtectionScript(ICommunicationManager commManager) : base(commManager)
		{
      FeatureData.Add(FeatureSet.DriverTemperatureProtection.Enabled, new DataTable(FeatureSet.DriverTemperatureProtection.Enabled) 
      { 
      	Columns = { { FeatureSet.DriverTemperatureProtection.Enabled, typeof(bool) } }
      });

      FeatureData.Add(FeatureSet.DriverTemperatureProtection.StartDim, new DataTable(FeatureSet.DriverTemperatureProtection.StartDim) 
      { 
      	Columns =  { { FeatureSet.DriverTemperatureProtection.StartDim, typeof(byte) } } 
      });

      FeatureData.Add(FeatureSet.DriverTemperatureProtection.StopDim, new DataTable(FeatureSet.DriverTemperatureProtection.StopDim) 
      { 
      	Columns =  { { FeatureSet.DriverTemperatureProtection.StopDim, typeof(byte) } } 
      });

      FeatureData.Add(FeatureSet.DriverTemperatureProtection.ShutDown, new DataTable(FeatureSet.DriverTemperatureProtection.ShutDown) 
      { 
      	Columns =  { { FeatureSet.DriverTemperatureProtection.ShutDown, typeof(byte) } } 
      });

      FeatureData.Add(FeatureSet.DriverTemperatureProtection.DimLevel, new DataTable(FeatureSet.DriverTemperatureProtection.DimLevel) 
      { 
      	Columns =  { { FeatureSet.DriverTemperatureProtection.DimLevel, typeof(byte) } } 
      });

      FeatureData.Add(FeatureSet.DriverTemperatureProtection.TMaxStart, new DataTable(FeatureSet.DriverTemperatureProtection.TMaxStart) 
      { 
      	Columns =  { { FeatureSet.DriverTemperatureProtection.TMaxStart, typeof(byte) } } 
      });

      FeatureData.Add(FeatureSet.DriverTemperatureProtection.TMaxStop, new DataTable(FeatureSet.DriverTemperatureProtection.TMaxStop) 
      { 
      	Columns =  { { FeatureSet.DriverTemperatureProtection.TMaxStop, typeof(byte) } } 
      });

      FeatureData.Add(FeatureSet.DriverTemperatureProtection.TMaxShutdown, new DataTable(FeatureSet.DriverTemperatureProtection.TMaxShutdown) 
      { 
      	Columns =  { { FeatureSet.DriverTemperatureProtection.TMaxShutdown, typeof(byte) } } 
      });

		}

    internal void QueueEnabledRead( NetworkNode node )
    {
      // Clearing first drops the old value so only the fresh read fills the table.
      FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Clear();
      QueueAction(() => ApplyStartDim(node), FeatureSet.DriverTemperatureProtection.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Unlike the read path, no table is cleared before this write is queued.
    /// </summary>
    internal void QueueEnabledApply( bool enabled, NetworkNode node )
    {
      QueueAction(() => ApplyEnabled(enabled, node), FeatureSet.DriverTemperatureProtection.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Clears the four tables that a Values read feeds, then queues a single read under the grouped
    /// Values key, so all four refresh from one queue entry.
    /// </summary>
    internal void RefreshValues( NetworkNode node )
    {
      FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Clear();
      FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Clear();
      FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Clear();
      FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Clear();
      QueueAction(() => ApplyValues(node), FeatureSet.DriverTemperatureProtection.Values, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Uses the same pattern for the three temperature thresholds: it clears TMaxStart, TMaxStop
    /// and TMaxShutdown, then queues one read under TemperatureValues.
    /// </summary>
    internal void ResetTemperatureTables( NetworkNode node )
    {
      FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStart].Clear();
      FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStop].Clear();
      FeatureData[FeatureSet.DriverTemperatureProtection.TMaxShutdown].Clear();
      QueueAction(() => ApplyTemperatureValues(node), FeatureSet.DriverTemperatureProtection.TemperatureValues, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// The lambda captures the dictionary reference, so any change made to it before the queued
    /// action runs is what gets applied. This write shares the Values key with RefreshValues but
    /// carries Write status.
    /// </summary>
    internal void QueueValueMapApply( Dictionary<string, byte> values, NetworkNode node )
    {
      QueueAction(() => ApplyValueMap(values, node), FeatureSet.DriverTemperatureProtection.Values, ReadWriteStatus.Write, node);
    }

	}
