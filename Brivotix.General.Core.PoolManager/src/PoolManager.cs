/*
 * Lends out a set of caller-supplied objects to one borrower at a time. Each added object is
 * wrapped in a StatusItem with a FREE or BUSY flag. Get hands out the first FREE object and marks
 * it BUSY, and Free finds it again by Equals and marks it FREE. When nothing is free, Get polls
 * with a sleep between tries and throws once its retry limit is used up.
 */
using System;
using System.Collections;
using System.Threading;

namespace Brivotix.General.Core.PoolManager
{
    enum eStatusItem
    {
        FREE,
        BUSY,
    }
    /// <summary>
    /// Pairs a pooled object with its lend state; take and free only flip the flag without checks,
    /// so the pool's lock keeps changes consistent.
    /// </summary>
    class StatusItem
    {
        private object item;
        private eStatusItem status;

        public StatusItem(object item)
        {
            this.item = item;
            this.status = eStatusItem.FREE;
        }

        public eStatusItem getStatus()
        {
            return this.status;
        }
        public object getItem()
        {
            return this.item;
        }

        public void take()
        {
            this.status = eStatusItem.BUSY;
        }

        public void free()
        {
            this.status = eStatusItem.FREE;
        }

        ~StatusItem()
        {
            this.item = null;
        }
    }
    /// <summary>
    /// Pool Manager
    /// Classe para gerenciar um pool de objetos que devem ser
    /// disponibilizados para execuções.
    /// </summary>
    public class PoolManager
    {
        /// <summary>
        /// Keeps wrappers in insertion order, and get scans from the front, so earlier-added
        /// objects are lent first when several are free.
        /// </summary>
        private ArrayList list;
        private int retry;
        private int sleep;

        public PoolManager()
        {
            this.list = new ArrayList();
            // With these defaults, Get polls up to 6000 times with 10 ms sleeps, about 60 seconds,
            // before it throws.
            this.retry = 6000;
            this.sleep = 10;
        }

        ~PoolManager()
        {
            for (int i = 0; i < this.list.Count; i++)
            {
                StatusItem p = (StatusItem)this.list[i];
                p = null;
            }
            this.list.Clear();
        }

        public void Clear()
        {
            lock (this.list)
                this.list.Clear();
        }

        public void Add(object item)
        {
            lock (this.list)
                this.list.Add(new StatusItem(item));
        }

        public int getRetry()
        {
            return this.retry;
        }

        public int getSleep()
        {
            return this.sleep;
        }

        public void setRetry(int retry)
        {
            this.retry = retry;
        }
        public void setSleep(int sleep)
        {
            this.sleep = sleep;
        }

        /// <summary>
        /// Each empty pass sleeps outside the lock, so Free can return an item meanwhile. If retry
        /// is zero or negative the loop never runs and the exception is thrown at once.
        /// </summary>
        public object Get()
        {
            int tries = 0;
            while (tries < this.retry)
            {
                tries++;
                object item = this.get();
                if (item == null)
                {
                    Thread.Sleep(this.sleep);
                }
                else
                {
                    return item;
                }
            }
            throw new Exception("Object not available now.");
        }

        /// <summary>
        /// Returns the first FREE item and marks it BUSY in the same pass, so the caller owns it
        /// until it is passed to Free. Returns null when every item is busy or the list is empty.
        /// The pass holds the list's lock, so two threads never take the same item.
        /// </summary>
        private object get()
        {
            lock (this.list)
            {
                foreach (StatusItem item in this.list)
                {
                    if (item.getStatus() == eStatusItem.FREE)
                    {
                        item.take();
                        return item.getItem();
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Frees the first wrapper whose object Equals the argument; an object not in the pool is
        /// ignored, and freeing an already free item leaves it FREE.
        /// </summary>
        public void Free(object obj)
        {
            lock (this.list)
            {
                foreach (StatusItem item in this.list)
                {
                    if (item.getItem().Equals(obj))
                    {
                        item.free();
                        return;
                    }
                }
            }
        }

        public int getCount()
        {
            return this.list.Count;
        }
        /// <summary>
        /// Two items with the first lent give "[BUSY-FREE-]".
        /// </summary>
        public override string ToString()
        {
            string str = "[";
            foreach (StatusItem item in this.list)
            {
                str += item.getStatus().ToString() + "-";
            }
            str += "]";
            return str;
        }
    }
}
