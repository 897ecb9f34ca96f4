/*
 * Wraps a plain action as a command that can always execute; each CanExecute query calls OnRead,
 * and Execute runs the action after the base class's disposal assertion.
 */
using System;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Commands
{
	public class Command : CommandBase
	{
		private readonly Action _ExecuteAction;

		public Command(IPropertyEventBus propertyEventBus, Action executeAction) : base(propertyEventBus)
		{
			if (executeAction == null)
			{
				throw new ArgumentNullException(nameof(executeAction));
			}

			_ExecuteAction = executeAction;
		}

		protected override bool GetCanExecute()
		{
			OnRead();

			return true;
		}

		protected override void DoExecute()
		{
			// The check repeats here so that subclasses overriding GetCanExecute to return false
			// make Execute throw InvalidOperationException instead of running the action.
			bool canExecute = GetCanExecute();

			if (canExecute == false)
			{
				throw new InvalidOperationException("This command cannot execute at this time");
			}

			_ExecuteAction();
		}

		public void Execute()
		{
			InternalExecute();
		}

		public bool CanExecute
		{
			get
			{
				return InternalCanExecute;
			}
		}
	}
}
