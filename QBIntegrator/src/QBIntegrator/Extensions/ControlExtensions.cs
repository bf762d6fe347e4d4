using System;
using System.Windows.Forms;

namespace QBIntegrator.Extensions
{
    /// <summary>
    /// Control updates that may come from a worker thread.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the control's UI thread.
        /// </summary>
        public static void PerformSafely(this Control control, Action action)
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
    }
}
