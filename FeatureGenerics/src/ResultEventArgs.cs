using System;

namespace FeatureGenerics
{
    /// <summary>
    /// How a feature's read, write or other action ended.
    /// </summary>
    public enum Success
    {
        Ok,
        Warning,
        Error,
        Failed,
        /// <summary>A feature the action cannot do without failed.</summary>
        MandatoryFailed,
        /// <summary>A feature the action can do without failed.</summary>
        OptionalFailed,
        /// <summary>Failed, but a retry can recover it.</summary>
        RecoverableFailed,
        /// <summary>The action was cancelled; Cancel is the name some handlers use.</summary>
        Cancelled,
        /// <summary>No result was set.</summary>
        NotSet,
        /// <summary>The action was stopped before it ended.</summary>
        Stopped,
        /// <summary>The action failed beyond recovery.</summary>
        Fatal,
        /// <summary>The batch holds devices of other feature versions.</summary>
        BatchVersionsMismatch,
        /// <summary>The batch holds devices of another hardware type.</summary>
        BatchHardwareTypeMismatch,
        /// <summary>Other names the handlers use for Ok, Failed and Cancelled.</summary>
        OK = Ok,
        Failure = Failed,
        Cancel = Cancelled
    }

    /// <summary>
    /// The action a result belongs to.
    /// </summary>
    public enum CommunicationAction
    {
        Read,
        Write,
        Reset,
        Program,
        Verify,
        Calculate,
        Error,
        ReadingFeatureFromDevice,
        WritingFeatureToDevice,
        ReadingVerificationFromDevice,
        WritingVerificationToDevice,
        VerifyingReadFromDevice
    }

    /// <summary>
    /// Result of one feature's action, with the message (and for errors the title) to show.
    /// </summary>
    public class ResultEventArgs : EventArgs
    {
        public ResultEventArgs()
        {
        }

        public ResultEventArgs(string featureName, Success success, string message, CommunicationAction communicationAction, string title = null)
        {
            FeatureName = featureName;
            Success = success;
            Message = message;
            CommunicationAction = communicationAction;
            Title = title;
        }

        public string FeatureName { get; set; }

        public Success Success { get; set; }

        public string Message { get; set; }

        public CommunicationAction CommunicationAction { get; set; }

        public string Title { get; set; }
    }
}
