/*
 * Turns Windows device-change messages reaching this form's window into a throttled UsbEvent. An
 * accepted message starts a background thread that raises UsbEvent one second later.
 * CreateWindowHandle must run first, or no messages arrive.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace MultiOne
{
    internal class UsbEventListener : Form
    {
        private const int WM_DEVICECHANGE = 0x0219;
        /// <summary>
        /// 10,000,000 ticks of 100 ns is one second. Messages within a second of the last handled
        /// one are dropped.
        /// </summary>
        private const int EVENT_DELAY_TICKS = 10000000;

        /// <summary>
        /// Starts at construction, so messages in the first second after creation are dropped too.
        /// </summary>
        private DateTime _timeStampLastDeviceChangeEventHandled = DateTime.Now;

        internal event EventHandler UsbEvent;

        internal void CreateWindowHandle()
        {
            CreateHandle();            
        }

        protected override void WndProc(ref Message m)
        {           
            if (m.Msg == WM_DEVICECHANGE)
            {
                if ((DateTime.Now.Ticks - _timeStampLastDeviceChangeEventHandled.Ticks) >= EVENT_DELAY_TICKS)
                {
                    InvokeDelayedUsbEvent();
                    _timeStampLastDeviceChangeEventHandled = DateTime.Now;
                }
            }

            // Runs for every message, including throttled ones, so the form's default handling
            // still happens.
            base.WndProc(ref m);
        }

        private void InvokeDelayedUsbEvent()
        {
            Thread thread = new Thread(() =>
            {
                Thread.Sleep(1000);
                Utility.Threading.ExecuteAction(InvokeUsbEvent, this);
            })
            {
                Name = "UsbEventListener"
            };
            thread.Start();
        }

        private void InvokeUsbEvent()
        {
            UsbEvent?.Invoke(this, new EventArgs());            
        }
    }
}
