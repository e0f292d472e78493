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
                lock (typeof(Job)) maxRunning = Math.Max(maxRunning, now);
                try
                {
                    started.Set();
                    for (Stopwatch watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < sleepFor; )
                        System.Threading.Thread.Sleep(10);
                    Interlocked.Increment(ref done);
                }
                finally { Interlocked.Decrement(ref running); ended = true; }
            }
        }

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
            job.stop();
            // The run of a minute ends well before its time: stop() aborted the thread.
            WaitFor(() => job.ended);
        }

        [Fact]
        public void PoolManagerHandsOutFreeItemsWaitsThenThrows()
        {
            PoolManager pool = new PoolManager();
            pool.setRetry(5);
            pool.setSleep(40);
            pool.Add("a");
            pool.Add("b");
            Assert.Equal("a", pool.Get());
            Assert.Equal("b", pool.Get());
            Stopwatch watch = Stopwatch.StartNew();
            Assert.Throws<Exception>(() => pool.Get());
            Assert.True(watch.ElapsedMilliseconds >= 5 * 40 - 20);
            pool.Free("b");
            Assert.Equal("[BUSY-FREE-]", pool.ToString());
            Assert.Equal("b", pool.Get());
        }

        [Fact]
        public void ThreadPoolRunsNoMoreThanItsCountAndStartsTheNext()
        {
            Job.running = Job.maxRunning = Job.done = 0;
            ThreadPool threadPool = new ThreadPool(2);
            for (int i = 0; i < 5; i++) threadPool.Add(new Job(300));
            threadPool.start();
            WaitFor(() => Job.done == 5);
            threadPool.finish();
            Assert.Equal(2, Job.maxRunning);
        }
    }
}
