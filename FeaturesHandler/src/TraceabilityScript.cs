using CommLayer;
using NetworkLayout;
using Utility;

/// <summary>
/// Abstract implementation for each script handeler with traceability
/// support to inherrit from
/// </summary>
internal abstract class TraceabilityScript : FeatureGenerics.Scripts.FeatureScript
{
    /// <summary>
    /// Default constructor
    /// </summary>
    /// <param name="commManager">Interface to the communication layer</param>
    internal TraceabilityScript(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Get the traceability data for the diagnostic interface
    /// </summary>
    internal abstract FeaturesHandler.TraceabilityData Traceability { get; }

    /// <summary>
    /// Record the traceability data
    /// </summary>
    /// <param name="programmerType">Programmer type</param>
    /// <param name="interfaceType">Interface type</param>
    /// <param name="userId">User identifier</param>
    /// <param name="programmerVersion">Programmer version</param>
    /// <param name="timeStamp">Actual time stamp</param>
    /// <param name="node">Dali device</param>
    internal abstract void RecordTraceability(int programmerType, int interfaceType, long userId,
        SimpleVersion programmerVersion, int timeStamp, NetworkNode node);

    /// <summary>
    /// Read the traceability data
    /// </summary>
    /// <param name="node">Dali device</param>
    internal abstract void ReadTraceabilityData(NetworkNode node);
}
