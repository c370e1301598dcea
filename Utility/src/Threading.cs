using System;
using System.Windows.Forms;

namespace Utility
{
    /// <summary>
    /// Runs work on the thread that owns a control, or on a background thread of its own.
    /// </summary>
    public static class Threading
    {
        /// <summary>
        /// Runs the action on the control's thread and waits for it; on that thread it runs at once.
        /// </summary>
        public static void ExecuteAction(Action action, Control control)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Like ExecuteAction, but from another thread it only posts the action and returns.
        /// </summary>
        public static void ExecuteActionAsync(Action action, Control control)
        {
            if (control.InvokeRequired)
            {
                control.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Runs the function on the control's thread and hands back what it returns.
        /// </summary>
        public static object ExecuteActionWithReturn(Func<object> function, Control control)
        {
            return control.InvokeRequired ? control.Invoke(function) : function();
        }

        /// <summary>
        /// Starts the action on a new named background thread, so it does not keep the program
        /// alive.
        /// </summary>
        public static void ThreadedExecution(Action action, string threadName)
        {
            var thread = new System.Threading.Thread(() => action())
            {
                Name = threadName,
                IsBackground = true
            };
            thread.Start();
        }
    }
}
