/*
 * Lazily evaluated property whose value comes from a getter delegate. While the getter runs, a
 * dependency tracker records the properties it reads and reports their writes and pending states
 * back to this object. A dependency that starts changing marks the value stale; once no dependency
 * is still changing, Recompute runs the getter again, stores the result and announces completion.
 * Reads also recompute first if the value is stale or a dependency is pending. Re-entering the
 * getter is detected and reported with the dependency tree, and an optional setter delegate
 * handles writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.Exceptions;
using Galbemex.Wfm.Mvvm.Constructs.Properties;
using Galbemex.Wfm.Mvvm.InternalHelpers;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.ComputedProperties
{
	public abstract class ComputedPropertyBase<T> : PropertyBase<T>, IComputed, IDependentProperty, IPropertyWriteObserver, IPropertyPendingObserver
	{
		private readonly ComputedGetter<T> _Getter;
		private readonly ComputedSetter<T> _Setter;
		private readonly IPropertyErrorObserver _ErrorObserver;
		private readonly PropertyDependencyTracker _PropertyDependencyTracker;
		/// <summary>
		/// True from construction until the first successful Recompute, and again whenever a
		/// dependency starts changing or is pending at read time.
		/// </summary>
		private bool _NeedToRecompute;
		/// <summary>
		/// Set only while the getter runs; it is cleared after evaluation and also when the getter
		/// throws.
		/// </summary>
		private bool _IsRecomputing;

		/// <summary>
		/// The stored value starts as default(T) and the getter is not called here, so each
		/// subclass decides when the first evaluation happens.
		/// </summary>
		protected ComputedPropertyBase(IPropertyEventBus propertyEventBus, ComputedGetter<T> getter, ComputedSetter<T> setter = null) : base(propertyEventBus, default(T))
		{
			if (getter == null)
			{
				throw new ArgumentNullException(nameof(getter));
			}

			_Getter = getter;
			_Setter = setter;

			_ErrorObserver = propertyEventBus;

			_PropertyDependencyTracker = new PropertyDependencyTracker(propertyEventBus, this, this);

			_NeedToRecompute = true;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing == false)
			{
				return;
			}

			_PropertyDependencyTracker.Dispose();
		}

		private void AddDependency(List<string> lines, IDependentProperty property, int level)
		{
			if (property == null)
			{
				return;
			}

			// Each nesting level indents by three spaces; a dependency two levels down gets six.
			lines.Add(new string(' ', level * 3) + property.GetType().Name);

			// Only dependencies that are themselves dependent properties are listed; plain leaf
			// properties are skipped.
			var dependencies = property.GetDependencies().OfType<IDependentProperty>();

			foreach (var childProperty in dependencies)
			{
				AddDependency(lines, childProperty, level + 1);
			}
		}

		private string GetRecursiveComputedExceptionMessage()
		{
			var lines = new List<string>();
			AddDependency(lines, this, 0);
			return string.Join(Environment.NewLine, lines);
		}

		protected virtual void Recompute()
		{
			// A fresh value returns at once, so repeated calls cost little; the disposal assertion
			// only runs when work is needed.
			if (_NeedToRecompute == false)
			{
				return;
			}

			AssertNotDisposed();

			if (_IsRecomputing)
			{
				// Getting here means the getter read this property again through some chain; the
				// message lists the dependency tree starting from this property.
				throw new RecursiveComputedException(GetRecursiveComputedExceptionMessage());
			}
			_IsRecomputing = true;

			OnRecomputing();

			// If the getter throws, the exception leaves here, so OnRecomputed is not sent and the
			// value stays stale.
			var result = EvaluateGetter();

			_IsRecomputing = false;

			OnRecomputed();

			// Clearing the flag before storing means a read set off by the store's notifications
			// does not re-enter Recompute, unless a dependency is pending.
			_NeedToRecompute = false;


			SetValueAndOwnership(result);
			// Ends the pending state opened by OnPending when a dependency started changing.
			OnCompleted();
		}

		private void OnRecomputed()
		{
			PropertyEventBus.OnRecomputed(this);
		}

		private void OnRecomputing()
		{
			PropertyEventBus.OnRecomputing(this);
		}

		protected override void OnPeekingInternalValue()
		{
			// Peeking recomputes only a stale value; unlike a normal read, it does not treat
			// pending dependencies as a reason to re-evaluate.
			if (_NeedToRecompute == true)
			{
				Recompute();
			}

			base.OnPeekingInternalValue();
		}

		protected override void OnReadingInternalValue()
		{
			// A pending dependency forces re-evaluation on read even without a reported write, so
			// readers do not get a value computed before that dependency settled.
			if (_PropertyDependencyTracker.AnyDependenciesPending)
			{
				_NeedToRecompute = true;
			}

			if (_NeedToRecompute == true)
			{
				Recompute();
			}

			base.OnReadingInternalValue();
		}

		protected T InternalValue
		{
			get => base.InternalValue;
			// Writes never store the value themselves; they go to the setter delegate, and a new
			// value shows up only when a later Recompute runs the getter.
			set
			{
				AssertNotDisposed();

				if (_Setter == null)
				{
					throw new InvalidOperationException("This computed is not settable, no setter delegate provided");
				}

				_Setter(value);
			}
		}

		public bool DependsOn(IProperty property)
		{
			AssertNotDisposed();

			return _PropertyDependencyTracker.DependsOn(property);
		}

		public IEnumerable<IProperty> GetDependencies()
		{
			return _PropertyDependencyTracker.GetDependencies();
		}

		private ComputedResult<T> EvaluateGetter()
		{
			// Every property the getter reads inside this scope is recorded as a dependency.
			using (_PropertyDependencyTracker.TrackReads())
			{
				try
				{
					return _Getter();
				}
				catch (Exception exception)
				{
					// Resetting the flag lets a later read try again; the bus hears about the
					// error and the exception is rethrown with _NeedToRecompute still true.
					_IsRecomputing = false;
					_ErrorObserver.OnError(this, exception);
					throw;
				}
			}
		}

		void IPropertyPendingObserver.OnPending(IProperty property)
		{
			OnPending();
		}

		void IPropertyWriteObserver.OnChanging(IProperty property)
		{
			// A dependency that starts changing makes this property pending and stale at once,
			// before the new value exists.
			OnPending();
			_NeedToRecompute = true;
		}

		void IPropertyWriteObserver.OnChanged(IProperty property)
		{
			// Changes reported while the getter is running do not start a nested recompute.
			if (_IsRecomputing)
			{
				return;
			}

			// We might still depend on a computation in progress
			if (_PropertyDependencyTracker.AnyDependenciesChanging)
			{
				return;
			}

			TriggerRecomputeDueToPropertyChange();
		}

		void IPropertyPendingObserver.OnCompleted(IProperty property)
		{
			// Recomputes only once every dependency has settled and no evaluation is running; with
			// two pending dependencies, the first completion returns early and the second one
			// triggers the recompute.
			if (IsDisposed)
			{
				return;
			}

			if (_PropertyDependencyTracker.AnyDependenciesPending)
			{
				return;
			}

			if (_IsRecomputing)
			{
				return;
			}

			OnInternalCompleted(property);
		}

		protected virtual void OnInternalCompleted(IProperty property)
		{
			// If the value is already fresh, Recompute returns early and only the next line closes
			// the pending state; otherwise completion is announced twice.
			Recompute();
			OnCompleted();
		}

		/// <summary>
		/// By default a settled write leads straight to a synchronous recompute; overrides may
		/// postpone it.
		/// </summary>
		protected virtual void TriggerRecomputeDueToPropertyChange()
		{
			if (IsDisposed)
			{
				return;
			}

			Recompute();
		}
	}
}
