/*
 * Queue contract: add items singly or as a list, dequeue into a caller's list.
 */
using System.Collections.Generic;

namespace SuperSocket.ClientEngine
{
    public interface IBatchQueue<T>
    {
        bool Enqueue(T item);

        bool Enqueue(IList<T> items);

        bool TryDequeue(IList<T> outputItems);

        bool IsEmpty { get; }

        int Count { get; }
    }
}
