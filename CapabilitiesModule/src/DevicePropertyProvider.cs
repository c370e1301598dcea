/*
 * Supplies the device property list by overriding the descriptor provider's AddProperties hook and
 * appending seventeen NamedProperty entries. Each entry pairs a ConfigParameter cast from a
 * ConstantTable value with two more ConstantTable values passed straight to the NamedProperty
 * constructor. Entries are appended in source order, after whatever the list already holds.
 */
using System.Collections.Generic;

class DevicePropertyProvider : DescriptorProvider
{
    /// <summary>
    /// The base AddProperties is not called, so these are the only entries this hook contributes.
    /// </summary>
    protected override void AddProperties(List<PropertyEntry> propertyData)
    {
        // The first two entries and the last one pass ConstantTable.Get(5) as the third argument,
        // and all the others pass ConstantTable.Get(0).
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(98), ConstantTable.Get(10), ConstantTable.Get(5)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(102), ConstantTable.Get(7), ConstantTable.Get(5)));
        // Entries are not sorted by parameter id, so reordering these lines changes the order of
        // the resulting list.
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(128), ConstantTable.Get(30), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(106), ConstantTable.Get(6), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(100), ConstantTable.Get(82), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(107), ConstantTable.Get(11), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(104), ConstantTable.Get(45), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(127), ConstantTable.Get(44), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(105), ConstantTable.Get(84), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(109), ConstantTable.Get(34), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(112), ConstantTable.Get(29), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(116), ConstantTable.Get(27), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(113), ConstantTable.Get(49), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(117), ConstantTable.Get(51), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(114), ConstantTable.Get(37), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(121), ConstantTable.Get(33), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(122), ConstantTable.Get(40), ConstantTable.Get(5)));
    }
}
