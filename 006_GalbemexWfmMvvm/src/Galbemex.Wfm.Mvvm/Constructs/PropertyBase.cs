/*
 * Base of every construct here. It holds the event bus, announces its own creation, and forwards
 * this property's read, error, pending, changing, changed, completed and disposed notices to the
 * bus. After disposal, read, error, pending and completed notices are dropped silently, while
 * changing and changed throw through AssertNotDisposed.
 */
using System;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs
{
	public class PropertyBase : DisposableMvvmBase, IExposePending, Interfaces.IProperty
	{
		private readonly IPropertyEventBus _PropertyEventBus;
		private bool _IsPending;

		protected PropertyBase(IPropertyEventBus propertyEventBus)
		{
			if (propertyEventBus == null)
				throw new ArgumentNullException("propertyEventBus");

			_PropertyEventBus = propertyEventBus;

			// Announced from the base constructor, so the bus sees the object before any derived
			// constructor body has run.
			_PropertyEventBus.OnCreating(this);
		}

		IPropertyEventBus Interfaces.IProperty.PropertyEventBus
		{
			get { return _PropertyEventBus; }
		}

		protected IPropertyEventBus PropertyEventBus
		{
			get { return _PropertyEventBus; }
		}

		protected virtual void OnRead()
		{
			if (IsDisposed)
				return;

			_PropertyEventBus.OnRead(this);
		}

		protected virtual void OnError(Exception exception)
		{
			if (IsDisposed)
				return;

			_PropertyEventBus.OnError(this, exception);
		}

		protected bool IsPending
		{
			get { return _IsPending; }
		}

		protected virtual void OnPending()
		{
			if (IsDisposed)
				return;

			// Pending and completed are edge-triggered: repeated OnPending calls send one notice,
			// and OnCompleted sends none unless pending.
			if (_IsPending)
				return;

			_IsPending = true;

			_PropertyEventBus.OnPending(this);
		}

		protected virtual void OnChanging()
		{
			AssertNotDisposed();

			_PropertyEventBus.OnChanging(this);
		}

		protected virtual void OnChanged()
		{
			AssertNotDisposed();

			_PropertyEventBus.OnChanged(this);
		}

		protected virtual void OnCompleted()
		{
			if (IsDisposed)
				return;

			if (!_IsPending)
				return;

			_IsPending = false;

			_PropertyEventBus.OnCompleted(this);
		}

		/// <summary>
		/// Lets other constructs, such as ActivityProperty, read the pending state without a
		/// protected member.
		/// </summary>
		bool IExposePending.IsPending
		{
			get { return _IsPending; }
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// free managed resources
			if (!disposing)
				return;

			// The bus hears of disposal only on explicit disposal.
			_PropertyEventBus.OnDisposed(this);
		}
	}
}
