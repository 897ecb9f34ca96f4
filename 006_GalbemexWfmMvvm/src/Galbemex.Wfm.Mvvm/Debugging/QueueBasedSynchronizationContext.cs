/*
 * Single-threaded synchronization context for debugging: callbacks posted from any thread are
 * queued and run only when the creating thread calls Run, ProcessOneOperation or ProcessAll, which
 * all pass through an affinity check. Send runs inline on that thread; from other threads it
 * blocks until the callback has run and then rethrows any exception it raised. CreateCopy returns
 * the same instance, so every copy shares one queue, and Dispose releases the queue.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Galbemex.Wfm.Mvvm.Debugging
{
	public sealed class QueueBasedSynchronizationContext : SynchronizationContext, IDisposable
	{
		private readonly ThreadAffinity _ThreadAffinity;

		private readonly BlockingCollection<Action> _Operations = new BlockingCollection<Action>();

		public QueueBasedSynchronizationContext()
		{
			_ThreadAffinity = ThreadAffinity.CurrentThread();
		}

		public override void Send(SendOrPostCallback d, object state)
		{
			if (d == null)
			{
				throw new ArgumentNullException(nameof(d));
			}

			// Running inline here avoids a deadlock: waiting on the event from the owner thread
			// would block the only thread that drains the queue.
			if (_ThreadAffinity.IsOnOwnerThread)
			{
				d(state);
			}
			else
			{
				Exception postException = null;

				using (var evt = new ManualResetEvent(false))
				{
					_Operations.Add(() =>
					{
						try
						{
							d(state);
						}
						catch (Exception exception)
						{
							postException = exception;
						}
						evt.Set();
					});

					// Waits with no timeout until the owner thread runs the callback; the
					// exception is captured there and rethrown below on the sending thread.
					evt.WaitOne();
				}

				if (postException != null)
				{
					throw postException;
				}
			}
		}

		/// <summary>
		/// Exceptions from posted callbacks are not caught, so they leave Run or
		/// ProcessOneOperation on the owner thread.
		/// </summary>
		public override void Post(SendOrPostCallback d, object state)
		{
			if (d == null)
			{
				throw new ArgumentNullException(nameof(d));
			}

			_Operations.Add(() =>
			{
				d(state);
			});
		}

		public override SynchronizationContext CreateCopy()
		{
			return this;
		}

		public void Run()
		{
			// A timeout of -1 makes TryTake wait indefinitely, so this overload keeps waiting for
			// new work; a cancelled token makes TryTake throw OperationCanceledException.
			Run(-1, new CancellationToken());
		}

		public void Run(CancellationToken cancellationToken)
		{
			Run(-1, cancellationToken);
		}

		public void Run(int millisecondsTimeout)
		{
			Run(millisecondsTimeout, new CancellationToken());
		}

		public void Run(int millisecondsTimeout, CancellationToken cancellationToken)
		{
			_ThreadAffinity.Check();

			// With a finite timeout the loop ends once no operation arrives in time; Run(100)
			// returns after 100 ms with an idle queue.
			while (_Operations.TryTake(out Action action, millisecondsTimeout, cancellationToken))
			{
				action();
			}
		}

		public bool ProcessOneOperation()
		{
			_ThreadAffinity.Check();

			if (_Operations.TryTake(out Action action) == false)
			{
				return false;
			}

			action();
			return true;
		}

		/// <summary>
		/// Drains until the queue is empty, including callbacks queued by the callbacks it runs,
		/// and reports whether at least one ran.
		/// </summary>
		public bool ProcessAll()
		{
			bool anyOperations = false;

			while (ProcessOneOperation())
			{
				anyOperations = true;
			}

			return anyOperations;
		}

		public void Dispose()
		{
			_Operations.Dispose();
		}
	}
}
