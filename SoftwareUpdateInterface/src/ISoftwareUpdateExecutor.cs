using System;
using System.Threading;
using DeviceLayerInterface;

namespace SoftwareUpdateInterface
{
    /// <summary>
    /// Runs a software update over one kind of network: loads the update file, takes the devices
    /// and updates the selected ones, reporting progress as it goes.
    /// </summary>
    public interface ISoftwareUpdateExecutor
    {
        event EventHandler UpdateStarted;
        event EventHandler UpdateFinished;
        event EventHandler<ProgressDetailsEventArgs> ProgressChanged;

        ISoftwareUpdateViewModel ViewModel { get; }

        bool IsUpdating { get; }

        /// <summary>
        /// File dialog filter of the update files this executor reads.
        /// </summary>
        string GetAcceptedFileTypes { get; }

        int UpdateExecutionTryCount { get; }

        void SetCancellationToken(CancellationToken token);

        /// <summary>
        /// Starts the update of the selected devices; UpdateFinished tells when it is done.
        /// </summary>
        void Update(CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null);

        void LoadFromFile(string fileName);

        void AddDevice(IDevice device);

        void ClearDevices();

        bool ShowAccessLevelForm();

        bool ShowAttempt();
    }
}
