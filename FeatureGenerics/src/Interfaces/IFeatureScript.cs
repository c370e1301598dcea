using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics.Scripts;

namespace FeatureGenerics.Interfaces
{
    /// <summary>
    /// A feature's device script as its data handler sees it: the tables it fills, the banks it
    /// uses and the events that end a read, write or reset.
    /// </summary>
    public interface IFeatureScript
    {
        event EventHandler<FeatureEventArgs> FeatureReceived;

        event EventHandler<FeatureEventArgs> FeatureWritten;

        event EventHandler<FeatureEventArgs> FeatureReset;

        DataTable GetData(string featureName);

        List<ushort> UsedMemoryBanks();
    }
}
