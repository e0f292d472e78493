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

        private System.Threading.Thread __thread;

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

        /// <summary>
        /// A second start() creates a new worker while the first may still be RUNNING; that worker
        /// throws here.
        /// </summary>
        private void execute()
        {
            if (status == StatusThread.RUNNING)
                throw new Exception("Thread is running");
            this.status = StatusThread.RUNNING;
            this.run();
            // Reached only after run() returns: the status becomes STOPPED, never FINISHED, and
            // the worker aborts itself, raising ThreadAbortException.
            this.stop();
        }

        public void start()
        {

            this.__thread = new System.Threading.Thread(new ThreadStart(this.execute));
            this.__thread.Name = name;
            this.__thread.Start();

        }

        public StatusThread getStatus()
        {
            return this.status;
        }
        public void Abort()
        {
            // Unlike stop(), leaves the status unchanged; throws if start() was never called.
            this.__thread.Abort();
        }
        public void stop()
        {
            this.status = StatusThread.STOPPED;
            this.__thread.Abort();
        }
        public void sleep(int miliseconds)
        {
            System.Threading.Thread.Sleep(miliseconds);
        }

        ~Thread()
        {
            // FINISHED is set only when the garbage collector finalizes the object.
            this.status = StatusThread.FINISHED;
        }
        public abstract void run();
    }
}
