/*
 * Base for commands that are also observable properties. Both this library's ICommand and the WPF
 * ICommand route Execute to InternalExecute and CanExecute to InternalCanExecute, and subclasses
 * supply the behaviour through DoExecute and GetCanExecute; the WPF parameter is ignored. When the
 * property reports a change, CanExecuteChanged is raised. After disposal CanExecute reports false,
 * while Execute and new subscriptions hit the disposal assertion.
 */
using System;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Commands
{
	public abstract class CommandBase : PropertyBase, ICommand, System.Windows.Input.ICommand
	{
		private EventHandler _CanExecuteChanged;

		protected CommandBase(IPropertyEventBus propertyEventBus) :
			base(propertyEventBus)
		{
		}

		void System.Windows.Input.ICommand.Execute(object parameter)
		{
			InternalExecute();
		}

		bool System.Windows.Input.ICommand.CanExecute(object parameter)
		{
			return InternalCanExecute;
		}

		protected override void OnChanged()
		{
			base.OnChanged();

			// This operation shouldn't generate a read
			using (PropertyEventBus.TrackReads(IgnoreReadPropertyObserver.Instance))
			{
				// Handlers usually query CanExecute again, which calls OnRead; the ignore observer
				// keeps that read from being recorded as a dependency of whatever computation is
				// tracking reads right now.
				_CanExecuteChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		event EventHandler System.Windows.Input.ICommand.CanExecuteChanged
		{
			add
			{
				AssertNotDisposed();

				_CanExecuteChanged += value;
			}
			remove
			{
				_CanExecuteChanged -= value;
			}
		}

		bool ICommand.CanExecute => InternalCanExecute;

		void ICommand.Execute()
		{
			InternalExecute();
		}

		protected void InternalExecute()
		{
			AssertNotDisposed();

			DoExecute();
		}

		protected bool InternalCanExecute
		{
			get
			{
				if (IsDisposed)
				{
					return false;
				}
				return GetCanExecute();
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// Handlers are dropped only on explicit disposal, not on the finalizer path.
			if (disposing == false)
			{
				return;
			}

			_CanExecuteChanged = null;
		}

		protected abstract bool GetCanExecute();
		protected abstract void DoExecute();
	}
}
