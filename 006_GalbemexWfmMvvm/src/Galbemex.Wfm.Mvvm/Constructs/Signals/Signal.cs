/*
 * A value-less command. Executing it or calling Pulse raises changing and changed, while
 * CanExecute and Register each report a read.
 */
using Galbemex.Wfm.Mvvm.Constructs.Commands;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Signals
{
	public class Signal : CommandBase, ISignal
	{
		public Signal(IPropertyEventBus propertyEventBus) : base(propertyEventBus)
		{}

		protected override bool GetCanExecute()
		{
			OnRead();
			return true;
		}

		protected override void DoExecute()
		{
			Pulse();
		}

		public void Register()
		{
			AssertNotDisposed();
			OnRead();
		}

		public virtual void Pulse()
		{
			AssertNotDisposed();
			OnChanging();
			OnChanged();
		}
	}
}
