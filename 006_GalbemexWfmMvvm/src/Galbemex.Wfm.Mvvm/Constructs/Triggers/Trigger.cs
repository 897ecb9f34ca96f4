/*
 * Runs its action once on construction, then again right after each change of any property the
 * action read.
 */
using System;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Triggers
{
	public sealed class Trigger : TriggerBase
	{
		public Trigger(IPropertyEventBus propertyEventBus, Action triggerAction)
			: base(propertyEventBus, triggerAction)
		{
			FireTrigger();
		}
	}
}
