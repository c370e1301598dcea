/*
 * Event data carrying a communication outcome and its accompanying status text.
 */
using System;

namespace MultiOne.Forms
{
    public class CommunicationStatusEventArgs : EventArgs
    {
        public ParentUserForm.ComResult Result { get; set; }

        public string Message { get; set; }
    }
}
