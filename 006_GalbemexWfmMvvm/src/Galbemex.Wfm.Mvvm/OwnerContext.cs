/*
 * Holds the property event bus and an initialization flag shared by an owner. The constructor uses
 * a supplied bus or creates its own, and only a bus it created is disposed with it. IsInitializing
 * starts true and is stored in a Property<bool> on that bus. CompleteInitialization turns it false
 * once, raises InitializationCompleted, and then drops every handler.
 */
using Galbemex.Wfm.Mvvm.Constructs.Properties;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

using System;
using System.Diagnostics;

namespace Galbemex.Wfm.Mvvm
{
    public class OwnerContext : DisposableMvvmBase, IOwnerContext
    {
        #region Fields

        private EventHandler _InitializationCompleted;

        private readonly bool _OwnsPropertyEventBus;
        private readonly IPropertyEventBus _PropertyEventBus;
        private readonly Property<bool> _IsInitializing;

        #endregion
        #region Constructor

        public OwnerContext(IPropertyEventBus propertyEventBus = null)
        {
            if (propertyEventBus == null)
            {
                // With a debugger attached, a NameAwarePropertyEventBus is created in place of the
                // plain PropertyEventBus.
                _PropertyEventBus = Debugger.IsAttached ? new NameAwarePropertyEventBus() : new PropertyEventBus();
                // Recording ownership lets Dispose leave a caller-supplied bus alive.
                _OwnsPropertyEventBus = true;
            }
            else
            {
                _PropertyEventBus = propertyEventBus;
            }

            _IsInitializing = new Property<bool>(_PropertyEventBus, true);
        }

        #endregion
        #region Properties

        public IPropertyEventBus PropertyEventBus
        {
            get { return _PropertyEventBus; }
        }

        public bool IsInitializing
        {
            get { return _IsInitializing.Value; }
        }

        #endregion
        #region Methods

        public void CompleteInitialization()
        {
            // Repeated calls do nothing, so the flag changes and the event fires at most once.
            if (!_IsInitializing.Value)
                return;

            _IsInitializing.Value = false;
            OnInitializationCompleted();
        }

        public event EventHandler InitializationCompleted
        {
            add { _InitializationCompleted += value; }
            remove { _InitializationCompleted -= value; }
        }

        private void OnInitializationCompleted()
        {
            if (_InitializationCompleted != null)
                _InitializationCompleted(this, EventArgs.Empty);

            // Clearing the handlers means each one runs at most once. A handler added after
            // completion is stored but never invoked, because CompleteInitialization returns early
            // from then on.
            _InitializationCompleted = null;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (!disposing)
                return;

            _InitializationCompleted = null;
            _IsInitializing.Dispose();

            // Only a bus created by the constructor is disposed, and only when it implements
            // IDisposable.
            if (_OwnsPropertyEventBus)
                (_PropertyEventBus as IDisposable)?.Dispose();
        }

        #endregion
    }
}
