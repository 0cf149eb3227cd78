using System.Collections;
using System.Collections.Generic;

namespace SuperSocket.ClientEngine
{
    /// <summary>
    /// Represents a queue which supports batch dequeuing
    /// </summary>
    /// <typeparam name="T">The type of the element in this queue.</typeparam>
    public interface IBatchQueue<T>
    {
        /// <summary>
        /// Enqueues a specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        bool Enqueue(T item);

        /// <summary>
        /// Enqueues a collection of items.
        /// </summary>
        /// <param name="items">The items.</param>
        bool Enqueue(IList<T> items);

        /// <summary>
        /// Dequeues a batch of items.
        /// </summary>
        /// <param name="outputItems">The output items.</param>
        bool TryDequeue(IList<T> outputItems);

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        bool IsEmpty { get; }

        /// <summary>
        /// Gets the count the items in the queue.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        int Count { get; }
    }
}
