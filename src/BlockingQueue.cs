/*
 * Wraps a Queue in a lock so threads can add and remove items, using the inner queue itself as the
 * monitor. Producers wait while it is full, and consumers may wait while it is empty, with or
 * without a time limit.
 */
using System.Collections.Generic;
using System.Threading;
using System;

/**
 * 线程安全的阻塞队列
 * */
internal class BlockingQueue<T>
{

	private readonly Queue<T> queue = new Queue<T>();

	/// <summary>
	/// Every instance gets int.MaxValue through the public constructor, so Enqueue waits only if
	/// the count reaches that.
	/// </summary>
	private int capacity = int.MaxValue;

	public BlockingQueue() : this(int.MaxValue) {
	}

	private BlockingQueue( int capacity ) {
		this.capacity = capacity;
	}

	public void Enqueue( T element ) {
		lock( queue ) {
			while( queue.Count == capacity ) {
				Monitor.Wait( queue );
			}
			queue.Enqueue( element );
			if( queue.Count == 1 ) {
				Monitor.PulseAll( queue );
			}
		}
	}

	public T Dequeue() {
		lock( queue ) {
			T element = queue.Dequeue();
			// True only when the queue was full before this removal, e.g. capacity 3 with 3 items
			// leaves 2, and 2 + 1 == 3 wakes waiting producers.
			if( queue.Count + 1 == capacity ) {
				Monitor.PulseAll( queue );
			}
			return element;
		}
	}

	public T DequeueBlock() {
		lock( queue ) {
			while( queue.Count == 0 ) {
				Monitor.Wait( queue );
			}
			T element = queue.Dequeue();
			if( queue.Count + 1 == capacity ) {
				Monitor.PulseAll( queue );
			}
			return element;
		}
	}
    
	public T DequeueBlock(int milliseconds) {
		lock( queue ) {
			DateTime date = DateTime.Now;
			int total = milliseconds, wait;
			
			while( queue.Count == 0 ) {
				// Recomputes the remaining time on each pass: with 500 ms, a wake-up at 200 ms
				// that still finds the queue empty waits 300 more.
				wait = total - (int)(DateTime.Now - date).TotalMilliseconds;
				if (wait <= 0) {
				    // On timeout this returns default(T), which a caller cannot tell apart from a
				    // stored default value.
				    return default(T);
				}
				Monitor.Wait( queue, wait );
			}
			T element = queue.Dequeue();
			if( queue.Count + 1 == capacity ) {
				Monitor.PulseAll( queue );
			}
			return element;
		}
	}
	
	
	public bool TryEnqueue(T element) {
	    // Fails only if the lock is busy; once the lock is held, Enqueue may still block on a full
	    // queue.
	    if (Monitor.TryEnter(queue)) {
		    try {
		        this.Enqueue(element);
		    } finally {
		        Monitor.Exit(queue);
		    }
		    return true;
	    
	    }
	    return false;
	}
	
	
	
	public void Clear(){
		lock(queue){
			queue.Clear ();
		}
	}
}
