/*
 * Reports firmware progress as an int that only the constructor sets.
 */
using System;

internal class FirmwareProgressEventArgs : EventArgs {
    internal FirmwareProgressEventArgs(int progress) => this.Progress = progress;

    internal int Progress {get; private set;}
}
