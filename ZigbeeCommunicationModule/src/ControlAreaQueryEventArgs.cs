/*
 * Returns the node-to-room pairs from a control-area query as a list of ControlAreaNode2, plus the
 * Result.
 */
using System.Collections.Generic;
using ZigbeeCommunicationModule;

internal class ControlAreaQueryEventArgs : DeviceEventArgs {
    internal ControlAreaQueryEventArgs(List<ControlAreaNode2> nodes, Result commResult) : base(commResult) {

        this.Nodes = nodes;
    }

    // ========================================================================================

    internal List<ControlAreaNode2> Nodes {get; set;}
}
