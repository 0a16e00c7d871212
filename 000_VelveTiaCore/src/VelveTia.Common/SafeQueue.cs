using System.Collections.Generic;

namespace VelveTia.Common
{
    /// <summary>
    /// A thread-safe queue of reference items: Dequeue returns null when it is empty.
    /// </summary>
    public class SafeQueue<T> where T : class
    {
        private readonly Queue<T> _queue = new Queue<T>();

        public bool TryEnqueue(T item)
        {
            lock (_queue)
            {
                _queue.Enqueue(item);
                return true;
            }
        }

        public T Dequeue()
        {
            lock (_queue)
            {
                return _queue.Count == 0 ? null : _queue.Dequeue();
            }
        }
    }
}
