/*
 * Keeps a list that the socket thread and the main thread share, guarded by a lock on the list
 * itself. Enqueue appends one item or a range, and TryDequeue hands over everything queued so far
 * in one batch.
 */
using System.Collections.Generic;

namespace SuperSocket.ClientEngine
{
    /// <summary>
    /// A locked list: the socket thread and the main thread both use it, and TryDequeue takes
    /// everything queued so far in one go.
    /// </summary>
    public class BatchQueue<T> : IBatchQueue<T>
    {
        private List<T> mItems = new List<T>();

        public bool Enqueue(T item)
        {
            lock (mItems)
            {
                mItems.Add(item);
            }
            return true;
        }

        public bool Enqueue(IList<T> items)
        {
            lock (mItems)
            {
                mItems.AddRange(items);
            }
            return true;
        }

        /// <summary>
        /// Copies in insertion order and clears under one lock, so an item enqueued meanwhile goes
        /// to the next batch. On empty it returns false and adds nothing to outputItems.
        /// </summary>
        public bool TryDequeue(IList<T> outputItems)
        {
            lock (mItems)
            {
                if (mItems.Count == 0)
                {
                    return false;
                }
                foreach (T item in mItems)
                {
                    outputItems.Add(item);
                }
                mItems.Clear();
            }
            return true;
        }

        public bool IsEmpty
        {
            // Another thread can drain the queue right after this check; TryDequeue then returns
            // false.
            get { return Count == 0; }
        }

        public int Count
        {
            get
            {
                lock (mItems)
                {
                    return mItems.Count;
                }
            }
        }
    }
}
