/*
 * Acts as a delayer backed by a command: StartDelay makes the command executable and StopDelay
 * disables it, so executing it raises DelayedEvent only while a delay is started. Executing while
 * stopped returns quietly instead of throwing, because DoExecute here skips the base check.
 */
using System;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;
using Galbemex.Wfm.Mvvm.Throttling;

namespace Galbemex.Wfm.Mvvm.Constructs.Commands
{
	public sealed class CommandDelayer : Command, ICommandDelayer
	{
		private bool _IsStarted;

		public CommandDelayer(IPropertyEventBus propertyEventBus) : base(propertyEventBus, () => { })
		{
		}

		protected override bool GetCanExecute()
		{
			return IsStarted;
		}

		private bool IsStarted
		{
			get
			{
				OnRead();

				return _IsStarted;
			}
			set
			{
				// Setting the same value again is a no-op, so repeated StartDelay calls raise no
				// notifications; a real change is bracketed by OnChanging and OnChanged, which
				// also raises CanExecuteChanged.
				if (value == _IsStarted)
				{
					return;
				}

				OnChanging();

				_IsStarted = value;

				OnChanged();
			}
		}

		protected override void DoExecute()
		{
			AssertNotDisposed();

			if (_IsStarted == false)
			{
				return;
			}

			// Subscribers run inside this change bracket; DelayedComputedPropertyBase, for one,
			// calls StopDelay from its handler, which flips IsStarted before the outer OnChanged.
			OnChanging();

			DelayedEvent?.Invoke(this, EventArgs.Empty);

			OnChanged();
		}

		void IDelayer.StartDelay()
		{
			IsStarted = true;
		}

		void IDelayer.StopDelay()
		{
			IsStarted = false;
		}

		private event EventHandler DelayedEvent;
		event EventHandler IDelayer.DelayedEvent
		{
			add
			{
				DelayedEvent += value;
			}
			remove
			{
				DelayedEvent -= value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing == false)
			{
				return;
			}

			DelayedEvent = null;
		}

		void ICommand.Execute() => Execute();

		bool ICommand.CanExecute => CanExecute;
	}
}
