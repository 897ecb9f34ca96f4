using System;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.PropertyObservation;
using Galbemex.Wfm.Mvvm.Throttling;
using System.Diagnostics.CodeAnalysis;

namespace Galbemex.Wfm.Mvvm.Constructs.Triggers
{
    /// <summary>
    /// Trigger whose reruns after a dependency change wait for the delayer instead of running
    /// inline.
    /// </summary>
    [ExcludeFromCodeCoverage]
	public sealed class DelayedTrigger : TriggerBase, IDelayedProperty
	{
		private readonly IDelayer _Delayer;

		public DelayedTrigger(IPropertyEventBus propertyEventBus, Action triggerAction, IDelayer delayer)
			: base(propertyEventBus, triggerAction)
		{
			if (delayer == null)
				throw new ArgumentNullException("delayer");

			_Delayer = delayer;
			_Delayer.DelayedEvent += DelayedFireTrigger;

			// Runs the action once at construction so its reads are tracked as dependencies.
			FireTrigger();
		}

		private void DelayedFireTrigger(object sender, EventArgs e)
		{
			FireTrigger();
		}

		protected override void FireTrigger()
		{
			// Stops the delayer first; the base call then runs the action only if a change has
			// marked it as needed.
			_Delayer.StopDelay();
			base.FireTrigger();
		}

		protected override void FireTriggerDueToPropertyChange()
		{
			_Delayer.StartDelay();
		}

		/// <summary>
		/// Complete now is used when the termination of an asynchronous operation must wait on the completion
		/// of this property.  The fact that an asynchronous operation is being terminated ensures that we must
		/// be delaying now - so we need to "wake up" this property and force its execution.
		/// </summary>
		public void CompleteNow()
		{
			FireTrigger();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// free managed resources
			if (!disposing)
				return;

			_Delayer.DelayedEvent -= DelayedFireTrigger;
		}
	}
}
