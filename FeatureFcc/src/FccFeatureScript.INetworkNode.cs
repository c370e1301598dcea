/*
 * Supplies the helpers that append values to the per-setting FeatureData tables, along with the
 * private table creation, range test and byte conversion used by the request methods. Each table
 * holds a single column named after its key, so each Add*Row call appends one single-value row to
 * that setting's table.
 */
using System;
using System.Linq;
using System.Data;
using FeatureGenerics;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using Utility;
using NetworkLayout;

internal abstract partial class FccTestScript : FeatureScript
{
    protected void AddEnabledFccRow(bool enableFcc)
    {
        FeatureData[FeatureSet.Fcc.Enabled].Rows.Add(enableFcc);
    }

    protected void AddFccTestIdRow(byte fccTestId)
    {
        FeatureData[FeatureSet.Fcc.TestId].Rows.Add(fccTestId);
    }

    protected void AddZigbeeChannelRow(byte zigbeeChannel)
    {
        FeatureData[FeatureSet.Fcc.ZigBeeChannel].Rows.Add(zigbeeChannel);
    }

    protected void AddTxPowerRow(byte txPower)
    {
        FeatureData[FeatureSet.Fcc.TxPower].Rows.Add(txPower);
    }

    protected void AddLightLevelRow(byte lightLevel)
    {
        FeatureData[FeatureSet.Fcc.LightLevel].Rows.Add(lightLevel);
    }

    protected void AddCrcRow(byte crcValue)
    {
        FeatureData[FeatureSet.Fcc.Crc].Rows.Add(crcValue);
    }

    private void InitializeFeatureData(
                  string datatableNameFromFeature, Type dataColumnType)
    {
        FeatureData.Add(datatableNameFromFeature,
             CreateDataTable(datatableNameFromFeature, dataColumnType));
    }

    /// <summary>
    /// The table and its only column share the given name, which is also the key the table is
    /// stored under in FeatureData.
    /// </summary>
    private DataTable CreateDataTable(
        string datatableNameFromFeature, Type dataColumnType)
    {
        DataTable onOffEndpointsTable = new DataTable(datatableNameFromFeature);

        onOffEndpointsTable.Columns.Add(datatableNameFromFeature,
                                             dataColumnType);
        return onOffEndpointsTable;
    }

    /// <summary>
    /// Inclusive at both ends: with low 11 and high 26, items 11 and 26 return true and 27 returns
    /// false.
    /// </summary>
    private bool IsIn(byte item, byte low, byte high)
    {
        if ((item >= low) && (item <= high))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Tests membership in the listed values rather than a range; the Send methods' byte calls bind
    /// to the range overload above, not this one.
    /// </summary>
    private bool IsIn<T>(T item, params T[] set)
    {
        return set.Contains(item);
    }

    /// <summary>
    /// Convert.ToByte throws OverflowException for values outside 0..255, such as -1 or 256; that
    /// exception is rethrown as an ArgumentException whose message includes the value and the
    /// caller's parameter name, with the original kept as the inner exception.
    /// </summary>
    private byte MakeByte(int convertFrom, string nameOfParameter)
    {
        try
        {
            return Convert.ToByte(convertFrom);
        }
        catch (OverflowException e)
        {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Script_FeatureValueNotValidByte,
                    convertFrom, nameOfParameter), "convertFrom", e);
        }
    }
}
