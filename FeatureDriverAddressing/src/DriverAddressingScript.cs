/*
 * Defines an abstract feature script that keeps three data tables (DMX address, personality and
 * grouping) in the base FeatureData and turns each read or write request into a queued action.
 * Each Request or Set method clears the matching table, and each Set method first checks its
 * inputs. It then hands QueueAction a closure that calls the protected Read or Write hook,
 * together with the table key, the direction and the node. Subclasses supply the hooks, and the
 * personality hooks default to doing nothing.
 */
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using static Utility.FeatureSet;
using CommLayer;

internal abstract class DriverAddressingScript : FeatureScript
{
    protected DriverAddressingScript(ICommunicationManager commManager) :
        base(commManager)
    {
        // The table name and its single column both use the same key that indexes FeatureData, so
        // consumers find the table and its column under one name.
        var dataTable = new DataTable(DriverAddressing.DmxAddress);
        dataTable.Columns.Add(DriverAddressing.DmxAddress, typeof(int));
        base.FeatureData.Add(DriverAddressing.DmxAddress, dataTable);

        dataTable = new DataTable(DriverAddressing.Personality);
        dataTable.Columns.Add(DriverAddressing.Personality, typeof(byte));
        base.FeatureData.Add(DriverAddressing.Personality, dataTable);

        // The grouping table is stored under the Grouping key but holds two columns, one for size
        // and one for address.
        dataTable = new DataTable(DriverAddressing.Grouping);
        dataTable.Columns.Add(DriverAddressing.GroupSize, typeof(int));
        dataTable.Columns.Add(DriverAddressing.GroupAddress, typeof(int));
        base.FeatureData.Add(DriverAddressing.Grouping, dataTable);
    }

    internal void RequestDmxAddress(NetworkNode node)
    {
        // Clearing before queueing drops rows from an earlier result, so a later read does not
        // show stale values; the read itself runs only when the queued action executes.
        base.FeatureData[DriverAddressing.DmxAddress].Clear();
        // The lambda captures node, so the hook receives the node passed to this call whenever the
        // queued action runs.
        base.QueueAction(new Action(() =>
        {
            this.ReadDmxAddress(node);
        }), DriverAddressing.DmxAddress, ReadWriteStatus.Read, node);
    }

    internal void RequestPersonality(NetworkNode node)
    {
        base.FeatureData[DriverAddressing.Personality].Clear();
        base.QueueAction(new Action(() =>
        {
            this.ReadPersonality(node);
        }), DriverAddressing.Personality, ReadWriteStatus.Read, node);
    }

    internal void RequestGrouping(NetworkNode node)
    {
        base.FeatureData[DriverAddressing.Grouping].Clear();
        base.QueueAction(new Action(() =>
        {
            this.ReadGrouping(node);
        }), DriverAddressing.Grouping, ReadWriteStatus.Read, node);
    }

    internal void SetDmxAddress(int dmxAddress, NetworkNode node)
    {
        // The accepted range is 0 to 1023. For example, 1024 fails the second check, and 1023 is
        // reported as the limit in the message.
        if (dmxAddress < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(dmxAddress), 0));
        }
        else if (dmxAddress > 1024 - 1)
        {
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(dmxAddress), 1024 - 1));
        }

        base.FeatureData[DriverAddressing.DmxAddress].Clear();
        base.QueueAction(new Action(() =>
        {
            this.WriteDmxAddress(dmxAddress, node);
        }), DriverAddressing.DmxAddress, ReadWriteStatus.Write, node);
    }

    internal void SetPersonality(byte personality, NetworkNode node)
    {
        base.FeatureData[DriverAddressing.Personality].Clear();
        base.QueueAction(new Action(() =>
        {
            this.WritePersonality(personality, node);
        }), DriverAddressing.Personality, ReadWriteStatus.Write, node);
    }

    internal void SetGrouping(int groupSize, int groupAddress, NetworkNode node)
    {
        // byte.MaxValue is 255 and var makes this a byte, which is promoted to int in the
        // comparisons below, so both values are limited to 0 to 255.
        var maxGroupSize = byte.MaxValue;

        if (groupSize < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(groupSize), 0));
        }
        else if (groupSize > maxGroupSize)
        {
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(groupSize), maxGroupSize));
        }

        if (groupAddress < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(groupAddress), 0));
        }
        else if (groupAddress > maxGroupSize)
        {
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(groupAddress), maxGroupSize));
        }

        // The address may not exceed the size. Size 4 with address 5 is rejected, address 4 is
        // accepted, and 0 with 0 passes.
        if (groupAddress > groupSize)
        {
            // Here the limit slot of the message gets text such as "5 > 4" instead of a numeric
            // bound.
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                nameof(groupAddress), $"{groupAddress} > {groupSize}"));
        }

        base.FeatureData[DriverAddressing.Grouping].Clear();
        base.QueueAction(new Action(() =>
        {
            this.WriteGrouping(groupSize, groupAddress, node);
        }), DriverAddressing.Grouping, ReadWriteStatus.Write, node);
    }

    protected abstract void ReadDmxAddress(NetworkNode node);

    /// <summary>
    /// This is virtual with an empty body, so subclasses need not override it; a queued personality
    /// read then completes without touching the table.
    /// </summary>
    protected virtual void ReadPersonality(NetworkNode node)
    {
    }

    protected abstract void ReadGrouping(NetworkNode node);

    protected abstract void WriteDmxAddress(int dmxAddress, NetworkNode node);

    protected virtual void WritePersonality(byte personality, NetworkNode node)
    {
    }

    protected abstract void WriteGrouping(int groupSize, int groupAddress, NetworkNode node);
}
