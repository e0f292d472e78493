/*
 * Runs queued jobs while keeping at most cntThreadsRunning started jobs in its running list. Jobs
 * wait in a first-in first-out queue. The pool's own loop in run checks every 100 ms, tops up the
 * running list, and swaps each finished or stopped job for the next queued one. Calling finish
 * ends the loop after its current pass, and stop is then called on each job still listed.
 */
using System;
using System.Collections;

using Brivotix.General.Core.Threading;

namespace Brivotix.General.Core.PoolManager
{
    public class ThreadPool : Thread
    {
        ArrayList queue, runningThreads;
        short cntThreadsRunning;

        /// <summary>
        /// Marked volatile so that a finish call from another thread is seen by the loop in run.
        /// </summary>
        volatile bool running;

        /// <summary>
        /// The passed collection becomes the queue itself, so its items are pending jobs and later
        /// changes to it reach the pool.
        /// </summary>
        public ThreadPool(ArrayList collection, short cntThreadsRunning)
        {
            this.running = false;
            this.queue = collection;
            this.cntThreadsRunning = cntThreadsRunning;
            this.runningThreads = new ArrayList(cntThreadsRunning);
        }

        public ThreadPool(short cntThreadsRunning)
        {
            this.running = false;
            this.queue = new ArrayList();
            this.cntThreadsRunning = cntThreadsRunning;
            this.runningThreads = new ArrayList(cntThreadsRunning);
        }

        public void Add(Thread thread)
        {
            // The queue is shared with the pool's own thread, which takes jobs from it.
            lock (this.queue)
                this.queue.Add(thread);
        }

        private void fillCollectionThreads()
        {
            // With a limit of 4 and 1 job listed, up to 3 are started, stopping early if the queue
            // runs dry.
            int missing = this.cntThreadsRunning - this.runningThreads.Count;
            for (int i = 0; i < missing; i++)
            {
                Thread t = this.getNextThread();
                if (t == null) return;
                t.start();
                this.runningThreads.Add(t);
            }
        }

        private Thread getNextThread()
        {
            lock (this.queue)
            {
                if (this.queue.Count <= 0) return null;

                Thread thread = (Thread) this.queue[0];
                this.queue.RemoveAt(0);

                return thread;
            }
        }

        private void updateThreads()
        {
            if (this.runningThreads.Count < this.cntThreadsRunning && this.queue.Count > 0)
            {
                this.fillCollectionThreads();
            }

            // Decrementing i after a swap rechecks the slot that now holds the following entry. If
            // the queue is empty the method returns, and the finished entry stays until a later
            // pass.
            for (int i = 0; i < this.runningThreads.Count; i++)
            {
                Thread t = (Thread) this.runningThreads[i];
                if (t.getStatus() == StatusThread.FINISHED || t.getStatus() == StatusThread.STOPPED)
                {
                    Thread next = this.getNextThread();
                    if (next == null) return;
                    next.start();
                    this.runningThreads.RemoveAt(i);
                    this.runningThreads.Add(next);
                    --i;
                }
            }
        }

        public void finish()
        {
            this.running = false;
        }

        private void finishAllThreads()
        {
            for (int i = 0; i < this.runningThreads.Count; i++)
            {
                Thread t = (Thread) this.runningThreads[i];
                if (t != null)
                {
                    t.stop();
                    t = null;
                }
            }
        }

        public override void run()
        {
            this.running = true;

            //** RENOVAR THREAD
            while (this.running)
            {
                if (this.queue.Count > 0)
                {
                    this.updateThreads();
                }
                // The pause keeps the loop from spinning while nothing changes.
                this.sleep(100);
            }

            //** FINALIZA TODAS AS THREADS
            this.finishAllThreads();
        }
    }
}
