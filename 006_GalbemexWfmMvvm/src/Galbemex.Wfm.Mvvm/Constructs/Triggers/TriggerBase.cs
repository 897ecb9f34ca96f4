/*
 * Runs an action while PropertyDependencyTracker records the properties it reads. When one of them
 * changes, OnChanging marks the trigger as needing to run and OnChanged reruns it. Derived classes
 * can change when that happens. FireTrigger wraps each run in changing and changed notices and
 * refuses to be entered again while running.
 */
using System;
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Exceptions;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.InternalHelpers;
using Galbemex.Wfm.Mvvm.PropertyObservation;
using System.Diagnostics;

namespace Galbemex.Wfm.Mvvm.Constructs.Triggers
{
	[DebuggerDisplay("{GetDebuggerDisplay()})")]
	public abstract class TriggerBase : PropertyBase, IPropertyWriteObserver, IDependentProperty
	{
		private readonly Action _TriggerAction;
		private readonly PropertyDependencyTracker _PropertyDependencyTracker;

		private bool _IsRunning;
		private bool _NeedToRun;

		protected TriggerBase(IPropertyEventBus propertyEventBus, Action triggerAction)
			: base(propertyEventBus)
		{
			if (propertyEventBus == null)
				throw new ArgumentNullException("propertyEventBus");

			if (triggerAction == null)
				throw new ArgumentNullException("triggerAction");

			_TriggerAction = triggerAction;
			_PropertyDependencyTracker = new PropertyDependencyTracker(propertyEventBus, this);
			// Starts true so that the first FireTrigger runs the action.
			_NeedToRun = true;
		}

		protected virtual void FireTrigger()
		{
			// With no change since the last run, FireTrigger does nothing; for example,
			// CompleteNow then has no effect.
			if (!_NeedToRun)
				return;

			// An action that writes a property it reads re-enters through OnChanged and ends here.
			if (_IsRunning)
				throw RecursiveTriggerException.From(this);

			_IsRunning = true;
			OnChanging();

			RunTriggerAction();

			OnChanged();
			_NeedToRun = false;
			_IsRunning = false;
		}

		private void RunTriggerAction()
		{
			// The tracking scope closes even when the action throws.
			using (_PropertyDependencyTracker.TrackReads())
			{
				try
				{
					_TriggerAction();
				}
				catch (Exception ex)
				{
					// On failure, the error is reported and rethrown, and no changed notice is
					// raised. _NeedToRun stays true, so the next FireTrigger retries.
					_IsRunning = false;
					OnError(ex);
					throw;
				}
			}
		}

		void IPropertyWriteObserver.OnChanging(IProperty property)
		{
			_NeedToRun = true;
		}

		void IPropertyWriteObserver.OnChanged(IProperty property)
		{
			FireTriggerDueToPropertyChange();
		}

		protected virtual void FireTriggerDueToPropertyChange()
		{
			FireTrigger();
		}

		public bool DependsOn(IProperty property)
		{
			return _PropertyDependencyTracker.DependsOn(property);
		}

		public IEnumerable<IProperty> GetDependencies()
		{
			return _PropertyDependencyTracker.GetDependencies();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// free managed resources
			if (!disposing)
				return;

			_PropertyDependencyTracker.Dispose();
		}
	}
}
