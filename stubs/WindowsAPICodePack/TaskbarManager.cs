// Stand-in for the Windows taskbar progress API: keeps the last progress state and value.
using System;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>Progress display state of a taskbar button.</summary>
    public enum TaskbarProgressBarState
    {
        NoProgress,
        Indeterminate,
        Normal,
        Error,
        Paused
    }

    /// <summary>Plain taskbar host: remembers what the program last showed.</summary>
    public class TaskbarManager
    {
        /// <summary>The single taskbar.</summary>
        public static TaskbarManager Instance { get; } = new TaskbarManager();

        public TaskbarProgressBarState State { get; private set; }

        public int Value { get; private set; }

        public int Maximum { get; private set; }

        private TaskbarManager()
        {
        }

        public void SetProgressState(TaskbarProgressBarState state)
        {
            State = state;
        }

        public void SetProgressValue(int currentValue, int maximumValue, IntPtr windowHandle)
        {
            Value = currentValue;
            Maximum = maximumValue;
        }
    }
}
