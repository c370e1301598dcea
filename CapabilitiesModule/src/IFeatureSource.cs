/*
 * Contract for a source that returns its capabilities as a list.
 */
using System.Collections.Generic;

internal interface IFeatureSource
{
    List<Capability> GetCapabilities();
}
