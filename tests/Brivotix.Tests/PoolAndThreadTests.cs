/*
 * Tests a thread wrapper, a pool manager and a thread pool. Job subclasses the library's thread
 * and records which OS thread ran it, how many runs overlap and how many finished their wait. Some
 * tests start a Job directly, and one hands several to ThreadPool. WaitFor polls for the outcome.
 * The PoolManager tests check what Get hands out, how long it waits before throwing, and that no
 * item goes to two threads at once. Job's counters are static and shared by every Job, so the
 * ThreadPool test resets them before it starts.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using Brivotix.General.Core.PoolManager;
using Brivotix.General.Core.Threading;
using Xunit;
using ThreadPool = Brivotix.General.Core.PoolManager.ThreadPool;

namespace Brivotix.Tests
{
    public class PoolAndThreadTests
    {
        class Job : Brivotix.General.Core.Threading.Thread
        {
            /// <summary>
            /// Shared by every Job and never reset by the class itself: running is how many runs
            /// are in progress now, maxRunning the highest value it reached, and done how many runs
            /// completed their whole wait.
            /// </summary>
            public static int running, maxRunning, done;
            public int threadId;
            public volatile bool ended;
            public ManualResetEvent started = new ManualResetEvent(false);
            public int sleepFor;
            public Job(int sleepFor) { this.sleepFor = sleepFor; }
            public override void run()
            {
                threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
                int now = Interlocked.Increment(ref running);
                // The lock keeps the read of maxRunning and the write of the larger value
                // together. Without it, two runs reading 0 could write 2 and then 1, and the peak
                // would be lost.
                lock (typeof(Job)) maxRunning = Math.Max(maxRunning, now);
                try
                {
                    started.Set();
                    // Waits in 10 ms slices until sleepFor ms have passed; with 0 the loop body
                    // never runs.
                    for (Stopwatch watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < sleepFor; )
                        System.Threading.Thread.Sleep(10);
                    Interlocked.Increment(ref done);
                }
                finally { Interlocked.Decrement(ref running); ended = true; }
            }
        }

        /// <summary>
        /// Polls every 20 ms for up to 10 s, then asserts once more so that a timeout fails the
        /// test.
        /// </summary>
        static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 10000) System.Threading.Thread.Sleep(20);
            Assert.True(condition());
        }

        [Fact]
        public void ThreadRunsOnItsOwnThreadAndStopEndsIt()
        {
            Job job = new Job(60000);
            Assert.Equal(StatusThread.CREATED, job.getStatus());
            job.start();
            Assert.True(job.started.WaitOne(5000));
            Assert.NotEqual(System.Threading.Thread.CurrentThread.ManagedThreadId, job.threadId);
            Assert.Equal(StatusThread.RUNNING, job.getStatus());
            // Stop is called while run is still inside its 60 s wait.
            job.stop();
            // The run of a minute ends well before its time: stop() aborted the thread.
            WaitFor(() => job.ended);

            // A run that returns ends its thread as FINISHED.
            Job quick = new Job(0);
            quick.start();
            WaitFor(() => quick.getStatus() == StatusThread.FINISHED);
        }

        [Fact]
        public void PoolManagerHandsOutFreeItemsWaitsThenThrows()
        {
            PoolManager pool = new PoolManager();
            // With no free item, Get tries 5 times with 40 ms between tries before it throws.
            pool.setRetry(5);
            pool.setSleep(40);
            pool.Add("a");
            pool.Add("b");
            Assert.Equal("a", pool.Get());
            Assert.Equal("b", pool.Get());
            Stopwatch watch = Stopwatch.StartNew();
            Assert.Throws<Exception>(() => pool.Get());
            // 5 tries of 40 ms come to 200 ms; 20 ms of slack allows for timer rounding.
            Assert.True(watch.ElapsedMilliseconds >= 5 * 40 - 20);
            pool.Free("b");
            // Each item's state appears in the order it was added: "a" is still held and "b" was
            // freed.
            Assert.Equal("[BUSY-FREE-]", pool.ToString());
            Assert.Equal("b", pool.Get());
        }

        [Fact]
        public void PoolManagerHandsEachItemToOneThreadAtATime()
        {
            PoolManager pool = new PoolManager();
            // No pause between retries, so the 8 threads contend for the 2 items as hard as they
            // can.
            pool.setSleep(0);
            for (int i = 0; i < 2; i++) pool.Add(i);
            int[] holders = new int[2];
            int shared = 0;
            System.Threading.Thread[] threads = new System.Threading.Thread[8];
            for (int t = 0; t < threads.Length; t++)
            {
                threads[t] = new System.Threading.Thread(() =>
                {
                    for (int n = 0; n < 20000; n++)
                    {
                        int item = (int)pool.Get();
                        // holders counts how many threads hold each item right now; a count above
                        // 1 means two threads got the same item at once, and shared records it.
                        if (Interlocked.Increment(ref holders[item]) > 1) Interlocked.Increment(ref shared);
                        Interlocked.Decrement(ref holders[item]);
                        pool.Free(item);
                    }
                });
                threads[t].Start();
            }
            foreach (System.Threading.Thread thread in threads) thread.Join();
            Assert.Equal(0, shared);
        }

        [Fact]
        public void ThreadPoolRunsNoMoreThanItsCountAndStartsTheNext()
        {
            Job.running = Job.maxRunning = Job.done = 0;
            // 5 jobs of 300 ms and a limit of 2: done reaching 5 shows queued jobs start as others
            // end, and a peak of 2 shows the limit held.
            ThreadPool threadPool = new ThreadPool(2);
            for (int i = 0; i < 5; i++) threadPool.Add(new Job(300));
            threadPool.start();
            WaitFor(() => Job.done == 5);
            threadPool.finish();
            Assert.Equal(2, Job.maxRunning);
        }
    }
}
