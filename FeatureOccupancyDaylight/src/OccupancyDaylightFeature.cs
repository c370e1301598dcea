using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;

internal abstract class OccupancyDaylightFeature : FeatureScript
{
    /// <summary>
    /// Initializes a new instance of the <see cref="OccupancyDaylightFeature"/> class.
    /// </summary>
    /// <param name="commManager">Communication manager object.</param>
    protected OccupancyDaylightFeature(ICommunicationManager commManager) :
        base(commManager)
    {
        // One table holds a node's settings and is registered in FeatureData under the same Values
        // key that every method here uses. Its column order is positional: AddSettingsRow passes
        // its arguments to Rows.Add in this order, so a moved or added column must be matched
        // there.
        DataTable values = new DataTable(Utility.FeatureSet.OccupancyDaylight.Values);

        //Add the parameter columns
        values.Columns.Add(Utility.FeatureSet.OccupancyDaylight.HoldTime, typeof(int));
        values.Columns.Add(Utility.FeatureSet.OccupancyDaylight.ProlongTime, typeof(int));
        values.Columns.Add(Utility.FeatureSet.OccupancyDaylight.GraceFading, typeof(int));
        values.Columns.Add(Utility.FeatureSet.OccupancyDaylight.BackgroundLightLevel, typeof(int));
        // The three flags are bool columns, so AddSettingsRow must pass its booleans last, in this
        // order.
        values.Columns.Add(Utility.FeatureSet.OccupancyDaylight.LedIndicator, typeof(bool));
        values.Columns.Add(Utility.FeatureSet.OccupancyDaylight.Occupancy, typeof(bool));
        values.Columns.Add(Utility.FeatureSet.OccupancyDaylight.DaylightBasedControl, typeof(bool));

        //Add the feature data
        FeatureData.Add(Utility.FeatureSet.OccupancyDaylight.Values, values);
    }

    /// <summary>
    ///     Retrieves the feature values from the node and populates the feature data.
    /// </summary> 
    /// <param name="node">
    ///     Network node being read.
    /// </param>
    internal void RefreshNodeData(NetworkNode node)
    {
        // Emptied before the read is queued, so until the queued read adds a row the table shows
        // no values rather than earlier ones.
        FeatureData[Utility.FeatureSet.OccupancyDaylight.Values].Clear();
        // The read is queued under the Values key for this node instead of running here.
        QueueAction(() => this.OnReadFeatureData(node),
                    Utility.FeatureSet.OccupancyDaylight.Values,
                    (ReadWriteStatus)ConstantTable.nq(1),
                    node);
    }

    /// <summary>
    ///     Writes the feature values to the node.
    /// </summary>
    /// <param name="holdTime">Parameter value of the hold time parameter.</param>
    /// <param name="prolongTime">Parameter value of the prolong time parameter.</param>      
    /// <param name="graceFading">Parameter value of the grace fading.</param>     
    /// <param name="backgroundLightLevel">Parameter value of the background light level.</param>        
    /// <param name="ledIndicator">Parameter value of the LED indicator parameter.</param>     
    /// <param name="occupancy">Parameter value of the occupancy parameter.</param> 
    /// <param name="daylightBasedControl">Parameter value of the daylight based control parameter.</param> 
    /// <param name="node">Network node value.</param>
    internal void WriteOccupancySettings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel,
                                   bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node)
    {
        // Cleared before any check, so a rejected write also leaves the table empty until the next
        // read.
        FeatureData[Utility.FeatureSet.OccupancyDaylight.Values].Clear();

        // Checks run in a fixed order: hold, prolong, grace fading, background level. The first
        // value out of range throws ArgumentException with that parameter's resource texts and
        // nothing is queued. The boolean flags are not checked.
        if (holdTime >= ConstantTable.nq(0) &&
            holdTime <= ConstantTable.nq(10))
        {
            // A rejection here throws before grace fading and background level are looked at.
            if (!(prolongTime >= ConstantTable.nq(2) &&
                 (prolongTime <= ConstantTable.nq(4) || prolongTime == ConstantTable.nq(3))))
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                            ResourceIdTable.nn(17940), ResourceIdTable.nn(17960)));
            }
            else
            {                   
                if (graceFading >= ConstantTable.nq(2) &&
                    graceFading <= ConstantTable.nq(11))

                {
                    if (!(backgroundLightLevel >= ConstantTable.nq(2) &&
                    backgroundLightLevel <= ConstantTable.nq(12)))
                    {
                        throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                           ResourceIdTable.nn(18124), ResourceIdTable.nn(18137)));
                    }
                    else
                    {
                        // The lambda captures the checked values and the node, and the write is
                        // queued under the same Values key as reads.
                        QueueAction(() => this.ApplySettings(holdTime, prolongTime, graceFading, backgroundLightLevel, ledIndicator, occupancy,
                                       daylightBasedControl, node), Utility.FeatureSet.OccupancyDaylight.Values,
                        (ReadWriteStatus)ConstantTable.nq(7), node);

                    }
                }
                else
                {

                    throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                 ResourceIdTable.nn(17955), ResourceIdTable.nn(17975)));
                }

            }
        }
        else
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                       ResourceIdTable.nn(17925), ResourceIdTable.nn(17950)));
        }
    }

    /// <summary>
    ///     Adds the feature values as a row to the feature data.
    /// </summary>
    /// <param name="holdTime">Parameter value of the hold time parameter.</param>
    /// <param name="prolongTime">Parameter value of the prolong time parameter.</param>      
    /// <param name="graceFading">Parameter value of the grace fading.</param>     
    /// <param name="backgroundLightLevel">Parameter value of the background light level.</param>        
    /// <param name="ledIndicator">Parameter value of the LED indicator parameter.</param>     
    /// <param name="occupancy">Parameter value of the occupancy parameter.</param> 
    /// <param name="daylightBasedControl">Parameter value of the daylight based control parameter.</param> 
    protected void AddSettingsRow(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel,
                                   bool ledIndicator, bool occupancy, bool daylightBasedControl)
    {
        // Rows.Add maps the arguments by position onto the constructor's columns and throws if
        // their count or types do not fit.
        DataRowCollection rows = FeatureData[Utility.FeatureSet.OccupancyDaylight.Values].Rows;
        rows.Add(holdTime, prolongTime, graceFading, backgroundLightLevel, ledIndicator, occupancy, daylightBasedControl);
    }

    /// <summary>
    ///     Retrieves the feature values from the node and populates the feature data.
    /// </summary> 
    /// <param name="node">
    ///     Network node being read.
    /// </param>
    protected abstract void OnReadFeatureData(NetworkNode node);

    /// <summary>
    ///     Writes the feature values to the node.
    /// </summary>
    /// <param name="holdTime">Parameter value of the hold time parameter.</param>
    /// <param name="prolongTime">Parameter value of the prolong time parameter.</param>      
    /// <param name="graceFading">Parameter value of the grace fading.</param>     
    /// <param name="backgroundLightLevel">Parameter value of the background light level.</param>        
    /// <param name="ledIndicator">Parameter value of the LED indicator parameter.</param>     
    /// <param name="occupancy">Parameter value of the occupancy parameter.</param> 
    /// <param name="daylightBasedControl">Parameter value of the daylight based control parameter.</param> 
    /// <param name="node">Network node value.</param>
    protected abstract void ApplySettings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel,
                                   bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node);

    /// <summary>
    ///     Gets the specific response associated with the message sent earlier to the device.
    /// </summary>
    /// <param name="message">
    ///     The response message from the device.
    /// </param>
    protected abstract void HandleMessage(CommunicationMessage message);
}
