namespace Engine
{
    using System.Collections.Generic;

    /// <summary>
    /// Binary heap that serves first the element its comparer ranks greatest (Compare(a, b) > 0 puts
    /// a before b). Equal elements come out in no set order.
    /// </summary>
    public class PriorityQueue<T>
    {
        private readonly IComparer<T> mComparer;
        private readonly List<T> mHeap = new List<T>();

        public PriorityQueue(IComparer<T> comparer)
        {
            mComparer = comparer;
        }

        public bool IsEmpty()
        {
            return mHeap.Count == 0;
        }

        public void Enqueue(T item)
        {
            mHeap.Add(item);
            int n = mHeap.Count - 1;
            while (n > 0)
            {
                int parent = (n - 1) / 2;
                if (mComparer.Compare(mHeap[n], mHeap[parent]) <= 0)
                {
                    break;
                }
                Swap(n, parent);
                n = parent;
            }
        }

        /// <summary>
        /// The first element without removing it; default when empty.
        /// </summary>
        public T Peek()
        {
            return mHeap.Count > 0 ? mHeap[0] : default(T);
        }

        /// <summary>
        /// Removes and returns the first element; default when empty.
        /// </summary>
        public T Dequeue()
        {
            if (mHeap.Count == 0)
            {
                return default(T);
            }
            T top = mHeap[0];
            int last = mHeap.Count - 1;
            mHeap[0] = mHeap[last];
            mHeap.RemoveAt(last);
            int n = 0;
            while (true)
            {
                int child = n * 2 + 1;
                if (child >= mHeap.Count)
                {
                    break;
                }
                if (child + 1 < mHeap.Count && mComparer.Compare(mHeap[child + 1], mHeap[child]) > 0)
                {
                    child++;
                }
                if (mComparer.Compare(mHeap[child], mHeap[n]) <= 0)
                {
                    break;
                }
                Swap(n, child);
                n = child;
            }
            return top;
        }

        /// <summary>
        /// Empties the queue, handing each element to onRemove (when given).
        /// </summary>
        public void Clear(Callback<T> onRemove)
        {
            if (onRemove != null)
            {
                foreach (T item in mHeap)
                {
                    onRemove(item);
                }
            }
            mHeap.Clear();
        }

        private void Swap(int a, int b)
        {
            T t = mHeap[a];
            mHeap[a] = mHeap[b];
            mHeap[b] = t;
        }
    }
}
