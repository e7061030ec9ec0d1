using System;
using System.Collections;
using Obrefen.CalveLor.WFDBCommon;

namespace Obrefen.CalveLor.SharedClientAPI
{
	/// <summary>
	/// Thread-safe queue of workflow events.
	/// </summary>
	public class WFEventMailbox
	{
		protected ArrayList waitingEvents;
		protected readonly object queueLock = new object();
		protected bool shutdown;

		/// <summary>
		/// Constructors
		/// </summary>
		public WFEventMailbox()
		{
			// The initial capacity is only a sizing hint; the queue still grows past 250 events.
			waitingEvents = new ArrayList(250);
		}

		/// <summary>
		/// Shut the mailbox down.  The call to GetEvent() 
		/// will return null.
		/// </summary>
		public virtual void Shutdown()
		{
			// PulseAll wakes every blocked GetEvent caller so each sees the shutdown flag and
			// returns null.
			lock(queueLock)
			{
				shutdown = true;
				System.Threading.Monitor.PulseAll(queueLock);
			}
		}

		/// <summary>
		/// Add a WFEvent to the message queue.
		/// </summary>
		/// <param name="wfEvent">WFEvent to add</param>
		public virtual void Add(IWFEvent wfEvent)
		{
			// Null is rejected before locking, so consumers can treat a null from GetEvent as
			// shutdown or an empty queue, never as an event.
			if (wfEvent == null) throw new NullReferenceException("[WFEventMailbox]: Add() failed -- given null event");

			lock(queueLock)
			{
				waitingEvents.Add (wfEvent);
				// PulseAll rather than Pulse, so no waiter stays asleep when several consumers
				// block at once.
				System.Threading.Monitor.PulseAll(queueLock);
			}
		}

		/// <summary>
		/// Get the next WFEvent in the queue.  If no message is present
		/// block until one is available.
		/// </summary>
		/// <returns>WFEvent in the queue</returns>
		public virtual IWFEvent GetEvent()
		{
			return GetEvent(true);
		}

		/// <summary>
		/// Get the next WFEvent in the queue.
		/// </summary>
		/// <param name="blockIfNoEvent">Block if eventQueue is empty</param>
		/// <returns>WFEvent</returns>
		public virtual IWFEvent GetEvent(bool blockIfNoEvent)
		{
			// Events leave in FIFO order; once shutdown is set, events still queued are never
			// returned.
			IWFEvent retVal;
			lock (queueLock)
			{
				try
				{
					// The check is repeated after each Wait because a woken thread may find the
					// queue already drained by another consumer.
					while (!shutdown)
					{
						if (waitingEvents.Count > 0)
						{  
							// Messages are waiting
							int eventPosition = 0;

							retVal = (IWFEvent)waitingEvents[eventPosition];
							// Removing from the front of an ArrayList shifts every remaining
							// element, so each take costs time in proportion to the queue length.
							waitingEvents.RemoveAt (eventPosition);
							return retVal;
						}
						else
						{  
							// Queue is empty...
							if (blockIfNoEvent)
							{
								System.Threading.Monitor.Wait(queueLock);  // wait for an event
							}
							else
							{
								return null;
							}
						}
					}
					// -- loop up until it's time to shutdown...
					return null;
				}
				catch (System.Threading.ThreadAbortException)
				{
					// An aborted consumer gets null, the same result as a shutdown.
					return null;
				}
			} // -- wait for either an event or shutdown()
		}
	}
}
