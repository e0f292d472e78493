using System;
using System.Threading;


namespace Brivotix.General.Core.Threading
{

    public enum StatusThread
    {
        CREATED, RUNNING, STOPPED, FINISHED
    }
    public abstract class Thread
    {
        private static long instanceCounter = 0;
        public string name;

        private StatusThread status;

        private System.Threading.Thread thread;

        public Thread(String name)
        {
            // Counted even when a name is given, so automatic numbers can skip.
            instanceCounter++;
            this.status = StatusThread.CREATED;
            this.name = name;
        }
        public Thread()
        {
            Thread.instanceCounter++;
            this.status = StatusThread.CREATED;
            this.name = "THREAD_" + Thread.instanceCounter;
        }

        private void execute()
        {
            this.run();
            // Reached only after run() returns: the worker ends on its own as FINISHED.
            this.status = StatusThread.FINISHED;
        }

        /// <summary>
        /// A second start() while the first worker is still RUNNING throws here, to its caller.
        /// </summary>
        public void start()
        {
            if (status == StatusThread.RUNNING)
                throw new Exception("Thread is running");
            this.status = StatusThread.RUNNING;
            this.thread = new System.Threading.Thread(new ThreadStart(this.execute));
            this.thread.Name = name;
            this.thread.Start();

        }

        public StatusThread getStatus()
        {
            return this.status;
        }
        public void Abort()
        {
            // Unlike stop(), leaves the status unchanged; throws if start() was never called.
            this.thread.Abort();
        }
        public void stop()
        {
            this.status = StatusThread.STOPPED;
            this.thread.Abort();
        }
        public void sleep(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }

        ~Thread()
        {
            // FINISHED is also set when the garbage collector finalizes the object.
            this.status = StatusThread.FINISHED;
        }
        public abstract void run();
    }
}
