// Stand-in for VXNFramework.Threads (the maker's own framework, which can't be had): works through a
// queue of items on several background threads.
using System;
using System.Collections.Generic;
using System.Threading;
using VXNFramework.Logging;

namespace VXNFramework.Threads
{
    public class VXNParallelProcessor<T>
    {
        public class ProcessEventArg : EventArgs
        {
            public T item;
        }

        readonly Action<T> process;
        Queue<T> queue = new Queue<T>();
        volatile bool aborted;
        int running;

        public VXNParallelProcessor(Action<T> process)
        {
            this.process = process;
        }

        /// <summary>Number of worker threads Start runs.</summary>
        public int ThreadNumber { get; set; } = 1;

        /// <summary>Milliseconds a worker pauses after each item.</summary>
        public int CallDuration { get; set; }

        public event EventHandler<ProcessEventArg> BeforeProcess;
        public event EventHandler<ProcessEventArg> AfterProcess;

        /// <summary>Raised once, by the last worker to finish (also after Abort).</summary>
        public event EventHandler ThreadCompleted;

        /// <summary>Sets the queue the workers take items from.</summary>
        public void SetProcess(Queue<T> queue)
        {
            this.queue = queue;
        }

        /// <summary>Starts ThreadNumber background workers and returns at once.</summary>
        public void Start()
        {
            aborted = false;
            int count = Math.Max(1, ThreadNumber);
            running = count;
            for (int i = 0; i < count; i++)
                new Thread(Work) { IsBackground = true }.Start();
        }

        /// <summary>Asks the workers to stop after their current item; never waits for them.</summary>
        public void Abort()
        {
            aborted = true;
        }

        void Work()
        {
            while (!aborted)
            {
                ProcessEventArg arg = new ProcessEventArg();
                lock (queue)
                {
                    if (queue.Count == 0)
                        break;
                    arg.item = queue.Dequeue();
                }
                try
                {
                    BeforeProcess?.Invoke(this, arg);
                    process(arg.item);
                    AfterProcess?.Invoke(this, arg);
                }
                catch (Exception ex)
                {
                    VXNLog.Error(ex);
                }
                if (CallDuration > 0)
                    Thread.Sleep(CallDuration);
            }
            if (Interlocked.Decrement(ref running) == 0)
            {
                try
                {
                    ThreadCompleted?.Invoke(this, EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    VXNLog.Error(ex);
                }
            }
        }
    }
}
