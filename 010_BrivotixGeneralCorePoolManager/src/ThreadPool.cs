using System;
using System.Collections;

using Brivotix.General.Core.Threading;

namespace Brivotix.General.Core.PoolManager
{
    public class ThreadPool : Thread
    {
        ArrayList __collection, __collectionThread;
        short cntThreadsRunning;

        volatile bool __continue;

        public ThreadPool(ArrayList collection, short cntThreadsRunning)
        {
            this.__continue = false;
            this.__collection = collection;
            this.cntThreadsRunning = cntThreadsRunning;
            this.__collectionThread = new ArrayList(cntThreadsRunning);
        }

        public ThreadPool(short cntThreadsRunning)
        {
            this.__continue = false;
            this.__collection = new ArrayList();
            this.cntThreadsRunning = cntThreadsRunning;
            this.__collectionThread = new ArrayList(cntThreadsRunning);
        }

        public void Add(Thread __thread)
        {
            // The queue is shared with the pool's own thread, which takes jobs from it.
            lock (this.__collection)
                this.__collection.Add(__thread);
        }

        private void fillCollectionThreads()
        {
            // Starts only enough queued jobs to bring the running set up to cntThreadsRunning, and
            // stops early once the queue is empty.
            int missing = this.cntThreadsRunning - this.__collectionThread.Count;
            for (int i = 0; i < missing; i++)
            {
                Thread t = this.getNextThread();
                if (t == null) return;
                t.start();
                this.__collectionThread.Add(t);
            }
        }

        private Thread getNextThread()
        {
            lock (this.__collection)
            {
                if (this.__collection.Count <= 0) return null;

                // Jobs are taken first in, first out, and each one is removed from the queue when
                // it is handed out.
                Thread __thread = (Thread) this.__collection[0];
                this.__collection.RemoveAt(0);

                return __thread;
            }
        }

        private void updateThreads()
        {
            if (this.__collectionThread.Count < this.cntThreadsRunning && this.__collection.Count > 0)
            {
                this.fillCollectionThreads();
            }

            for (int i = 0; i < this.__collectionThread.Count; i++)
            {
                Thread t = (Thread) this.__collectionThread[i];
                // A finished or aborted job gives its slot to the next queued job. The index is
                // stepped back because RemoveAt shifts the later entries down one place, and the
                // new job is appended at the end.
                if (t.getStatus() == StatusThread.FINISHED || t.getStatus() == StatusThread.STOPPED)
                {
                    Thread __thread = this.getNextThread();
                    // With an empty queue, the scan stops and ended jobs keep their slots until
                    // more jobs arrive.
                    if (__thread == null) return;
                    __thread.start();
                    this.__collectionThread.RemoveAt(i);
                    this.__collectionThread.Add(__thread);
                    --i;
                }
            }
        }

        public void finish()
        {
            this.__continue = false;
        }

        private void finishAllThreads()
        {
            for (int i = 0; i < this.__collectionThread.Count; i++)
            {
                Thread t = (Thread) this.__collectionThread[i];
                if (t != null)
                {
                    t.stop();
                    t = null;
                }
            }
        }

        /// <summary>
        /// Checks for free slots every 100 ms while queued jobs remain. After finish clears the
        /// flag, the loop ends and every job still in the running set is stopped.
        /// </summary>
        public override void run()
        {
            this.__continue = true;

            //** RENOVAR THREAD
            while (this.__continue)
            {
                if (this.__collection.Count > 0)
                {
                    this.updateThreads();
                }
                this.sleep(100);
            }

            //** FINALIZA TODAS AS THREADS
            this.finishAllThreads();
        }
    }
}
