// Stand-in for VXNFramework.Async (the maker's own framework, which can't be had): runs work on a
// control's thread or in the background.
using System;
using System.Threading;
using System.Windows.Forms;

namespace VXNFramework.Async
{
    public static class VXNAsync
    {
        /// <summary>Runs the action on the control's thread, waiting for it when called from another thread.</summary>
        public static void Invoker(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }

        /// <summary>Runs the action on a background thread and returns at once.</summary>
        public static void AsyncExecuter(Action action)
        {
            new Thread(() => action()) { IsBackground = true }.Start();
        }
    }
}
