using System;

namespace MultiOne.Forms
{
    /// <summary>
    /// Result and message of one communication, passed from a view model to the panel that shows it.
    /// </summary>
    public class ParentFormCommunicationStatusEventArgs : EventArgs
    {
        public ParentFormCommunicationStatusEventArgs(string message, ParentUserForm.ComResult result)
        {
            Message = message;
            Result = result;
        }

        public string Message { get; }

        public ParentUserForm.ComResult Result { get; }
    }
}
