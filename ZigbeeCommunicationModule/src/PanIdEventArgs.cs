/*
 * Reports a 64-bit PAN id without any Result; the private setter keeps it fixed after
 * construction.
 */
using System;

internal class PanIdEventArgs : EventArgs {

    // ========================================================================================

    internal PanIdEventArgs(ulong panId) => this.PanId = panId;

    // ========================================================================================

    internal ulong PanId {get; private set;}
}
