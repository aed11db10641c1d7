using System;
using System.Threading;

namespace PridaTec {
    /// <summary>
    /// A concurrent first in, first out collection, supporting multiple producers and multiple consumers.
    /// </summary>
    /// <description>
    /// This lock-free (it will at times perform spinning without resuling in a yield to the operating system, this guarantees
    /// lock-free adds while blocking takes.  This collection is modeled off the ConcurrentLinkedQueue highly performant Java
    /// collection. 
    /// </description>
    /// <typeparam name="T">The type of element to store in the queue</typeparam>
    /// <see cref="http://concurrency.markmail.org/search/?q=cliff+click+data#query:cliff%20click%20data%20+page:1+mid:k6uggqu7bfbqutet+state:results"/>
    /// <see cref="http://www.javasoft.de/jdk/1.5.0/docs/api/java/util/concurrent/ConcurrentLinkedQueue.html"/>
    /// <see cref="http://en.wikipedia.org/wiki/Ring_buffer"/>
    public class ConcurrentLinkedQueue<T> {

        /// <summary>
        /// _head always points at a dummy node; the real first item is _head.Next.
        /// </summary>
        private Node<T> _head;
        private Node<T> _tail;
        
        /// <summary>
        /// Creates an instance of a <c>ConcurrentLinkedQueue</c>.
        /// </summary>
        public ConcurrentLinkedQueue()
        {
            // The dummy node lets Enqueue and Dequeue work without special cases for an empty
            // queue.
            _head = new Node<T>(default(T),null);
            _tail = _head;
        }

		/// <summary>
		/// Under concurrent use the result may already be stale by the time it is read.
		/// </summary>
		public bool IsEmpty {
			get {
				return (_head.Next == null);
			}
		}

		/// <summary>
		/// Enqueue the item to the end of the <c>ConcurrentLinkedQueue</c>
		/// </summary>
		/// <param name="item">
		/// A <see cref="T"/> the item to be appended to the end of the <c>ConcurrentLinkedQueue</c>
		/// </param>
		public void Enqueue(T item)
		{
			Node<T> newNode = new Node<T>(item,null);

			while (true)
			{
				// Tail and its next pointer are read in this order, then tail is checked again so
				// the pair is consistent.
				Node<T> t = _tail;
				Node<T> n = t.Next;

				if (t == _tail) {

					// The new node is linked only when tail really is last; otherwise the lagging
					// tail is advanced first.
					if (n == null) {

						// try to link in the new node
						if (Interlocked.CompareExchange<Node<T>>(ref t.Next, newNode, n) == n)
						{
							// the node has been linked to the tail, update the tail to point to the newNode
							Interlocked.CompareExchange<Node<T>>(ref _tail, newNode, t);
							break;//out of while(true)
						}
					}
					else {
						//we are in the middle of another thread enqueing an item.  Swing the tail pointer and try again.
						Interlocked.CompareExchange<Node<T>>(ref _tail, n, t);
					}
				}
			}
		}

		/// <summary>
		/// Dequeue the item from the beginning of the <c>ConcurrentLinkedQueue</c>
		/// </summary>
		/// <param name="result">
		/// A <see cref="T"/> the item to be removed from the the beginning of the <c>ConcurrentLinkedQueue</c>
		/// </param>
		/// <returns>
		/// A <see cref="System.Boolean"/> denoting if there was an item available to remove from the queue
		/// </returns>
		public bool Dequeue(out T result)
		{
			result = default(T);
			// Loops until it takes an item or sees the queue empty; it never blocks.
			while (true)
			{
				Node<T> h = _head;
				Node<T> t = _tail;
				Node<T> firstNode = h.Next;

				if (h == _head)
				{
					if (firstNode == null)
					{
						result = default(T);	
						return false;
					}
					else if (h == t)
					{
						//we are in the middle of another thread enqueing an item.  Swing the tail pointer to make the
						//newNode being linked in visible to all other threads.
						//(the spinning in a lock-free collection is always limited to the number of threads running).
						Interlocked.CompareExchange(ref _tail,firstNode,t);
					}
					else
					{
						//return the value of the node after the head (being the first actual node of the queue).

						result = firstNode.Item;

						if (Interlocked.CompareExchange(ref _head, firstNode, h) == h)
						{
							//setting firstNode to the new head which will hold a null value.
							break;
						}
					}
				}
			}

			return true;
		}

        /// <summary>
        /// Try and dequeue the item from the beginning of the <c>ConcurrentLinkedQueue</c>
        /// </summary>
        /// <param name="result">
        /// A <see cref="T"/> the item to be removed from the the beginning of the <c>ConcurrentLinkedQueue</c>
        /// </param>
        /// <returns>
        /// A <see cref="System.Boolean"/> whether the dequeue operation was successful
        /// </returns>
        public bool TryDequeue(out T result)
        {
            Node<T> h = _head;
            Node<T> t = _tail;
            Node<T> firstNode = h.Next;

            if (h == _head)
            {
                if (firstNode == null)
                {
                    result = default(T);
                    return false;
                }
                else if (h == t)
                {
                    //we are in the middle of another thread enqueing an item.  Swing the tail pointer to make the
                    //newNode being linked in visible to all other threads.
                    //(the spinning in a lock-free collection is always limited to the number of threads running).
                    Interlocked.CompareExchange(ref _tail, firstNode, t);
                }
                else
                {
                    //return the value of the node after the head (being the first actual node of the queue).

                    result = firstNode.Item;

                    if (Interlocked.CompareExchange(ref _head, firstNode, h) == h)
                    {
                        //setting firstNode to the new head which will hold a null value.
                        return true;
                    }
                }
            }

            result = default(T);
            return false;
        }

        private class Node<K> {

            internal K Item;

            internal Node<K> Next;

            public Node(K item, Node<K> next) {
                Item = item;
                Next = next;
            }
        }
    }
}
